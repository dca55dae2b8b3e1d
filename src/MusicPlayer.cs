/*
 * Switches room music between a level ambience track and collected CD tracks, and runs the item
 * picker used to choose a CD. PlayLevelAmbience records the ambience and plays it only when no CD
 * is active. PlayCd takes over the music, and Update falls back to the ambience once the CD track
 * stops. BonusType.StickerEgg marks "no CD track" in currentCdTrackBonusType. EnableCdPicker fills
 * the picker from availableCdDisc, leaving out the track already playing, and DisableCdPicker or a
 * click outside closes it.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    /// <summary>
    /// True while a CD track, rather than the ambience, owns the music.
    /// </summary>
    public bool isCdPlayer;
    
    public MusicTrackTypes.MusicTrackType currentAmbienceTrack;
    public BonusType currentCdTrackBonusType;
    
    public ItemPicker itemPickerForCds;
    
    public GameObject cdForPickerPrefab;

    /// <summary>
    /// One entry per AddCd call, duplicates included; ResetMusicPlayer empties it.
    /// </summary>
    public System.Collections.Generic.List<BonusType> availableCdDisc;

    void Start()
    {
        availableCdDisc = new System.Collections.Generic.List<BonusType>();
        
        // A click outside the picker closes it.
        itemPickerForCds.clickOutOfPosition += OnCdPickerClickOutOfPosition;
    }

    public void PlayLevelAmbience(MusicTrackTypes.MusicTrackType musicTrackType)
    {
        currentAmbienceTrack = musicTrackType;
        // While a CD plays, only the ambience choice is stored; Update plays it after the CD ends.
        if (!isCdPlayer)
        {
            RG.sound.PlayMusic(musicTrackType);
            currentCdTrackBonusType = BonusType.StickerEgg;
        }
    }

    public void AddCd(BonusType bonusType)
    {
        // Creates the list if AddCd runs before Start.
        availableCdDisc ??= new System.Collections.Generic.List<BonusType>();
        availableCdDisc.Add(bonusType);
    }

    public void ResetMusicPlayer()
    {
        itemPickerForCds.CleanItems();
        availableCdDisc = new System.Collections.Generic.List<BonusType>();
    }
    
    public void PlayCd(BonusType bonusType, bool playOnly = false)
    {
        // The playing CD was left out of the open picker, so it is put back before switching. With
        // a single disc and no CD playing, the picker is instead locked and closed after 1.1
        // seconds.
        if (itemPickerForCds.gameObject.activeSelf && currentCdTrackBonusType != BonusType.StickerEgg)
        {
            AddCdToPicker(currentCdTrackBonusType);
        }
        else if (itemPickerForCds.gameObject.activeSelf && availableCdDisc.Count == 1)
        {
            itemPickerForCds.isLocked = true;
            StartCoroutine(closePickerForAWhile());
        }
        
        var musicType = GetMusicByBonus(bonusType);
        isCdPlayer = true;
        currentCdTrackBonusType = bonusType;
        RG.sound.PlayMusic(musicType);

        // Each CD counts once in playedCds; the fifth distinct one unlocks the achievement.
        if (!RG.data.css.playedCds.Contains((int)bonusType))
        {
            RG.data.css.playedCds.Add((int) bonusType);
            if (RG.data.css.playedCds.Count >= 5)
            {
                RG.achievements.SetAchievementToServices(AchievementTypes.AchievementType.PLAY_5_CDS);
            }
        }
    }

    public bool EnableCdPicker()
    {
        // Returns false without change when the picker is already open; plays the wrong sound and
        // returns false when no disc is owned.
        if (itemPickerForCds.gameObject.activeSelf)
        {
            return false;
        }

        if (availableCdDisc.Count > 0)
        {
            itemPickerForCds.CleanItems();

            availableCdDisc.ForEach(cd =>
            {
                if (!isCdPlayer || currentCdTrackBonusType != cd) // do not add current track to picker
                {
                    AddCdToPicker(cd);
                }
            });

            // When the only disc is the one playing, the CD stops, the ambience resumes and the
            // disc goes into the picker so it can be chosen again.
            if (availableCdDisc.Count == 1 && currentCdTrackBonusType == availableCdDisc[0])
            {
                RG.sound.PlayMusic(currentAmbienceTrack);
                isCdPlayer = false;
                AddCdToPicker(currentCdTrackBonusType);
                currentCdTrackBonusType = BonusType.StickerEgg;
            }

            // Panel width follows the item count: one gives 50, two or three give 100, four gives
            // 150, and anything else 200.
            switch (itemPickerForCds.items.Count)
            {
                case 1:
                    itemPickerForCds.itemPickerPanelWidth = 50;
                    break;
                case 2:
                    itemPickerForCds.itemPickerPanelWidth = 100;
                    break;
                case 3:
                    itemPickerForCds.itemPickerPanelWidth = 100;
                    break;
                case 4:
                    itemPickerForCds.itemPickerPanelWidth = 150;
                    break;
                default:
                    itemPickerForCds.itemPickerPanelWidth = 200;
                    break;
            }

            // The picker opens locked and accepts input 0.5 seconds later, through
            // enablePickerForAWhile.
            itemPickerForCds.isLocked = true;
            itemPickerForCds.gameObject.SetActive(true);
            StartCoroutine(enablePickerForAWhile());
            
            itemPickerForCds.UpdateLayersAndMovements(true);
            Debug.Log("UpdateLayersAndMovements(true) - cd start");
            
            return true;
        }

        RG.sound.PlaySound(SoundTypes.SoundType.Wrong);
        return false;
    }
    
    private System.Collections.IEnumerator enablePickerForAWhile()
    {
        yield return new WaitForSeconds(0.5f);
        itemPickerForCds.isLocked = false;
    }

    private System.Collections.IEnumerator closePickerForAWhile()
    {
        yield return new WaitForSeconds(1.1f);
        DisableCdPicker();
    }

    private void OnCdPickerClickOutOfPosition() => DisableCdPicker();

    public void DisableCdPicker()
    {
        if (!itemPickerForCds.gameObject.activeSelf)
        {
            return;
        }
        
        // Closing also resets the home room status to None.
        GameManager.hrManager.currentRoomStatusType = RoomStatusType.None;
        itemPickerForCds.gameObject.SetActive(false);
    }

    private void AddCdToPicker(BonusType bonusType)
    {
        // Created at a fixed spot, then parented under the picker with layer step 4 before being
        // handed to AddItem.
        var itemGo = Instantiate(cdForPickerPrefab, new Vector3(100, -300), Quaternion.identity);
        
        var bap = itemGo.GetComponent<BonusAsPickerItem>();
        bap.bonusType = bonusType;
        bap.typeOfPickerItem = TypeOfPickerItem.CdDisc;

        itemGo.transform.parent = itemPickerForCds.transform;
        bap.layerStep = 4;
        
        itemPickerForCds.AddItem(bap);
    }

    void Update()
    {
        // When the CD track has stopped, with the music setting not at 0, the ambience takes back
        // over and the CD marker is cleared.
        if (isCdPlayer && RG.data.settingsMusic != 0 && !RG.sound.IsCurrentMusicPlaying())
        {
            isCdPlayer = false;
            currentCdTrackBonusType = BonusType.StickerEgg;
            RG.sound.PlayMusic(currentAmbienceTrack);
        }
    }

    /// <summary>
    /// Unmapped bonus types log an error and return MusicTrackType.None.
    /// </summary>
    private MusicTrackTypes.MusicTrackType GetMusicByBonus(BonusType bonusType)
    {
        switch (bonusType)
        {
            case BonusType.CdDiscJunglePs1:
                return MusicTrackTypes.MusicTrackType.MusicCdPs1;

            case BonusType.CdDiscChillVol1:
                return MusicTrackTypes.MusicTrackType.MusicCdLoFi1;

            case BonusType.CdDiscChillVol2:
                return MusicTrackTypes.MusicTrackType.MusicCdLoFi2;

            case BonusType.CdDisc3WOH:
                return MusicTrackTypes.MusicTrackType.MusicCdChillWave;

            case BonusType.CdDiscOtherCdR:
                return MusicTrackTypes.MusicTrackType.MusicCdNorp;

            case BonusType.CdDiscJazzhop:
                return MusicTrackTypes.MusicTrackType.MusicCdJazzhop;

            case BonusType.CdDiscAmbient1:
                return MusicTrackTypes.MusicTrackType.MusicCdAmbient1;

            case BonusType.CdDiscAmbient2:
                return MusicTrackTypes.MusicTrackType.MusicCdAmbient2;

            case BonusType.CdDiscPiano:
                return MusicTrackTypes.MusicTrackType.MusicCdPiano;

            case BonusType.CdDiscPressure:
                return MusicTrackTypes.MusicTrackType.MusicCdPressure;
            default:
                Debug.LogError("wrong bonus or no music for this " + bonusType);
                return MusicTrackTypes.MusicTrackType.None;
        }
    }
}
