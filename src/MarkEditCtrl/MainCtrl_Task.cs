/*
 * Runs two click-driven selection tasks on pattern pieces, and moves where each traced point list
 * starts. The two Run methods are state machines, called once per click. Each reads the selection
 * counters for pieces, part lines and points, updates the prompt and the kind of thing the next
 * click picks, and calls the final operation once enough is chosen. They recurse when a selection
 * already meets the next step. The start-point job snapshots the data for undo, rebuilds each
 * locus region, picks start points, rewrites the lists with ChangeStartPos, recomputes corners and
 * submits history. curFileData and FileDataLock are shared with the worker thread, and the undo
 * flag reaches that thread through ChangeAllStartPosIsNote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        #region Public_抠位置修并任务

        #region Part_ChangeLine

        /// <summary>
        /// Advances the change-line task by one step per call; x and y are only passed on when it
        /// recurses. The sequence is: select exactly one piece, then one part line, then a second
        /// piece. With two pieces and one part line chosen, Part_ChangeLine runs and the task goes
        /// back to piece selection.
        /// </summary>
        public void PartMode_ChangeLineTask_Run(double x, double y)
        {
            switch (curPart_Part_ChangeLine_Task)
            {
                case Part_ChangeLine_Task.Non:
                    curPart_Part_ChangeLine_Task = Part_ChangeLine_Task.ChoosePiece;
                    curInfo = Info.PartMode_ChangeLine_ChoosePiece;
                    CurChooseType = ChooseType.Piece;
                    break;
                case Part_ChangeLine_Task.ChoosePiece:
                    // Only a single selected piece lets the task move on; zero or several pieces
                    // keep it at piece selection.
                    if (m_ChoosedPieceNum.Count == 1)
                    {
                        curPart_Part_ChangeLine_Task = Part_ChangeLine_Task.ChooseFirPart;
                        curInfo = Info.PartMode_ChangeLine_ChooseFirPart;
                        CurChooseType = ChooseType.PartLine;
                        LocusShow();
                        // If a part line is already selected after LocusShow, the method recurses
                        // so the ChooseFirPart case handles it in the same call instead of waiting
                        // for another click.
                        if (PartLineChoosedNum == 1)
                        {
                            curPart_Part_ChangeLine_Task = Part_ChangeLine_Task.ChooseFirPart;
                            curInfo = Info.PartMode_ChangeLine_ChooseFirPart;
                            CurChooseType = ChooseType.PartLine;
                            PartMode_ChangeLineTask_Run(x, y);
                        }
                    }
                    else
                    {
                        curPart_Part_ChangeLine_Task = Part_ChangeLine_Task.ChoosePiece;
                        curInfo = Info.PartMode_ChangeLine_ChoosePiece;
                        CurChooseType = ChooseType.Piece;
                    }
                    break;
                case Part_ChangeLine_Task.ChooseFirPart:
                    if (PartLineChoosedNum == 1)
                    {
                        // The chosen line's points are deselected before the task switches to
                        // piece selection, so only the line itself stays chosen.
                        PartLineCancleChoosedAllPoint();
                        curPart_Part_ChangeLine_Task = Part_ChangeLine_Task.ChooseNewPiece;
                        curInfo = Info.PartMode_ChangeLine_ChooseNewPiece;
                        CurChooseType = ChooseType.Piece;
                        LocusShow();

                        // A second piece may already be selected, in which case the change runs at
                        // once and every selection is cleared.
                        if (m_ChoosedPieceNum.Count == 2)
                        {
                            Part_ChangeLine();
                            CancelChoose_All();
                            curPart_Part_ChangeLine_Task = Part_ChangeLine_Task.ChoosePiece;
                            curInfo = Info.PartMode_ChangeLine_ChoosePiece;
                            CurChooseType = ChooseType.Piece;
                        }
                    }
                    else
                    {
                        curPart_Part_ChangeLine_Task = Part_ChangeLine_Task.ChooseFirPart;
                        curInfo = Info.PartMode_ChangeLine_ChooseFirPart;
                        CurChooseType = ChooseType.PartLine;
                        LocusShow();
                        // With no piece selected, a part line cannot be chosen, so the task drops
                        // back to piece selection and clears the line's points.
                        if (m_ChoosedPieceNum.Count == 0)
                        {
                            PartLineCancleChoosedAllPoint();
                            curPart_Part_ChangeLine_Task = Part_ChangeLine_Task.ChoosePiece;
                            curInfo = Info.PartMode_ChangeLine_ChoosePiece;
                            CurChooseType = ChooseType.Piece;
                        }
                    }
                    break;
                case Part_ChangeLine_Task.ChooseNewPiece:
                    // Both counts must match. Otherwise the task returns to piece selection
                    // without clearing the current selections.
                    if ((m_ChoosedPieceNum.Count == 2) && (PartLineChoosedNum == 1))
                    {
                        Part_ChangeLine();
                        CancelChoose_All();
                        curPart_Part_ChangeLine_Task = Part_ChangeLine_Task.ChoosePiece;
                        curInfo = Info.PartMode_ChangeLine_ChoosePiece;
                        CurChooseType = ChooseType.Piece;
                    }
                    else
                    {
                        curPart_Part_ChangeLine_Task = Part_ChangeLine_Task.ChoosePiece;
                        curInfo = Info.PartMode_ChangeLine_ChoosePiece;
                        CurChooseType = ChooseType.Piece;
                    }
                    break;
                default:
                    break;
            }

        }

        #endregion

        #region Part_ZhongFen

        /// <summary>
        /// 重分裁片
        /// </summary>
        public void PartMode_ZhongFen()
        {
            // FileDataLock is held for the whole setup, including the first task step, so the
            // threaded start-point job cannot run against the same data at the same time.
            lock (FileDataLock)
            {
                if (MainCtrl.curFileData == null) return;

                // Re-splitting is refused while residual cloth remains; the user is asked to clear
                // it and nothing else changes.
                if (!IsResidualClothEmpty)//残余布清空
                {
                    MessageBoxMy msgFrom = new MessageBoxMy();
                    msgFrom.ShowText = Language.ClearResidualCloth;
                    msgFrom.ReCalFormSize(true, false, false);
                    msgFrom.ShowDialog();
                    return;
                }
                CancelChoose_All();

                curOperMode = CurrentOperMode.ZhongFen;

                // The starting step depends on how many pieces are still selected after
                // CancelChoose_All. None starts at piece choice and exactly one skips to part-line
                // choice. More than one leaves the earlier task state as it was.
                if (m_ChoosedPieceNum.Count == 0)
                {
                    curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePiece;
                    curInfo = Info.PartMode_ZhongFen_ChoosePiece;
                    MainCtrl.CurChooseType = ChooseType.Piece;
                }
                else if (m_ChoosedPieceNum.Count == 1)
                {
                    curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePart;
                    curInfo = Info.PartMode_ZhongFen_ChoosePart;
                    MainCtrl.CurChooseType = ChooseType.PartLine;
                }

                // Runs the first step at once, using the mouse position converted to user
                // coordinates, so an existing selection can advance without another click.
                PartMode_ZhongFenTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));//执行

            }//lock

        }

        /// <summary>
        /// Re-split state machine, one step per click: piece, part line, start point, end point.
        /// The click position is stored as the start when one point is chosen and as the end when
        /// two are chosen. Part_ZhongFen then uses curTaskPos.
        /// </summary>
        public void PartMode_ZhongFenTask_Run(double x, double y)
        {
            switch (curPart_Point_ZhongFen_Task)
            {
                #region  
                case Part_ZhongFen_Task.Non:
                    curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePiece;
                    curInfo = Info.PartMode_ZhongFen_ChoosePiece;
                    MainCtrl.CurChooseType = MainCtrl.ChooseType.Piece;
                    break;
                #endregion
                #region  
                case Part_ZhongFen_Task.ChoosePiece:
                    // Because of short-circuit evaluation, ChooseClick_PieceOnlyOne is only tried
                    // at (x, y) when exactly one piece is not already selected.
                    if ((m_ChoosedPieceNum.Count == 1) || (ChooseClick_PieceOnlyOne(x, y)))
                    {
                        curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePart;
                        curInfo = Info.PartMode_ZhongFen_ChoosePart;
                        MainCtrl.CurChooseType = ChooseType.PartLine;
                        LocusShow();

                        if (PartLineChoosedNum == 1)
                        {
                            PartMode_ZhongFenTask_Run(x, y);
                        }
                    }
                    else
                    {
                        curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePiece;
                        curInfo = Info.PartMode_ZhongFen_ChoosePiece;
                    }
                    break;
                #endregion
                #region  
                case Part_ZhongFen_Task.ChoosePart:
                    if (PartLineChoosedNum == 1)
                    {
                        // The line's points are cleared so that the point counts in the following
                        // steps only count points picked for this split.
                        PartLineCancleChoosedAllPoint();
                        curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePosS;
                        curInfo = Info.PartMode_ZhongFen_ChoosePosS;
                        MainCtrl.CurChooseType = ChooseType.Point;
                        LocusShow();

                        // If a point is already chosen, this click becomes the start and the
                        // method recurses into ChoosePosE. There a count of one stores the same
                        // start again and waits for the end point.
                        if (PointChoosedNum == 1)
                        {
                            curTaskPos.SPosX = x;
                            curTaskPos.SPosY = y;
                            curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePosE;
                            curInfo = Info.PartMode_ZhongFen_ChoosePosE;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();
                            PartMode_ZhongFenTask_Run(x, y);
                        }
                    }
                    else
                    {
                        // No single part line is chosen yet. LocusShow may select one from this
                        // click; if it does, the task goes straight on to start-point choice.
                        curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePart;
                        curInfo = Info.PartMode_ZhongFen_ChoosePart;
                        MainCtrl.CurChooseType = ChooseType.PartLine;
                        LocusShow();

                        if (PartLineChoosedNum == 1)
                        {
                            PartLineCancleChoosedAllPoint();
                            curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePosS;
                            curInfo = Info.PartMode_ZhongFen_ChoosePosS;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();
                            PartMode_ZhongFenTask_Run(x, y);
                        }
                    }
                    break;
                #endregion
                #region  
                case Part_ZhongFen_Task.ChoosePosS:
                    if (PartLineChoosedNum == 1)
                    {
                        // Two points mean the start was stored on an earlier click and this click
                        // is the end. Recursing into ChoosePosE with two points performs the split
                        // in the same call.
                        if (PointChoosedNum == 2)
                        {
                            curTaskPos.EPosX = x;
                            curTaskPos.EPosY = y;
                            curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePosE;
                            curInfo = Info.PartMode_ZhongFen_ChoosePosE;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();
                            PartMode_ZhongFenTask_Run(x, y);
                        }
                        else if (PointChoosedNum == 1)
                        {
                            curTaskPos.SPosX = x;
                            curTaskPos.SPosY = y;
                            curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePosE;
                            curInfo = Info.PartMode_ZhongFen_ChoosePosE;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();
                        }
                        else if (PointChoosedNum == 0)
                        {
                            // No point is chosen, so the line's points are cleared again and the
                            // task keeps waiting for a start point.
                            PartLineCancleChoosedAllPoint();
                            curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePosS;
                            curInfo = Info.PartMode_ZhongFen_ChoosePosS;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();
                        }
                    }
                    else
                    {
                        // The part-line selection no longer holds, so the task goes back to
                        // part-line choice and moves forward again if this click reselects exactly
                        // one line.
                        curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePart;
                        curInfo = Info.PartMode_ZhongFen_ChoosePart;
                        MainCtrl.CurChooseType = ChooseType.PartLine;
                        LocusShow();

                        if (PartLineChoosedNum == 1)
                        {
                            PartLineCancleChoosedAllPoint();
                            curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePosS;
                            curInfo = Info.PartMode_ZhongFen_ChoosePosS;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();
                            PartMode_ZhongFenTask_Run(x, y);//部位编辑
                        }
                    }
                    break;
                #endregion
                #region  
                case Part_ZhongFen_Task.ChoosePosE:
                    if (PartLineChoosedNum == 1)
                    {
                        // Example: a click at (10,5) gives one chosen point, so SPos = (10,5). A
                        // click at (30,5) then gives two, so EPos = (30,5) and Part_ZhongFen runs.
                        if (PointChoosedNum == 2)
                        {
                            curTaskPos.EPosX = x;
                            curTaskPos.EPosY = y;
                            Part_ZhongFen();
                            // Only the points are cleared after the split; the piece and part line
                            // stay chosen. The state also stays ChoosePosE, so the next click that
                            // leaves one chosen point stores a new start on the same line.
                            CancelChoose_AllPoint();
                            MainCtrl.CurChooseType = ChooseType.Point;
                            curInfo = Info.PartMode_ZhongFen_ChoosePosS;
                        }
                        else if (PointChoosedNum == 1)
                        {
                            curTaskPos.SPosX = x;
                            curTaskPos.SPosY = y;
                            curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePosE;
                            curInfo = Info.PartMode_ZhongFen_ChoosePosE;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();
                        }
                        else if (PointChoosedNum == 0)
                        {
                            // No point is left chosen, so the task goes back to start-point choice
                            // without clearing the line.
                            curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePosS;
                            curInfo = Info.PartMode_ZhongFen_ChoosePosS;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();
                        }
                    }
                    else
                    {
                        // The line selection was lost, so the same recovery as in ChoosePosS
                        // applies: reselect a line, then restart at the start point.
                        curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePart;
                        curInfo = Info.PartMode_ZhongFen_ChoosePart;
                        MainCtrl.CurChooseType = ChooseType.PartLine;
                        LocusShow();
                        if (PartLineChoosedNum == 1)
                        {
                            PartLineCancleChoosedAllPoint();
                            curPart_Point_ZhongFen_Task = Part_ZhongFen_Task.ChoosePosS;
                            curInfo = Info.PartMode_ZhongFen_ChoosePosS;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();
                            PartMode_ZhongFenTask_Run(x, y);
                        }
                    }
                    break;
                #endregion
                default:
                    break;

            }
        }


        #endregion

        #endregion

        #region 开始点

        /// <summary>
        /// Builds the area covered by a locus as the union of its closed point lists. Coordinates
        /// are multiplied by regionScale and truncated to int; for example, with a scale of 10 the
        /// point (1.25, 3.07) becomes (12, 30).
        /// </summary>
        public static Region GetRegion(OneLocus locus)
        {
            Region region = new Region();
            region.MakeEmpty();
            System.Drawing.Drawing2D.GraphicsPath FillPath = new System.Drawing.Drawing2D.GraphicsPath();
            for (int k = 0; k < locus.PosList.Count; k++)
            {
                List<System.Drawing.Point> PointList = new List<System.Drawing.Point>(); ;
                for (int kk = 0; kk < locus.PosList[k].PosList.Count; kk++)
                {
                    PointList.Add(new System.Drawing.Point((int)(locus.PosList[k].PosList[kk].Pos.X * regionScale), (int)(locus.PosList[k].PosList[kk].Pos.Y * regionScale)));
                }
                // A list with zero or one point cannot form a figure and is skipped; a locus with
                // no usable list gives an empty region.
                if (PointList.Count < 2)
                {
                    continue;
                }
                // FillPath is not reset between lists, so each Region built from it covers every
                // figure added so far. The union therefore equals the region of the complete path.
                FillPath.AddLines(PointList.ToArray());
                FillPath.CloseFigure();
                Region regionun = new Region(FillPath);
                region.Union(regionun);

            }
            return region;
        }

        /// <summary>
        /// isNote decides whether the change is recorded in history. It is stored in
        /// ChangeAllStartPosIsNote because the thread entry point takes no arguments. With thread
        /// true the method returns as soon as the worker starts; otherwise all work runs on the
        /// caller's thread.
        /// </summary>
        public void ChangeAllStartPos(bool isNote, bool thread)
        {
            if (curFileData == null) return;
            ChangeAllStartPosIsNote = isNote;
            if (thread)
            {
                Thread myThread = new Thread(new ThreadStart(ChangeAllStartPosThread));
                myThread.Start();//启动线程
            }
            else
            {


                #region  
                // The inline path takes no FileDataLock of its own; only ChangeStartPos locks, and
                // only around its own rewrite.
                if (curFileData != null)
                {
                    ShowMsg_DealDataClass.Dealing = true;
                    ShowMsg_DealDataClass.DealStop = false;
                    ShowMsg_DealDataClass.DealName = Language.New_CurOpr_StartPos;
                    // The progress text shows a fixed 1 and the total locus count; it is not
                    // updated per locus.
                    ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + 1.ToString() + "    " + Language.New_Msg_Total + curFileData.LocusList.Count.ToString();
                    // The snapshot is taken before any change, so the buffer holds the earlier
                    // state when TransHisSubmit records the step.
                    if (isNote) CopyFileData(curFileData, ref curFileData_Buf);

                    // Each locus gets a new region from its current points before start positions
                    // are picked and the lists are rewritten.
                    for (int k = 0; k < curFileData.LocusList.Count; k++)
                    {
                        curFileData.LocusList[k].region = GetRegion(curFileData.LocusList[k]);
                    }

                    #region
                    GetStartPos_New(curFileData);
                    #endregion

                    // Start flags are set first, then ChangeStartPos reorders the points, and
                    // Helper.GetCorner runs last, on the reordered lists.
                    ChangeStartPos(curFileData);

                    Helper.GetCorner(curFileData);

                    ChangeNote = true;

                    if (isNote) TransHisSubmit();

                    ShowMsg_DealDataClass.Dealing = false;
                    ShowMsg_DealDataClass.DealStop = true;
                }
                #endregion
            }
        }

        public void ChangeAllStartPosThread()
        {
            #region  
            // The lock covers the whole if block. ChangeStartPos locks FileDataLock again on the
            // same thread, which Monitor allows because it is reentrant.
            lock (FileDataLock)
            if (curFileData != null)
            {
                ShowMsg_DealDataClass.Dealing = true;
                ShowMsg_DealDataClass.DealStop = false;
                ShowMsg_DealDataClass.DealName = Language.New_CurOpr_StartPos;
                ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + 1.ToString() + "    " + Language.New_Msg_Total + curFileData.LocusList.Count.ToString();
                // Reads the flag that ChangeAllStartPos set before it started this thread.
                if (ChangeAllStartPosIsNote) CopyFileData(curFileData, ref curFileData_Buf);

                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    curFileData.LocusList[i].region = GetRegion(curFileData.LocusList[i]);
                }

                #region
                GetStartPos_New(curFileData);
                #endregion

                ChangeStartPos(curFileData);

                Helper.GetCorner(curFileData);

                ChangeNote = true;

                if (ChangeAllStartPosIsNote) TransHisSubmit();

                ShowMsg_DealDataClass.Dealing = false;
                ShowMsg_DealDataClass.DealStop = true;
            }
            #endregion
        }

        /// <summary>
        /// Same sequence as the inline branch of ChangeAllStartPos. It takes isNote directly and
        /// uses no lock apart from the one inside ChangeStartPos.
        /// </summary>
        public void ChangeAllStartPos_Old(bool isNote)
        {
            #region  
            if (curFileData != null)
            {
                ShowMsg_DealDataClass.Dealing = true;
                ShowMsg_DealDataClass.DealStop = false;
                ShowMsg_DealDataClass.DealName = Language.New_CurOpr_StartPos;
                ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + 1.ToString() + "    " + Language.New_Msg_Total + curFileData.LocusList.Count.ToString();
                if (isNote) CopyFileData(curFileData, ref curFileData_Buf);

                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    curFileData.LocusList[i].region = GetRegion(curFileData.LocusList[i]);
                }

                #region
                GetStartPos_New(curFileData);
                #endregion

                ChangeStartPos(curFileData);

                Helper.GetCorner(curFileData);

                ChangeNote = true;

                if (isNote) TransHisSubmit();

                ShowMsg_DealDataClass.Dealing = false;
                ShowMsg_DealDataClass.DealStop = true;
            }
            #endregion
        }

        /// <summary>
        /// Rewrites every point list of the given data so that it begins at its first IsNewStartPos
        /// point. An open list is split in two; a closed list is rotated in place. The parameter
        /// hides the static field of the same name. Each list must have at least one point, because
        /// its last element is read first.
        /// </summary>
        public void ChangeStartPos(OneFileData curFileData)
        {
            lock (FileDataLock)
            {
                bool jj = false;
                if (curFileData != null)
                {
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                        {
                            // The last point is flagged as a start, so the list is left unchanged.
                            if (curFileData.LocusList[i].PosList[j].PosList[curFileData.LocusList[i].PosList[j].PosList.Count - 1].IsNewStartPos)
                            {
                                continue;
                            }
                            LocusPos posa = null;
                            int fwStartPosNo = 0;
                            // Finds the first flagged index. If no point is flagged, fwStartPosNo
                            // stays 0 and the list is skipped, the same as one that already begins
                            // at its start point.
                            for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                            {
                                if (curFileData.LocusList[i].PosList[j].PosList[k].IsNewStartPos)
                                {
                                    fwStartPosNo = k;
                                    break;
                                }
                            }
                            if (fwStartPosNo == 0)
                            {
                                continue;
                            }
                            #region 产生多格线
                            // Ends that differ by more than Global.jingduCal in X or Y mark an
                            // open path, which is split rather than rotated.
                            if (Math.Abs(curFileData.LocusList[i].PosList[j].PosList[0].Pos.X - curFileData.LocusList[i].PosList[j].PosList[curFileData.LocusList[i].PosList[j].PosList.Count - 1].Pos.X) > Global.jingduCal ||
                            Math.Abs(curFileData.LocusList[i].PosList[j].PosList[0].Pos.Y - curFileData.LocusList[i].PosList[j].PosList[curFileData.LocusList[i].PosList[j].PosList.Count - 1].Pos.Y) > Global.jingduCal
                            )
                            {
                                OnePosList pList1 = new OnePosList();
                                OnePosList pList2 = new OnePosList();

                                // Example: five points p0..p4 with fw = 2 give pList1 = p0,p1,p2
                                // and pList2 = p2,p3,p4. The start point is copied into both
                                // lists.
                                for (int k = fwStartPosNo; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                {
                                    posa = new LocusPos();
                                    CopyPosData(curFileData.LocusList[i].PosList[j].PosList[k], posa);

                                    pList2.PosList.Add(posa);
                                }
                                for (int k = 0; k <= fwStartPosNo; k++)
                                {
                                    posa = new LocusPos();
                                    CopyPosData(curFileData.LocusList[i].PosList[j].PosList[k], posa);

                                    pList1.PosList.Add(posa);
                                }
                                // Inserting pList2 and then pList1 at j leaves pList1 at j and
                                // pList2 at j+1. j++ skips the second list so the loop does not
                                // examine it again.
                                curFileData.LocusList[i].PosList.RemoveAt(j);
                                curFileData.LocusList[i].PosList.Insert(j, pList2);
                                curFileData.LocusList[i].PosList.Insert(j, pList1);
                                j++;
                            }
                            #region
                            else
                            {
                                // A closed path repeats its first point at the end. The rotation
                                // copies points fw..Count-2, leaves out that duplicate, then wraps
                                // from the beginning back to fw, which becomes the closing point.
                                // Example: p0..p5 with fw = 2 becomes p2,p3,p4,p0,p1,p2.
                                List<LocusPos> pList1 = new List<LocusPos>();

                                bool haveIcutPos = false;
                                for (int k = fwStartPosNo; k < curFileData.LocusList[i].PosList[j].PosList.Count - 1; k++)
                                {
                                    posa = new LocusPos();
                                    CopyPosData(curFileData.LocusList[i].PosList[j].PosList[k], posa);

                                    pList1.Add(posa);

                                    // If the last point is an ICutpos it is kept as well, instead
                                    // of being dropped as a plain duplicate.
                                    if (k == curFileData.LocusList[i].PosList[j].PosList.Count - 2 && curFileData.LocusList[i].PosList[j].PosList[curFileData.LocusList[i].PosList[j].PosList.Count - 1].Pointtype == PointType.ICutpos)
                                    {
                                        haveIcutPos = true;
                                        posa = new LocusPos();
                                        CopyPosData(curFileData.LocusList[i].PosList[j].PosList[k + 1], posa);
                                        pList1.Add(posa);
                                    }
                                }
                                int staFwSN = 0;
                                // With the cut point kept, the wrap starts at index 1 and skips
                                // p0, so the count stays the same. Example: p0..p5 with fw = 2
                                // gives p2,p3,p4,p5,p1,p2.
                                if (haveIcutPos && pList1.Count > 1 && pList1[pList1.Count - 1].Pointtype == PointType.ICutpos)
                                {
                                    staFwSN = 1;
                                }
                                else
                                {
                                    staFwSN = 0;
                                }

                                for (int k = 0; k <= fwStartPosNo; k++)
                                {
                                    // staFwSN works once: the first pass forces k to 0 or 1, then
                                    // it is set to 2 so later passes count normally.
                                    if (staFwSN == 0)
                                    {
                                        k = 0;
                                        staFwSN = 2;
                                    }
                                    else if (staFwSN == 1)
                                    {
                                        k = 1;
                                        staFwSN = 2;
                                    }
                                    posa = new LocusPos();
                                    // The closing copy of a start point that is an ICutpos becomes
                                    // an ordinary Locuspos. Only position, PosID, RaiseCut and
                                    // CutDown are copied; other fields keep the defaults of a new
                                    // LocusPos.
                                    if (k == fwStartPosNo && curFileData.LocusList[i].PosList[j].PosList[k].Pointtype == PointType.ICutpos)
                                    {
                                        posa.Pointtype = PointType.Locuspos;
                                        posa.Pos = curFileData.LocusList[i].PosList[j].PosList[k].Pos;
                                        posa.PosID = curFileData.LocusList[i].PosList[j].PosList[k].PosID;
                                        posa.RaiseCut = curFileData.LocusList[i].PosList[j].PosList[k].RaiseCut;
                                        posa.CutDown = curFileData.LocusList[i].PosList[j].PosList[k].CutDown;
                                    }
                                    else
                                    {
                                        CopyPosData(curFileData.LocusList[i].PosList[j].PosList[k], posa);
                                    }
                                    pList1.Add(posa);
                                }

                                // pList1 has the same count as the original list: n-1-fw plus
                                // fw+1, or n-fw plus fw when the cut point is kept. Copying back
                                // by index therefore overwrites every point in place and keeps the
                                // existing objects.
                                for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                {
                                    CopyPosData(pList1[k], curFileData.LocusList[i].PosList[j].PosList[k]);
                                }
                            }
                            #endregion

                            #endregion

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flags one start point per list. Point 0 is flagged first. Each later point with
        /// |RelCorner| above 20 takes the flag if its X is smaller than the current holder's; ties
        /// keep the earlier point. Only the flag being moved is cleared, so flags set on other
        /// points before this call remain. Example: p0 at X=50, p3 at X=30 with a corner of 45, and
        /// p5 at X=40 with a corner of 60 leave the flag on p3.
        /// </summary>
        public static void GetStartPos(OneFileData data)
        {
            if (data != null)
            {
                for (int i = 0; i < data.LocusList.Count; i++)
                {
                    for (int j = 0; j < data.LocusList[i].PosList.Count; j++)
                    {
                        bool isHaveNowStartPos = false;
                        LocusPos StartPos = new LocusPos();
                        for (int k = 0; k < data.LocusList[i].PosList[j].PosList.Count; k++)
                        {
                            if (k == 0)
                            {
                                data.LocusList[i].PosList[j].PosList[k].IsNewStartPos = true;
                                StartPos = data.LocusList[i].PosList[j].PosList[k];
                            }
                            else
                            {
                                double jiaoDu = Math.Abs(data.LocusList[i].PosList[j].PosList[k].RelCorner);
                                if (jiaoDu > 20)
                                {
                                    if (StartPos == null)
                                    {
                                        data.LocusList[i].PosList[j].PosList[k].IsNewStartPos = true;
                                        StartPos = data.LocusList[i].PosList[j].PosList[k];
                                    }
                                    else
                                    {
                                        if (StartPos.Pos.X > data.LocusList[i].PosList[j].PosList[k].Pos.X)
                                        {
                                            StartPos.IsNewStartPos = false;
                                            data.LocusList[i].PosList[j].PosList[k].IsNewStartPos = true;
                                            StartPos = data.LocusList[i].PosList[j].PosList[k];
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
