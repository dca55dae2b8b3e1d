using System;
using TMPro;
using UnityEngine;

/// <summary>
/// A button that runs its action when Action is pressed with the cursor over its area.
/// </summary>
public class ButtonController : MonoBehaviour
{
    [SerializeField] public SpriteRenderer spriteRenderer;
    [SerializeField] public TextMeshProUGUI text;
    [SerializeField] public Vector3 size;

    public Action buttonAction;

    /// <summary>
    /// The tint of the button's sprite.
    /// </summary>
    public Color mainColor
    {
        get => spriteRenderer.color;
        set => spriteRenderer.color = value;
    }

    public void UpdateTextByKey(string key) => text.text = RG.Trns(key);

    private void Update()
    {
        if (GameManager.isTransitionBlock || !RG.input.GetButtonDown(RgInputManager.GameButtonType.Action))
        {
            return;
        }

        var offset = RG.gm.cursor.transform.position - transform.position;
        if (Math.Abs(offset.x) <= size.x / 2 && Math.Abs(offset.y) <= size.y / 2)
        {
            buttonAction();
        }
    }
}
