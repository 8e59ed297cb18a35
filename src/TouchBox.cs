/*
 * Drives one grid cell of the game board, which has one of four behaviours: a default box that
 * counts down when tapped, a bomb, or one of two ordered event boxes. Taps go through OnPressBox,
 * which asks MainGame to accept the touch and then branches on the box type. Drag gestures build a
 * chain of boxes in the shared GameManager.DragInfo. OnStartDragBox on the pressed box opens the
 * chain, each OnDragBox adds a neighbour, and OnEndDragBox on that same pressed box closes it.
 * Sprite effects run as coroutines polled every fixed update, and each stops on its own once its
 * animation ends or the game is over.
 */
using UnityEngine;
using System.Collections;

public class TouchBox : MonoBehaviour {

    public UISprite          BoxImage;
    public UILabel           CountLabel;
    public UIPlaySound       TouchSound;
    public Defines.EventType m_BoxType = Defines.EventType.DEFAULT;
    public GameObject        objBoxEffect;
    public UISpriteAnimation aniBoxEffect;
    public UISpriteAnimation aniBoombFunzEffect;
    public TweenPosition     tweenBouncePos;
    public ComponetCollect   boxScore;

    /// <summary>
    /// Offset for the bounce tween: the box slides 20 units below its current local position.
    /// </summary>
    Vector3 vToPosition = new Vector3(0, -20, 0);

    BoxTypeInfo m_BoxInfo = new BoxTypeInfo();

    /// <summary>
    /// Grid coordinates set by SetBoxIndex; used for drag adjacency and passed to
    /// GameManager.HideBox.
    /// </summary>
    int nRow;
    int nCol;

    MainGame m_MainGame;
    /// <summary>
    /// The box's own TouchBox, fetched in Start; this is the reference handed to MainGame and
    /// stored in DragInfo.listBox.
    /// </summary>
    TouchBox m_TouchBox;

    /// <summary>
    /// True while this box belongs to the current drag chain, so isDragSelectBox stops it from
    /// being added twice.
    /// </summary>
    private bool bDragSelect;
    /// <summary>
    /// Accumulates frame time while a hide animation plays and goes back to zero when it stops.
    /// </summary>
    private float fAniTime;




    public void SetDragSelect(bool bSelect)
    {
        bDragSelect = bSelect;
    }

    public void SetBoxIndex(int row, int col)
    {
        nRow = row;
        nCol = col;
    }

    public int GetRow()
    {
        return nRow;
    }

    public int GetCol()
    {
        return nCol;
    }

    void Start()
    {
        // Touch and drag handlers use m_MainGame without a null check, so they depend on Start
        // having run first.
        m_MainGame = GameManager.instance.MainGame.GetComponent<MainGame>();
        m_TouchBox = this.GetComponent<TouchBox>();
        CountLabel.gameObject.SetActive(false);

        BoxEffectHide();
    }

    void Update()
    {
        // Keys A, S and D directly hide the effect, start the event effect, or start the hide
        // effect.
        if(Input.GetKeyDown(KeyCode.A))
            BoxEffectHide();

        if (Input.GetKeyDown(KeyCode.S))
            StartDefBoxEventEffect();

        if (Input.GetKeyDown(KeyCode.D))
            StartDefBoxHideEffect(true);
    }



    public void OnPressBox()
    {
        // A rejected touch clears the event state to NON and swaps in the fail sound, and no type
        // handler runs.
        if(!m_MainGame.CallBoxTouchCechk(m_TouchBox))
        {
            GameManager.eCurrentEventState = Defines.EventType.NON;
            TouchSound.audioClip = SoundManager.instance.EventFailSound;
            return;
        }

        // Any other type, such as NON, does nothing.
        switch (m_BoxType)
        {
            case Defines.EventType.DEFAULT:
                DefaultBoxTouch();
                break;

            case Defines.EventType.BOOMB:
                BoombBoxTouch();
                break;

            case Defines.EventType.SCALE:
                ScaleBoxTouch();
                break;

            case Defines.EventType.CHORD:
                ChordBoxTouch();
                break;
        }
    }

    public void OnDragBox()
    {
        if (GameManager.bGameOver)
            return;

        m_MainGame.LineEffect.time = 0.2f;


        // Only boxes that are not yet selected react, and only while a drag is open.
        if (isDragSelectBox())
        {
            if (m_BoxType == Defines.EventType.DEFAULT)
            {
                // A default box joins only if its count equals the count of the box where the drag
                // began; for example, a drag started on a 3 chains only 3s.
                if (GameManager.DragInfo.nSelectBoxNumber == m_BoxInfo.box_default.nTouchCount)
                {
                    if (isDragMove())
                    {
                        bDragSelect = true;
                        this.BoxImage.color = Color.gray;

                        // The current index moves to this box, so the next box must border it and
                        // not the first one.
                        GameManager.DragInfo.currentIndex.nRow = nRow;
                        GameManager.DragInfo.currentIndex.nCol = nCol;

                        GameManager.DragInfo.listBox.Add(m_TouchBox);
                    }
                }
            }

            else if (m_BoxType == Defines.EventType.BOOMB)
            {
                // Dragging onto an adjacent bomb hides it and runs the touch effect, which ends
                // the game.
                if (isDragMove())
                {
                    GameManager.instance.HideBox(nRow, nCol);
                    StartCoroutine(IE_StartBoombTouchEffect());
                }
            }
        }
    }

    public void OnStartDragBox()
    {
        if (GameManager.bGameOver)
            return;

        // A bomb fires the moment a drag starts on it; the drag bookkeeping below still runs
        // afterwards.
        if (m_BoxType == Defines.EventType.BOOMB)
            BoombBoxTouch();


        // When a chain is already open, its press point and number stay as they are.
        if (GameManager.DragInfo.bPossibilityDrag)
            return;

        m_MainGame.LineEffect.time = 0.0f;

        GameManager.DragInfo.pressIndex.nRow = nRow;
        GameManager.DragInfo.pressIndex.nCol = nCol;
        GameManager.DragInfo.nSelectBoxNumber = m_BoxInfo.box_default.nTouchCount;

        GameManager.DragInfo.currentIndex.nRow = nRow;
        GameManager.DragInfo.currentIndex.nCol = nCol;

        bDragSelect = true;
        BoxImage.color = Color.gray;

        // The flag is raised only after the press data is written, because OnDragBox reads that
        // data as soon as the flag is set.
        GameManager.DragInfo.bPossibilityDrag = true;

        GameManager.DragInfo.listBox.Add(m_TouchBox);
    }

    public void OnEndDragBox()
    {
        if (GameManager.bGameOver)
            return;

        if (!GameManager.DragInfo.bPossibilityDrag)
            return;

        // Only the box where the drag began may close it; end events for other boxes are ignored.
        if (GameManager.DragInfo.pressIndex.nRow != nRow || GameManager.DragInfo.pressIndex.nCol != nCol)
            return;


        // A chain of one box means no move happened, so the selection is restored; longer chains
        // are deleted and their length is added, for example 4 boxes add 4 to nBoxCount.
        if (GameManager.DragInfo.listBox.Count <= 1)
        {
            m_MainGame.SelectDrageBoxResore();
        }

        else
        {
            m_MainGame.DeleteDragSelectBox();
            GameManager.nBoxCount += GameManager.DragInfo.listBox.Count;
        }

        GameManager.instance.ResetDragInfo();
    }


    /// <summary>
    /// True only for a box not yet in the chain while a drag is open.
    /// </summary>
    bool isDragSelectBox()
    {
        if (bDragSelect != true)
        {
            if (GameManager.DragInfo.bPossibilityDrag)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Accepts the four orthogonal neighbours of the current index; with current (2,3) these are
    /// (3,3), (1,3), (2,4) and (2,2). Diagonals and the cell itself are rejected.
    /// </summary>
    bool isDragMove()
    {
        int row = GameManager.DragInfo.currentIndex.nRow;
        int col = GameManager.DragInfo.currentIndex.nCol;


        if (nRow == row + 1 && nCol == col)
            return true;

        if (nRow == row - 1 && nCol == col)
            return true;

        if (nRow == row && nCol == col + 1)
            return true;

        if (nRow == row && nCol == col - 1)
            return true;


        return false;
    }



    public void SetBoxType(Defines.EventType type)
    {
        m_BoxType = type;
        RenewalBoxInfo(type);
    }

    /// <summary>
    /// The sprite name is the type's base name followed by that type's number, such as the touch
    /// count, fuse time or order number.
    /// </summary>
    void RenewalBoxInfo(Defines.EventType type)
    {
        switch (type)
        {
            case Defines.EventType.DEFAULT:
                BoxImage.spriteName = m_BoxInfo.box_default.sprBoxImage
                                                + m_BoxInfo.box_default.nTouchCount.ToString();
                break;

            case Defines.EventType.BOOMB:
                BoxImage.spriteName = m_BoxInfo.box_boomb.sprBoxImage
                                                + m_BoxInfo.box_boomb.nBoombTime.ToString();
                break;

            case Defines.EventType.SCALE:
                BoxImage.spriteName = m_BoxInfo.box_scale.sprBoxImage
                                                + m_BoxInfo.box_scale.nComendNumber.ToString();
                break;

            case Defines.EventType.CHORD:
                BoxImage.spriteName = m_BoxInfo.box_chord.sprBoxImage
                                                + m_BoxInfo.box_chord.nComendNumber.ToString();
                break;
        }
    }

    public BoxTypeInfo GetBoxType()
    {
        return m_BoxInfo;
    }

    public void SetCountLabel(int count)
    {
        CountLabel.text = count.ToString();
    }


    public int GetTouchCount()
    {
        return m_BoxInfo.box_default.nTouchCount;
    }

    /// <summary>
    /// Zero and any negative count both count as empty.
    /// </summary>
    public bool isCountZero(int Count)
    {
        if (Count <= 0) return true;
        else return false;
    }

    void DefaultBoxTouch()
    {
        if (GameManager.bGameOver)
            return;
        

        // The sound is picked before the decrement, so a count of 3 plays TouchSound[2]; the guard
        // skips a count of 0, which would be index -1.
        if(m_BoxInfo.box_default.nTouchCount - 1 >= 0)
            TouchSound.audioClip = SoundManager.instance.TouchSound[m_BoxInfo.box_default.nTouchCount - 1];


        // Each tap removes one count, adds 1 to the touch score and the box count, and resets the
        // combo.
        m_BoxInfo.box_default.nTouchCount--;
        GameManager.nTouchScore++;
        GameManager.nBoxCount++;

        GameManager.DragInfo.nComboCount = 0;
        m_MainGame.RenewwalGameLabel();


        if (isCountZero(m_BoxInfo.box_default.nTouchCount))
        {
            // While the chord event is marked successful, a box that reaches zero keeps its
            // collider and does not bounce.
            if (GameManager.eventChordInfo.bSuccess)
                return;

            // The collider is disabled first so the box cannot be tapped again while the bounce
            // plays.
            BoxImage.collider.enabled = false;

            tweenBouncePos.from = this.transform.localPosition;
            tweenBouncePos.to   = this.transform.localPosition + vToPosition;
            // Rewinding before enabling restarts the tween from the new start position even if it
            // has already played.
            tweenBouncePos.ResetToBeginning ();
            tweenBouncePos.enabled = true;
        }


        else
        {
            BoxImage.spriteName = m_BoxInfo.box_default.sprBoxImage
                                            + m_BoxInfo.box_default.nTouchCount.ToString();

            SetCountLabel(m_BoxInfo.box_default.nTouchCount);
            // White undoes the gray tint from drag selection, and clearing bDragSelect lets the
            // box join a later chain.
            BoxImage.color = Color.white;


            bDragSelect = false;
        }
	}

    /// <summary>
    /// Hides the cell in GameManager and plays the hide effect with isCountZero set, which uses the
    /// count plus one.
    /// </summary>
    public void TweenEndBounceBox()
    {
        if (GameManager.bGameOver)
            return;

        GameManager.instance.HideBox(nRow, nCol);
        StartDefBoxHideEffect(true);
    }

    void BoombBoxTouch()
    {
        if (GameManager.bGameOver)
            return;

        // The cell is hidden before the effect coroutine runs, and that coroutine ends the game.
        GameManager.instance.HideBox(nRow, nCol);

        StartCoroutine(IE_StartBoombTouchEffect());
    }

    void ScaleBoxTouch()
    {
        if (GameManager.bGameOver)
            return;

        GameManager.eCurrentEventState = Defines.EventType.SCALE;

        // MainGame checks this box's number against the shared scale event info. On success, sound
        // TouchSound[number - 1] plays and the pressed sprite shows, so the number must be at
        // least 1. On failure, the state falls back to NON.
        if(m_MainGame.isOrderTouchEventBox(GameManager.eventScaleInfo, m_BoxInfo.box_scale.nComendNumber))
        {
            TouchSound.audioClip = SoundManager.instance.TouchSound[m_BoxInfo.box_scale.nComendNumber - 1];

            BoxImage.spriteName = m_BoxInfo.box_scale.sprBoxImage
                                        + "Push_" + m_BoxInfo.box_scale.nComendNumber.ToString();
        }
        else
        {
            TouchSound.audioClip = SoundManager.instance.EventFailSound;
            GameManager.eCurrentEventState = Defines.EventType.NON;
        }
    }

    void ChordBoxTouch()
    {
        if (GameManager.bGameOver)
            return;

        GameManager.eCurrentEventState = Defines.EventType.CHORD;

        // Same flow as the scale box, but checked against the chord event info.
        if(m_MainGame.isOrderTouchEventBox(GameManager.eventChordInfo, m_BoxInfo.box_chord.nComendNumber))
        {
            TouchSound.audioClip = SoundManager.instance.TouchSound[m_BoxInfo.box_chord.nComendNumber - 1];

            BoxImage.spriteName = m_BoxInfo.box_chord.sprBoxImage
                                        + "Push_" + m_BoxInfo.box_chord.nComendNumber.ToString();
        }
        else
        {
            TouchSound.audioClip = SoundManager.instance.EventFailSound;
            GameManager.eCurrentEventState = Defines.EventType.NON;
        }
    }



    /// <summary>
    /// Puts back the unpressed sprite that ScaleBoxTouch or ChordBoxTouch replaced with the "Push_"
    /// variant.
    /// </summary>
    public void RestoreEventeBox(Defines.EventType type)
    {
        if (type == Defines.EventType.SCALE)
        {
            BoxImage.spriteName = m_BoxInfo.box_scale.sprBoxImage 
                                        + m_BoxInfo.box_scale.nComendNumber.ToString();
        }

        else if (type == Defines.EventType.CHORD)
        {
            BoxImage.spriteName = m_BoxInfo.box_chord.sprBoxImage 
                                        + m_BoxInfo.box_chord.nComendNumber.ToString();
        }
    }

    public void StartDefBoxEventEffect()
    {
        // The looping event glow is shown only while the chord event is marked successful;
        // otherwise the effect is hidden.
        if(!GameManager.eventChordInfo.bSuccess)
        {
            BoxEffectHide();
            return;
        }
        objBoxEffect.GetComponent<UISprite>().width = 130;
        objBoxEffect.GetComponent<UISprite>().height = 130;

        objBoxEffect.gameObject.GetComponent<UISprite>().spriteName = "DefBox_Event_Effect_1";
        aniBoxEffect.loop = true;
        aniBoxEffect.framesPerSecond = 5;
        aniBoxEffect.namePrefix = "DefBox_Event_Effect_";

        BoxEffectShow();
    }

    public void StartDefBoxHideEffect(bool isCountZero)
    {
        objBoxEffect.GetComponent<UISprite>().width = 172;
        objBoxEffect.GetComponent<UISprite>().height = 172;

        aniBoxEffect.loop = false;
        aniBoxEffect.framesPerSecond = 8;

        string aniPrefix = string.Empty;

        // With isCountZero the prefix uses count + 1, so a box tapped down to 0 gets
        // "DefBox_Hide_Effect_1_", and the first frame is fixed. Otherwise the prefix uses the
        // count as it is.
        if (isCountZero)
        {
            aniPrefix = "DefBox_Hide_Effect_" + (m_BoxInfo.box_default.nTouchCount + 1) + "_";
            objBoxEffect.gameObject.GetComponent<UISprite>().spriteName = "DefBox_Hide_Effect_1_1";
        }
        else
        {
            aniPrefix = "DefBox_Hide_Effect_" + m_BoxInfo.box_default.nTouchCount + "_";
            objBoxEffect.gameObject.GetComponent<UISprite>().spriteName = aniPrefix + "1";
        }

        aniBoxEffect.namePrefix = aniPrefix;

        BoxEffectShow();
        // The animation does not loop, so the coroutine hides the effect once it stops playing.
        StartCoroutine(IE_SpriteAnimationEnd());
    }

    public void StartEventBoxEffect()
    {
        if(!GameManager.bScaleEventCreate)
        {
            BoxEffectHide();
            return;
        }
        objBoxEffect.GetComponent<UISprite>().width = 130;
        objBoxEffect.GetComponent<UISprite>().height = 130;

        objBoxEffect.gameObject.GetComponent<UISprite>().spriteName = "EventBox_Show_Effect_1";
        aniBoxEffect.loop = true;
        aniBoxEffect.framesPerSecond = 6;
        aniBoxEffect.namePrefix = "EventBox_Show_Effect_";

        BoxEffectShow();
    }

    /// <summary>
    /// Restarts the looping fuse effect on the bomb from its first frame and makes it visible.
    /// </summary>
    public void StartBoombBoxEffect()
    {
        aniBoombFunzEffect.gameObject.GetComponent<UISprite>().width = 72;
        aniBoombFunzEffect.gameObject.GetComponent<UISprite>().height = 72;

        aniBoombFunzEffect.gameObject.GetComponent<UISprite>().spriteName = "BoombBox_Funz_Effect_1";
        aniBoombFunzEffect.loop = true;
        aniBoombFunzEffect.namePrefix = "BoombBox_Funz_Effect_";
        aniBoombFunzEffect.framesPerSecond = 6;
        aniBoombFunzEffect.gameObject.GetComponent<UISprite>().color = Color.white;
        aniBoombFunzEffect.ResetToBeginning();
        aniBoombFunzEffect.enabled = true;
        aniBoombFunzEffect.SetDelta(0);
    }
    public void StartBoombCount()
    {
        StartCoroutine(IE_BoombCountdown());
    }




    IEnumerator IE_StartBoombTouchEffect()
    {
        objBoxEffect.GetComponent<UISprite>().width = 239;
        objBoxEffect.GetComponent<UISprite>().height = 239;

        objBoxEffect.gameObject.GetComponent<UISprite>().spriteName = "BoombBox_Touch_Effect_1";
        aniBoxEffect.loop = false;
        aniBoxEffect.namePrefix = "BoombBox_Touch_Effect_";
        aniBoxEffect.framesPerSecond = 6;
        BoxEffectShow();


        // bGameOver is set before GameOver so that every handler guard and every running bomb
        // countdown stops on its next check.
        GameManager.bGameOver = true;
        m_MainGame.GameOver();

        // Each fixed update keeps the fuse hidden and waits until the touch animation stops
        // playing, then hides that animation too.
        while(true)
        {
            aniBoombFunzEffect.enabled = false;
            aniBoombFunzEffect.gameObject.GetComponent<UISprite>().color = Color.clear;

            if(!aniBoxEffect.isPlaying)
            {
                Debug.Log("Game Over");
                BoxEffectHide();
                break;
            }

            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator IE_SpriteAnimationEnd()
    {
        while(true)
        {
            fAniTime += Time.deltaTime;

            if(!aniBoxEffect.isPlaying)
            {
                fAniTime = 0f;
                BoxEffectHide();
                break;
            }

            yield return new WaitForFixedUpdate();
        }
    }


    /// <summary>
    /// Counts down a local copy of the fuse time, so m_BoxInfo keeps its original value. With a
    /// fuse of 3, the sprite shows 2 after just over 1 second and 1 after about 2 seconds, and
    /// after about 3 seconds the fuse is hidden and the cell is removed.
    /// </summary>
    IEnumerator IE_BoombCountdown()
    {
        int nBoombTime = m_BoxInfo.box_boomb.nBoombTime;
        float fTime = 0f;


        while(true)
        {
            // Game over stops every countdown and hides its fuse.
            if(GameManager.bGameOver)
            {
                aniBoombFunzEffect.enabled = false;
                aniBoombFunzEffect.gameObject.GetComponent<UISprite>().color = Color.clear;
                break;
            }


            fTime += Time.deltaTime;


            // A fuse time of 0 never counts down, so the loop runs until the game ends.
            if(nBoombTime > 0 && fTime > 1.0f)
            {
                nBoombTime--;
                
                if(nBoombTime > 0)
                {
                    BoxImage.spriteName = m_BoxInfo.box_boomb.sprBoxImage
                                                    + nBoombTime.ToString();
                    fTime = 0;
                }
                else
                {
                    aniBoombFunzEffect.enabled = false;
                    aniBoombFunzEffect.gameObject.GetComponent<UISprite>().color = Color.clear;
                    GameManager.instance.HideBox(nRow, nCol);
                    break;
                }
            }

            yield return new WaitForFixedUpdate();
        }
    }



    /// <summary>
    /// Callers set the sprite, size, prefix, speed and loop flag first; this rewinds to frame 0 and
    /// makes the effect visible.
    /// </summary>
    public void BoxEffectShow()
    {
        objBoxEffect.gameObject.GetComponent<UISprite>().color = Color.white;
        aniBoxEffect.ResetToBeginning();
        aniBoxEffect.enabled = true;
        aniBoxEffect.SetDelta(0);
    }

    /// <summary>
    /// Disables the animation, makes the sprite transparent and clears looping, so the next effect
    /// starts without looping unless it sets it again.
    /// </summary>
    public void BoxEffectHide()
    {
        aniBoxEffect.enabled = false;
        objBoxEffect.gameObject.GetComponent<UISprite>().color = Color.clear;
        if (aniBoxEffect.loop == true)                    
            aniBoxEffect.loop = false;
    }
}
