using UnityEngine;

/// <summary>
/// Reaches the game's own Java side: a call runs that method on the current Android activity.
/// </summary>
public class AndroidManager
{
	static AndroidManager m_Instance;

	AndroidJavaObject m_Activity;

	public static AndroidManager GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new AndroidManager();
		}
		return m_Instance;
	}

	AndroidManager()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		m_Activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}

	public void CallJavaFunc(string strFuncName, string strArg)
	{
		m_Activity.Call(strFuncName, strArg);
	}
}
