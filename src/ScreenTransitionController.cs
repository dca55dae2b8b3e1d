using UnityEngine;

/// <summary>
/// The colours of the screens and the full-screen cover that transitions fade.
/// </summary>
public class ScreenTransitionController : MonoBehaviour
{
    [SerializeField] public Color mainMenuScreenColor;
    [SerializeField] public Color homeRoomColor;
    [SerializeField] public Color mapColor;
    [SerializeField] public SpriteRenderer cover;
}
