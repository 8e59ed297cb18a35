// Stand-in for NGUI, the UI kit the game's scene is built with: the widgets, the tweens, the sprite
// animation, the click sound and NGUITools.AddChild, with only what the game's scripts call.
// Nothing is drawn: a widget keeps its sprite name, text and colour for the host to show. Like
// NGUI's, the tweens and the animation run on real time, so they go on while the game is paused.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	// With no atlas there is no sprite size to snap to.
	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UILabel : UIWidget
{
	public string text = "";
}

/// <summary>Plays its clip when its object is clicked, while it is enabled.</summary>
public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;

	public void OnClick()
	{
		if (enabled && audioClip != null) NGUITools.PlaySound(audioClip);
	}
}

/// <summary>Steps the sprite on its object through namePrefix + 1, 2, ...; a non-looping one stops after its last frame.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	// Without an atlas the frames can't be counted from the sprite names; every animation has this many.
	const int frameCount = 4;

	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;

	bool active = true;
	int index;
	float delta;

	public bool isPlaying { get { return active; } }

	public void ResetToBeginning()
	{
		active = true;
		index = 0;
		delta = 0f;
		SetSprite();
	}

	public void SetDelta(float value) { delta = value; }

	void Update()
	{
		if (!active || framesPerSecond <= 0) return;
		delta += Time.unscaledDeltaTime;
		float rate = 1f / framesPerSecond;
		while (delta >= rate)
		{
			delta -= rate;
			if (++index >= frameCount)
			{
				index = 0;
				if (!loop) { active = false; return; }
			}
			SetSprite();
		}
	}

	void SetSprite()
	{
		var sprite = GetComponent<UISprite>();
		if (sprite != null) sprite.spriteName = namePrefix + (index + 1);
	}
}

/// <summary>A target and the name of its method, called when an NGUI event fires.</summary>
[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (var d in list.ToArray())
			d.target.GetType().GetMethod(d.methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(d.target, null);
	}
}

/// <summary>Runs once over duration from the moment it is enabled; at its end it disables itself and calls onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor;

	public void ResetToBeginning()
	{
		factor = 0f;
		Sample(0f);
	}

	void Update()
	{
		factor += duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
		if (factor < 1f)
		{
			Sample(factor);
			return;
		}
		factor = 1f;
		Sample(1f);
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float f)
	{
		var widget = GetComponent<UIWidget>();
		var c = widget.color;
		c.a = from + (to - from) * f;
		widget.color = c;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public static class NGUITools
{
	/// <summary>A copy of the prefab, placed under parent at its origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static void PlaySound(AudioClip clip) { Console.WriteLine("Sound: " + clip); }
}
