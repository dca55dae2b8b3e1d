using UnityEngine;

/// <summary>
/// The cursor follows the mouse.
/// </summary>
public class CursorController : MonoBehaviour
{
    [SerializeField] public CursorView cursorView;

    private void Update() => transform.position = Input.mousePosition;
}
