/*
 * Holds audio clips in public inspector-visible fields under a singleton base class; it plays
 * nothing itself, and its Start only logs a message.
 */
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager>
{
    public AudioClip[]  TouchSound;
    public AudioClip    EventFailSound;

    public AudioClip    BoombSound;
    public AudioClip    DragSound;
    public AudioClip    HideBoxSound;
    
    public AudioClip[]  ComboCountSound;

	// Use this for initialization
	void Start ()
    {
        UnityEngine.Debug.Log("SoundMgr Start");
	}
}
