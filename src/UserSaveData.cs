/*
 * Keeps the best score, sound setting and tutorial flag in memory, backed by ES2 storage under
 * fixed keys. On Awake, each value is loaded if its key exists; otherwise the default is written,
 * so the key exists on every later start. Each setter updates the field and saves it right away.
 */
using UnityEngine;

public class UserSaveData : MonoSingleton<UserSaveData> {

    int  nBestScore = 0;

    bool bSoundOn   = true;
    bool bTutorial = false;




	void Awake()
    {
        Debug.Log("UserSaveData Awake");

        // A fresh install writes score 0, sound on and tutorial unseen.
        if (ES2.Exists("UserBestScore"))
        {
            nBestScore = ES2.Load<int>("UserBestScore");
        }
        else
        {
            ES2.Save(nBestScore, "UserBestScore");
        }

        if (ES2.Exists("UserSoundOn"))
        {
            bSoundOn = ES2.Load<bool>("UserSoundOn");

        }
        else
        {
            ES2.Save(bSoundOn, "UserSoundOn");
        }

        if(ES2.Exists("UserTutorial"))
        {
            bTutorial = ES2.Load<bool>("UserTutorial");
        }
        else
        {
            ES2.Save(bTutorial, "UserTutorial");
        }
	}

    void Update()
    {
    }


    public int GetBestScore()
    {
        return nBestScore;
    }

    /// <summary>
    /// The value is stored as given, with no comparison to the current best.
    /// </summary>
    public void SetBestScore(int score)
    {
        nBestScore = score;
        ES2.Save(nBestScore, "UserBestScore");
    }


    public bool GetSound()
    {
        return bSoundOn;
    }

    public void SetSound(bool bSound)
    {
        bSoundOn = bSound;
        ES2.Save(bSoundOn, "UserSoundOn");
    }

    public bool GetTutorial()
    {
        return bTutorial;
    }

    public void SetTutorial(bool state)
    {
        bTutorial = state;
        ES2.Save(bTutorial, "UserTutorial");
    }
}
