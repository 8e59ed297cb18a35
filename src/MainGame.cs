/*
 * Runs one play session of a grid game in which boxes appear over time in random free cells and
 * the player clears them by touching and dragging. Each frame, Update advances a clock and a spawn
 * timer. When the current stage level's interval passes, the free-cell order is reshuffled and
 * default, bomb, scale or chord boxes are placed. The session ends when the board has no free cell
 * left. Touches and drags arrive through the public methods, which score drags, check scale and
 * chord command sequences in order, and raise the level and stage stored in the StageData
 * singleton. Most state lives in static GameManager fields and in StageData, which this component
 * reads and writes directly; GameOver shows the results, resets both, and rebuilds the board
 * through MainGameReset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainGame : MonoBehaviour 
{
	/// <summary>
	/// Trail effect that is switched off when play starts and again after a game over; nothing in
	/// this component turns it back on.
	/// </summary>
	public TrailRenderer LineEffect;

	// 박스 생성 경과 시간
	float fCreateSpan;
	// 시작 시 생성되는 박스 수
	int StartBoxCount = 10;
	// 박스 생성 시간
	float fCreateTime = 1.5f;

	/// <summary>
	/// Cached copies of StageData.StageIndex and nLvIndex, used to index arrStage, arrCreateBoxTime
	/// and arrClearCount. StageLvCheck and MainGameReset copy them again after every change so they
	/// never drift from the singleton.
	/// </summary>
	int m_StageIndex;
	int m_Lv;
	// 게임 플레이 시간
	float fGameTime;

    // 화면 흔들림
    public CameraShake camShake;
    // 테스트 라벨
    public UILabel CurrentScoreLabel;
    public UILabel TimeLabel;
    public UILabel ComboLabel;
    /// <summary>
    /// Holds the combo sprite together with the alpha and scale tweens that ShowComboTextImage
    /// restarts after each finished drag.
    /// </summary>
    public ComponetCollect ComboImage;
	/// <summary>
	/// HomeBestScoreLable is rewritten on start and on every reset, while the two game-over labels
	/// are written only near the end of IE_GameOverUI.
	/// </summary>
	public UILabel HomeBestScoreLable;
    public UILabel GameOverCurrentScoreLable;
    public UILabel GameOverBestScoreLable;
    // 인게임 UI
    public GameObject InGame;
    // 게임오버 UI
    public GameObject GameOverUI;
    // 게임종료 UI
    public GameObject GameExitUI;
    /// <summary>
    /// Shown instead of GameExitUI for two of the three outcomes of the random draw in
    /// setExitCross.
    /// </summary>
    public GameObject CrossExitUI;

    // 교차 광고 BG
    public UISprite sprCrossExitBG;

    /// <summary>
    /// Sprite names put on sprCrossExitBG, one for each cross panel variant.
    /// </summary>
    string strCross1 = "CrossExit_1";
    string strCross2 = "CrossExit_2";

    /// <summary>
    /// Copied into Defines.strBundleIdentifier when the matching cross panel variant opens, so that
    /// value always pairs with the background on screen.
    /// </summary>
    string strMaldivesBI = "com.GalnoTia.MaldivesFighter";
    string strPilotBI = "com.SelriMex.PilotExtreme";

	/// <summary>
	/// Prepares the first board. It shuffles the free-cell order, caches the stage and level
	/// indices, fills the labels and places StartBoxCount default boxes.
	/// </summary>
	void Start () 
	{
        Debug.Log("MainGame Start");
		// 박스 위치값 섞기
        MonoSingleton<GameManager>.instance.BoxIndexShuffle();

		m_StageIndex = MonoSingleton<StageData>.instance.StageIndex;
		m_Lv = MonoSingleton<StageData>.instance.nLvIndex;

        // 타이틀에서 최고기록 표시 초기화
		HomeBestScoreLable.text = "Best Score : " + MonoSingleton<UserSaveData>.instance.GetBestScore();
        CurrentScoreLabel.text = "0";
        // Shows whatever combo count GameManager.DragInfo already holds; unlike MainGameReset,
        // Start does not zero it.
        ComboLabel.text = "COMBO : " + GameManager.DragInfo.nComboCount;
        fGameTime = 0f;
        LineEffect.enabled = false;
        // 시작 박스 생성
        for (int i = 0; i < StartBoxCount; ++i)
        {
            // Each pass reads listShuffleIndex[0] again after the previous ShowBox call. The spawn
            // code elsewhere treats an empty list as a full board, but this loop does not check
            // for that.
            int nRow = GameManager.listShuffleIndex[0].nRow;
            int nCol = GameManager.listShuffleIndex[0].nCol;
            InitBoxInfo(GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.GetBoxType().box_default, nRow, nCol);
            MonoSingleton<GameManager>.instance.ShowBox(nRow, nCol);
        }
	}

    /// <summary>
    /// Escape toggles the exit flow. The first press pauses the game and opens one of the exit
    /// panels, and the next press closes both panels and resumes. Defines.bOnExit records which of
    /// the two states is active.
    /// </summary>
    private void setExitCross()
    {
        // After a game over, the camera shake is zeroed so the panel does not open on a shaking
        // screen.
        if (GameManager.bGameOver)
        {
            camShake.shake = 0f;
        }        

        if (Defines.bOnExit)
        {
            // Undoes the pause set when the panel opened; Time.timeScale 1 lets Time.deltaTime,
            // and with it the clock and spawn timer, run again.
            Time.timeScale = 1f;

            Defines.bOnExit = false;
            GameExitUI.SetActive(false);
            CrossExitUI.SetActive(false);
        }
        else
        {
            // With timeScale at 0, Time.deltaTime is 0, so the game clock and the spawn timer in
            // Update stop while a panel is open.
            Time.timeScale = 0f;
            // Integer Random.Range excludes its upper bound, so nCrossExit is 0, 1 or 2. Values 0
            // and 1 each open a cross panel variant, and 2 opens the plain exit panel, so that
            // panel appears about one time in three.
            int nCrossExit = Random.Range(0, 3);
            Defines.bOnExit = true;
            if (nCrossExit == 0)
            {
                GameExitUI.SetActive(false);
                CrossExitUI.SetActive(true);
                sprCrossExitBG.spriteName = strCross1;
                Defines.strBundleIdentifier = strMaldivesBI;
            }
            else if (nCrossExit == 1)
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

	void Update () 
	{
        // Escape is checked before the game-over return, so the exit panel can still be opened on
        // the results screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            setExitCross();
        }
        // 게임 오버 상태이면
        if (GameManager.bGameOver)
        {
            return;
        }

		// Pressing A logs the current spawn interval and the stage's bomb percentage for
		// inspection.
		if(Input.GetKeyDown(KeyCode.A))
		{
			Debug.Log(MonoSingleton<StageData>.instance.arrStage[m_StageIndex].arrCreateBoxTime[m_Lv]);
			Debug.Log(MonoSingleton<StageData>.instance.arrStage[m_StageIndex].nBoombBoxCreatePercent);
		}
        // The clock wraps every hour. For example, fGameTime 125.7 gives fMin 2.095 and fSec 5.7,
        // which the "d2" format shows as "02:05".
        fGameTime += Time.deltaTime;
        float fMin = (fGameTime % 3600f) / 60f;
        float fSec = (fGameTime % 3600f) % 60f;

        TimeLabel.text = ((int)fMin).ToString("d2") + ":" + ((int)fSec).ToString("d2");

        // 시간이 지남에 따라 box 생성.
        BoxProductionOverTime();

        // 키보드 1번으로 그냥 박스 생성
        DebugKeyInput();

	}

	/// <summary>
	/// Levels up when the cleared-box count reaches the current level's target in arrClearCount.
	/// Past the last level, it moves to the next stage at level 0. Past the last stage, it pins
	/// both indices at their maximum and sets bFinalState, which stops DeleteDragSelectBox and
	/// CallBoxTouchCechk from calling this method again.
	/// </summary>
	void StageLvCheck()
	{
		if(GameManager.nBoxCount >= MonoSingleton<StageData>.instance.arrStage[m_StageIndex].arrClearCount[m_Lv])
		{
            Debug.Log("레벨업!! : " + MonoSingleton<StageData>.instance.nLvIndex);
			MonoSingleton<StageData>.instance.nLvIndex++;
				
			m_Lv = MonoSingleton<StageData>.instance.nLvIndex;
            
			// Example: with arrClearCount of length 3, leaving level 2 makes m_Lv 3, which is out
			// of range, so the stage advances and the level returns to 0.
			if( m_Lv >= MonoSingleton<StageData>.instance.arrStage[m_StageIndex].arrClearCount.Length )
			{
				Debug.Log("스테이지 클리어!! : " + MonoSingleton<StageData>.instance.StageIndex);
				MonoSingleton<StageData>.instance.StageIndex++;
				m_StageIndex = MonoSingleton<StageData>.instance.StageIndex; 
                // m_Lv는 0으로 초기화
				m_Lv = MonoSingleton<StageData>.instance.nLvIndex = 0;
				
                // Here the stage index points one past the last stage. It is pulled back to the
                // last stage, and the level is set to that stage's last entry so both arrays stay
                // indexable.
                if ( MonoSingleton<StageData>.instance.StageIndex >= MonoSingleton<StageData>.instance.arrStage.Length )
                {
                    // 스테이지 값 최대값 고정
                    MonoSingleton<StageData>.instance.StageIndex = MonoSingleton<StageData>.instance.arrStage.Length - 1;
                    MonoSingleton<StageData>.instance.nLvIndex  = MonoSingleton<StageData>.instance.arrStage[MonoSingleton<StageData>.instance.StageIndex].arrClearCount.Length - 1;
                    m_StageIndex = MonoSingleton<StageData>.instance.StageIndex; 
                    m_Lv = MonoSingleton<StageData>.instance.nLvIndex;
                    MonoSingleton<StageData>.instance.bFinalState = true;
                    Debug.Log("최고 스테이지, 최고 난이도");
                }
                // Refreshes the weight table GetCreateType draws from. It runs on every stage
                // change, including the final clamp, but not on a plain level change.
                MonoSingleton<StageData>.instance.RenewalCreateBoxTypePercent();
			}

            Debug.Log("Score : " + GameManager.nTouchScore + " /  Lv : " + MonoSingleton<StageData>.instance.nLvIndex + "  / Stage : " + MonoSingleton<StageData>.instance.StageIndex);
		}
	}
    // 생성될 이벤트박스의 타입을 결정하는 함수.
    private Defines.EventType GetCreateType()
    {
        // The draw is an integer from 0 to 99 used as an index, so listCreateBoxTypePercent needs
        // at least 100 entries. A type's chance in percent equals the number of entries holding
        // it; for example, 10 BOOMB entries give a 10% bomb chance.
        Defines.EventType eType = Defines.EventType.DEFAULT;
        // 100을 몇으로 하는가를 통해 이벤트 박스의 생성빈도를 결정한다.
        int nPercentRan = Random.Range(0, 100);
        eType = MonoSingleton<StageData>.instance.listCreateBoxTypePercent[nPercentRan];
        // The random draw is made first but is thrown away while a chord or scale event is
        // pending, so no new event starts while either flag is set.
        if (GameManager.bChordCreate)
        {
            return Defines.EventType.DEFAULT;
        }
        if (GameManager.bScaleEventCreate)
        {
            return Defines.EventType.DEFAULT;
        }
        return eType;
    }
    

	/// <summary>
	/// Adds the frame time to fCreateSpan. Once it passes the current level's spawn interval, it
	/// reshuffles the free cells, places boxes of the drawn type and resets the timer.
	/// </summary>
	void BoxProductionOverTime()
	{
		fCreateSpan += Time.deltaTime;

		// The interval is read each frame from the current stage and level, so a level change
		// takes effect on the very next tick.
		if (fCreateSpan > MonoSingleton<StageData>.instance.arrStage[m_StageIndex].arrCreateBoxTime[m_Lv]) 
		{
			// 생성전, 박스 위치값 섞기
			MonoSingleton<GameManager>.instance.BoxIndexShuffle();

            Defines.EventType CreateType = GetCreateType();
            switch (CreateType)
            {
                case Defines.EventType.DEFAULT:
                    // A default tick places two boxes and checks after each one. The game ends the
                    // moment the free-cell list runs out, even if that happens on the first box.
                    for (int i = 0; i < 2; ++i)
                    {
                        int nRow = GameManager.listShuffleIndex[0].nRow;
                        int nCol = GameManager.listShuffleIndex[0].nCol;
                        InitBoxInfo(GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.GetBoxType().box_default, nRow, nCol);
                        MonoSingleton<GameManager>.instance.ShowBox(nRow, nCol);
                        if (GameManager.listShuffleIndex.Count <= 0)
                        {
							GameOver();
                            // The timer is cleared here because the return skips the reset at the
                            // end of the method.
                            fCreateSpan = 0;
                            return;
                        }
                    }
                    break;
                case Defines.EventType.BOOMB:
                    int nRow1 = GameManager.listShuffleIndex[0].nRow;
                    int nCol1 = GameManager.listShuffleIndex[0].nCol;
                    // A bomb tick places a single bomb box, using the bomb part of the cell's box
                    // data.
                    InitBoxInfo(GameManager.arrayGameBoxInfo[nRow1, nCol1].touchBox.GetBoxType().box_boomb, nRow1, nCol1);
                    MonoSingleton<GameManager>.instance.ShowBox(nRow1, nCol1);
                    if (GameManager.listShuffleIndex.Count <= 0)
                    {
						GameOver();
                        fCreateSpan = 0;
                        return;
                    }
                    break;
                case Defines.EventType.SCALE:                    
                    // Picks one of the stage's predefined scale sequences at random; dicScaleEvnet
                    // needs an entry at every index from 0 to Count-1.
                    int RanQue = Random.Range(0, MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicScaleEvnet.Count);
                    // The event is placed only if there are enough free cells for every box in it.
                    // Otherwise nothing spawns this tick, but the timer still resets below.
                    if (GameManager.listShuffleIndex.Count >= MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicScaleEvnet[RanQue].Count)
                    {
                        GameManager.bScaleEventCreate = true;
                        // The sequence is copied into the shared eventScaleInfo, and one box is
                        // placed per command in the same order. For example, sequence [2,5,1]
                        // places three scale boxes carrying 2, 5 and 1.
                        for (int i = 0; i < MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicScaleEvnet[RanQue].Count; ++i)
                        {
                            GameManager.eventScaleInfo.listTouchCommend.Add(MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicScaleEvnet[RanQue][i]);
                        }
                        for (int i = 0; i < GameManager.eventScaleInfo.listTouchCommend.Count; ++i)
                        {
                            int nRow = GameManager.listShuffleIndex[0].nRow;
                            int nCol = GameManager.listShuffleIndex[0].nCol;
                            InitBoxInfo(GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.GetBoxType().box_scale, nRow, nCol, GameManager.eventScaleInfo.listTouchCommend[i]);
                            MonoSingleton<GameManager>.instance.ShowBox(nRow, nCol);
                        }
                        // The board can fill exactly on the event's last box. This path calls
                        // GameOver but, unlike the default and bomb paths, falls through to the
                        // timer reset.
                        if (GameManager.listShuffleIndex.Count <= 0)
                        {
                            GameOver();
                        }
                    }
                    break;
                case Defines.EventType.CHORD:                    
                    // Same flow as the scale case, using the stage's chord sequences,
                    // eventChordInfo and the chord part of each cell's box data.
                    int RanQue2 = Random.Range(0, MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicChordEvnet.Count);
                    if (GameManager.listShuffleIndex.Count >= MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicChordEvnet[RanQue2].Count)
                    {
                        GameManager.bChordCreate = true;
                        for (int i = 0; i < MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicChordEvnet[RanQue2].Count; ++i)
                        {
                            GameManager.eventChordInfo.listTouchCommend.Add(MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicChordEvnet[RanQue2][i]);
                        }
                        for (int i = 0; i < GameManager.eventChordInfo.listTouchCommend.Count; ++i)
                        {
                            int nRow = GameManager.listShuffleIndex[0].nRow;
                            int nCol = GameManager.listShuffleIndex[0].nCol;
                            InitBoxInfo(GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.GetBoxType().box_chord, nRow, nCol, GameManager.eventChordInfo.listTouchCommend[i]);
                            MonoSingleton<GameManager>.instance.ShowBox(nRow, nCol);
                        }
                        if (GameManager.listShuffleIndex.Count <= 0)
                        {
                            GameOver();
                        }
                    }
                    break;
            }

            // Runs after every spawn tick that did not end the game, including a tick where the
            // chosen event did not fit.
            fCreateSpan = 0f;
		}
	}

    /// <summary>
    /// Keyboard shortcuts. Key 1 places two default boxes, 2 and 3 force a scale or chord event, 4
    /// places two bombs, 5 forces a game over, 0 deletes saved data, and Q adds 50 points.
    /// </summary>
    void DebugKeyInput()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            for (int i = 0; i < 2; ++i)
            {
                if (GameManager.listShuffleIndex.Count <= 0)
                {
                    fCreateSpan = 0;
                    return;
                }
                int nRow = GameManager.listShuffleIndex[0].nRow;
                int nCol = GameManager.listShuffleIndex[0].nCol;
                InitBoxInfo(GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.GetBoxType().box_default, nRow, nCol);
                MonoSingleton<GameManager>.instance.ShowBox(nRow, nCol);
            }
        }
        // Keys 2 and 3 form an if/else-if pair, so only one event can be forced per frame; the
        // other keys are checked independently.
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            int RanQue = Random.Range(0, MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicScaleEvnet.Count);
            if (GameManager.listShuffleIndex.Count >= MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicScaleEvnet[RanQue].Count)
            {
                GameManager.bScaleEventCreate = true;
                for (int i = 0; i < MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicScaleEvnet[RanQue].Count; ++i)
                {
                    GameManager.eventScaleInfo.listTouchCommend.Add(MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicScaleEvnet[RanQue][i]);
                }
                for (int i = 0; i < GameManager.eventScaleInfo.listTouchCommend.Count; ++i)
                {
                    int nRow = GameManager.listShuffleIndex[0].nRow;
                    int nCol = GameManager.listShuffleIndex[0].nCol;
                    InitBoxInfo(GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.GetBoxType().box_scale, nRow, nCol, GameManager.eventScaleInfo.listTouchCommend[i]);
                    MonoSingleton<GameManager>.instance.ShowBox(nRow, nCol);
                }
                if (GameManager.listShuffleIndex.Count <= 0)
                {
                    GameOver();
                }
            }
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            int RanQue = Random.Range(0, MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicChordEvnet.Count);
            if (GameManager.listShuffleIndex.Count >= MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicChordEvnet[RanQue].Count)
            {
                GameManager.bChordCreate = true;
                for (int i = 0; i < MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicChordEvnet[RanQue].Count; ++i)
                {
                    GameManager.eventChordInfo.listTouchCommend.Add(MonoSingleton<StageData>.instance.arrStage[m_StageIndex].dicChordEvnet[RanQue][i]);
                }
                for (int i = 0; i < GameManager.eventChordInfo.listTouchCommend.Count; ++i)
                {
                    int nRow = GameManager.listShuffleIndex[0].nRow;
                    int nCol = GameManager.listShuffleIndex[0].nCol;
                    InitBoxInfo(GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.GetBoxType().box_chord, nRow, nCol, GameManager.eventChordInfo.listTouchCommend[i]);
                    MonoSingleton<GameManager>.instance.ShowBox(nRow, nCol);
                }
                if (GameManager.listShuffleIndex.Count <= 0)
                {
                    GameOver();
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            // Places two bombs at once, twice what an automatic bomb tick places, and stops early
            // when no free cell remains.
            for (int i = 0; i < 2; ++i)
            {
                if (GameManager.listShuffleIndex.Count <= 0)
                {
                    fCreateSpan = 0;
                    return;
                }
                int nRow = GameManager.listShuffleIndex[0].nRow;
                int nCol = GameManager.listShuffleIndex[0].nCol;
                InitBoxInfo(GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.GetBoxType().box_boomb, nRow, nCol);
                MonoSingleton<GameManager>.instance.ShowBox(nRow, nCol);
            }
        }

        // Because Update returns early once bGameOver is set, this shortcut cannot fire again
        // until the flag is cleared.
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            GameOver();
        }
        // Removes the saved best score and tutorial entries through ES2.
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            Debug.Log("User Save Delete !!!!!!!!");
            ES2.Delete("UserBestScore");
		    ES2.Delete("UserTutorial");
        }
		// Adds 50 to the score and refreshes only the score label; the combo label is left as it
		// was.
		if(Input.GetKeyDown(KeyCode.Q))
		{
			GameManager.nTouchScore += 50;
            CurrentScoreLabel.text = GameManager.nTouchScore.ToString();
		}
    }

    /// <summary>
    /// Clears the selected flag and resets the tint to white on every box in the current drag. It
    /// does not remove the boxes from the board or from DragInfo.listBox.
    /// </summary>
    public void SelectDrageBoxResore()
    {
        for (int i = 0; i < GameManager.DragInfo.listBox.Count; ++i)
        {
            GameManager.DragInfo.listBox[i].SetDragSelect(false);
            GameManager.DragInfo.listBox[i].BoxImage.color = Color.white;
        }
    }

    /// <summary>
    /// Finishes a drag by hiding every dragged box and playing its hide effect, then applies combo,
    /// score and level changes.
    /// </summary>
    public void DeleteDragSelectBox()
    {
        for (int i = 0; i < GameManager.DragInfo.listBox.Count; ++i)
        {
            int nRow = GameManager.DragInfo.listBox[i].GetRow();
            int nCol = GameManager.DragInfo.listBox[i].GetCol();
            MonoSingleton<GameManager>.instance.HideBox(nRow, nCol);
            GameManager.DragInfo.listBox[i].SetDragSelect(false);
            GameManager.DragInfo.listBox[i].StartDefBoxHideEffect(false);
        }
        // The order matters. DragBonusAnimation raises or resets nComboCount, DragBoxScore reads
        // that new value, and ShowComboTextImage shows it.
        DragBonusAnimation();
        DragBoxScore();
        ShowComboTextImage(GameManager.DragInfo.nComboCount);
        // Once bFinalState is set, stage and level no longer change.
        if (!MonoSingleton<StageData>.instance.bFinalState)
        {
            StageLvCheck();
        }
    }

    /// <summary>
    /// A drag of two or more boxes plays a combo sound, raises the combo and shows a multiplier on
    /// the last dragged box. A single box resets the combo to 0.
    /// </summary>
    void DragBonusAnimation()
    {
        // Index of the last box in the drag, which is where the "X" bonus label appears.
        int count = GameManager.DragInfo.listBox.Count - 1;
        if (GameManager.DragInfo.listBox.Count >= 2)
        {
            if (MonoSingleton<UserSaveData>.instance.GetSound())
            {
                // The sound index is capped at the last clip. For example, with 5 clips, combos of
                // 5 or more all play clip 4.
                if (GameManager.DragInfo.nComboCount >= MonoSingleton<SoundManager>.instance.ComboCountSound.Length)
                {
                    audio.PlayOneShot(MonoSingleton<SoundManager>.instance.ComboCountSound[MonoSingleton<SoundManager>.instance.ComboCountSound.Length - 1]);
                }
                else
                {
                    audio.PlayOneShot(MonoSingleton<SoundManager>.instance.ComboCountSound[GameManager.DragInfo.nComboCount]);
                }
            }
            // The combo is raised after the sound plays, so the first multi-box drag plays clip 0.
            ++GameManager.DragInfo.nComboCount;

            // The multiplier is one less than the box count; a 4-box drag shows "X3".
            int nBonusCountNum = GameManager.DragInfo.listBox.Count - 1;
            GameManager.DragInfo.listBox[count].boxScore.GetLabel().text = "X" + nBonusCountNum.ToString();
            GameManager.DragInfo.listBox[count].boxScore.GetTweenAlpha().ResetToBeginning();
            GameManager.DragInfo.listBox[count].boxScore.GetTweenAlpha().enabled = true;
            GameManager.DragInfo.listBox[count].boxScore.GetTweenPos().ResetToBeginning();
            GameManager.DragInfo.listBox[count].boxScore.GetTweenPos().enabled = true;
        }
        else
        {
            GameManager.DragInfo.nComboCount = 0;
        }
    }

    /// <summary>
    /// Bonus = boxes × min(combo, 6) × (boxes − 1). For example, 4 boxes at combo 2 give 4 × 2 × 3
    /// = 24. A single box always adds 0 because boxes − 1 is 0.
    /// </summary>
    void DragBoxScore()
    {
        int nComboCount = GameManager.DragInfo.nComboCount;
        int nDragCount  = GameManager.DragInfo.listBox.Count - 1;
        if (GameManager.DragInfo.nComboCount >= 6)
        {
            nComboCount = 6;
        }
        int nComboMul = GameManager.DragInfo.listBox.Count * nComboCount;

        int nBonusScore = nComboMul * nDragCount;

        GameManager.nTouchScore += nBonusScore;

        RenewwalGameLabel();
    }

    /// <summary>
    /// Picks the sprite "Combo_Count_" plus the count, capping counts above 6 at "Combo_Count_6",
    /// then replays the pop-in tweens.
    /// </summary>
    void ShowComboTextImage(int count)
    {
        ComboImage.GetSprite().spriteName = "Combo_Count_" + count;
        if (count >= 6)
        {
            ComboImage.GetSprite().spriteName = "Combo_Count_6";
        }
        // MakePixelPerfect sizes the sprite to its image, then the scale is set to 2 as the start
        // of the tween; both tweens restart from their beginning.
        ComboImage.GetSprite().MakePixelPerfect();
        ComboImage.GetSprite().transform.localScale = new Vector3(2, 2, 2f);
        ComboImage.GetTweenAlpha().ResetToBeginning();
        ComboImage.GetTweenAlpha().enabled = true;
        ComboImage.GetTweenScale().ResetToBeginning();
        ComboImage.GetTweenScale().enabled = true;
        
    }

    /// <summary>
    /// Rewrites the combo and score labels from GameManager's current values.
    /// </summary>
    public void RenewwalGameLabel()
    {
        ComboLabel.text = "COMBO : " + GameManager.DragInfo.nComboCount;
        CurrentScoreLabel.text = GameManager.nTouchScore.ToString();
    }

    // 터치한 박스 정보를 받아서 정답처리 및 이벤트 처리
    public bool CallBoxTouchCechk(TouchBox touchBox)
    {
        // Every touch first runs the level check. A touch after a completed chord is handled by
        // DeleteSelectedNumber. During a scale or chord event, touching a box of another type
        // cancels the event's progress and returns false.
        if (!MonoSingleton<StageData>.instance.bFinalState)
        {
            // 레벨 관련 함수 호출
            StageLvCheck();
        }
        // While bSuccess is set, a touch on a default box clears boxes and returns true. Any other
        // box returns false and leaves bSuccess set, so the player can try again.
        if (GameManager.eventChordInfo.bSuccess)
        {
            if (DeleteSelectedNumber(touchBox))
            {
                return true;
            }
            return false;
        }
        if (GameManager.eCurrentEventState == Defines.EventType.SCALE)
        {
            if (touchBox.m_BoxType != Defines.EventType.SCALE)
            {
                RestoreEvnetBox(GameManager.eventScaleInfo);
                return false;
            }
        }
        else if (GameManager.eCurrentEventState == Defines.EventType.CHORD)
        {
            if (touchBox.m_BoxType != Defines.EventType.CHORD)
            {
                RestoreEvnetBox(GameManager.eventChordInfo);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Accepts nCommend only if it is the next one in listTouchCommend. For example, with [3,1,2],
    /// touching 3 then 1 then 2 moves nCurrentCommend from 0 to 3, which equals the count, so the
    /// success handler runs. A wrong number resets progress through RestoreEvnetBox and returns
    /// false.
    /// </summary>
    public bool isOrderTouchEventBox(GameManager.tagEventCommendInfo eventBox, int nCommend)
    {
        if (eventBox.nCurrentCommend < eventBox.listTouchCommend.Count)
        {
            // 들어온 커맨드가 해당 이벤트 박스에 지정된 순서대로 진행된 커맨드라면
            if (eventBox.listTouchCommend[eventBox.nCurrentCommend] == nCommend)
            {
                // While a scale event is active, any correct command turns off the start effect on
                // all of its boxes, not just the one touched.
                if (GameManager.bScaleEventCreate)
                {
                    // 해당 스케일 이벤트 박스의 시작 이펙트를 꺼 줌.
                    for (int i = 0; i < GameManager.eventScaleInfo.listBoxIndex.Count; ++i)
                    {
                        int nRow = GameManager.eventScaleInfo.listBoxIndex[i].nRow;
                        int nCol = GameManager.eventScaleInfo.listBoxIndex[i].nCol;
                        GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.BoxEffectHide();
                    }
                }
                ++eventBox.nCurrentCommend;
                // 들어온 커맨드 갯수가 리스트의 총 개수와 같다면 성공
                if (eventBox.nCurrentCommend == eventBox.listTouchCommend.Count)
                {
                    if (eventBox.eType == Defines.EventType.SCALE)
                    {
                        ScaleBoxCommendSuccess();
                    }
                    else if (eventBox.eType == Defines.EventType.CHORD)
                    {
                        ChordBoxCommendSuccess();
                    }
                }
                // 명령어의 순서가 올바르게 들어옴.
                return true;
            }
            else
            {
                // 이벤트발동된 박스들을 초기화 해 줌.
                RestoreEvnetBox(eventBox);
            }
            // 지정된 명령어 순서가 틀림.
            return false;
        }
        // Once every command has been matched, any further touch returns false without resetting
        // anything.
        return false;
    }

    // 이벤트 박스들의 입력 상태를 되돌린다.
    void RestoreEvnetBox(GameManager.tagEventCommendInfo eventBox)
    {
        // Sets the command counter back to 0 and asks each event box to restore itself for the
        // given event type.
        for (int i = 0; i < eventBox.listBoxIndex.Count; ++i)
        {
            int nRow = eventBox.listBoxIndex[i].nRow;
			int nCol = eventBox.listBoxIndex[i].nCol;
            eventBox.nCurrentCommend = 0;
            GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.RestoreEventeBox(eventBox.eType);
        }
    }

    // 화음 명령어 성공
    void ChordBoxCommendSuccess()
    {
        // Leaves the event state and sets bSuccess, which sends the next touch to
        // DeleteSelectedNumber; DefBoxEventEffet marks the default boxes that can be picked.
        Debug.Log("화음 커맨드 성공");
        GameManager.eCurrentEventState = Defines.EventType.NON;
        GameManager.eventChordInfo.bSuccess = true;
        DefBoxEventEffet();
    }

    /// <summary>
    /// Starts the event effect on every live default box on the grid.
    /// </summary>
    void DefBoxEventEffet()
    {
        for (int i = 0; i < Defines.TilteCount_Row; ++i)
        {
            for (int j = 0; j < Defines.TilteCount_Col; ++j)
            {
                if (GameManager.arrayGameBoxInfo[i, j].touchBox.m_BoxType == Defines.EventType.DEFAULT &&
                    GameManager.arrayGameBoxInfo[i, j].bLife)
                {
                    GameManager.arrayGameBoxInfo[i, j].touchBox.StartDefBoxEventEffect();
                }
            }
        }
    }

    /// <summary>
    /// Removes every live default box whose touch count matches the touched box, hides the chord
    /// boxes and clears the chord event. Touching a non-default box returns false and changes
    /// nothing.
    /// </summary>
    bool DeleteSelectedNumber(TouchBox touchBox)
    {
        if ( touchBox.m_BoxType == Defines.EventType.DEFAULT )
        {
            int touchNum = touchBox.GetTouchCount();
            Debug.Log("삭제번호 : " + touchNum);
            int nDeleteCount = 0;
            for (int i = 0; i < Defines.TilteCount_Row; ++i)
            {
                for (int j = 0; j < Defines.TilteCount_Col; ++j)
                {
                    int nValue = GameManager.arrayGameBoxInfo[i, j].touchBox.GetTouchCount();
                    if ( GameManager.arrayGameBoxInfo[i, j].touchBox.m_BoxType == Defines.EventType.DEFAULT )
                    {
                        // The effect is hidden on every default cell, live or not, undoing
                        // DefBoxEventEffet across the grid.
                        GameManager.arrayGameBoxInfo[i, j].touchBox.BoxEffectHide();

                        if (GameManager.arrayGameBoxInfo[i, j].bLife && nValue == touchNum )
                        {
                            MonoSingleton<GameManager>.instance.HideBox(i, j);
                            GameManager.arrayGameBoxInfo[i, j].touchBox.StartDefBoxHideEffect(false);
                            nDeleteCount += 1;
                        }
                    }
                }
            }
            Debug.Log("삭제한 개수 : " + nDeleteCount);
            // Adds one point less than the number removed; removing 4 matching boxes adds 3.
            GameManager.nTouchScore += nDeleteCount - 1;
            // 이벤트 연출상
            for (int i = 0; i < GameManager.eventChordInfo.listBoxIndex.Count; ++i)
            {
                // Hides each cell recorded in eventChordInfo.listBoxIndex, which holds the chord
                // boxes' positions.
                int nRow = GameManager.eventChordInfo.listBoxIndex[i].nRow;
                int nCol = GameManager.eventChordInfo.listBoxIndex[i].nCol;
                MonoSingleton<GameManager>.instance.HideBox(nRow, nCol);
            }
            
            // 삭제된 이벤트 박스에 대한 초기화
            MonoSingleton<GameManager>.instance.InitEventChordInfo();
            // Cleared after InitEventChordInfo, so later touches go back to the normal checks in
            // CallBoxTouchCechk.
            GameManager.eventChordInfo.bSuccess = false;
            return true;
            
        }
        return false;
    }

    // 스케일 명령어 성공
    void ScaleBoxCommendSuccess()
    {
        // The neighbour pass reads eventScaleInfo.listBoxIndex, so it runs before the scale info
        // is reinitialised.
        Debug.Log("스케일 커맨드 성공");
        GameManager.eCurrentEventState = Defines.EventType.NON;
        AdjacentBoxHide();
        MonoSingleton<GameManager>.instance.InitEventScaleInfo();
    }

    // 이벤트박스에 인접한 4방면의 DEFAULT박스를 삭제한다.
    void AdjacentBoxHide()
    {
        // For each scale box, hides the default boxes directly left, right, above and below it,
        // then hides the scale box itself.
        for (int i = 0; i < GameManager.eventScaleInfo.listBoxIndex.Count; ++i)
        {
            int nRow = GameManager.eventScaleInfo.listBoxIndex[i].nRow;
            int nCol = GameManager.eventScaleInfo.listBoxIndex[i].nCol;
            // At an edge the clamped neighbour is the scale box's own cell. For example, column 0
            // has a left neighbour in column 0, which is SCALE, so it is skipped here and hidden
            // once at the end.
            if ( isDefaultBoxType(AdjacentLeftBox(nRow, nCol).nRow, AdjacentLeftBox(nRow, nCol).nCol) )
            {
                MonoSingleton<GameManager>.instance.HideBox(AdjacentLeftBox(nRow, nCol).nRow, AdjacentLeftBox(nRow, nCol).nCol);
            }
            if (isDefaultBoxType(AdjacentRightBox(nRow, nCol).nRow, AdjacentRightBox(nRow, nCol).nCol))
            {
                MonoSingleton<GameManager>.instance.HideBox(AdjacentRightBox(nRow, nCol).nRow, AdjacentRightBox(nRow, nCol).nCol);
            }
            if (isDefaultBoxType(AdjacentTopBox(nRow, nCol).nRow, AdjacentTopBox(nRow, nCol).nCol))
            {
                MonoSingleton<GameManager>.instance.HideBox(AdjacentTopBox(nRow, nCol).nRow, AdjacentTopBox(nRow, nCol).nCol);
            }
            if (isDefaultBoxType(AdjacentBottomBox(nRow, nCol).nRow, AdjacentBottomBox(nRow, nCol).nCol))
            {
                MonoSingleton<GameManager>.instance.HideBox(AdjacentBottomBox(nRow, nCol).nRow, AdjacentBottomBox(nRow, nCol).nCol);
            }
            // The scale box is hidden after its neighbours.
            MonoSingleton<GameManager>.instance.HideBox(nRow, nCol);
        }
    }
    
    /// <summary>
    /// Tests the cell's type only, not bLife, so an empty cell whose last type was DEFAULT still
    /// passes.
    /// </summary>
    bool isDefaultBoxType(int adjRow, int adjCol)
    {
        if (GameManager.arrayGameBoxInfo[adjRow, adjCol].touchBox.m_BoxType == Defines.EventType.DEFAULT)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true when the two coordinates differ in row or column.
    /// </summary>
    bool isAdjacentBox(int EventRow, int EventCol, int adjRow, int adjCol)
    {
        if ( EventRow != adjRow || EventCol != adjCol)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The column is clamped at 0, so a box on the left edge returns its own position.
    /// </summary>
    GameManager.tagPointIndex AdjacentLeftBox(int row, int col )
    {
        GameManager.tagPointIndex pointIndex = new GameManager.tagPointIndex();
        pointIndex.nRow = row;
        pointIndex.nCol = col - 1;
        if (pointIndex.nCol < 0)
        {
            pointIndex.nCol = 0;
        }
        return pointIndex;
    }

    /// <summary>
    /// The column is clamped at TilteCount_Col − 1, so a box on the right edge returns its own
    /// position.
    /// </summary>
    GameManager.tagPointIndex AdjacentRightBox(int row, int col)
    {
        GameManager.tagPointIndex pointIndex = new GameManager.tagPointIndex();
        pointIndex.nRow = row;
        pointIndex.nCol = col + 1;
        if (pointIndex.nCol >= Defines.TilteCount_Col)
        {
            pointIndex.nCol = Defines.TilteCount_Col - 1;
        }
        return pointIndex;
    }

    /// <summary>
    /// The row is clamped at 0, so a box in the top row returns its own position.
    /// </summary>
    GameManager.tagPointIndex AdjacentTopBox(int row, int col)
    {
        GameManager.tagPointIndex pointIndex = new GameManager.tagPointIndex();
        pointIndex.nRow = row - 1;
        pointIndex.nCol = col;
        if (pointIndex.nRow < 0)
        {
            pointIndex.nRow = 0;
        }
        return pointIndex;
    }

    /// <summary>
    /// The row is clamped at TilteCount_Row − 1, so a box in the bottom row returns its own
    /// position.
    /// </summary>
    GameManager.tagPointIndex AdjacentBottomBox(int row, int col)
    {
        GameManager.tagPointIndex pointIndex = new GameManager.tagPointIndex();
        pointIndex.nRow = row + 1;
        pointIndex.nCol = col;
        if( pointIndex.nRow >= Defines.TilteCount_Row )
        {
            pointIndex.nRow = Defines.TilteCount_Row - 1;
        }
        return pointIndex;
    }

    // 게임 오버
    public void GameOver()
    {
        // 게임오버 타임
        GameManager.bGameOver = true;
        // The play count decides when IE_GameOverUI shows an ad and is set back to 0 after one is
        // shown.
        ++GameManager.nGamePlayCount;
        Debug.Log("GamePlayCount : " + GameManager.nGamePlayCount);
        // The results sequence runs as a coroutine so the shake can finish before the panel
        // appears.
        StartCoroutine(IE_GameOverUI());
    }

    /// <summary>
    /// Plays the bomb sound and shakes the camera, then shows the results, saves a new best score
    /// and resets the game. After a random number of plays, it also shows an ad.
    /// </summary>
    IEnumerator IE_GameOverUI()
    {
        // If the panel is already open, this only waits one frame; the rest of the sequence still
        // runs.
        if (GameOverUI.activeSelf)
        {
            yield return null;
        }
        // 폭파 사운드
        if (MonoSingleton<UserSaveData>.instance.GetSound())
        {
            audio.PlayOneShot(MonoSingleton<SoundManager>.instance.BoombSound);
        }
        // 카메라 흔들기
        yield return StartCoroutine(IE_StartShakeCam());
        // 게임오버 UI 전환
        GameOverUI.SetActive(true);
        // The panel appears after the shake coroutine's 1.5-second wait. The score is posted on
        // every game over, and the achievement check runs only on a new best.
        MonoSingleton<GPGSManager>.instance.PostScore(GameManager.nTouchScore);
        // 현재 점수가 이전 기록을 갱신하였다면 새로운 기록으로 저장함.
        if( GameManager.nTouchScore > MonoSingleton<UserSaveData>.instance.GetBestScore() )
        {
            // Saves the best score only when it is strictly higher; a tie keeps the old record.
            MonoSingleton<UserSaveData>.instance.SetBestScore(GameManager.nTouchScore);            
            MonoSingleton<GPGSManager>.instance.PostAchievementsCompareScore(MonoSingleton<UserSaveData>.instance.GetBestScore());
        }

        // These labels read GameManager.nTouchScore before GameManagerReset runs below.
        GameOverCurrentScoreLable.text = "score : " + GameManager.nTouchScore.ToString();
        GameOverBestScoreLable.text = "best score : " + MonoSingleton<UserSaveData>.instance.GetBestScore();

        // MainGameReset runs after StageDataReset so it caches the reset stage and level indices.
        MonoSingleton<GameManager>.instance.GameManagerReset();
        MonoSingleton<StageData>.instance.StageDataReset();
        MainGameReset();
        LineEffect.enabled = false;
        // Integer Random.Range gives 3, 4 or 5, so an ad can show once the play count is above the
        // number drawn; for example, on the fourth play if 3 is drawn.
        int randCount = Random.Range(3, 6);
        if ( GameManager.nGamePlayCount > randCount)
        {
            // Draws 0, 1 or 2; 0 shows a movie ad, and 1 or 2 show an interstitial ad, so the
            // interstitial appears about two times in three.
            int adType = Random.Range(0, 3);
            if (adType == 0)
            {
                Debug.Log("Unity Movie");
                MonoSingleton<UnityMovie>.instance.ShowMovieAd();
            }
            else
            {
                Debug.Log("AdMob !!");
                MonoSingleton<AdMob>.instance.ShowInterstitialAD();
            }
            GameManager.nGamePlayCount = 0;
        }
    }

    /// <summary>
    /// Public entry point that starts the same shake used at game over, without waiting for it.
    /// </summary>
    public void StartShakeCam()
    {
        StartCoroutine(IE_StartShakeCam());
    }

    IEnumerator IE_StartShakeCam()
    {
        // Sets the shake amount and waits 1.5 seconds; IE_GameOverUI yields on this wait.
        camShake.shake = 0.4f;
        yield return new WaitForSeconds(1.5f);
    }

    /// <summary>
    /// Marks the cell's default box data as live with a random touch number and a sprite prefix. It
    /// then enables the cell's collider so touches reach it, sets the type to DEFAULT and starts
    /// its effect.
    /// </summary>
    void InitBoxInfo( BoxType_Default box, int nRow, int nCol)
    {
        int nStageIndex = MonoSingleton<StageData>.instance.StageIndex;
        box.bLife = true;
        // The upper bound is exclusive, so numbers run from 1 to nSyllableNamesMax inclusive; a
        // maximum of 7 gives 1 to 7. The stage is read from StageData directly, not from
        // m_StageIndex.
        box.nTouchCount = Random.Range(1, MonoSingleton<StageData>.instance.arrStage[nStageIndex].nSyllableNamesMax + 1);
        box.sprBoxImage = "InGame_DefBox_";
		GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.BoxImage.collider.enabled = true;
        GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.SetBoxType( Defines.EventType.DEFAULT);
		GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.StartDefBoxEventEffect();
    }

    /// <summary>
    /// A bomb starts with nBoombTime 3, and its countdown and effect begin immediately.
    /// </summary>
    void InitBoxInfo(BoxType_Boomb box, int nRow, int nCol)
    {
        box.bLife = true;
        box.nBoombTime = 3;
        box.sprBoxImage = "InGame_BoombBox_";
        GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.BoxImage.collider.enabled = true;
        GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.SetBoxType( Defines.EventType.BOOMB);
		GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.StartBoombCount();
		GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.StartBoombBoxEffect();
    }

    /// <summary>
    /// Gives the scale box its command number and records its cell in eventScaleInfo.listBoxIndex,
    /// which AdjacentBoxHide and RestoreEvnetBox later walk.
    /// </summary>
    void InitBoxInfo(BoxType_Scale box, int nRow, int nCol, int nComend)
    {
        box.bLife = true;
        box.nComendNumber = nComend;
        box.sprBoxImage = "InGame_ScaleBox_";
        GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.BoxImage.collider.enabled = true;
        GameManager.eventScaleInfo.listBoxIndex.Add(new GameManager.tagPointIndex(nRow, nCol));
        GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.SetBoxType( Defines.EventType.SCALE);
		GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.StartEventBoxEffect();
    }

    /// <summary>
    /// Records the cell in eventChordInfo.listBoxIndex for DeleteSelectedNumber and
    /// RestoreEvnetBox. Unlike the other kinds, no effect is started here.
    /// </summary>
    void InitBoxInfo(BoxType_Chord box, int nRow, int nCol, int nComend)
    {
        box.bLife = true;
        box.nComendNumber = nComend;
        box.sprBoxImage = "InGame_ChordBox_";
        GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.BoxImage.collider.enabled = true;
        GameManager.eventChordInfo.listBoxIndex.Add(new GameManager.tagPointIndex(nRow, nCol));
        GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.SetBoxType( Defines.EventType.CHORD);
    }


    /// <summary>
    /// Rebuilds the board after a game over. It clears the timers, reshuffles free cells, recaches
    /// indices, zeroes the combo and places StartBoxCount default boxes.
    /// </summary>
    public void MainGameReset()
    {
        fCreateTime = 1.5f;
        fCreateSpan = 0f;
        fGameTime = 0f;
        // 박스 위치값 섞기
        MonoSingleton<GameManager>.instance.BoxIndexShuffle();

        // Reads the indices from StageData after IE_GameOverUI has called StageDataReset.
        m_StageIndex = MonoSingleton<StageData>.instance.StageIndex;
        m_Lv = MonoSingleton<StageData>.instance.nLvIndex;

        // 타이틀에서 최고기록 표시 초기화
        HomeBestScoreLable.text = "Best Score : " + MonoSingleton<UserSaveData>.instance.GetBestScore();
        CurrentScoreLabel.text = "0";
        // Unlike Start, the combo count is zeroed here so the label starts at 0.
        GameManager.DragInfo.nComboCount = 0;
        ComboLabel.text = "COMBO : " + GameManager.DragInfo.nComboCount;
        // Makes the combo sprite fully transparent and stops its alpha tween, so no combo image is
        // left showing on the new board.
        ComboImage.GetSprite().color = new Color(1f, 1f, 1f, 0f);
        ComboImage.GetTweenAlpha().enabled = false;
        fGameTime = 0f;
        // 시작 박스 생성
        for (int i = 0; i < StartBoxCount; ++i)
        {
            // Same placement loop as in Start; each box takes the head of the list shuffled just
            // above.
            int nRow = GameManager.listShuffleIndex[0].nRow;
            int nCol = GameManager.listShuffleIndex[0].nCol;
            InitBoxInfo(GameManager.arrayGameBoxInfo[nRow, nCol].touchBox.GetBoxType().box_default, nRow, nCol);
            MonoSingleton<GameManager>.instance.ShowBox(nRow, nCol);
        }
    }

}
