using UnityEngine;

/// <summary>
/// A bonus offered in an item picker.
/// </summary>
public class BonusAsPickerItem : MonoBehaviour
{
    [SerializeField] public BonusType bonusType;
    [SerializeField] public TypeOfPickerItem typeOfPickerItem;
    [SerializeField] public int layerStep;
    [SerializeField] public SpriteRenderer spriteRenderer;
}
