using UnityEngine;

/// <summary>
/// The level's character.
/// </summary>
public class CharacterController : MonoBehaviour
{
    // The character holds no state in this program, so there is nothing to reset.
    public void ResetCharacter()
    {
    }
}
