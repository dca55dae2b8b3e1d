using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A panel of items: Action on an item takes it out and hands it on; Action outside the panel raises
/// clickOutOfPosition.
/// </summary>
public class ItemPicker : MonoBehaviour
{
    [SerializeField] public List<BonusAsPickerItem> items = new();
    [SerializeField] public bool isLocked;
    [SerializeField] public float itemPickerPanelWidth;
    [SerializeField] public float itemPickerPanelHeight;

    public Action clickOutOfPosition;

    public void CleanItems()
    {
        items.ForEach(item => Destroy(item.gameObject));
        items.Clear();
    }

    public void AddItem(BonusAsPickerItem item) => items.Add(item);

    /// <summary>
    /// Lays the items out in equal slots across the panel, each a layer step above the one before.
    /// There is no motion here, so the items are placed at once either way.
    /// </summary>
    public void UpdateLayersAndMovements(bool instantly)
    {
        for (var i = 0; i < items.Count; i++)
        {
            items[i].transform.position = transform.position + Vector3.right * (itemPickerPanelWidth * ((i + 0.5f) / items.Count - 0.5f));
            items[i].spriteRenderer.sortingOrder = i * items[i].layerStep;
        }
    }

    private void Update()
    {
        if (isLocked || !RG.input.GetButtonDown(RgInputManager.GameButtonType.Action))
        {
            return;
        }

        var cursorPosition = RG.gm.cursor.transform.position;
        var offset = cursorPosition - transform.position;
        if (Math.Abs(offset.x) > itemPickerPanelWidth / 2 || Math.Abs(offset.y) > itemPickerPanelHeight / 2)
        {
            clickOutOfPosition?.Invoke();
            return;
        }

        var item = items.Find(i => Math.Abs(i.transform.position.x - cursorPosition.x) <= itemPickerPanelWidth / items.Count / 2);
        if (item == null)
        {
            return;
        }

        items.Remove(item);
        Destroy(item.gameObject);
        if (item.typeOfPickerItem == TypeOfPickerItem.CdDisc)
        {
            RG.gm.musicPlayer.PlayCd(item.bonusType);
        }

        UpdateLayersAndMovements(true);
    }
}
