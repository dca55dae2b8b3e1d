/*
 * One point on the mission map. Its selected flag is the active state of its selection mark.
 * InitMissionPoint names the object from the branch passed in and the point's own levelIndex
 * field, then chooses a sprite.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// One level's point on the mission map.
/// </summary>
public class MissionPointController : MonoBehaviour
{
    [SerializeField] public int levelBranch;
    [SerializeField] public int levelIndex;
    [SerializeField] public TextMeshProUGUI debugLevelText;
    [SerializeField] public SpriteRenderer spriteRenderer;
    [SerializeField] public GameObject selectionMark;
    [SerializeField] public Sprite lockedSprite;
    [SerializeField] public Sprite playedSprite;
    [SerializeField] public Sprite openSprite;

    public bool isSelected
    {
        get => selectionMark.activeSelf;
        set => selectionMark.SetActive(value);
    }

    public void InitMissionPoint(int branch, bool isLocked, bool isPlayed)
    {
        gameObject.name = "MissionPoint " + branch + "-" + levelIndex;
        // Locked wins over played: a point that is both locked and played shows lockedSprite.
        spriteRenderer.sprite = isLocked ? lockedSprite : isPlayed ? playedSprite : openSprite;
    }
}
