using UnityEngine;

/// <summary>
/// The menu's buttons, row by row.
/// </summary>
public class ButtonManager : MonoBehaviour
{
    public ButtonController[][] buttons;
}
