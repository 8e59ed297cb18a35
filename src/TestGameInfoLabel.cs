/*
 * Rewrites a UI label every frame with the current stage, level, creation interval, box count and
 * bomb percentage from StageData and GameManager.
 */
using UnityEngine;

public class TestGameInfoLabel : MonoBehaviour
{
    public UILabel infoLabel;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // After game over the label keeps its last text.
        if (GameManager.bGameOver == true)
            return;

        // Indices are shown plus one; this needs StageData's arrStage to be built first.
        infoLabel.text = "Stage : " + (MonoSingleton<StageData>.instance.StageIndex + 1)
                       + "\n\nLv : " + (MonoSingleton<StageData>.instance.nLvIndex + 1)
                       + "\n\nSpeed : " + MonoSingleton<StageData>.instance.arrStage[MonoSingleton<StageData>.instance.StageIndex].arrCreateBoxTime[MonoSingleton<StageData>.instance.nLvIndex]
                       + "\n\nBoxCount : " + GameManager.nBoxCount
                       + "\n\nBoomb : " + MonoSingleton<StageData>.instance.arrStage[MonoSingleton<StageData>.instance.StageIndex].nBoombBoxCreatePercent + "%";
	}
}
