using UnityEngine;

/// <summary>
/// The scene's one T. It is looked up on first use, so it answers during Awake too.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T m_Instance;

	public static T instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(T)) as T;
			}
			return m_Instance;
		}
	}
}
