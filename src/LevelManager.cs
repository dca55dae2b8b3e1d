using UnityEngine;

public class LevelManager : MonoBehaviour
{
    [SerializeField] public CursorController cursorController;
    [SerializeField] public CharacterController characterController;

    // The level holds no state in this program, so there is nothing to reset.
    public void ResetLevelManager()
    {
    }
}
