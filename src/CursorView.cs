/*
 * Switches the cursor's single renderer between a default sprite and a pointing sprite; GameStart
 * sets the default to the starting sprite.
 */
using UnityEngine;

public class CursorView : MonoBehaviour
{
    [SerializeField] public SpriteRenderer spriteRenderer;
    [SerializeField] public Sprite defaultSprite;
    [SerializeField] public Sprite pointSprite;

    public void SetPointSprite() => spriteRenderer.sprite = pointSprite;

    public void SetDefaultSprite() => spriteRenderer.sprite = defaultSprite;
}
