/*
 * Caches whichever NGUI label, sprite and tween components sit on the same GameObject, looking
 * them up once in Start. The getters then hand them out, logging an error but still returning null
 * when a component is absent.
 */
using UnityEngine;

public class ComponetCollect : MonoBehaviour {
	
	UILabel 		label   ;
	UISprite		sprite  ;

	TweenAlpha		tweenAlpha;
	TweenPosition		tweenPos;
	TweenScale		tweenScale;
	

	// Use this for initialization
	void Start ()
	{
		if(null != GetComponent<UILabel>())
		{
			label = GetComponent<UILabel>();
		}

		if(null != GetComponent<UISprite>())
		{
			sprite = GetComponent<UISprite>();
		}

		if(null != GetComponent<TweenAlpha>())
		{
			tweenAlpha = GetComponent<TweenAlpha>();
		}
		if(null != GetComponent<TweenPosition>())
		{
			tweenPos = GetComponent<TweenPosition>();
		}

		if(null != GetComponent<TweenScale>())
		{
			tweenScale = GetComponent<TweenScale>();
		}
	}
	
	/// <summary>
	/// If a getter is called before Start has run, every field is still null, so it logs an error
	/// even when the component exists.
	/// </summary>
	public UILabel GetLabel()
	{
		if(null == label)
		{
			Debug.LogError("Not Componet - UILabel ");
		}
		
		return label;
	}

	public UISprite GetSprite()
	{
		if(null == sprite)
		{
			Debug.LogError("Not Componet - UISprite ");
		}
		
		return sprite;
	}

	public TweenPosition GetTweenPos()
	{
		if(null == tweenPos)
		{
			Debug.LogError("Not Componet - TweenPosition ");
		}
		
		return tweenPos;
	}
	public TweenScale GetTweenScale()
	{
		if(null == tweenScale)
		{
			Debug.LogError("Not Componet - TweenScale ");
		}
		
		return tweenScale;
	}
	public TweenAlpha GetTweenAlpha()
	{
		if(null == tweenAlpha)
		{
			Debug.LogError("Not Componet - TweenAlpha ");
		}
		
		return tweenAlpha;
	}
	
	void Update ()
	{
	
		
	}
}
