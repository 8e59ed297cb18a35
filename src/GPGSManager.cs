#if UNITY_ANDROID
using GooglePlayGames;
using GooglePlayGames.BasicApi;
#endif
using UnityEngine;

using UnityEngine.UI;

using System.Collections.Generic;

public class GPGSManager : MonoSingleton<GPGSManager>
{
	//Member Variable
	//==============================================================//
	bool bLogin;				//로그인확인
	string strUserName = string.Empty;
	string strUserID = string.Empty;
	//Imformation
	string ScoreLeadboardID;
	List<string> listAchID;

	//MonoBehaviour
	//==============================================================//
	private void Awake()
	{
		Debug.Log("GPGSManager Awake");
		InitGPGSID();
		Login();
	}
	void Start()
	{

	}

	#region Login

	public void Login()
	{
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
		//login
		if (!Social.localUser.authenticated)
		{
			Debug.Log("Google GameCenter in Success");
			// Sign in with Google Play Games
			Social.localUser.Authenticate(LoginCallBackGPGS);
		}
		else
		{
			Debug.Log("Google GameCenter in Fail");
		}
		return;
	}

	#endregion

	#region Leaderboard & Achievement
	//leaderboard
	public void PostScore(int score)
	{
		Social.ReportScore(score, ScoreLeadboardID, success =>
		{
			if (success)
				Debug.Log("Post Success");
			else
				Debug.Log("Post Fail");
		});
	}

	//achievements
	public void PostAchievement(string AchID)
	{
		Social.ReportProgress(AchID, 100.0, (bool success) =>
		{
		});
	}
	//Show
	public void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}
	//Show
	public void ShowAchievement()
	{
		Social.ShowAchievementsUI();
	}
	#endregion


	#region Callback

	private void LoginCallBackGPGS(bool result)
	{
		bLogin = result;
		strUserName = Social.localUser.userName;
		strUserID = Social.localUser.id;

		Debug.Log("User Name : " + strUserName);

		PostAchievementsCompareScore(MonoSingleton<UserSaveData>.instance.GetBestScore());
	}

	#endregion
	//Member Finction
	//==============================================================//
	/// <summary>
	/// GPGS와 해당 리더보드 업적 아이디 설정 
	/// </summary>
	void InitGPGSID()
	{
		listAchID = new List<string>();

		//Leaderboard
		ScoreLeadboardID = "LEADERBOARD_SCORE_ID";

		listAchID.Add("ACHIEVEMENT_SCORE_100_ID");
		listAchID.Add("ACHIEVEMENT_SCORE_200_ID");
		listAchID.Add("ACHIEVEMENT_SCORE_300_ID");
		listAchID.Add("ACHIEVEMENT_SCORE_400_ID");
		listAchID.Add("ACHIEVEMENT_SCORE_500_ID");
		listAchID.Add("ACHIEVEMENT_SCORE_600_ID");
		listAchID.Add("ACHIEVEMENT_SCORE_700_ID");
		listAchID.Add("ACHIEVEMENT_SCORE_800_ID");
		listAchID.Add("ACHIEVEMENT_SCORE_900_ID");
		listAchID.Add("ACHIEVEMENT_SCORE_1000_ID");
		listAchID.Add("ACHIEVEMENT_SCORE_1100_ID");
		listAchID.Add("ACHIEVEMENT_SCORE_1200_ID");

	}
	/*
	 * 게임 종료 직후 최고기록과 비교하여 업적을 달성했는지 갱신해준다 
	 */
	public void PostAchievementsCompareScore(int Score)
	{
		Debug.Log("Best Score : " + Score);
		if (Score >= 100)
		{
			PostAchievement(listAchID[0]);
		}
		if (Score >= 200)
		{
			PostAchievement(listAchID[1]);
		}
		if (Score >= 300)
		{
			PostAchievement(listAchID[2]);
		}
		if (Score >= 400)
		{
			PostAchievement(listAchID[3]);
		}
		if (Score >= 500)
		{
			PostAchievement(listAchID[4]);
		}
		if (Score >= 600)
		{
			PostAchievement(listAchID[5]);
		}
		if (Score >= 700)
		{
			PostAchievement(listAchID[6]);
		}
		if (Score >= 800)
		{
			PostAchievement(listAchID[7]);
		}
		if (Score >= 900)
		{
			PostAchievement(listAchID[8]);
		}
		if (Score >= 1000)
		{
			PostAchievement(listAchID[9]);
		}
		if (Score >= 1100)
		{
			PostAchievement(listAchID[10]);
		}
		if (Score >= 1200)
		{
			PostAchievement(listAchID[11]);
		}
	}
}
