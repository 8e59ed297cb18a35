/*
 * Holds the tuning tables for each stage and the current stage and level position, all built in
 * Start. Start fills a 100-entry list of box types from the default constants and creates four
 * StageInfo records. It then applies the per-stage init methods, overwrites the creation
 * intervals, and fills the clear counts and the scale and chord dictionaries.
 * RenewalCreateBoxTypePercent later rebuilds the type list from the current stage's bomb share, so
 * StageIndex must be set before calling it. Other scripts read these fields through
 * MonoSingleton<StageData>.instance, and StageDataReset returns the position to stage 0, level 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageData : MonoSingleton<StageData>
{
    //--------------------------------------------------------------------------------------------------------
    public class StageInfo
    {
        /// <summary>
        /// One entry per level, sized by MaxLv; Start fills it with values rising from 50 to 600
        /// across stages and levels.
        /// </summary>
        public int[] arrClearCount;
        /// <summary>
        /// One interval per level; the label script reads it with nLvIndex, so nLvIndex must stay
        /// below MaxLv.
        /// </summary>
        public float[] arrCreateBoxTime;

        /// <summary>
        /// Defaults to 5; the stage init methods set 5, 6, 7 and 8, matching the top value in each
        /// stage's last scale list.
        /// </summary>
        public int nSyllableNamesMax;
        
        /// <summary>
        /// Percentage that RenewalCreateBoxTypePercent turns into BOOMB entries; a value above 100
        /// yields only BOOMB entries and a negative one only DEFAULT entries.
        /// </summary>
        public int nBoombBoxCreatePercent;

        /// <summary>
        /// Only keys added in Start exist, so reading any other key with the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<int, List<int>> dicScaleEvnet;
        public float fCreateScaleBoxTime;
        public int nScaleBoxCreatePercent;

        public Dictionary<int, List<int>> dicChordEvnet;
        public float fCreateChordBoxTime;
        public int nChordCreatePercent;

        /// <summary>
        /// Sets the same values Stage_1_DataInit writes, apart from the intervals, which start
        /// zeroed here.
        /// </summary>
        public StageInfo()
        {
            arrClearCount           = new int[MaxLv];
            arrCreateBoxTime        = new float[MaxLv];

            nSyllableNamesMax       = 5;

            // StageData's constant, 25; the field of this class has the same name.
            nBoombBoxCreatePercent  = StageData.nBoombBoxCreatePercent;

            dicScaleEvnet           = new Dictionary<int, List<int>>();
            fCreateScaleBoxTime     = 10.0f;
            nScaleBoxCreatePercent  = 50;

            dicChordEvnet           = new Dictionary<int, List<int>>();
            fCreateChordBoxTime     = 5.0f;
            nChordCreatePercent     = 50;
        }
    }

    /// <summary>
    /// Three levels per stage and four stages; StageIndex must stay within 0 to 3 and nLvIndex
    /// within 0 to 2.
    /// </summary>
    private const int MaxLv             = 3;
    private const int MaxStage          = 4;
    
    /// <summary>
    /// These two add up to 100, so Start's initial list holds 75 DEFAULT and 25 BOOMB entries.
    /// </summary>
    private const int nDefaultBoxCreatePercent  = 75;   // ( 75 - 0 )
    private const int nBoombBoxCreatePercent    = 25;   // ( 75 - 100 )
    private const int nScaleBoxCreatePercent    = 0;
    private const int nChordCreatePercent       = 0;

    public int EventBoxPrecent = 50;
    /// <summary>
    /// The count of each event type in this pool equals its percentage; Start and
    /// RenewalCreateBoxTypePercent both refill it.
    /// </summary>
    public List<Defines.EventType>  listCreateBoxTypePercent;

    

    //--------------------------------------------------------------------------------------------------------
    // 진짜 사용 하는 녀석들
    public int StageIndex;
    /// <summary>
    /// StageIndex picks the arrStage entry and nLvIndex the per-level slot; the label shows both
    /// plus one.
    /// </summary>
    public int nLvIndex;
    public bool bFinalState;    

    public StageInfo[] arrStage;

    /// <summary>
    /// Resets only the position fields; the tables and the type list are kept, so the list still
    /// reflects the last stage until RenewalCreateBoxTypePercent runs again.
    /// </summary>
    public void StageDataReset()
    {
        StageIndex      = 0;
        nLvIndex        = 0;
        bFinalState     = false;
    }

    public void RenewalCreateBoxTypePercent()
    {
        // Clearing first keeps the list from growing with each call.
        listCreateBoxTypePercent.Clear();

        // Example: at StageIndex 2 the share is 35, giving 65 DEFAULT entries and then 35 BOOMB
        // entries, 100 in all. Needs Start to have filled arrStage.
        for (int i = 0; i < (100 - arrStage[StageIndex].nBoombBoxCreatePercent); i++)
        {
            listCreateBoxTypePercent.Add(Defines.EventType.DEFAULT);
        }

        for (int i = 0; i < arrStage[StageIndex].nBoombBoxCreatePercent; i++)
        {
            listCreateBoxTypePercent.Add(Defines.EventType.BOOMB);
        }
    }
    

    void Start()
    {
        UnityEngine.Debug.Log("StageData Start");

        // Replaces whatever list the field held; its 25 percent matches stage 0's bomb share.
        listCreateBoxTypePercent = new List<Defines.EventType>();

        for (int i = 0; i < nDefaultBoxCreatePercent; i++)
        {
            listCreateBoxTypePercent.Add(Defines.EventType.DEFAULT);
        }

        for (int i = 0; i < nBoombBoxCreatePercent; i++)
        {
            listCreateBoxTypePercent.Add(Defines.EventType.BOOMB);
        }

        //--------------------------------------------------
        // infomation init
        arrStage = new StageInfo[MaxStage];
        // Each record starts with the constructor's defaults before the per-stage methods change
        // them.
        for (int i = 0; i < MaxStage; ++i)
        {
            arrStage[i] = new StageInfo();
        }

        // These run before the interval assignments below, so the 1.5, 1.2 and 1.0 intervals they
        // write are replaced by the values from 0.8 down to 0.5.
        Stage_1_DataInit();
        Stage_2_DataInit();
        Stage_3_DataInit();
        Stage_4_DataInit();

        //--------------------------------------------------------------------------
        // Box생성 주기
        arrStage[0].arrCreateBoxTime[0]     = 0.8f;
        arrStage[0].arrCreateBoxTime[1]     = 0.76f;
        arrStage[0].arrCreateBoxTime[2]     = 0.73f;

        // Stages 0 to 2 start 0.1 lower per stage and fall by 0.04, then by 0.03, per level, e.g.
        // stage 1 gives 0.7, 0.66, 0.63; stage 3 stays at 0.5 for every level.
        arrStage[1].arrCreateBoxTime[0]     = 0.7f;
        arrStage[1].arrCreateBoxTime[1]     = 0.66f;
        arrStage[1].arrCreateBoxTime[2]     = 0.63f;

        arrStage[2].arrCreateBoxTime[0]     = 0.6f;
        arrStage[2].arrCreateBoxTime[1]     = 0.56f;
        arrStage[2].arrCreateBoxTime[2]     = 0.53f;

        arrStage[3].arrCreateBoxTime[0]     = 0.5f;
        arrStage[3].arrCreateBoxTime[1]     = 0.5f;
        arrStage[3].arrCreateBoxTime[2]     = 0.5f;

        //--------------------------------------------------
        // Level Data
        arrStage[0].arrClearCount[0]        = 50;
        arrStage[0].arrClearCount[1]        = 100;
        arrStage[0].arrClearCount[2]        = 150;
        
        // Counts follow 50 + 150 × stage + 50 × level, e.g. stage 1, level 2 gives 50 + 150 + 100
        // = 300.
        arrStage[1].arrClearCount[0]        = 200;
        arrStage[1].arrClearCount[1]        = 250;
        arrStage[1].arrClearCount[2]        = 300;

        arrStage[2].arrClearCount[0]        = 350;
        arrStage[2].arrClearCount[1]        = 400;
        arrStage[2].arrClearCount[2]        = 450;

        arrStage[3].arrClearCount[0]        = 500;
        arrStage[3].arrClearCount[1]        = 550;
        arrStage[3].arrClearCount[2]        = 600;
        

        // Stage n gets keys 0 to n, and the list under key k runs from 1 up to 5 + k, so stage 3's
        // key 3 holds 1 to 8; the top of each stage's last list equals its nSyllableNamesMax.
        arrStage[0].dicScaleEvnet[0]        = new List<int>();
        arrStage[0].dicScaleEvnet[0].Add(1);
        arrStage[0].dicScaleEvnet[0].Add(2);
        arrStage[0].dicScaleEvnet[0].Add(3);
        arrStage[0].dicScaleEvnet[0].Add(4);
        arrStage[0].dicScaleEvnet[0].Add(5);

        arrStage[1].dicScaleEvnet[0]        = new List<int>();
        arrStage[1].dicScaleEvnet[0].Add(1);
        arrStage[1].dicScaleEvnet[0].Add(2);
        arrStage[1].dicScaleEvnet[0].Add(3);
        arrStage[1].dicScaleEvnet[0].Add(4);
        arrStage[1].dicScaleEvnet[0].Add(5);

        arrStage[1].dicScaleEvnet[1]        = new List<int>();
        arrStage[1].dicScaleEvnet[1].Add(1);
        arrStage[1].dicScaleEvnet[1].Add(2);
        arrStage[1].dicScaleEvnet[1].Add(3);
        arrStage[1].dicScaleEvnet[1].Add(4);
        arrStage[1].dicScaleEvnet[1].Add(5);
        arrStage[1].dicScaleEvnet[1].Add(6);

        arrStage[2].dicScaleEvnet[0]        = new List<int>();
        arrStage[2].dicScaleEvnet[0].Add(1);
        arrStage[2].dicScaleEvnet[0].Add(2);
        arrStage[2].dicScaleEvnet[0].Add(3);
        arrStage[2].dicScaleEvnet[0].Add(4);
        arrStage[2].dicScaleEvnet[0].Add(5);

        arrStage[2].dicScaleEvnet[1]        = new List<int>();
        arrStage[2].dicScaleEvnet[1].Add(1);
        arrStage[2].dicScaleEvnet[1].Add(2);
        arrStage[2].dicScaleEvnet[1].Add(3);
        arrStage[2].dicScaleEvnet[1].Add(4);
        arrStage[2].dicScaleEvnet[1].Add(5);
        arrStage[2].dicScaleEvnet[1].Add(6);

        arrStage[2].dicScaleEvnet[2]        = new List<int>();
        arrStage[2].dicScaleEvnet[2].Add(1);
        arrStage[2].dicScaleEvnet[2].Add(2);
        arrStage[2].dicScaleEvnet[2].Add(3);
        arrStage[2].dicScaleEvnet[2].Add(4);
        arrStage[2].dicScaleEvnet[2].Add(5);
        arrStage[2].dicScaleEvnet[2].Add(6);
        arrStage[2].dicScaleEvnet[2].Add(7);

        arrStage[3].dicScaleEvnet[0]        = new List<int>();
        arrStage[3].dicScaleEvnet[0].Add(1);
        arrStage[3].dicScaleEvnet[0].Add(2);
        arrStage[3].dicScaleEvnet[0].Add(3);
        arrStage[3].dicScaleEvnet[0].Add(4);
        arrStage[3].dicScaleEvnet[0].Add(5);

        arrStage[3].dicScaleEvnet[1]        = new List<int>();
        arrStage[3].dicScaleEvnet[1].Add(1);
        arrStage[3].dicScaleEvnet[1].Add(2);
        arrStage[3].dicScaleEvnet[1].Add(3);
        arrStage[3].dicScaleEvnet[1].Add(4);
        arrStage[3].dicScaleEvnet[1].Add(5);
        arrStage[3].dicScaleEvnet[1].Add(6);

        arrStage[3].dicScaleEvnet[2]        = new List<int>();
        arrStage[3].dicScaleEvnet[2].Add(1);
        arrStage[3].dicScaleEvnet[2].Add(2);
        arrStage[3].dicScaleEvnet[2].Add(3);
        arrStage[3].dicScaleEvnet[2].Add(4);
        arrStage[3].dicScaleEvnet[2].Add(5);
        arrStage[3].dicScaleEvnet[2].Add(6);
        arrStage[3].dicScaleEvnet[2].Add(7);

        arrStage[3].dicScaleEvnet[3]        = new List<int>();
        arrStage[3].dicScaleEvnet[3].Add(1);
        arrStage[3].dicScaleEvnet[3].Add(2);
        arrStage[3].dicScaleEvnet[3].Add(3);
        arrStage[3].dicScaleEvnet[3].Add(4);
        arrStage[3].dicScaleEvnet[3].Add(5);
        arrStage[3].dicScaleEvnet[3].Add(6);
        arrStage[3].dicScaleEvnet[3].Add(7);
        arrStage[3].dicScaleEvnet[3].Add(8);
    
        // Each chord list holds three numbers, none above that stage's nSyllableNamesMax; stages 0
        // to 2 get keys 0 up to their index, and stage 3 gets keys 0 to 2.
        arrStage[0].dicChordEvnet[0]        = new List<int>();
        arrStage[0].dicChordEvnet[0].Add(1);
        arrStage[0].dicChordEvnet[0].Add(3);
        arrStage[0].dicChordEvnet[0].Add(5);

        arrStage[1].dicChordEvnet[0]        = new List<int>();
        arrStage[1].dicChordEvnet[0].Add(1);
        arrStage[1].dicChordEvnet[0].Add(3);
        arrStage[1].dicChordEvnet[0].Add(5);

        arrStage[1].dicChordEvnet[1]        = new List<int>();
        arrStage[1].dicChordEvnet[1].Add(1);
        arrStage[1].dicChordEvnet[1].Add(4);
        arrStage[1].dicChordEvnet[1].Add(6);

        arrStage[2].dicChordEvnet[0]        = new List<int>();
        arrStage[2].dicChordEvnet[0].Add(1);
        arrStage[2].dicChordEvnet[0].Add(3);
        arrStage[2].dicChordEvnet[0].Add(5);

        arrStage[2].dicChordEvnet[1]        = new List<int>();
        arrStage[2].dicChordEvnet[1].Add(1);
        arrStage[2].dicChordEvnet[1].Add(4);
        arrStage[2].dicChordEvnet[1].Add(6);

        arrStage[2].dicChordEvnet[2]        = new List<int>();
        arrStage[2].dicChordEvnet[2].Add(2);
        arrStage[2].dicChordEvnet[2].Add(5);
        arrStage[2].dicChordEvnet[2].Add(7);

        // Stage 3 keeps 1, 3, 5 under key 0 but uses 2, 5, 7 and 4, 6, 8 for its other keys,
        // unlike stage 2.
        arrStage[3].dicChordEvnet[0]        = new List<int>();
        arrStage[3].dicChordEvnet[0].Add(1);
        arrStage[3].dicChordEvnet[0].Add(3);
        arrStage[3].dicChordEvnet[0].Add(5);

        arrStage[3].dicChordEvnet[1]        = new List<int>();
        arrStage[3].dicChordEvnet[1].Add(2);
        arrStage[3].dicChordEvnet[1].Add(5);
        arrStage[3].dicChordEvnet[1].Add(7);

        arrStage[3].dicChordEvnet[2]        = new List<int>();
        arrStage[3].dicChordEvnet[2].Add(4);
        arrStage[3].dicChordEvnet[2].Add(6);
        arrStage[3].dicChordEvnet[2].Add(8);
    }

    //--------------------------------------------------------------------------------------------------------
    private void Stage_1_DataInit()
    {
        // Writes the same values the constructor already gave, apart from the intervals, which
        // Start later overwrites.
        arrStage[0].nSyllableNamesMax               = 5;
        arrStage[0].fCreateScaleBoxTime             = 10.0f;
        arrStage[0].nScaleBoxCreatePercent          = 50;
        arrStage[0].fCreateChordBoxTime             = 5.0f;
        arrStage[0].nChordCreatePercent             = 50;

        arrStage[0].arrCreateBoxTime[0]             = 1.5f;
        arrStage[0].arrCreateBoxTime[1]             = 1.2f;
        arrStage[0].arrCreateBoxTime[2]             = 1.0f;

        // 25, the same share the initial type list in Start uses.
        arrStage[0].nBoombBoxCreatePercent          = nBoombBoxCreatePercent;
    }

    private void Stage_2_DataInit()
    {
        // Stage 1 raises nSyllableNamesMax to 6 and the bomb share to 30; the other values equal
        // the defaults.
        arrStage[1].nSyllableNamesMax               = 6;
        arrStage[1].fCreateScaleBoxTime             = 10.0f;
        arrStage[1].nScaleBoxCreatePercent          = 50;
        arrStage[1].fCreateChordBoxTime             = 5.0f;
        arrStage[1].nChordCreatePercent             = 50;

        arrStage[1].arrCreateBoxTime[0]             = 1.5f;
        arrStage[1].arrCreateBoxTime[1]             = 1.2f;
        arrStage[1].arrCreateBoxTime[2]             = 1.0f;

        // With this value RenewalCreateBoxTypePercent builds 70 DEFAULT and 30 BOOMB entries.
        arrStage[1].nBoombBoxCreatePercent          = 30;
    }

    private void Stage_3_DataInit()
    {
        arrStage[2].nSyllableNamesMax               = 7;
        arrStage[2].fCreateScaleBoxTime             = 10.0f;
        arrStage[2].nScaleBoxCreatePercent          = 50;
        arrStage[2].fCreateChordBoxTime             = 5.0f;
        arrStage[2].nChordCreatePercent             = 50;

        arrStage[2].arrCreateBoxTime[0]             = 1.5f;
        arrStage[2].arrCreateBoxTime[1]             = 1.2f;
        arrStage[2].arrCreateBoxTime[2]             = 1.0f;

        arrStage[2].nBoombBoxCreatePercent          = 35;
    }

    private void Stage_4_DataInit()
    {
        // Stage 3 gets nSyllableNamesMax 8 and the largest bomb share, 40, giving 60 DEFAULT and
        // 40 BOOMB entries on renewal.
        arrStage[3].nSyllableNamesMax               = 8;
        arrStage[3].fCreateScaleBoxTime         = 10.0f;
        arrStage[3].nScaleBoxCreatePercent      = 50;
        arrStage[3].fCreateChordBoxTime         = 5.0f;
        arrStage[3].nChordCreatePercent         = 50;

        // Replaced in Start by 0.5 for every level.
        arrStage[3].arrCreateBoxTime[0]             = 1.5f;
        arrStage[3].arrCreateBoxTime[1]             = 1.2f;
        arrStage[3].arrCreateBoxTime[2]             = 1.0f;
        
        arrStage[3].nBoombBoxCreatePercent          = 40;
    }
}
