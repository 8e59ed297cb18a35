/*
 * Button handlers for the home, game-over, pause and exit screens. They start or replay a round,
 * toggle sound, open store pages, share, and show the leaderboard and achievement screens through
 * GPGSManager. Round state lives in GameManager's static flags and in the UserSaveData singleton,
 * which these handlers read and change. Pausing freezes time and picks at random between one exit
 * panel and two promotion panels; the No button or a second pause undoes it.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class IconAction : MonoBehaviour {

    public CameraShake camShake;
    public GameObject GameExitUI;

    public GameObject CrossExitUI;
    public UISprite sprCrossExitBG;

    public GameObject HomeUI;
    public GameObject GameOverUI;

    public GameObject Tutorial;

    public UISprite Home_sprSound;
    public UISprite GameOver_sprSound;

    string strCross1 = "CrossExit_1";
    string strCross2 = "CrossExit_2";

    string strMaldivesBI = "com.GalnoTia.MaldivesFighter";
    string strPilotBI = "com.SelriMex.PilotExtreme";


    // Use this for initialization
    void Start () {
        Debug.Log("InconAction");
        InitIcon();

	}
	
	// Update is called once per frame
	void Update () {
        
	}
    /// <summary>
    /// A round starts only when the saved tutorial flag is true; otherwise the tutorial panel is
    /// shown and bGameOver is left as it was.
    /// </summary>
    public void OnGamePlay(MainGame script)
    {
        if (MonoSingleton<UserSaveData>.instance.GetTutorial())
        {
            script.LineEffect.enabled = true;
            HomeUI.SetActive(false);
            GameManager.bGameOver = false;
        }
        else
        {
            Tutorial.SetActive(true);
        }
    }

    public void OnGamePause()
    {
        setExitCross();
    }

    public void OnHome()
    {
        HomeUI.SetActive(true);
        GameOverUI.SetActive(false);
    }

    /// <summary>
    /// GameManager, StageData and MainGame are reset before bGameOver is cleared, so the board is
    /// empty when play resumes.
    /// </summary>
    public void OnReplayGame(MainGame script)
    {
        GameManager.instance.GameManagerReset();
        StageData.instance.StageDataReset();
        script.MainGameReset();
        script.LineEffect.enabled = true;
        GameManager.bGameOver = false;
        GameOverUI.SetActive(false);
    }

    public void OnGameExit_Yes()
    {
        Application.Quit();
    }

    /// <summary>
    /// Undoes a pause: hides both panels, clears bOnExit and restores the time scale that
    /// setExitCross set to 0.
    /// </summary>
    public void OnGameExit_No()
    {
        GameExitUI.SetActive(false);
        CrossExitUI.SetActive(false);

        Defines.bOnExit = false;
        Time.timeScale = 1;
    }

    public void OnCrossExit_Link()
    {
        Application.OpenURL("market://details?id=" + Defines.strBundleIdentifier);
    }

    public void OnShare()
    {
        AndroidManager.GetInstance().CallJavaFunc("ShareText", Defines.strUrl);
    }

    public void OnReview()
    {
        Application.OpenURL("market://details?id=com.GalnoTia.TouchBox");
    }

    /// <summary>
    /// Flips the saved sound setting, switches both sound icons to match, and reapplies the new
    /// setting to every box's sound.
    /// </summary>
    public void OnSoundChage()
    {
        
        if (MonoSingleton<UserSaveData>.instance.GetSound())
        {
            Home_sprSound.spriteName = "Icon_Sound_Off";
            GameOver_sprSound.spriteName = "Icon_Sound_Off";
            MonoSingleton<UserSaveData>.instance.SetSound(false);
            MonoSingleton<GameManager>.instance.SetSoundAllOnOff(MonoSingleton<UserSaveData>.instance.GetSound());
        }
        else
        {
            Home_sprSound.spriteName = "Icon_Sound_On";
            GameOver_sprSound.spriteName = "Icon_Sound_On";
            MonoSingleton<UserSaveData>.instance.SetSound(true);
            MonoSingleton<GameManager>.instance.SetSoundAllOnOff(MonoSingleton<UserSaveData>.instance.GetSound());
        }
    }

    public void OnShowAchievement()
    {
        MonoSingleton<GPGSManager>.instance.ShowAchievement();
    }

    public void OnShowLeaderboard()
    {
        MonoSingleton<GPGSManager>.instance.ShowLeaderboard();
    }

    /// <summary>
    /// Matches the icons and box sounds to the saved setting; it needs arrayGameBoxInfo, which
    /// GameManager fills in Awake, and Awake for scene objects runs before any Start.
    /// </summary>
    void InitIcon()
    {
        if (MonoSingleton<UserSaveData>.instance.GetSound())
        {
            Home_sprSound.spriteName = "Icon_Sound_On";
            GameOver_sprSound.spriteName = "Icon_Sound_On";
            MonoSingleton<GameManager>.instance.SetSoundAllOnOff(true);
        }
        else
        {
            Home_sprSound.spriteName = "Icon_Sound_Off";
            GameOver_sprSound.spriteName = "Icon_Sound_Off";
            MonoSingleton<GameManager>.instance.SetSoundAllOnOff(false);
        }

    }

    /// <summary>
    /// Works as a toggle: when bOnExit is set, a call resumes play. Otherwise time stops and
    /// Random.Range(0, 3) gives 0, 1 or 2, each showing one panel, so the plain exit panel appears
    /// about one time in three.
    /// </summary>
    void setExitCross()
    {
        if (GameManager.bGameOver)
        {
            // When no round is running, the camera shake value is set to zero.
            camShake.shake = 0;
        }
        if (Defines.bOnExit)
        {
            Time.timeScale = 1;
            Defines.bOnExit = false;

            GameExitUI.SetActive(false);
            CrossExitUI.SetActive(false);
        }
        else
        {
            Time.timeScale = 0;

            int r = UnityEngine.Random.Range(0, 3);

            Defines.bOnExit = true;

            if (r == 0)
            {
                GameExitUI.SetActive(false);
                CrossExitUI.SetActive(true);
                sprCrossExitBG.spriteName = strCross1;
                // Records which store page OnCrossExit_Link opens for the panel shown.
                Defines.strBundleIdentifier = strMaldivesBI;
            }
            else if (r == 1)
            {
                GameExitUI.SetActive(false);
                CrossExitUI.SetActive(true);
                sprCrossExitBG.spriteName = strCross2;
                Defines.strBundleIdentifier = strPilotBI;
            }
            else
            {
                GameExitUI.SetActive(true);
                CrossExitUI.SetActive(false);
            }
        }
    }
}
