/*
 * Shows the mission map. OnOpen rebuilds one mission point per reachable level, Update maps cursor
 * position and button presses to actions, and OnSelectedMissionPointsUpdate fills the side panel
 * for the chosen point. Which levels appear comes from RG.data.css.openedLevelIndexes and
 * GetCountOfOpenedBranches. Whether a point is locked, and whether the OK button shows, depends on
 * tool availability from toolTypesRequired for branches below 5 or toolTypesRequiredForCombo for
 * branches 5 and up; the garage point is gated by owned garage packs instead. The selection is
 * kept both as an index into missionPointControllers and as a branch/level pair. Update reads
 * missionPointControllers, which only OnOpen creates.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

public class MissionManager : MonoBehaviour
{
    [FormerlySerializedAs("textMission")] [SerializeField] public TextMeshProUGUI textMissionBody;
    [SerializeField] public TextMeshProUGUI textMissionReward;
    [SerializeField] public TextMeshProUGUI textCash;
    [SerializeField] public TextMeshProUGUI textRequiredTools;
    [SerializeField] public SpriteRenderer guyIconSpriteRenderer;
    
    [SerializeField] public GameObject rewardMoneyPanel;

    [SerializeField] public SpriteRenderer toolsRequiredSr;
    [SerializeField] public SpriteRenderer toolsRequiredSr1;
    [SerializeField] public SpriteRenderer toolsRequiredSr2;
    [SerializeField] public SpriteRenderer okButton;
    /// <summary>
    /// Indexed by branch id; read only for branches below 5.
    /// </summary>
    [SerializeField] public List<ToolTypes.ToolType> toolTypesRequired;
    /// <summary>
    /// Indexed by level index, not branch; each entry holds two or three tools and is read for
    /// branches 5 and up.
    /// </summary>
    [SerializeField] public List<ToolTypeList> toolTypesRequiredForCombo;

    [SerializeField] public GameObject missionPointGo;

    /// <summary>
    /// x is the branch and y the level index of the chosen point; (-1,-1) means nothing is chosen.
    /// </summary>
    [SerializeField] public Vector2Int selectedMissionBranchAndIndex;

    /// <summary>
    /// Index 0 is the OK sprite for a new mission and index 1 the one for a replay.
    /// </summary>
    [SerializeField] public List<Sprite> buttonSprites;
    [SerializeField] public bool isReplay;

    /// <summary>
    /// Set by OnSelectedMissionPointsUpdate; it gates the X shortcut, the "go" hot spot and the OK
    /// button.
    /// </summary>
    private bool isCurrentBranchAvailable;

    /// <summary>
    /// Index into missionPointControllers, or -1 when nothing is selected.
    /// </summary>
    private int selectedMissionPointIndex;

    private List<MissionPointController> missionPointControllers; 

    private void Update()
    {
        // All input is ignored during a scene transition.
        if (GameManager.isTransitionBlock)
        {
            return;
        }
        
        // Back leaves the map at any time; X acts as a shortcut for the OK button when the branch
        // is available.
        if (RG.input.GetButtonDown(RgInputManager.GameButtonType.Back))
        {
            OnEscape();
        }

        if (RG.input.GetButtonDown(RgInputManager.GameButtonType.X))
        {
            if (isCurrentBranchAvailable)
            {
                RunSelectedMission();
            }
        }

        // posName records what the cursor is over. Later assignments win, so a nearby unselected
        // point beats the exit rectangle, which beats the go rectangle.
        string posName = "";

        var cursorPosition = GameManager.instance.cursor.transform.position;

        // The go rectangle only counts when the current branch can be played.
        if (isCurrentBranchAvailable &&
            131 < cursorPosition.x && cursorPosition.x < 175 && 
            -94 < cursorPosition.y && cursorPosition.y < -72)
        {
            posName = "go";
        }

        if (150 < cursorPosition.x && cursorPosition.x < 176 && 
            82 < cursorPosition.y && cursorPosition.y < 104)
        {
            posName = "exit";
        }

        // Finds the nearest point within a squared distance of 111 (about 10.5 units) of a spot 3
        // units right of the cursor. The 9000 start exceeds any accepted distance, so the first
        // hit always becomes the candidate. Example: points at squared distances 50 and 30 leave
        // minIndex on the second one.
        var minSqrDist = 9000f;
        var minIndex = -1;
        for (int i = 0; i < missionPointControllers.Count; i++)
        {
            var sqrDistance = (missionPointControllers[i].gameObject.transform.position - (cursorPosition + Vector3.right * 3)).sqrMagnitude;
            if (sqrDistance < 111f)
            {
                if (sqrDistance < minSqrDist)
                {
                    minIndex = i;
                    minSqrDist = sqrDistance;
                }
            }
        }

        // Hovering the already selected point yields no "branch", so clicking it again does
        // nothing.
        if (minIndex > -1)
        {
            if (selectedMissionPointIndex != minIndex)
            {
                posName = "branch";
            }
        }

        if (RG.input.GetButtonDown(RgInputManager.GameButtonType.Action) && GameManager.isTransitionBlock == false)
        {
            if (posName == "go")
            {
                RunSelectedMission();
            }
            else if (posName == "branch")
            {
                // Clicking another point plays a click, moves the selection and refreshes the
                // panel.
                RG.sound.PlaySound(SoundTypes.SoundType.Click);
                
                selectedMissionPointIndex = minIndex;

                OnSelectedMissionPointsUpdate();
            }
            else if (posName == "exit")
            {
                OnEscape();
            }
        }
        
        // Any hot spot switches the cursor to its pointing sprite.
        if (posName.Length > 0)
        {
            GameManager.instance.levelManager.cursorController.cursorView.SetPointSprite();
        }
        else
        {
            GameManager.instance.levelManager.cursorController.cursorView.SetDefaultSprite();
        }
    }

    public void OnOpen()
    {
        Helper.UnityDebugOfListOfSimpleObjects(RG.data.css.openedLevelIndexes, "opened levels");
        
        // Points from an earlier opening are destroyed before new ones are built, so reopening
        // does not duplicate them.
        missionPointControllers?.ForEach(mpc => Destroy(mpc.gameObject));

        missionPointControllers = new List<MissionPointController>();
        isCurrentBranchAvailable = false;
        selectedMissionPointIndex = -1;
        selectedMissionBranchAndIndex = new Vector2Int(-1, -1);

        // Branches are visited in order up to the opened count. Within each, levels 0 through that
        // branch's opened index are placed, inclusive, and any index beyond the branch's level
        // list is skipped. Example: openedLevelIndexes[0] = 3, with at least four levels in branch
        // 0, gives points for levels 0 to 3 there.
        var countOfBranches = GetCountOfOpenedBranches();

        for (int branchId = 0; branchId < countOfBranches; branchId++)
        {
            for (int levelIndex = 0; levelIndex <= RG.data.css.openedLevelIndexes[branchId]; levelIndex++)
            {
                var allLevelTypes = RG.gm.levelTypes.GetAllLevelTypes();
                if (allLevelTypes[branchId].Count > levelIndex)
                {
                    var go = Instantiate(missionPointGo, new Vector3(), Quaternion.identity);
                    var mpc = go.GetComponent<MissionPointController>();
                    missionPointControllers.Add(mpc);

                    mpc.levelBranch = branchId;
                    go.transform.parent = transform;
                    mpc.levelIndex = levelIndex;

                    // With all branches available, each point gets a debug label: the level
                    // number, a branch letter and the localized level name, or just the localized
                    // garage name for branch 2. Example: branch 1, level index 0 gives "1a "
                    // followed by the name.
                    if (RG.gm.allLevelBranchesAreAvailable)
                    {
                        var branchLetter = branchId switch
                        {
                            0 => "",
                            1 => "a",
                            2 => RG.Trns("level.garage"),
                            3 => "b",
                            4 => "c",
                            5 => "d",
                            6 => "e",
                            _ => "",
                        };

                        mpc.debugLevelText.text = branchId != 2 ? (levelIndex + 1).ToString() + branchLetter + " " + RG.Trns("level." + allLevelTypes[branchId][levelIndex].ToString().ToLower() + ".name") : RG.Trns("level.garage");
                    }

                    // Scans every level definition for the one matching this point's level type;
                    // the match places the point at its missionPoint and decides the lock.
                    var isLocked = false;
                    GameManager.instance.levelTypes.levels.ForEach(level =>
                    {
                        if (level.levelType == allLevelTypes[branchId][levelIndex])
                        {
                            var tool = toolTypesRequired[branchId];
                            var toolAvailable = ToolTypes.IsToolTypeAvailable(tool);
                            
                            // Branches 5 and up need every tool of the level's combo entry; any
                            // count other than two is read as three tools.
                            if (branchId >= 5)
                            {
                                if (toolTypesRequiredForCombo[levelIndex].tools.Count == 2)
                                {
                                    var tool0 = toolTypesRequiredForCombo[levelIndex].tools[0];
                                    var tool0Available = ToolTypes.IsToolTypeAvailable(tool0);
                                    
                                    var tool1 = toolTypesRequiredForCombo[levelIndex].tools[1];
                                    var tool1Available = ToolTypes.IsToolTypeAvailable(tool1);

                                    toolAvailable = tool0Available && tool1Available;
                                }
                                else
                                {
                                    var tool0 = toolTypesRequiredForCombo[levelIndex].tools[0];
                                    var tool0Available = ToolTypes.IsToolTypeAvailable(tool0);
                                    
                                    var tool1 = toolTypesRequiredForCombo[levelIndex].tools[1];
                                    var tool1Available = ToolTypes.IsToolTypeAvailable(tool1);
                                    
                                    var tool2 = toolTypesRequiredForCombo[levelIndex].tools[2];
                                    var tool2Available = ToolTypes.IsToolTypeAvailable(tool2);

                                    toolAvailable = tool1Available && tool2Available && tool0Available;
                                }
                            }

                            // The garage branch ignores tools and opens once any garage pack is
                            // owned.
                            var isOpened = branchId == 2 
                                ? RG.data.css.availableGaragePacks.Count > 0 
                                : toolAvailable;

                            go.transform.position = level.missionPoint;

                            isLocked = !isOpened;
                        }
                    });
                    // The last argument is true for every level other than the branch's latest
                    // opened one, the same test that sets isReplay.
                    mpc.InitMissionPoint(branchId, isLocked, RG.data.css.openedLevelIndexes[branchId] != levelIndex);
                }
            }
        }
        
        // Starts with nothing selected, so the panel shows the default prompt.
        OnSelectedMissionPointsUpdate();
    }

    public void OnEscape()
    {
        // Clears the selection held by RG.gm.missionManager before leaving for the home room.
        RG.gm.missionManager.selectedMissionBranchAndIndex = new Vector2Int(-1, -1);
        RG.gm.GoToScene(GameManager.GameScene.TheHomeRoomScene);
    }

    private void OnSelectedMissionPointsUpdate()
    {
        // With no selection, the panel is blanked, the OK button hidden and the first fridge
        // level's mission guy shown.
        if (selectedMissionPointIndex == -1)
        {
            rewardMoneyPanel.SetActive(false);
            okButton.gameObject.SetActive(false);
            toolsRequiredSr.sprite = null;
            toolsRequiredSr1.sprite = null;
            toolsRequiredSr2.sprite = null;
            guyIconSpriteRenderer.sprite = GameManager.instance.levelTypes.levels.Find(level => level.levelType == LevelType.FridgeLevel1).missionGuy;
            textMissionReward.text = "";

            // Demo, main demo and offline-event builds show a thanks message instead of the select
            // prompt when IsBranchHaveLevels(…, true) is false for branches 0 and 1 and no garage
            // pack is owned.
            if (!(RG.gm.IsBranchHaveLevels(0, true) || RG.gm.IsBranchHaveLevels(1, true) || (RG.data.css.availableGaragePacks.Count > 0)))
            {
                switch (GameManager.instance.GAME_BUILD_TYPE)
                {
                    case GameManager.GameBuildType.Demo:
                    case GameManager.GameBuildType.MainSkuDemo:
                    case GameManager.GameBuildType.OfflineEvent:
                        // The ?? keeps the text non-null if the lookup returns null.
                        textMissionBody.text = RG.Trns("mission.thanks") ?? "";
                        break;
                    default:
                        textMissionBody.text = RG.Trns("mission.select");
                        break;
                }
            }
            else
            {
                textMissionBody.text = RG.Trns("mission.select");
            }

            textRequiredTools.text = "";
            return;
        }

        textRequiredTools.text = RG.Trns("mission.required_tools") + ":";

        // Converts the index into a branch/level pair and moves the selected flag to that single
        // point.
        selectedMissionBranchAndIndex = new Vector2Int(missionPointControllers[selectedMissionPointIndex].levelBranch, missionPointControllers[selectedMissionPointIndex].levelIndex);
        
        missionPointControllers.ForEach(mpc => mpc.isSelected = false);
        missionPointControllers[selectedMissionPointIndex].isSelected = true;

        var currentLevelType = GameManager.instance.currentLevelType;

        // The reward panel is hidden only for branch 0 levels 0 and 2. Example: (0,1) and (3,0)
        // show it, while (0,2) hides it.
        rewardMoneyPanel.SetActive(selectedMissionBranchAndIndex.x != 0 || (selectedMissionBranchAndIndex.y != 0 && selectedMissionBranchAndIndex.y != 2));

        var isToolAvailable = false;
        
        // Branches below 5 show one big sprite for their single tool, tinted translucent red when
        // the tool is missing.
        if (selectedMissionBranchAndIndex.x < 5)
        {
            var tool = toolTypesRequired[selectedMissionBranchAndIndex.x];
            isToolAvailable = ToolTypes.IsToolTypeAvailable(tool);
            
            toolsRequiredSr.sprite = GameManager.spriteCollections.toolSpritesBig[(int)tool];
            toolsRequiredSr.color = isToolAvailable ? Color.white : new Color(1f, 0, 0, 0.645f);
            
            toolsRequiredSr1.sprite = null;
            toolsRequiredSr2.sprite = null;
        }
        else
        {
            // Combo branches use the small sprites. Two tools fill the second and third slots and
            // three fill all slots, each tinted red when missing, and the mission needs all of
            // them.
            if (toolTypesRequiredForCombo[selectedMissionBranchAndIndex.y].tools.Count == 2)
            {
                var tool0 = toolTypesRequiredForCombo[selectedMissionBranchAndIndex.y].tools[0];
                var tool0Available = ToolTypes.IsToolTypeAvailable(tool0);
            
                var tool1 = toolTypesRequiredForCombo[selectedMissionBranchAndIndex.y].tools[1];
                var tool1Available = ToolTypes.IsToolTypeAvailable(tool1);

                toolsRequiredSr.sprite = null;
                
                toolsRequiredSr1.sprite = GameManager.spriteCollections.toolSprites[(int)tool0];
                toolsRequiredSr2.sprite = GameManager.spriteCollections.toolSprites[(int)tool1];
                
                toolsRequiredSr1.color = tool0Available ? Color.white : new Color(1f, 0, 0, 0.645f);
                toolsRequiredSr2.color = tool1Available ? Color.white : new Color(1f, 0, 0, 0.645f);
                
                isToolAvailable = tool0Available && tool1Available;
            }
            else
            {
                var tool0 = toolTypesRequiredForCombo[selectedMissionBranchAndIndex.y].tools[0];
                var tool0Available = ToolTypes.IsToolTypeAvailable(tool0);
            
                var tool1 = toolTypesRequiredForCombo[selectedMissionBranchAndIndex.y].tools[1];
                var tool1Available = ToolTypes.IsToolTypeAvailable(tool1);
                
                var tool2 = toolTypesRequiredForCombo[selectedMissionBranchAndIndex.y].tools[2];
                var tool2Available = ToolTypes.IsToolTypeAvailable(tool2);
                
                toolsRequiredSr.sprite = GameManager.spriteCollections.toolSprites[(int)tool0];
                toolsRequiredSr1.sprite = GameManager.spriteCollections.toolSprites[(int)tool1];
                toolsRequiredSr2.sprite = GameManager.spriteCollections.toolSprites[(int)tool2];
                
                toolsRequiredSr.color = tool0Available ? Color.white : new Color(1f, 0, 0, 0.645f);
                toolsRequiredSr1.color = tool1Available ? Color.white : new Color(1f, 0, 0, 0.645f);
                toolsRequiredSr2.color = tool2Available ? Color.white : new Color(1f, 0, 0, 0.645f);
                
                isToolAvailable = tool1Available && tool2Available && tool0Available;
            }
        }


        


        // Availability follows the point just chosen (GameManager.currentLevelType);
        // garage availability depends only on owning packs.
        isCurrentBranchAvailable = currentLevelType == LevelType.Garage ? 
            RG.data.css.availableGaragePacks.Count > 0 : 
            isToolAvailable;
        
        okButton.gameObject.SetActive(isCurrentBranchAvailable);

        // A level other than the branch's latest opened one counts as a replay.
        isReplay = RG.data.css.openedLevelIndexes[selectedMissionBranchAndIndex.x] != selectedMissionBranchAndIndex.y;

        // The sprite only changes when the button is shown.
        if (isCurrentBranchAvailable)
        {
            okButton.sprite = buttonSprites[isReplay ? 1 : 0];
        }

        textMissionReward.text = "";

        // Body and reward texts come from the level matching currentLevelType, prefixed by
        // AdditionalMissionText. The garage shows a no-orders note until a pack is owned.
        GameManager.instance.levelTypes.levels.ForEach(level =>
        {
            if (level.levelType == currentLevelType)
            {
                var strings = AdditionalMissionText();
                if (currentLevelType == LevelType.Garage)
                {
                    if (RG.data.css.availableGaragePacks.Count == 0)
                    {
                        textMissionReward.text = strings[1];
                        textMissionBody.text = strings[0] + RG.Trns("mission.no_orders");
                    }
                    else
                    {
                        textMissionReward.text = strings[1];
                        textMissionBody.text = strings[0] + RG.Trns("level." + currentLevelType.ToString().ToLower() + ".mission");
                    }
                }
                else
                {
                    textMissionReward.text = strings[1];
                    textMissionBody.text = strings[0] + RG.Trns("level." + currentLevelType.ToString().ToLower() + ".mission");
                }

                // A zero amount becomes an empty string. Example: 50 fresh cash and 0 coins print
                // "50", then a line break, then nothing.
                textCash.text = (level.missionFreshCash == 0 ? "" : level.missionFreshCash) + 
                                "\n" + 
                                (level.missionCoins == 0 ? "" : level.missionCoins);
                
                guyIconSpriteRenderer.sprite = level.missionGuy;
            }
        });
    }

    private void RunSelectedMission()
    {
        RG.sound.PlaySound(SoundTypes.SoundType.Click3);
        // Fades from the map color to black into the gameplay scene and starts chromatic
        // aberration when done.
        StartCoroutine(GameManager.instance.goToSceneWithTransition(
            GameManager.GameScene.LevelGameplayScene,
            GameManager.instance.screenTransitionController.mapColor,
            Color.black,
            () =>
            {
                RG.gm.cameraController.StartChromaticAberration();
            }));
    }

    /// <summary>
    /// Always returns exactly two strings: index 0 is a prefix for the mission body and index 1 the
    /// reward text. Extra text exists only for branch 0 levels 0 to 2, read from
    /// RG.gm.selectedBranchAndIndex.
    /// </summary>
    private List<string> AdditionalMissionText()
    {
        var r = new List<string>();

        if (RG.gm.selectedBranchAndIndex.x == 0)
        {
            switch (RG.gm.selectedBranchAndIndex.y)
            {
                case 0:
                    r.Add("");
                    r.Add(RG.Trns("mission.reward") + ":\n" + RG.Trns("mission.lofi") + "\n\n");
                    break;

                case 1:
                    r.Add(RG.Trns("mission.sausage") + " ");
                    r.Add("");
                    break;

                case 2:
                    r.Add("");
                    r.Add(RG.Trns("mission.reward") + ":\n" + RG.Trns("mission.media") + "\n\n");
                    break;
            }
        }

        // Every other pair gets two empty strings.
        if (r.Count == 0)
        {
            r.Add("");
            r.Add("");
        }

        return r;
    }

    /// <summary>
    /// Maps progress on branch 0 to the number of branches shown: below 3 gives 1, below 5 gives 2,
    /// below 9 gives 3, below 13 gives 4, below 15 gives 5, otherwise 6. All branches available
    /// also gives 6. Example: openedLevelIndexes[0] = 10 shows four branches.
    /// </summary>
    private int GetCountOfOpenedBranches()
    {
        if (GameManager.instance.allLevelBranchesAreAvailable)
        {
            return 6;
        }
        
        if (RG.data.css.openedLevelIndexes[0] < 3)
        {
            return 1;
        }
        
        if (RG.data.css.openedLevelIndexes[0] < 5)
        {
            return 2;
        }
        
        if (RG.data.css.openedLevelIndexes[0] < 9)
        {
            return 3;
        }
        
        if (RG.data.css.openedLevelIndexes[0] < 13)
        {
            return 4;
        }
        
        if (RG.data.css.openedLevelIndexes[0] < 15)
        {
            return 5;
        }

        return 6;
    }

    /// <summary>
    /// Serializable so the inspector can edit the per-level tool combos.
    /// </summary>
    [Serializable]
    public class ToolTypeList
    {
        public List<ToolTypes.ToolType> tools;
    }
}
