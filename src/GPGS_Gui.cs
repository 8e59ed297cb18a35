#if UNITY_ANDROID
using GooglePlayGames;
using GooglePlayGames.BasicApi;
#endif
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class GPGS_Gui : MonoBehaviour
{
	public Text debugText;

	#region MonoBehaviour

	void Start()
	{

#if UNITY_ANDROID
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
        .EnableSavedGames()
                .Build();
        // Activate the Google Play Games platform
        PlayGamesPlatform.InitializeInstance(config); 
        PlayGamesPlatform.DebugLogEnabled = true;
#endif


#if UNITY_ANDROID

        PlayGamesPlatform.Activate();
#endif
	}

	void Update()
	{

	}
	#endregion
	public void OnGUI()
	{
		//login/logout
		if (GUI.Button(new Rect(100, 100, 100, 50), "Loing"))
		{
			Social.localUser.Authenticate(success =>
			{
				if (success)
				{
					Debug.Log("Google GameCenter in Success");
				}
				else
				{
					Debug.Log("Google GameCenter in Fail");
				}
			});
		}

		//leaderboard
		if (GUI.Button(new Rect(100, 200, 100, 50), "Show Leaderboard"))
		{
			Social.ShowLeaderboardUI();
			Debug.Log("Show Leaderboard");
		}

		//achievements
		if (GUI.Button(new Rect(100, 300, 100, 50), "Show Achievement"))
		{
			Social.ShowAchievementsUI();
			Debug.Log("Show Achievement");
		}

		//login check
		if (GUI.Button(new Rect(100, 400, 100, 50), "Login 2"))
		{
			IsLogin();

		}
	}


	public bool IsLogin()
	{
		Debug.Log(Social.localUser.authenticated);
#if UNITY_ANDROID
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
		     .EnableSavedGames()
		    .Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
#endif

		// Activate the Google Play Games platform
#if UNITY_ANDROID
		PlayGamesPlatform.Activate();
#endif

		if (!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate(LoginCallBackGPGS);
			return true;
		}
		else
		{
			return false;
		}


	}

	public void LoginCallBackGPGS(bool result)
	{
		Debug.Log(result);
		GetNameGPGS();
	}

	public string GetNameGPGS()
	{
		if (Social.localUser.authenticated)
		{
			Debug.Log(Social.localUser.userName);
			return Social.localUser.userName;
		}

		return null;
	}

}
