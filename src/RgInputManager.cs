using UnityEngine;

/// <summary>
/// Maps the game's buttons to the mouse and keys.
/// </summary>
public class RgInputManager : MonoBehaviour
{
    public enum GameButtonType
    {
        Action,
        Back,
        X
    }

    public bool GetButtonDown(GameButtonType button)
    {
        switch (button)
        {
            case GameButtonType.Action:
                return Input.GetMouseButtonDown(0);
            case GameButtonType.Back:
                return Input.GetKeyDown(KeyCode.Escape);
            default:
                return Input.GetKeyDown(KeyCode.X);
        }
    }
}
