/*
 * Drives the title screen. Start sets up build-specific extras once. OnEnable refreshes the first
 * button's label each time the menu is shown and may wipe progress. Update runs an idle attract
 * video, but only in offline-event builds. Demo builds get a wishlist button that prefers the
 * Steam overlay, a feedback button, and a localized release sign that is retranslated when the
 * locale changes. ResetProgress and RunNewGameOrContinue are public entry points for other
 * components; both read or rebuild the shared save state under RG.data.
 */
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

public class MainMenuManager : MonoBehaviour
{
    /// <summary>
    /// A non-empty message is shown in errorText, and Start then skips every other setup step.
    /// </summary>
    [SerializeField] public string errorMessage;

    [SerializeField] public ButtonController wishlistButton;
    [SerializeField] public ButtonController surveyButton;
    [SerializeField] public ButtonManager mainMenuButtonManager;

    [SerializeField] public TextMeshProUGUI errorText;
    [SerializeField] public GameObject videoPlayer;
    [SerializeField] public GameObject qr;

    /// <summary>
    /// Seconds without a key press while the video is hidden; Update compares it against
    /// inactiveTimerMax.
    /// </summary>
    [SerializeField] public float inactiveTimer;
    [SerializeField] public float inactiveTimerMax;
    /// <summary>
    /// When set, the next OnEnable resets progress in any build type; ResetProgress clears it
    /// again, so the flag acts once.
    /// </summary>
    [SerializeField] public bool doResetProgress;

    [SerializeField] public GameObject fullReleaseSignGo;
    [SerializeField] public TextMeshProUGUI fullReleaseSignText;
    
    
    /// <summary>
    /// Lets OnEnable tell the first activation from later ones.
    /// </summary>
    bool firstTime = true;

    /// <summary>
    /// True once the first branch's opened index has moved past 0 or the first tutorial is done. It
    /// picks both the first button's label and what RunNewGameOrContinue does.
    /// </summary>
    private bool isFirstButtonContinue => RG.data.css.openedLevelIndexes[0] > 0 || RG.data.css.isFirstTutorialFinished;

    private void Start()
    {
        if (errorMessage.Length > 0)
        {
            errorText.text = errorMessage;
            return;
        }

        videoPlayer.SetActive(false);
        qr.SetActive(RG.gm.GAME_BUILD_TYPE == GameManager.GameBuildType.OfflineEvent);
        
        if (RG.gm.GAME_BUILD_TYPE == GameManager.GameBuildType.Demo)
        {
            // Only subscribed in demo builds, so OnLanguageChanged keeps the release sign in the
            // current language.
            LocalizationSettings.SelectedLocaleChanged += OnLanguageChanged;
            fullReleaseSignGo.SetActive(true);
            fullReleaseSignText.text = RG.Trns("ui.release.date");
            
            wishlistButton.gameObject.SetActive(true);
            wishlistButton.buttonAction = () =>
            {
                Debug.Log("open url");
                // With the Steam API initialized, the store page opens in the overlay; otherwise
                // the browser is used.
                if (SteamManager.Initialized)
                {
                    SteamFriends.ActivateGameOverlayToStore(new(RG.expectedSteamAppId), EOverlayToStoreFlag.k_EOverlayToStoreFlag_None);
                    return;
                }
                
                Application.OpenURL("https://store.steampowered.com/app/3688130/Moldwasher/?utm_source=demo_build&utm_campaign=jan_demo&utm_medium=main_screen");
            };
            // The parse result is not checked; whatever color comes out becomes the button's main
            // color.
            ColorUtility.TryParseHtmlString("#6ADBD6", out var wishlistC);
            wishlistButton.mainColor = wishlistC;
            wishlistButton.UpdateTextByKey("button.wishlist");
            
            surveyButton.gameObject.SetActive(true);
            surveyButton.buttonAction = () =>
            {
                Application.OpenURL("https://tally.so/r/VLZJQv");
            };
            ColorUtility.TryParseHtmlString("#AAECE9", out var feedbackC);
            surveyButton.mainColor = feedbackC;
            surveyButton.UpdateTextByKey("button.feedback");
        }
        else
        {
            wishlistButton.gameObject.SetActive(false);
            surveyButton.gameObject.SetActive(false);
            fullReleaseSignGo.SetActive(false);
        }
    }

    private void OnLanguageChanged(Locale locale) => fullReleaseSignText.text = RG.Trns("ui.release.date");

    void Update()
    {
        // Everything in Update is limited to offline-event builds.
        if (RG.gm.GAME_BUILD_TYPE == GameManager.GameBuildType.OfflineEvent)
        {
            if (!videoPlayer.activeSelf)
            {
                // The video opens on the C key, or on Action while the cursor sits in the
                // lower-left region (x below -85 and y below 0).
                if (Input.GetKeyDown(KeyCode.C) || 
                    (RG.input.GetButtonDown(RgInputManager.GameButtonType.Action) &&
                     RG.gm.cursorController.transform.position.x < -85 &&
                     RG.gm.cursorController.transform.position.y < 0))
                {
                    EnableVideoPlayer();
                }
            }
            else if (Input.anyKeyDown && videoPlayer.activeSelf)
            {
                DisableVideoPlayer();
            }

            // The idle timer only advances while the video is hidden, and any key press restarts
            // it from zero.
            if (!videoPlayer.activeSelf)
            {
                inactiveTimer += Time.deltaTime;

                if (Input.anyKeyDown)
                {
                    inactiveTimer = 0;
                }
            }

            // Once past the max, the timer keeps its value while the video plays;
            // DisableVideoPlayer is what zeroes it.
            if (inactiveTimer > inactiveTimerMax)
            {
                EnableVideoPlayer();
            }
        }
    }

    void EnableVideoPlayer()
    {
        // The CRT shader keyword is turned off for the video, and GameManager.isPopupOpened is
        // raised while it shows.
        RG.gm.cameraController.cameraMaterial.DisableKeyword("UNITY_UI_CRT_ENABLED");
        videoPlayer.SetActive(true);
        GameManager.isPopupOpened = true;
    }

    void DisableVideoPlayer()
    {
        // The keyword is restored only when the saved settings_crt is below 0.99, so a setting at
        // 1 leaves it off.
        if (RG.data.saveData.settings_crt < 0.99f)
        {
            RG.gm.cameraController.cameraMaterial.EnableKeyword("UNITY_UI_CRT_ENABLED");
        }

        videoPlayer.SetActive(false);
        GameManager.isPopupOpened = false;
        inactiveTimer = 0;
    }

    private void OnEnable()
    {
        Debug.Log("OnEnable Main menu.");
        // && binds before ||. Offline-event builds therefore reset on every activation after the
        // first, and doResetProgress forces a reset in any build.
        if (RG.gm.GAME_BUILD_TYPE == GameManager.GameBuildType.OfflineEvent && firstTime == false || doResetProgress)
        {
            Debug.Log("Reset progress OnEnable Main menu. doResetProgress " + doResetProgress);
            ResetProgress();
        }
        
        UpdateMainMenuButtonsTexts();
        
        inactiveTimer = 0;
        firstTime = false;
    }

    public void ResetProgress()
    {
        Debug.Log("reset progress");

        // Save slot 0 is deleted and defaults are restored before each subsystem is reset.
        RG.data.DeleteSaveData(0);

        RG.data.SetDefaultValues();
        RG.gm.garageController.ResetGarage();
        RG.gm.homeRoomManager.ResetHomeRoom();
        RG.gm.levelManager.ResetLevelManager();
        RG.gm.levelManager.characterController.ResetCharacter();
        RG.gm.bonusManager.SetOrResetBonuses();
        RG.gm.musicPlayer.ResetMusicPlayer();
        RG.gm.homeRoomManager.tvVhsManager.ResetVcrPlayer();

        doResetProgress = false;
    }

    public void RunNewGameOrContinue()
    {
        if (isFirstButtonContinue)
        {
            // Continue fades from the menu color to the home room color and starts chromatic
            // aberration in the completion callback; a new game plays the intro cut scene instead.
            StartCoroutine(RG.gm.goToSceneWithTransition(
                GameManager.GameScene.TheHomeRoomScene,
                RG.gm.screenTransitionController.mainMenuScreenColor,
                RG.gm.screenTransitionController.homeRoomColor,
                () =>
                {
                    RG.gm.cameraController.StartChromaticAberration();
                }));
        }
        else
        {
            RG.gm.RunCutScene(CutSceneType.Intro);
        }
    }

    public void UpdateMainMenuButtonsTexts()
    {
        // Skipped until the button manager has built its buttons grid.
        if (mainMenuButtonManager.buttons is null)
        {
            return;
        }

        // Only the first button of the first row changes its label.
        mainMenuButtonManager.buttons[0][0].UpdateTextByKey(isFirstButtonContinue ? "button.continue" : "button.new_game");
    }
}
