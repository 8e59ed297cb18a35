/*
 * Builds and tracks the box board. On Awake it creates a row-by-column grid of box instances at
 * GridManager positions, all hidden, and queues every cell index in listShuffleIndex. Board, drag
 * and event state are static, so other scripts read and change them through GameManager directly.
 * ShowBox and HideBox flip a box's alpha and life flag and keep the index queue in step, and
 * BoxIndexShuffle reorders that queue. GameManagerReset returns every field to its starting state
 * for a replay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoSingleton<GameManager> {
    public GameObject UIRoot;
    public GameObject MainGame;
    public GameObject BoxPrefab;

    /// <summary>
    /// One entry per cell, indexed [row, col]; because tagBoxInfo is a struct, entries are changed
    /// through the array index, since a local copy would not write back.
    /// </summary>
    public static GameManager.tagBoxInfo[,] arrayGameBoxInfo;

    public static tagDragInfo DragInfo = new tagDragInfo();

    /// <summary>
    /// Starts true, so no round runs until IconAction clears it.
    /// </summary>
    public static bool bGameOver = true;

    public static bool bScaleEventCreate = false;
    public static bool bChordCreate = false;


    public static int nTouchScore = 0;
    public static int nBoxCount = 0;
    public static int nGamePlayCount = 0;
    //Event Info
    public static List<tagPointIndex> listShuffleIndex = new List<tagPointIndex>();
    public static tagEventCommendInfo eventScaleInfo = new tagEventCommendInfo();
    public static tagEventCommendInfo eventChordInfo = new tagEventCommendInfo();
    public static Defines.EventType eCurrentEventState = Defines.EventType.NON;

    private void Awake()
    {
        Debug.Log("GameManager Start");
        // Must run before the loop below, which reads GridManager.vArrayTilePos for each box's
        // position.
        GridManager.GridInit();
        arrayGameBoxInfo = new tagBoxInfo[Defines.TilteCount_Row, Defines.TilteCount_Col];

        eventScaleInfo.eType = Defines.EventType.SCALE;
        eventChordInfo.eType = Defines.EventType.CHORD;

        // Scale events use five steps and chord events three; InitEventScaleInfo and
        // InitEventChordInfo set the same sizes again on reset.
        eventScaleInfo.nCommendSize = 5;
        eventChordInfo.nCommendSize = 3;
        for (int row = 0; row < Defines.TilteCount_Row; row++)
        {
            for (int col = 0; col < Defines.TilteCount_Col; col++)
            {
                // Each box is added as a child of UIRoot through the singleton instance.
                GameObject obj = NGUITools.AddChild(GameManager.instance.UIRoot, BoxPrefab);

                obj.transform.localPosition = GridManager.vArrayTilePos[row, col];
                arrayGameBoxInfo[row, col].obj = obj;
                arrayGameBoxInfo[row, col].touchBox = obj.GetComponent<TouchBox>();
                arrayGameBoxInfo[row, col].spr = arrayGameBoxInfo[row, col].touchBox.BoxImage;
                arrayGameBoxInfo[row, col].bLife = false;

                arrayGameBoxInfo[row, col].touchBox.SetBoxIndex(row, col); //Box 자신의 인덱스 설정
                // Alpha 0 marks a box as hidden; ShowBox and HideBox test this alpha, not bLife,
                // to decide whether to act.
                arrayGameBoxInfo[row, col].spr.color = new Color(1, 1, 1, 0);
            }
        }

        // One local is reused for every cell; as a struct it is copied on each Add, so the list
        // gets rows times columns distinct entries in row-major order, e.g. (0,0), (0,1), (1,0),
        // (1,1) for a 2 by 2 board.
        tagPointIndex index = new tagPointIndex();
        for (int row = 0; row < Defines.TilteCount_Row; row++)
        {
            for (int col = 0; col < Defines.TilteCount_Col; col++)
            {
                index.nRow = row;
                index.nCol = col;
                listShuffleIndex.Add(index);
            }
        }

    }

    /// <summary>
    /// Acts only on a fully opaque box, so hiding it twice does nothing and the cell is queued
    /// once; the newly hidden cell goes to the back of listShuffleIndex.
    /// </summary>
    public void HideBox(int row, int col)
    {
        //image의 색을 조정하여 그림자 효과
        if (arrayGameBoxInfo[row, col].spr.color.a >= 1.0f)
        {
            arrayGameBoxInfo[row, col].spr.color = new Color(1, 1, 1, 0);
            arrayGameBoxInfo[row, col].bLife = false;
            AddShuffleIndex(row, col);
        }
    }

    /// <summary>
    /// Acts only on a fully transparent box; it drops the front entry of listShuffleIndex, which
    /// need not be the entry for row and col.
    /// </summary>
    public void ShowBox(int row, int col)
    {
        //image의 색을 조정하여 그림자 효과
        if (arrayGameBoxInfo[row, col].spr.color.a <= 0.0f)
        {
            arrayGameBoxInfo[row, col].spr.color = new Color(1, 1, 1, 1);
            arrayGameBoxInfo[row, col].bLife = true;
            RemoveFrontShuffleIndex(row, col);
        }
    }

    //Shuffle Queue: __add();__Front_remove();;;--->>>>>
    void AddShuffleIndex(int row, int col)
    {
        tagPointIndex index = new tagPointIndex(row, col);

        listShuffleIndex.Add(index);
    }
    /// <summary>
    /// Takes out the first queued index and does not use its arguments; on an empty list
    /// RemoveAt(0) throws ArgumentOutOfRangeException.
    /// </summary>
    void RemoveFrontShuffleIndex(int row, int col)
    {
        listShuffleIndex.RemoveAt(0);
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Walks from the last element down, swapping each with one at a random lower position;
    /// Random.Range with ints excludes its upper bound, so k runs from 0 to i - 1.
    /// </summary>
    void Shuffle(List<tagPointIndex> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int k = UnityEngine.Random.Range(0, i);
            tagPointIndex index = list[i];
            list[i] = list[k];
            list[k] = index;
        }
    }

    public void BoxIndexShuffle()
    {
        Shuffle(listShuffleIndex);
    }

    /// <summary>
    /// Puts the scale event back to its start: five steps, no progress, empty touch and box lists,
    /// and bScaleEventCreate cleared.
    /// </summary>
    public void InitEventScaleInfo()
    {
        eventScaleInfo.nCommendSize = 5;
        eventScaleInfo.bSuccess = false;
        eventScaleInfo.listTouchCommend.Clear();
        eventScaleInfo.nCurrentCommend = 0;
        eventScaleInfo.listBoxIndex.Clear();
        bScaleEventCreate = false;
    }

    public void InitEventChordInfo()
    {
        eventChordInfo.nCommendSize = 3;
        eventChordInfo.bSuccess = false;
        eventChordInfo.listTouchCommend.Clear();
        eventChordInfo.nCurrentCommend = 0;
        eventChordInfo.listBoxIndex.Clear();
        bChordCreate = false;
    }

    //Menu
    public void SetSoundAllOnOff(bool bSound)
    {
        for (int row = 0; row < Defines.TilteCount_Row; row++)
        {
            for (int col = 0; col < Defines.TilteCount_Col; col++)
            {
                arrayGameBoxInfo[row, col].touchBox.TouchSound.enabled = bSound;
            }
        }
    }
    //Reset
    public void ResetDragListBox()
    {
        for (int i = 0; i < DragInfo.listBox.Count; i++)
        {
        }
    }
    public void ResetDragInfo()
    {
        DragInfo.bPossibilityDrag = false;
        DragInfo.nSelectBoxNumber = 0;
        DragInfo.currentIndex.nRow = 0;
        DragInfo.currentIndex.nCol = 0;
        DragInfo.pressIndex.nRow = 0;
        DragInfo.pressIndex.nCol = 0;
        DragInfo.listBox.Clear();
    }

    /// <summary>
    /// listShuffleIndex is cleared before it is refilled, so the queue again holds every cell once;
    /// each box is also made transparent, marked not alive, has its effect hidden and its drag
    /// selection turned off.
    /// </summary>
    public void GameManagerReset()
    {
        ResetDragInfo();


        nTouchScore = 0;
        nBoxCount = 0;

        bScaleEventCreate = false;
        bChordCreate = false;

        listShuffleIndex.Clear();

        InitEventScaleInfo();
        InitEventChordInfo();

        tagPointIndex index = new tagPointIndex();
        for (int row = 0; row < Defines.TilteCount_Row; row++)
        {
            for (int col = 0; col < Defines.TilteCount_Col; col++)
            {
                index.nRow = row;
                index.nCol = col;
                listShuffleIndex.Add(index);
                arrayGameBoxInfo[row, col].spr.color = new Color(1, 1, 1, 0);
                arrayGameBoxInfo[row, col].bLife = false;
                arrayGameBoxInfo[row, col].touchBox.BoxEffectHide();
                arrayGameBoxInfo[row, col].touchBox.SetDragSelect(false);
            }
        }

    }


    /// <summary>
    /// A grid cell coordinate; as a value type, each copy is independent.
    /// </summary>
    public struct tagPointIndex
    {
        public int nRow;
        public int nCol;
        public tagPointIndex(int row, int col)
        {
            nRow = row;
            nCol = col;
        }
    }
    public class tagDragInfo
    {
        public bool bPossibilityDrag;
        public int nSelectBoxNumber;

        //Start Touch tagPointIndex
        public tagPointIndex pressIndex;

        //Current Drag tagPointIndex
        public tagPointIndex currentIndex;

        public List<TouchBox> listBox;

        public int nComboCount;

        /// <summary>
        /// Starts with no drag allowed, zero counts, both indices at (0,0) and an empty box list.
        /// </summary>
        public tagDragInfo()
        {
            nComboCount = 0;
            nSelectBoxNumber = 0;
            bPossibilityDrag = false;
            currentIndex = new tagPointIndex(0, 0);
            pressIndex = new tagPointIndex(0, 0);
            listBox = new List<TouchBox>();
        }
    }

    /// <summary>
    /// Progress of one event; nCommendSize is set to 5 for scale and 3 for chord, and
    /// nCurrentCommend counts successful touches.
    /// </summary>
    public class tagEventCommendInfo
    {
        public int nCommendSize;
        public bool bSuccess;
        public Defines.EventType eType;

        //Touch 성공 카운트
        public int nCurrentCommend;

        //touch 성공 박스 Index
        public List<int> listTouchCommend = new List<int>();

        //트리거 성공 박스 Index
        public List<tagPointIndex> listBoxIndex = new List<tagPointIndex>();
    }

    /// <summary>
    /// Per-cell record linking the box object, its sprite and its TouchBox component; bLife is set
    /// true by ShowBox and false by HideBox.
    /// </summary>
    public struct tagBoxInfo
    {
        public bool bLife;
        public GameObject obj;
        public UISprite spr;
        public TouchBox touchBox;
    }
}
