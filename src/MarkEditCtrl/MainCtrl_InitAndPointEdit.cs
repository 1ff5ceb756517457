/*
 * Sets up the mark-editing control and holds its click-driven editing steps on the shared
 * curFileData. The constructor loads and rewrites the color and machine parameter files, and UnDo,
 * ReDo and the point edits run under FileDataLock. Public entry methods such as ReverseDir and
 * StartPosChange set a task state and run its first step at once. Each later call to the matching
 * _Run method advances that state one step and sets the prompt that GetInfo turns into text.
 * ChangeStartPos and the raise-cut and cut-down toggles first copy curFileData into
 * curFileData_Buf, then set ChangeNote and call TransHisSubmit only when something changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using adtoCommon;
using System.Diagnostics;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        private bool m_drawRect = false; //按鼠标左键是必须上次未抬起才开始重绘
        /// <summary>
        /// Started in the constructor and stopped in UnInit, so it measures how long the control
        /// ran between those two calls.
        /// </summary>
        private System.Diagnostics.Stopwatch RunWatch = new System.Diagnostics.Stopwatch();
        private ArrayList ManualTask_SerialNum_List = new ArrayList();
        private ArrayList ManualTask_Index_List = new ArrayList();
        private ArrayList Part_ManualSortTask_PartSerialNum_List = new ArrayList();
        public bool SlidVisible = true;  // 是否显示标尺
        public bool GridVisible = true;  // 是否显示网格
        /// <summary>
        /// Set to true by the start-point, raise-cut and cut-down edits below whenever they submit
        /// a change; none of these methods sets it back to false.
        /// </summary>
        public bool ChangeNote = false;
        private List<OverLap> IsoverlapList = new List<OverLap>(); //记录自交点
        private List<OneLocus> LocusList_Buf = new List<OneLocus>();
        public List<ChoosedPieceNum> m_ChoosedPieceNum = new List<ChoosedPieceNum>(); //选中图元列表链表
        private List<ChoosedPointNum> m_ChoosedPointNum = new List<ChoosedPointNum> (); //选中点列表链表
        private List<InnerOuterLine> m_InnerOuterLine = new List<InnerOuterLine> (); //内外轮廓关系列表
        private List<PartNum> m_PartNum = new List<PartNum> (); //选中的部分列表
        private int startnum = -60000; //设置的余量起始相对点
        private int endnum = 60000; //设置的余量结束相对点
        private int FenGeID = 10000000; //分割点的ID（按此ID输出的允许跳跃后ID）
        private System.Diagnostics.Stopwatch Watch1 = new System.Diagnostics.Stopwatch();
        private bool ChangeAllStartPosIsNote = false;
        private Point PosCenter = new Point();
        private double Auto_Sort_XScale = 3;
        private double Auto_Sort_YScale = 1d;
        private double copydis = 0; //虚拟刀断开行进到虚拟刀路步数
        public int AutoYouHuaJinDuTiao = 0;
        public bool AutoYouHuaJinDuTiao_IsOver = false;
        public bool AutoYouHuaJinDuTiao_Start = false;
        /// <summary>
        /// 最后的报表时间
        /// </summary>
        public DateTime Print_FileCreateTime = DateTime.Now;
        /// <summary>
        /// 缝制完快修缓存文件
        /// </summary>
        private string SaveFile_JsmgThread_FileName = "";
        private int SaveFile_Start1 = 0, SaveFile_End1 = 0;
        private int SaveFile_Start2 = 0, SaveFile_End2 = 0;
        private int SaveFile_Start3 = 0, SaveFile_End3 = 0;
        private int SaveFile_Start4 = 0, SaveFile_End4 = 0;
        private int SaveFile_Start5 = 0, SaveFile_End5 = 0;

        public MainCtrl()
        {
            ColorParaFile.ReadFile(); //读取配置文件中布匹颜色
            ColorParaFile.WriteFile(); //写入布匹颜色（兼容老用户程序升级时没有布匹配置时）
            // Same read-then-write pair as the color file above, applied to the machine parameter
            // list.
            MachineParaListFile.ReadFile();
            MachineParaListFile.WriteFile();
            // The control starts idle, in Space mode, before any editing task is chosen.
            curOperMode = CurrentOperMode.Space;
            // Starts the lifetime timer that UnInit reads back.
            RunWatch.Start();
        }

        /// <summary>
        /// Stores the three caller-supplied label strings for length, X length and Y length.
        /// </summary>
        public void Init(string lang_len, string lang_lenx, string lang_leny)
        {
            Lang_Len = lang_len;
            Lang_LenX = lang_lenx;
            Lang_LenY = lang_leny;
        }

        public void UnInit()
        {
            RunWatch.Stop();
            // ElapsedMilliseconds / 100 gives tenths of a second, and the next three lines split
            // that into clock parts. For example, 3,725,400 ms gives dis 37254, second 3725 % 60 =
            // 5, minute 62 % 60 = 2 and hour 1.
            long dis = RunWatch.ElapsedMilliseconds / 100;
            long second = (dis / 10) % 60;
            long minute = (dis / 600) % 60;
            // Hours are also taken modulo 60, so they wrap after 60 hours rather than after a day.
            long hour = (dis / 36000) % 60;
        }

        /// <summary>
        /// Undoes under FileDataLock, so it cannot interleave with the edit methods that hold the
        /// same lock. It does nothing when the history has nothing to undo.
        /// </summary>
        public void UnDo()
        {
            lock (FileDataLock)
            {
                if (transHis.CanUndo)
                {
                    transHis.Undo();
                    // Runs only after a real undo, since the restored shapes may intersect
                    // themselves differently.
                    SelfOverlap(); //计算自交点
                }
            }
        }
        /// <summary>
        /// Mirror of UnDo: it redoes under the same lock and recomputes self-intersections only
        /// when a redo actually happened.
        /// </summary>
        public void ReDo()
        {
            lock (FileDataLock)
            {
                if (transHis.CanRedo)
                {
                    transHis.Redo();
                    SelfOverlap(); //计算自交点
                }
            }
        }

        /// <summary>
        /// Three-state click handler for measuring a distance. Non arms the task, StartPos stores
        /// the first click in curTaskPos.SPosX/SPosY, and EndPos stores the second in EPosX/EPosY.
        /// Each call advances exactly one step.
        /// </summary>
        private void MeasureDisTask_Run(double x,double y)
        {
            switch (curMeatureDisTask)
            {
                case MeatureDisTask.Non:
                    curMeatureDisTask = MeatureDisTask.StartPos;
                    curInfo = Info.PutIn_MeasureSizeStartPos;
                    break;
                case MeatureDisTask.StartPos:
                    curMeatureDisTask = MeatureDisTask.EndPos;
                    curInfo = Info.PutIn_MeasureSizeEndPos;
                    curTaskPos.SPosX = x;
                    curTaskPos.SPosY = y;
                    break;
                case MeatureDisTask.EndPos:
                    curTaskPos.EPosX = x;
                    curTaskPos.EPosY = y;
                    curMeatureDisTask = MeatureDisTask.Non;
                    // Resetting to Non and recursing with (0,0) lands in the Non case, which
                    // ignores the coordinates and re-arms StartPos with its prompt. The user can
                    // therefore measure again at once, while curTaskPos keeps the finished pair
                    // until the next start click.
                    MeasureDisTask_Run(0, 0);
                    break;
            }
        }




        /// <summary>
        /// Entry point for reversing cutting direction. It picks the first step of the reverse task
        /// from what is already selected, then runs that step immediately at the current mouse
        /// position.
        /// </summary>
        public void ReverseDir()
        {
            lock (FileDataLock)
            {
                // With a chosen locus, either OneLocusChosenNum equal to 1 or
                // LocusChosenMaxPartNum below 2 goes straight to ChoosePos. Reverse_Run treats
                // ChoosePos as "reverse now".
                if (LocusChoosedNum >= 1 && (OneLocusChosenNum == 1 || LocusChosenMaxPartNum < 2))
                {
                    curReverseTask = ReverseTask.ChoosePos;
                }
                else if (LocusChoosedNum > 1 && LocusChosenMaxPartNum > 1)
                {
                    // Several chosen loci with LocusChosenMaxPartNum above 1 start from Non, which
                    // clears the selection and asks for a piece again.
                    curReverseTask = ReverseTask.Non;
                }
                else if(LocusChoosedNum == 1 && LocusChosenMaxPartNum < 2)
                {
                    curReverseTask = ReverseTask.ChoosePos;
                }
                else if(LocusChoosedNum == 1 && LocusChosenMaxPartNum > 1)
                {
                    // Reached only when the first test failed with one locus chosen, that is,
                    // OneLocusChosenNum is not 1 and LocusChosenMaxPartNum is above 1. ChooseNum
                    // then switches to asking for a point.
                    curReverseTask = ReverseTask.ChooseNum;
                }
                else
                    curReverseTask = ReverseTask.Non;
                
                // Mode and progress are set before the step runs; Reverse_Run itself sets the mode
                // back to Space in every branch.
                curOperMode = CurrentOperMode.Reverse;
                curOperProgress = CurrentOperProgress.Reverse;
                // Runs the chosen step now, so an existing selection is reversed, or redirected to
                // point picking, without another click.
                Reverse_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }

        /// <summary>
        /// Steps of the reverse task: each call performs the step named by curReverseTask and
        /// stores the next one. The x and y arguments are not used in any branch. curOperProgress
        /// stays Reverse until a reversal is done, and then returns to Space.
        /// </summary>
        private void Reverse_Run(double x,double y)
        {
            curOperProgress = CurrentOperProgress.Reverse;
            switch (curReverseTask)
            {
                case ReverseTask.Non:
                    CancelChoose();
                    curReverseTask = ReverseTask.ChooseNum;
                    curInfo = Info.PutIn_ReversePiece;
                    curOperMode = CurrentOperMode.Space;
                    break;
                case ReverseTask.ChooseNum:
                    if (LocusChoosedNum > 0)
                    {
                        // A locus with LocusChosenMaxPartNum above 1 needs a point to say where to
                        // reverse. Selection therefore switches to point picking and the piece
                        // selection is dropped.
                        if (LocusChosenMaxPartNum > 1 )
                        {
                            curReverseTask = ReverseTask.ChoosePos;
                            curInfo = Info.PutIn_ReversePoint;
                            CurChooseType = ChooseType.Point;
                            curOperMode = CurrentOperMode.Space;
                            CancelChoose();
                        }
                        else
                        {
                            // The other case reverses right away through AntiCutDir and then
                            // clears with CancelChoose. The ChoosePos branch uses CancelChoose_All
                            // instead.
                            curReverseTask = ReverseTask.Non;
                            curInfo = Info.Space;
                            CurChooseType = ChooseType.Piece;
                            curOperMode = CurrentOperMode.Space;
                            curOperProgress = CurrentOperProgress.Space;
                            AntiCutDir();
                            CancelChoose();
                        }
                    }
                    else
                    {
                        // Nothing chosen: stay in ChooseNum and repeat the piece prompt.
                        CancelChoose();
                        curReverseTask = ReverseTask.ChooseNum;
                        curInfo = Info.PutIn_ReversePiece;
                        curOperMode = CurrentOperMode.Space;
                    }
                    break;
                case ReverseTask.ChoosePos:
                    // Reverses while the chosen piece and point are still selected, then clears
                    // every selection and returns to piece picking.
                    curReverseTask = ReverseTask.Non;
                    curInfo = Info.Space;
                    CurChooseType = ChooseType.Piece;
                    curOperMode = CurrentOperMode.Space;
                    curOperProgress = CurrentOperProgress.Space;
                    AntiCutDir();
                    CancelChoose_All();
                    break;
            }
        }


        public void StartPosChange()
        {
            // Starts the change-start-point task from a clean state. All selections are dropped
            // and the task is reset to Non, so the immediate call below only moves to ChoosePiece
            // and shows its prompt.
            lock (FileDataLock)
            {
                CancelChoose_All();
                curChangeStartPosTask = ChangeStartPosTask.Non;
                curOperMode = CurrentOperMode.Mode_ChangeStartPos;
                ChangeStartPos_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }



        /// <summary>
        /// Click steps for moving a start point. ChoosePiece waits until a piece is selected, then
        /// switches to point picking. ChoosePos waits for exactly one selected point, applies
        /// ChangeStartPos and loops back to ChoosePiece for the next piece. A click that does not
        /// meet a step's condition leaves the step unchanged, and x and y are not used.
        /// </summary>
        private void ChangeStartPos_Run(double x, double y)
        {
            curOperProgress = CurrentOperProgress.ChangeStartPos;
            switch (curChangeStartPosTask)
            {
                case ChangeStartPosTask.Non:
                    curChangeStartPosTask = ChangeStartPosTask.ChoosePiece;
                    curInfo = Info.PutIn_ChangeStartPosPiece;
                    break;
                case ChangeStartPosTask.ChoosePiece:
                    if (LocusChoosedNum > 0)
                    {
                        curChangeStartPosTask = ChangeStartPosTask.ChoosePos;
                        curInfo = Info.PutIn_ChangeStartPosPoint;
                        CurChooseType = ChooseType.Point;
                        LocusShow();
                    }
                    break;
                case ChangeStartPosTask.ChoosePos:
                    if (LocusChoosedNum > 0 && PointChoosedNum == 1)
                    {
                        // After the edit, every selection is cleared and the whole drawing is
                        // redrawn before point picking is turned off again.
                        ChangeStartPos();
                        CancelChoose_All();
                        CurShowMsg = ShowMsgEnum.ChangeStartPosOver;
                        WholeShow();
                        CurChooseType = ChooseType.Piece;
                        curChangeStartPosTask = ChangeStartPosTask.ChoosePiece;
                        curInfo = Info.PutIn_ChangeStartPosPiece;
                    }
                    break;
            }
        }

        public void ChangeStartPos()
        {
            // Moves the start of the chosen contour to the selected point, and works only when
            // OneLocusChosenNum is 1. Each sub-list of a chosen locus is handled on its own. An
            // open one is split in two at the point; a closed one is rotated in place so the point
            // comes first.
            lock (FileDataLock)
            {
                // Set by the first sub-list that has a selected point and never reset. Later
                // sub-lists of the same locus with no selection keep start at 0 and fall into the
                // empty start == 0 branch rather than the continue.
                bool haschoosedpos = false;
                if (curFileData != null)
                {
                    if ( OneLocusChosenNum == 1)
                    {
                        List<LocusPos> poslist;
                        OnePosList FirPosList, SecPosList;
                        bool hasChanged = false;
                        LocusPos posdata;
                        // Copy of the data as it stood before this edit, kept in curFileData_Buf.
                        CopyFileData(curFileData, ref curFileData_Buf);
                        for (int i = 0; i < curFileData.LocusList.Count; i++)
                        {
                            if (curFileData.LocusList[i].Choosed)
                            {
                                int j = 0;
                                while (j < curFileData.LocusList[i].PosList.Count)
                                {
                                    int start = 0;
                                    // Finds the first selected point other than index 0; a
                                    // selected first point is ignored because it already is the
                                    // start.
                                    for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                    {
                                        if (curFileData.LocusList[i].PosList[j].PosList[k].Choosed&&k!=0)
                                        {
                                            start = k;
                                            haschoosedpos = true;
                                            break;
                                        }
                                    }
                                    if (!haschoosedpos)
                                    {
                                        j++;
                                        continue;
                                    }
                                    else
                                    {
                                        if (start == 0)
                                        {
                                        }
                                        else if (start == curFileData.LocusList[i].PosList[j].PosList.Count - 1)
                                        {
                                            MessageBoxMy FrmMessageboxMy = new MessageBoxMy();
                                            FrmMessageboxMy.ShowText = Language.OperationMeaningless;
                                            FrmMessageboxMy.ReCalFormSize(true, false, false);
                                            FrmMessageboxMy.ShowDialog();
                                        }
                                        else
                                        {
                                            if (curFileData.LocusList[i].PosList.Count == 1)
                                            {
                                                // A locus with a single sub-list counts as closed
                                                // when its first and last points lie within 0.15 of
                                                // each other in both X and Y. Anything farther apart
                                                // is treated as open.
                                                if (Math.Abs(curFileData.LocusList[i].PosList[j].PosList[0].Pos.X - curFileData.LocusList[i].PosList[j].PosList[curFileData.LocusList[i].PosList[j].PosList.Count - 1].Pos.X) > 0.15 ||
                                                Math.Abs(curFileData.LocusList[i].PosList[j].PosList[0].Pos.Y - curFileData.LocusList[i].PosList[j].PosList[curFileData.LocusList[i].PosList[j].PosList.Count - 1].Pos.Y) > 0.15)
                                                {
                                                    // Open path: split at start into FirPosList (points
                                                    // 0..start) and SecPosList (start..end), with the
                                                    // start point copied into both. For example, six
                                                    // points with start 2 give 0,1,2 and 2,3,4,5.
                                                    FirPosList = new OnePosList();
                                                    SecPosList = new OnePosList();
                                                    for (int m = start; m < curFileData.LocusList[i].PosList[j].PosList.Count; m++)
                                                    {
                                                        curFileData.LocusList[i].PosList[j].PosList[m].Choosed = false;
                                                        posdata = new LocusPos();
                                                        CopyPosData(curFileData.LocusList[i].PosList[j].PosList[m], posdata);
                                                        SecPosList.PosList.Add(posdata);
                                                    }
                                                    for (int m = 0; m <= start; m++)
                                                    {
                                                        curFileData.LocusList[i].PosList[j].PosList[m].Choosed = false;
                                                        posdata = new LocusPos();
                                                        CopyPosData(curFileData.LocusList[i].PosList[j].PosList[m], posdata);
                                                        FirPosList.PosList.Add(posdata);
                                                    }
                                                    // Both inserts use index j, so SecPosList is pushed
                                                    // down and the final order is FirPosList then
                                                    // SecPosList where the original list stood.
                                                    curFileData.LocusList[i].PosList.RemoveAt(j);
                                                    curFileData.LocusList[i].PosList.Insert(j, SecPosList); //原列表后加入
                                                    curFileData.LocusList[i].PosList.Insert(j, FirPosList); //原列表后加入
                                                    // Together with the j++ at the bottom of the loop,
                                                    // this steps past both new lists, so neither is
                                                    // examined again.
                                                    j++;
                                                }
                                                else
                                                {
                                                    // Closed path: rebuild it in poslist from start
                                                    // onward, dropping the last point because it
                                                    // duplicates the first, and close with a copy of the
                                                    // start point. poslist is then written back over the
                                                    // same entries, so the count stays equal. For
                                                    // example, P0..P4 with P4 on P0 and start 2 gives
                                                    // P2,P3,P0,P1,P2.
                                                    poslist = new List<LocusPos>();
                                                    bool addendpos = false;
                                                    for (int k = start; k < curFileData.LocusList[i].PosList[j].PosList.Count - 1; k++)
                                                    {
                                                        curFileData.LocusList[i].PosList[j].PosList[k].Choosed = false;
                                                        posdata = new LocusPos();
                                                        CopyPosData(curFileData.LocusList[i].PosList[j].PosList[k], posdata);
                                                        poslist.Add(posdata);
                                                        // When the last point is an ICutpos it is kept and
                                                        // appended after index Count-2. addendpostype then
                                                        // makes the second loop begin at index 1, so the
                                                        // list keeps its length. For example, start 2 on
                                                        // P0..P4 gives P2,P3,P4,P1,P2.
                                                        if (k == curFileData.LocusList[i].PosList[j].PosList.Count - 2
                                                            && curFileData.LocusList[i].PosList[j].PosList[curFileData.LocusList[i].PosList[j].PosList.Count - 1].Pointtype == PointType.ICutpos)
                                                        {
                                                            addendpos = true;
                                                            posdata = new LocusPos();
                                                            CopyPosData(curFileData.LocusList[i].PosList[j].PosList[k + 1], posdata);
                                                            poslist.Add(posdata);
                                                        }
                                                    }
                                                    int addendpostype = 0;
                                                    if (addendpos && poslist.Count > 1 && poslist[poslist.Count - 1].Pointtype == PointType.ICutpos)
                                                        addendpostype = 1;
                                                    else
                                                        addendpostype = 0;
                                                    // On the first pass, k is set to 0 or 1 according to
                                                    // addendpostype and the marker becomes 2. Only the
                                                    // starting index changes; later passes count
                                                    // normally.
                                                    for (int k = 0; k <= start; k++)
                                                    {
                                                        if (addendpostype == 0)
                                                        {
                                                            k = 0;
                                                            addendpostype = 2;
                                                        }
                                                        else if (addendpostype == 1)
                                                        {
                                                            k = 1;
                                                            addendpostype = 2;
                                                        }
                                                        curFileData.LocusList[i].PosList[j].PosList[k].Choosed = false;
                                                        posdata = new LocusPos();
                                                        // The closing copy of the start point becomes a
                                                        // plain Locuspos when the start is an ICutpos,
                                                        // taking only Pos, PosID, RaiseCut and CutDown. The
                                                        // copy at the head keeps the ICutpos type.
                                                        if (k == start && curFileData.LocusList[i].PosList[j].PosList[k].Pointtype == PointType.ICutpos)
                                                        {
                                                            posdata.Pointtype = PointType.Locuspos;
                                                            posdata.Pos = curFileData.LocusList[i].PosList[j].PosList[k].Pos;
                                                            posdata.PosID = curFileData.LocusList[i].PosList[j].PosList[k].PosID;
                                                            posdata.RaiseCut = curFileData.LocusList[i].PosList[j].PosList[k].RaiseCut;
                                                            posdata.CutDown = curFileData.LocusList[i].PosList[j].PosList[k].CutDown;
                                                        }
                                                        else
                                                        {
                                                            CopyPosData(curFileData.LocusList[i].PosList[j].PosList[k], posdata);
                                                        }
                                                        poslist.Add(posdata);
                                                    }
                                                    // Copies back into the existing LocusPos objects by
                                                    // index; poslist holds exactly Count items in both
                                                    // cases traced above.
                                                    for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                                    {
                                                        CopyPosData(poslist[k], curFileData.LocusList[i].PosList[j].PosList[k]);
                                                    }
                                                }
                                            }
                                            else if (curFileData.LocusList[i].PosList.Count > 1)
                                            {
                                                if (curFileData.LocusList[i].PosList[j].PosList[0].Pos.X != curFileData.LocusList[i].PosList[j].PosList[curFileData.LocusList[i].PosList[j].PosList.Count - 1].Pos.X ||
                                                    curFileData.LocusList[i].PosList[j].PosList[0].Pos.Y != curFileData.LocusList[i].PosList[j].PosList[curFileData.LocusList[i].PosList[j].PosList.Count - 1].Pos.Y)
                                                {
                                                    FirPosList = new OnePosList();
                                                    SecPosList = new OnePosList();
                                                    for (int m = start; m < curFileData.LocusList[i].PosList[j].PosList.Count; m++)
                                                    {
                                                        curFileData.LocusList[i].PosList[j].PosList[m].Choosed = false;
                                                        posdata = new LocusPos();
                                                        CopyPosData(curFileData.LocusList[i].PosList[j].PosList[m], posdata);
                                                        SecPosList.PosList.Add(posdata);
                                                    }
                                                    for (int m = 0; m <= start; m++)
                                                    {
                                                        curFileData.LocusList[i].PosList[j].PosList[m].Choosed = false;
                                                        posdata = new LocusPos();
                                                        CopyPosData(curFileData.LocusList[i].PosList[j].PosList[m], posdata);
                                                        FirPosList.PosList.Add(posdata);
                                                    }
                                                    curFileData.LocusList[i].PosList.RemoveAt(j);
                                                    curFileData.LocusList[i].PosList.Insert(j, SecPosList); //原列表后加入
                                                    curFileData.LocusList[i].PosList.Insert(j, FirPosList); //原列表后加入
                                                    j++;
                                                }
                                                else
                                                {
                                                    poslist = new List<LocusPos>();
                                                    bool addendpos = false;
                                                    for (int k = start; k < curFileData.LocusList[i].PosList[j].PosList.Count - 1; k++)
                                                    {

                                                        curFileData.LocusList[i].PosList[j].PosList[k].Choosed = false;
                                                        posdata = new LocusPos();
                                                        CopyPosData(curFileData.LocusList[i].PosList[j].PosList[k], posdata);
                                                        poslist.Add(posdata);
                                                        if (k == curFileData.LocusList[i].PosList[j].PosList.Count - 2
                                                            && curFileData.LocusList[i].PosList[j].PosList[curFileData.LocusList[i].PosList[j].PosList.Count - 1].Pointtype == PointType.ICutpos)
                                                        {
                                                            addendpos = true;
                                                            posdata = new LocusPos();
                                                            CopyPosData(curFileData.LocusList[i].PosList[j].PosList[k + 1], posdata);
                                                            poslist.Add(posdata);
                                                        }
                                                    }
                                                    // Chooses the starting index of the second loop the
                                                    // same way as in the single-list case.
                                                    int addendpostype = 0; if (addendpos && poslist.Count > 1 && poslist[poslist.Count - 1].Pointtype == PointType.ICutpos)
                                                        addendpostype = 1;
                                                    else
                                                        addendpostype = 0;
                                                    for (int k = 0; k <= start; k++)
                                                    {
                                                        if (addendpostype == 0)
                                                        {
                                                            k = 0;
                                                            addendpostype = 2;
                                                        }
                                                        else if (addendpostype == 1)
                                                        {
                                                            k = 1;
                                                            addendpostype = 2;
                                                        }
                                                        curFileData.LocusList[i].PosList[j].PosList[k].Choosed = false;
                                                        posdata = new LocusPos();
                                                        if (k == start && curFileData.LocusList[i].PosList[j].PosList[k].Pointtype == PointType.ICutpos)
                                                        {
                                                            posdata.Pointtype = PointType.Locuspos;
                                                            posdata.Pos = curFileData.LocusList[i].PosList[j].PosList[k].Pos;
                                                            posdata.PosID = curFileData.LocusList[i].PosList[j].PosList[k].PosID;
                                                            posdata.RaiseCut = curFileData.LocusList[i].PosList[j].PosList[k].RaiseCut;
                                                            posdata.CutDown = curFileData.LocusList[i].PosList[j].PosList[k].CutDown;
                                                        }
                                                        else
                                                        {
                                                            CopyPosData(curFileData.LocusList[i].PosList[j].PosList[k], posdata);
                                                        }
                                                        poslist.Add(posdata);
                                                    }
                                                    for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                                    {
                                                        CopyPosData(poslist[k], curFileData.LocusList[i].PosList[j].PosList[k]);
                                                    }
                                                }
                                                
                                            }
                                            // Set for every sub-list whose start lay strictly
                                            // between the first and last point, whether it was
                                            // split or rotated.
                                            hasChanged = true;
                                        }
                                    }
                                    // Moves to the next sub-list; after a split, this is the
                                    // second step past the original position.
                                    j++;
                                }
                            }
                        }
                        // Only a real change marks the data as edited, records the history entry
                        // and returns selection to whole pieces.
                        if (hasChanged)
                        {
                            ChangeNote = true;
                            TransHisSubmit();
                            CurChooseType = ChooseType.Piece;
                        }
                    }
                    else
                    {
                        // Any OneLocusChosenNum other than 1 ends here: the reselect message is
                        // shown and the selection is cleared.
                        MessageBoxMy FrmMessageboxMy = new MessageBoxMy();
                        FrmMessageboxMy.ShowText = Language.ReselectPos;
                        FrmMessageboxMy.ReCalFormSize(true, false, false);
                        FrmMessageboxMy.ShowDialog();
                        CancelChoose();
                    }
                }
            }
        }
        
        
        /// <summary>
        ///变换加压切刀
        /// </summary>
        public void ChangeRaiseCutPos()
        {
            // For every selected point of every chosen locus, cycles RaiseCut: any value other
            // than raise becomes raise, and raise becomes auto. So notraise goes to raise, then
            // auto, then raise again. Each touched point is deselected, and history is submitted
            // only if at least one point changed.
            lock (FileDataLock)
            {
                if (curFileData != null)
                {
                    bool hasChanged = false;
                    CopyFileData(curFileData, ref curFileData_Buf); //备份图形
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        if (curFileData.LocusList[i].Choosed)
                        {
                            for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                            {
                                for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                {
                                    if (curFileData.LocusList[i].PosList[j].PosList[k].Choosed)
                                    {
                                        if (curFileData.LocusList[i].PosList[j].PosList[k].RaiseCut != KnifeRaise.raise)
                                            curFileData.LocusList[i].PosList[j].PosList[k].RaiseCut = KnifeRaise.raise;
                                        else if (curFileData.LocusList[i].PosList[j].PosList[k].RaiseCut == KnifeRaise.raise)
                                            curFileData.LocusList[i].PosList[j].PosList[k].RaiseCut = KnifeRaise.auto;
                                        curFileData.LocusList[i].PosList[j].PosList[k].Choosed = false;
                                        hasChanged = true;
                                    }
                                }
                            }
                        }
                    }
                    if (hasChanged)
                    {
                        ChangeNote = true;
                        TransHisSubmit();
                    }
                }
            }
        }
        
        /// <summary>
        /// 变换非切痕点加压切刀
        /// </summary>
        public void ChangeDisRaiseCutPos()
        {
            // Same walk as ChangeRaiseCutPos, but cycling towards notraise: any other value
            // becomes notraise, and notraise becomes auto. A point set to raise therefore loses
            // that setting here.
            lock (FileDataLock)
            {
                if (curFileData != null)
                {
                    bool hasChanged = false;
                    CopyFileData(curFileData, ref curFileData_Buf); //备份图形
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        if (curFileData.LocusList[i].Choosed)
                        {
                            for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                            {
                                for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                {
                                    if (curFileData.LocusList[i].PosList[j].PosList[k].Choosed)
                                    {
                                        if (curFileData.LocusList[i].PosList[j].PosList[k].RaiseCut != KnifeRaise.notraise)
                                            curFileData.LocusList[i].PosList[j].PosList[k].RaiseCut = KnifeRaise.notraise;
                                        else if (curFileData.LocusList[i].PosList[j].PosList[k].RaiseCut == KnifeRaise.notraise)
                                            curFileData.LocusList[i].PosList[j].PosList[k].RaiseCut = KnifeRaise.auto;
                                        curFileData.LocusList[i].PosList[j].PosList[k].Choosed = false;
                                        hasChanged = true;
                                    }
                                }
                            }
                        }
                    }
                    if (hasChanged)
                    {
                        ChangeNote = true;
                        TransHisSubmit();
                    }
                }
            }
        }

        /// <summary>
        /// 切换下刀
        /// </summary>
        public void ChangeCutDownPos()
        {
            // Flips CutDown on every selected point of the chosen loci and deselects each one. A
            // second call therefore finds none of those points selected until they are picked
            // again.
            lock (FileDataLock)
            {
                if (curFileData != null)
                {
                    bool hasChanged = false;
                    CopyFileData(curFileData, ref curFileData_Buf); //备份图形
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        if (curFileData.LocusList[i].Choosed)
                        {
                            for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                            {
                                for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                {
                                    if (curFileData.LocusList[i].PosList[j].PosList[k].Choosed)
                                    {
                                        if (curFileData.LocusList[i].PosList[j].PosList[k].CutDown == true)
                                            curFileData.LocusList[i].PosList[j].PosList[k].CutDown = false;
                                        else
                                            curFileData.LocusList[i].PosList[j].PosList[k].CutDown = true;

                                        curFileData.LocusList[i].PosList[j].PosList[k].Choosed = false;
                                        hasChanged = true;
                                    }
                                }
                            }
                        }
                    }
                    if (hasChanged)
                    {
                        ChangeNote = true;
                        TransHisSubmit();
                    }
                }
            }
        }

        public void ClearResidualLines()
        {
            // Drops the residual-line data by clearing the reference, and sets the message shown
            // for this action.
            ResidualLines = null;
            CurShowMsg = ShowMsgEnum.ClearResidualLines;
        }

        /// <summary>
        /// Hit-tests loci in list order and takes only the first whose polygon contains the click,
        /// so where shapes overlap the earlier one in LocusList wins. Its list index is passed to
        /// the manual sort. A click outside every locus does nothing.
        /// </summary>
        private void ManualSort_Run(double x,double y)
        {
            if (curFileData != null)
            {
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    bool ishit = ClickInPolygon(curFileData.LocusList[i], x, y);
                    if (ishit)
                    {
                        Locus_ClickOneLocus(curFileData.LocusList[i]);
                        LocusAddInHandSort(curFileData.LocusList[i], i);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Projects (x, y) onto the line through the two endpoints. r is not limited to 0..1, so
        /// the result is the distance to the whole line. For example, (1,1) against (0,0)-(2,0)
        /// gives r 0.5 and distance 1, while (3,1) gives r 1.5 and still distance 1, not √2.
        /// Coincident endpoints make d2 zero and the result NaN.
        /// </summary>
        public static double PointToSegDist(double x,double y, double x1, double y1, double x2, double y2)
        {
            double cross = (x2 - x1) * (x - x1) + (y2 - y1) * (y - y1);
            double d2 = (x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1);
            double r = cross / d2;
            double px = x1 + (x2 - x1) * r;
            double py = y1 + (y2 - y1) * r;
            return Math.Sqrt((x - px) * (x - px) + (py - y) * (py - y));
        }

        /// <summary>
        /// Builds a thinned copy of the current data and stores it in SplineFileData, leaving
        /// curFileData unchanged. For each sub-list, it grows a chord from start while every point
        /// in between stays within ZOOMOUTRANGE of the chord and is a plain auto point. When a
        /// point breaks the run, the points strictly inside the last chord that held are marked for
        /// removal.
        /// </summary>
        public void Spline()
        {
            if (curFileData == null) return;
            OneFileData copydata = new OneFileData(); ;
            CopyFileData(curFileData, ref copydata);
            List<LocusPos> willremove = new List<LocusPos>();
            for (int i=0;i<copydata.LocusList.Count;i++)
            {
                for (int j = 0; j < copydata.LocusList[i].PosList.Count; j++)
                {
                    for (int start = 0; start < copydata.LocusList[i].PosList[j].PosList.Count - 1;start++ )
                    {
                        for (int end = start + 2; end < copydata.LocusList[i].PosList[j].PosList.Count;end++ )
                        {
                            LocusPos startpos = copydata.LocusList[i].PosList[j].PosList[start];
                            LocusPos endpos = copydata.LocusList[i].PosList[j].PosList[end];
                            bool canremove = true;
                            for (int pointnum = start + 1; pointnum < end;pointnum++ )
                            {
                                LocusPos pos = copydata.LocusList[i].PosList[j].PosList[pointnum];
                                double pointtosegdist = PointToSegDist(pos.Pos.X, pos.Pos.Y, startpos.Pos.X, startpos.Pos.Y, endpos.Pos.X, endpos.Pos.Y);
                                if (pointtosegdist > ZOOMOUTRANGE)
                                    canremove = false;
                                // A point with a cut-down, a non-Locuspos type, a raise setting
                                // other than auto, or |RelCorner| above 30 fails here for every
                                // chord it lies inside, so it is never marked for removal.
                                if (pos.CutDown == true || pos.Pointtype != PointType.Locuspos ||
                                    pos.RaiseCut != KnifeRaise.auto || Math.Abs(pos.RelCorner) > 30)
                                    canremove = false;
                            }
                            // Failing at end means the chord to end-1 was the last that held, so
                            // start+1..end-2 are marked. Incrementing start once per marked point,
                            // plus the loop's own ++, puts the next start at end-1, the last kept
                            // point. For example, with A..E where A–D holds and A–E fails, B and C
                            // are marked and the next chord starts at D.
                            if (canremove == false)
                            {
                                for (int pointnum = start + 1; pointnum < end - 1;pointnum++ )
                                {
                                    willremove.Add(copydata.LocusList[i].PosList[j].PosList[pointnum]);
                                    start++;
                                }
                                // A run that reaches the end of the sub-list without failing marks
                                // nothing for that start, and the next start is simply one further
                                // on.
                                break;
                            }
                        }
                    }
                }
            }
            for (int i = 0; i < copydata.LocusList.Count; i++)
            {
                for (int j = 0; j < copydata.LocusList[i].PosList.Count; j++)
                {
                    for (int k=0;k<copydata.LocusList[i].PosList[j].PosList.Count;k++)
                    {
                        // RemoveAt(k--) steps back, so the element that slid into index k is also
                        // checked.
                        if(willremove.Contains(copydata.LocusList[i].PosList[j].PosList[k]))
                            copydata.LocusList[i].PosList[j].PosList.RemoveAt(k--);
                    }
                }
            }
            // The result is only stored here; nothing in this method copies it back into
            // curFileData.
            SplineFileData = copydata;
        }

        /// <summary>
        /// 当前操作提示
        /// </summary>
        public static string GetInfo()
        {
            // Because this method is static, curInfo is a static field, and the prompt is shared
            // by every MainCtrl instance; the step methods above change it by assigning curInfo.
            // The three transfer states share one text, and any state not listed, such as
            // Info.Space, yields an empty string.
            switch (curInfo)
            {
                case Info.PutIn_MeasureSizeStartPos: return Language.Info_MeasureSizeStartPos;
                case Info.PutIn_MeasureSizeEndPos: return Language.Info_MeasureSizeEndPos;
                case Info.PutIn_FoldStartPos: return Language.Info_FoldStartPos;
                case Info.PutIn_FoldEndPos: return Language.Info_FoldEndPos;
                case Info.PutIn_TransPiece:
                case Info.PutIn_TransStartPos:
                case Info.PutIn_TransEndPos:
                    return Language.Info_TransPiece;
                case Info.PutIn_ChangeStartPosPiece: return Language.Info_ChangeStartPosPiece;
                case Info.PutIn_ChangeStartPosPoint: return Language.Info_ChangeStartPosPoint;
                case Info.PutIn_ReversePiece: return Language.Info_ReversePiece;
                case Info.PutIn_ReversePoint: return Language.Info_ReversePoint;
                case Info.PutIn_ManualSort: return Language.Info_ManualSort;
                case Info.PutIn_ManualSortOkCancel: return Language.Info_ManualSortOkCancel;
                case Info.Info_PartMode_PartSort_ChoosePiece: return Language.Info_PartMode_PartSort_ChoosePiece;
                case Info.Info_PartMode_PartSort_ChoosePart: return Language.Info_PartMode_PartSort_ChoosePart;
                case Info.PutIn_RotateCenterPos: return Language.Info_RotateCenterPos;
                case Info.PutIn_RotateFirPos: return Language.Info_RotateFirPos;
                case Info.PutIn_RotateSecPos: return Language.Info_RotateSecPos;
                case Info.PutIn_ChangePiece: return Language.Info_ChangePiece;
                case Info.PutIn_ChangeStartPos: return Language.Info_ChangeFirPos;
                case Info.PutIn_ChangeEndPos: return Language.Info_ChangeSecPos;
                case Info.PutIn_ChangeMidPos: return Language.Info_ChangeThiPos;
                case Info.PutIn_ChangeToNum: return Language.Info_ChangeToNum;
                case Info.PartMode_TarChaiFen_ChoosePiece: return Language.Info_PartMode_TarChaiFen_ChoosePiece;
                case Info.PartMode_TarChaiFen_ChoosePart: return Language.Info_PartMode_TarChaiFen_ChoosePart;
                case Info.PartMode_TarChaiFen_ChoosePosS: return Language.Info_PartMode_TarChaiFen_ChoosePosS;
                case Info.PartMode_ChaiFen_ChoosePiece: return Language.Info_PartMode_ChaiFen_ChoosePiece;
                case Info.PartMode_ChaiFen_ChoosePart: return Language.Info_PartMode_ChaiFen_ChoosePart;
                case Info.PartMode_ChaiFen_ChoosePosS: return Language.Info_PartMode_ChaiFen_ChoosePosS;
                case Info.PartMode_ChaiFen_ChoosePosE: return Language.Info_PartMode_ChaiFen_ChoosePosE;
                case Info.PartMode_ZhongFen_ChoosePiece: return Language.Info_PartMode_ZhongFen_ChoosePiece;
                case Info.PartMode_ZhongFen_ChoosePart: return Language.Info_PartMode_ZhongFen_ChoosePart;
                case Info.PartMode_ZhongFen_ChoosePosS: return Language.Info_PartMode_ZhongFen_ChoosePosS;
                case Info.PartMode_ZhongFen_ChoosePosE: return Language.Info_PartMode_ZhongFen_ChoosePosE;
                case Info.PartMode_HeBing_ChoosePiece: return Language.Info_PartMode_HeBing_ChoosePiece;
                case Info.PartMode_HeBing_ChooseFirPart: return Language.Info_PartMode_HeBing_ChooseFirPart;
                case Info.PartMode_HeBing_ChooseSecPart: return Language.Info_PartMode_HeBing_ChooseSecPart;
                case Info.PutIn_Del_ChoosePiece: return Language.Info_PutIn_Del_ChoosePiece;
                case Info.PutIn_Del_Element: return Language.Info_PutIn_Del_Element;
                case Info.PartMode_ChangeLine_ChoosePiece: return Language.Info_PartMode_ChangeLine_ChoosePiece;
                case Info.PartMode_ChangeLine_ChooseFirPart: return Language.Info_PartMode_ChangeLine_ChooseFirPart;
                case Info.PartMode_ChangeLine_ChooseNewPiece: return Language.Info_PartMode_ChangeLine_ChooseNewPiece;
                case Info.PartMode_FanXiang_ChoosePiece: return Language.Info_PartMode_FanXiang_ChoosePiece;
                case Info.PartMode_FanXiang_ChoosePart: return Language.Info_PartMode_FanXiang_ChoosePart;
                case Info.PutIn_AddNewPunch_ChoosePiece: return Language.Info_PutIn_AddNewPunch_ChoosePiece;
                case Info.PutIn_AddNewPunch_Location: return Language.Info_PutIn_AddNewPunch_Location;
                case Info.PutIn_DelPunch_ChoosePiece: return Language.Info_PutIn_DelPunch_ChoosePiece;
                case Info.PutIn_DelPunch_ChoosePunch: return Language.Info_PutIn_DelPunch_ChoosePunch;
                case Info.PutIn_DelI_ChoosePiece: return Language.Info_PutIn_DelI_ChoosePiece;
                case Info.PutIn_DelI_ChoosePunch: return Language.Info_PutIn_DelI_ChoosePunch;
                case Info.PutIn_PathPlanningPiece: return Language.Info_PathPlanningPiece;
                case Info.PutIn_PathPlanningStartPos: return Language.Info_PathPlanningFirPos;
                case Info.PutIn_PathPlanningEndPos: return Language.Info_PathPlanningSecPos;
                case Info.PutIn_PathPlanningMidPos: return Language.Info_PathPlanningThiPos;
                case Info.PutIn_PathPlanningOKCancel: return Language.Info_PathPlanningOkCancel;
                case Info.PutIn_ConversePiece: return Language.Info_ConversePiece;
                case Info.PutIn_InnerToOuterSelectPos: return Language.Info_ConverseSelectPos;
                case Info.PutIn_DeleteRepeatAreaFirstPiece: return Language.Info_DeleteRepeatAreaFirstPiece;
                case Info.PutIn_DeleteRepeatAreaSecondPiece: return Language.Info_DeleteRepeatAreaSecondPiece;
                case Info.PutIn_DelPiece: return Language.Info_PutIn_DelPiece;
                default: return string.Empty;
            }
        }
    }
}
