using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;


using System.Management;
using System.Security.Cryptography;
using adtoCommon;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        /// <summary>
        /// Advances curPart_Part_ChaiFen_Task by one step per call, with x and y being the clicked
        /// user coordinates. The order is one piece, then one part line, then a start point, then
        /// an end point, at which point Part_ChaiFen runs. When the selection already meets a later
        /// step's condition, the method re-enters itself with the same x and y, so a single click
        /// can pass through several states.
        /// </summary>
        public void PartMode_ChaiFenTask_Run(double x, double y)
        {
            switch (curPart_Part_ChaiFen_Task)
            {
                // From Non it only moves to ChoosePiece; no selection count is read.
                case Part_ChaiFen_Task.Non:
                    curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePiece;
                    curInfo = Info.PartMode_ChaiFen_ChoosePiece;
                    MainCtrl.CurChooseType = ChooseType.Piece;
                    break;
                case Part_ChaiFen_Task.ChoosePiece:
                    // Exactly one chosen piece is required; zero or several pieces keep the flow
                    // in ChoosePiece.
                    if (m_ChoosedPieceNum.Count == 1)
                    {
                        curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePart;
                        curInfo = Info.PartMode_ChaiFen_ChoosePart;
                        MainCtrl.CurChooseType = ChooseType.PartLine;
                        LocusShow();

                        // If a part line is already chosen, the recursive call runs the ChoosePart
                        // branch at once with the same click.
                        if(PartLineChoosedNum==1)
                        {
                            PartMode_ChaiFenTask_Run(x, y);
                        }
                    }
                    else
                    {
                        curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePiece;
                        curInfo = Info.PartMode_ChaiFen_ChoosePiece;
                        MainCtrl.CurChooseType = ChooseType.Piece;
                    }
                    break;
                case Part_ChaiFen_Task.ChoosePart:
                    if (PartLineChoosedNum == 1)
                    {
                        // Any points already chosen on the line are cleared before point picking
                        // starts, so they are not counted toward the start/end tally read below.
                        PartLineCancleChoosedAllPoint();
                        curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePosS;
                        curInfo = Info.PartMode_ChaiFen_ChoosePosS;
                        MainCtrl.CurChooseType = ChooseType.Point;
                        LocusShow();

                        // A point still reported as chosen after clearing makes this click the
                        // start point. The recursive call then lands in ChoosePosE, which with one
                        // point stores the same x and y as the start again and waits.
                        if (PointChoosedOnChoosedPieceAndLineNum == 1)
                        {
                            curTaskPos.SPosX = x;
                            curTaskPos.SPosY = y;

                            curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePosE;
                            curInfo = Info.PartMode_ChaiFen_ChoosePosE;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();

                            PartMode_ChaiFenTask_Run(x, y);
                        }
                    }
                    else
                    {
                        // The part-line count is tested again after the choose type is reset and
                        // LocusShow runs. If it now reports one line, point picking begins and the
                        // method re-enters itself.
                        curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePart;
                        curInfo = Info.PartMode_ChaiFen_ChoosePart;
                        MainCtrl.CurChooseType = ChooseType.PartLine;
                        LocusShow();

                        if (PartLineChoosedNum == 1)
                        {
                            PartLineCancleChoosedAllPoint();
                            curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePosS;
                            curInfo = Info.PartMode_ChaiFen_ChoosePosS;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();

                            PartMode_ChaiFenTask_Run(x, y);
                        }
                    }
                    break;
                case Part_ChaiFen_Task.ChoosePosS:
                    if (PartLineChoosedNum == 1)
                    {
                        // With two points chosen, this click becomes the end point. The recursive
                        // call reaches ChoosePosE with a count of two, stores the end again and
                        // performs the split.
                        if (PointChoosedOnChoosedPieceAndLineNum == 2)
                        {
                            curTaskPos.EPosX = x;
                            curTaskPos.EPosY = y;

                            curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePosE;
                            curInfo = Info.PartMode_ChaiFen_ChoosePosE;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();

                            PartMode_ChaiFenTask_Run(x, y);
                        }
                        else if (PointChoosedOnChoosedPieceAndLineNum == 1)
                        {
                            // With one point chosen, the click is stored as the start and the next
                            // click is treated as the end.
                            curTaskPos.SPosX = x;
                            curTaskPos.SPosY = y;

                            curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePosE;
                            curInfo = Info.PartMode_ChaiFen_ChoosePosE;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();
                        }
                        else if (PointChoosedOnChoosedPieceAndLineNum == 0)
                        {
                            // With no point chosen, point marks are cleared again and the flow
                            // stays in ChoosePosS.
                            PartLineCancleChoosedAllPoint();
                            curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePosS;
                            curInfo = Info.PartMode_ChaiFen_ChoosePosS;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();
                        }
                    }
                    else
                    {
                        // If the line selection is lost, the flow falls back to choosing a part
                        // line and, if one is found, re-runs from point picking.
                        curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePart;
                        curInfo = Info.PartMode_ChaiFen_ChoosePart;
                        MainCtrl.CurChooseType = ChooseType.PartLine;
                        LocusShow();

                        if (PartLineChoosedNum == 1)
                        {
                            PartLineCancleChoosedAllPoint();
                            curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePosS;
                            curInfo = Info.PartMode_ChaiFen_ChoosePosS;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();

                            PartMode_ChaiFenTask_Run(x, y);
                        }
                    }
                    break;
                case Part_ChaiFen_Task.ChoosePosE:
                    if (PartLineChoosedNum == 1)
                    {
                        // Two chosen points complete the split: the end is stored and Part_ChaiFen
                        // uses the start and end held in curTaskPos. All selection is then
                        // cancelled, and the flow returns to ChoosePiece, not ChoosePart, so the
                        // next split starts by choosing a piece again.
                        if (PointChoosedOnChoosedPieceAndLineNum == 2)
                        {
                            curTaskPos.EPosX = x;
                            curTaskPos.EPosY = y;

                            Part_ChaiFen();
                            CancelChoose_All();

                            curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePiece;
                            curInfo = Info.PartMode_ChaiFen_ChoosePiece;
                            MainCtrl.CurChooseType = ChooseType.Piece;

                        }
                        else if (PointChoosedOnChoosedPieceAndLineNum == 1)
                        {
                            // If only one point is chosen, the click overwrites the start point
                            // and the flow keeps waiting for an end point.
                            curTaskPos.SPosX = x;
                            curTaskPos.SPosY = y;

                            curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePosE;
                            curInfo = Info.PartMode_ChaiFen_ChoosePosE;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();
                        }
                        else if(PointChoosedOnChoosedPieceAndLineNum == 0)
                        {
                            // With no point chosen, the flow goes back to ChoosePosS; unlike the
                            // ChoosePosS branch, it does not call PartLineCancleChoosedAllPoint
                            // here.
                            curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePosS;
                            curInfo = Info.PartMode_ChaiFen_ChoosePosS;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();
                        } 
                    }
                    else
                    {
                        // Same fallback as in ChoosePosS: re-choose the part line, then resume
                        // point picking if one line is chosen.
                        curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePart;
                        curInfo = Info.PartMode_ChaiFen_ChoosePart;
                        MainCtrl.CurChooseType = ChooseType.PartLine;
                        LocusShow();

                        if (PartLineChoosedNum == 1)
                        {
                            PartLineCancleChoosedAllPoint();
                            curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePosS;
                            curInfo = Info.PartMode_ChaiFen_ChoosePosS;
                            MainCtrl.CurChooseType = ChooseType.Point;
                            LocusShow();

                            PartMode_ChaiFenTask_Run(x, y);
                        }
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Starts hebingthread on a new thread and returns at once; the caller is not blocked.
        /// Progress and cancellation go only through ShowMsg_DealDataClass. A thread created this
        /// way is a foreground thread, so it keeps the process alive until it finishes.
        /// </summary>
        public void PartMode_HeBing_AllAuto()
        {
            Thread threadhebing = new Thread(hebingthread);
            threadhebing.Start();
        }
        /// <summary>
        /// Joins neighbouring sub-lists of each locus whose ends touch. If the last point of
        /// sub-list j matches the first of j+1, j+1 is appended to j. If the last of j+1 matches
        /// the first of j, j is appended to j+1. In both cases one of the pair is removed. Merge
        /// example with [A, B, C] where B ends at A's start: A is appended to B and removed, giving
        /// [B+A, C]. j then goes to -1 and the loop's j++ brings it back to 0, so B+A is tested
        /// against C.
        /// </summary>
        private void hebingthread()
        {
            // TotalNum and NowNum are used only to build the progress text.
            int TotalNum = this.LocusChoosedNum;
            int NowNum = 0;

            // Dealing=true and DealStop=false mark the job as running; DealStop is polled below so
            // the job can be stopped.
            ShowMsg_DealDataClass.Dealing = true;
            ShowMsg_DealDataClass.DealStop = false;
            ShowMsg_DealDataClass.DealName = Language.New_CurOpr_HeBingPart;
            ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + NowNum.ToString() + "    " + Language.New_Msg_Total + TotalNum.ToString();
            bool isdo = false;
            bool isCut = false;
            // The whole file is copied into curFileData_Buf before any change is made.
            CopyFileData(curFileData, ref curFileData_Buf);
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                NowNum++;
                ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + NowNum.ToString() + "    " + Language.New_Msg_Total + TotalNum.ToString();

                // Cancellation is checked once per locus; returning here keeps the joins already
                // made in curFileData.
                if (ShowMsg_DealDataClass.DealStop == true) return;
                if (curFileData.LocusList[i].PosList.Count > 1)
                {
                    for (int j = 0; j < curFileData.LocusList[i].PosList.Count - 1; j++)
                    {
                        OnePosList ONPL1 = curFileData.LocusList[i].PosList[j];
                        OnePosList ONPL2 = curFileData.LocusList[i].PosList[j + 1];

                        // Sub-lists with fewer than two points are skipped; this also keeps the
                        // [0] and [Count-1] reads below off empty lists.
                        if (ONPL1.PosList.Count <= 1) continue;
                        if (ONPL2.PosList.Count <= 1) continue;

                        LocusPos lpos = ONPL1.PosList[ONPL1.PosList.Count - 1];
                        LocusPos rpos = ONPL2.PosList[0];

                        // Ends count as the same point when X and Y each differ by less than 0.1.
                        // For example, (10.00, 5.00) and (10.05, 4.97) match, but (10.00, 5.00)
                        // and (10.12, 5.00) do not.
                        if (Math.Abs(lpos.Pos.X - rpos.Pos.X) < 0.1 && Math.Abs(lpos.Pos.Y - rpos.Pos.Y) < 0.1)
                        {
                            // One copy of the shared vertex is dropped before joining. It is the
                            // first point of the second list if that point is a Locuspos,
                            // otherwise the last point of the first list if that is a Locuspos. If
                            // neither is a Locuspos, both points are kept.
                            if (rpos.Pointtype == PointType.Locuspos) ONPL2.PosList.RemoveAt(0);
                            else if (lpos.Pointtype == PointType.Locuspos) ONPL1.PosList.RemoveAt(ONPL1.PosList.Count - 1);

                            ONPL1.PosList.AddRange(ONPL2.PosList);
                            curFileData.LocusList[i].PosList.RemoveAt(j + 1);
                            // Decrementing j makes the next pass test the grown list at j against
                            // its new neighbour, so a chain of several touching sub-lists
                            // collapses in one sweep.
                            j--;
                            isdo = true;
                        }
                        else
                        {
                            lpos = ONPL2.PosList[ONPL2.PosList.Count - 1];
                            rpos = ONPL1.PosList[0];
                            if (Math.Abs(lpos.Pos.X - rpos.Pos.X) < 0.1 && Math.Abs(lpos.Pos.Y - rpos.Pos.Y) < 0.1)
                            {
                                // Same duplicate-vertex rule as above, with the roles of the two
                                // lists swapped because ONPL1 is appended to the end of ONPL2.
                                if (rpos.Pointtype == PointType.Locuspos) ONPL1.PosList.RemoveAt(0);
                                else if (lpos.Pointtype == PointType.Locuspos) ONPL2.PosList.RemoveAt(ONPL2.PosList.Count - 1);

                                ONPL2.PosList.AddRange(ONPL1.PosList);
                                // Removing index j shifts the merged list into index j, and j--
                                // brings the loop back to it.
                                curFileData.LocusList[i].PosList.RemoveAt(j);
                                j--;
                                isdo = true;
                            }
                        }
                    }
                }
            }

            if (ShowMsg_DealDataClass.DealStop == true) return;

            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (ShowMsg_DealDataClass.DealStop == true) return;
                // Helper.GetCorner is called for every locus after the pass, whether or not that
                // locus was changed.
                Helper.GetCorner(curFileData, i);
            }

            // The change note and TransHisSubmit happen only if at least one pair was joined.
            if(isdo==true && isCut == false)
            {
                this.ChangeNote = true;
                TransHisSubmit();
            }

            // Clearing Dealing and setting DealStop ends the progress state for the display.
            ShowMsg_DealDataClass.Dealing = false;
            ShowMsg_DealDataClass.DealStop = true;
        }
        /// <summary>
        /// Entry point for the two-line join. With one piece already reported after
        /// CancelChoose_All, it starts at ChooseFirPart; with more than one,
        /// curPart_Part_HeBing_Task keeps its earlier value. The first step then runs immediately
        /// with the current mouse position, while FileDataLock is still held.
        /// </summary>
        public void PartMode_HeBing()
        {
            lock (FileDataLock)
            {
                if (curFileData == null) return;
                // A non-empty residual cloth blocks the command. The modal message is shown while
                // FileDataLock is held, and nothing else changes.
                if (!IsResidualClothEmpty)
                {
                    MessageBoxMy Msg22 = new MessageBoxMy();
                    Msg22.ShowText = Language.ClearResidualCloth;
                    Msg22.ReCalFormSize(true, false, false);
                    Msg22.ShowDialog();
                    return;
                }
                CancelChoose_All();


                curOperMode = CurrentOperMode.Part_HeBing;
                if (m_ChoosedPieceNum.Count == 0)
                {
                    curPart_Part_HeBing_Task = Part_HeBing_Task.ChoosePiece;
                    curInfo = Info.PartMode_HeBing_ChoosePiece;
                    CurChooseType = ChooseType.Piece;
                }
                else if (m_ChoosedPieceNum.Count == 1)
                {
                    curPart_Part_HeBing_Task = Part_HeBing_Task.ChooseFirPart;
                    curInfo = Info.PartMode_HeBing_ChooseFirPart;
                    CurChooseType = ChooseType.PartLine;
                }

                PartMode_HeBingTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }
        /// <summary>
        /// Advances curPart_Part_HeBing_Task per click: one piece, then a first part line, then a
        /// second one, after which Part_HeBing runs and the flow returns to ChoosePiece.
        /// </summary>
        public void PartMode_HeBingTask_Run(double x, double y)
        {
            switch (curPart_Part_HeBing_Task)
            {
                case Part_HeBing_Task.Non:
                    curPart_Part_HeBing_Task = Part_HeBing_Task.ChoosePiece;
                    curInfo = Info.PartMode_HeBing_ChoosePiece;
                    CurChooseType = ChooseType.Piece;
                    break;
                case Part_HeBing_Task.ChoosePiece:
                    if (m_ChoosedPieceNum.Count == 1)
                    {
                        curPart_Part_HeBing_Task = Part_HeBing_Task.ChooseFirPart;
                        curInfo = Info.PartMode_HeBing_ChooseFirPart;
                        CurChooseType = ChooseType.PartLine;
                        LocusShow();

                        // With a line already chosen, the state stays ChooseFirPart and only the
                        // prompt changes. The recursive call does the move to ChooseSecPart and
                        // joins at once if two lines are then reported.
                        if (PartLineChoosedNum == 1)
                        {
                            curPart_Part_HeBing_Task = Part_HeBing_Task.ChooseFirPart;
                            curInfo = Info.PartMode_HeBing_ChooseSecPart;
                            CurChooseType = ChooseType.PartLine;

                            PartMode_HeBingTask_Run(x, y);
                        }
                    }
                    else
                    {
                        curPart_Part_HeBing_Task = Part_HeBing_Task.ChoosePiece;
                        curInfo = Info.PartMode_HeBing_ChoosePiece;
                        CurChooseType = ChooseType.Piece;
                    }
                    break;
                case Part_HeBing_Task.ChooseFirPart:

                    // Chosen points are cleared before the second line is picked. If the count
                    // already reads two after LocusShow, the join runs without waiting for another
                    // click.
                    if (PartLineChoosedNum == 1)
                    {
                        PartLineCancleChoosedAllPoint();
                        curPart_Part_HeBing_Task = Part_HeBing_Task.ChooseSecPart;
                        curInfo = Info.PartMode_HeBing_ChooseSecPart;
                        CurChooseType = ChooseType.PartLine;
                        LocusShow();
                        if (PartLineChoosedNum == 2)
                        {
                            Part_HeBing();
                            CancelChoose_All();
                            curPart_Part_HeBing_Task = Part_HeBing_Task.ChoosePiece;
                            curInfo = Info.PartMode_HeBing_ChoosePiece;
                            CurChooseType = ChooseType.Piece;
                        }
                    }
                    else
                    {
                        // Without exactly one line, the flow stays on the first line unless no
                        // piece is chosen any more, in which case it returns to ChoosePiece.
                        curPart_Part_HeBing_Task = Part_HeBing_Task.ChooseFirPart;
                        curInfo = Info.PartMode_HeBing_ChooseFirPart;
                        CurChooseType = ChooseType.PartLine;
                        LocusShow();

                        if(m_ChoosedPieceNum.Count==0)
                        {
                            PartLineCancleChoosedAllPoint();
                            curPart_Part_HeBing_Task = Part_HeBing_Task.ChoosePiece;
                            curInfo = Info.PartMode_HeBing_ChoosePiece;
                            CurChooseType = ChooseType.Piece;
                        }
                    }
                    break;
                case Part_HeBing_Task.ChooseSecPart:
                    // The join needs exactly one piece and two lines. Any other combination sends
                    // the flow back to ChoosePiece, not ChooseFirPart, although the selection
                    // itself is not cleared here.
                    if (m_ChoosedPieceNum.Count == 1 && PartLineChoosedNum == 2)
                    {
                        Part_HeBing();
                        CancelChoose_All();
                        curPart_Part_HeBing_Task = Part_HeBing_Task.ChoosePiece;
                        curInfo = Info.PartMode_HeBing_ChoosePiece;
                        CurChooseType = ChooseType.Piece;
                    }
                    else
                    {
                        curPart_Part_HeBing_Task = Part_HeBing_Task.ChoosePiece;
                        curInfo = Info.PartMode_HeBing_ChoosePiece;
                        CurChooseType = ChooseType.Piece;
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Entry point for the single-line operation; same guard, lock and start-state rules as
        /// PartMode_HeBing.
        /// </summary>
        public void PartMode_FanXiang()
        {
            lock (FileDataLock)
            {
                if (curFileData == null) return;
                if (!IsResidualClothEmpty)
                {
                    MessageBoxMy Msg22 = new MessageBoxMy();
                    Msg22.ShowText = Language.ClearResidualCloth;
                    Msg22.ReCalFormSize(true, false, false);
                    Msg22.ShowDialog();
                    return;
                }
                CancelChoose_All();



                curOperMode = CurrentOperMode.Part_FanXiang;
                if (m_ChoosedPieceNum.Count == 0)
                {
                    curPart_Part_FanXiang_Task = Part_FanXiang_Task.ChoosePiece;
                    curInfo = Info.PartMode_FanXiang_ChoosePiece;
                    CurChooseType = ChooseType.Piece;
                }
                else if (m_ChoosedPieceNum.Count == 1)
                {
                    curPart_Part_FanXiang_Task = Part_FanXiang_Task.ChoosePart;
                    curInfo = Info.PartMode_FanXiang_ChoosePart;
                    CurChooseType = ChooseType.PartLine;
                }

                PartMode_FanXiang_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }
        /// <summary>
        /// Advances curPart_Part_FanXiang_Task per click: one piece, then one part line, after
        /// which Part_FanXiang runs, selection is cancelled and the flow returns to ChoosePiece.
        /// </summary>
        public void PartMode_FanXiang_Run(double x, double y)
        {
            switch (curPart_Part_FanXiang_Task)
            {
                case Part_FanXiang_Task.Non:
                    curPart_Part_FanXiang_Task = Part_FanXiang_Task.ChoosePiece;
                    curInfo = Info.PartMode_FanXiang_ChoosePiece;
                    CurChooseType = ChooseType.Piece;
                    break;
                case Part_FanXiang_Task.ChoosePiece:
                    if (m_ChoosedPieceNum.Count == 1)
                    {
                        curPart_Part_FanXiang_Task = Part_FanXiang_Task.ChoosePart;
                        curInfo = Info.PartMode_FanXiang_ChoosePart;
                        CurChooseType = ChooseType.PartLine;
                        LocusShow();

                        // If a line is already chosen when the piece is confirmed, Part_FanXiang
                        // runs on this same click.
                        if (PartLineChoosedNum == 1)
                        {
                            Part_FanXiang();
                            CancelChoose_All();
                            curPart_Part_FanXiang_Task = Part_FanXiang_Task.ChoosePiece;
                            curInfo = Info.PartMode_FanXiang_ChoosePiece;
                            CurChooseType = ChooseType.Piece;
                        }
                    }
                    else
                    {
                        curPart_Part_FanXiang_Task = Part_FanXiang_Task.ChoosePiece;
                        curInfo = Info.PartMode_FanXiang_ChoosePiece;
                        CurChooseType = ChooseType.Piece;
                    }
                    break;
                case Part_FanXiang_Task.ChoosePart:
                    if (PartLineChoosedNum == 1)
                    {
                        // Chosen points on the line are cleared before Part_FanXiang runs.
                        PartLineCancleChoosedAllPoint();
                        Part_FanXiang();
                        CancelChoose_All();
                        curPart_Part_FanXiang_Task = Part_FanXiang_Task.ChoosePiece;
                        curInfo = Info.PartMode_FanXiang_ChoosePiece;
                        CurChooseType = ChooseType.Piece;
                    }
                    else
                    {
                        curPart_Part_FanXiang_Task = Part_FanXiang_Task.ChoosePart;
                        curInfo = Info.PartMode_FanXiang_ChoosePart;
                        CurChooseType = ChooseType.PartLine;

                        // Without a single chosen line, the flow waits for a line if one piece is
                        // still chosen; otherwise it goes back to choosing a piece.
                        if (m_ChoosedPieceNum.Count == 1)
                        {
                            curPart_Part_FanXiang_Task = Part_FanXiang_Task.ChoosePart;
                            curInfo = Info.PartMode_FanXiang_ChoosePart;
                            CurChooseType = ChooseType.PartLine;
                        }
                        else
                        {
                            curPart_Part_FanXiang_Task = Part_FanXiang_Task.ChoosePiece;
                            curInfo = Info.PartMode_FanXiang_ChoosePiece;
                            CurChooseType = ChooseType.Piece;
                        }
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Entry point for deleting parts. CurChooseType is Piece in every case. Both the converted
        /// user coordinates and the raw screen mouse position are passed on.
        /// </summary>
        public void Del_Part()
        {
            lock (FileDataLock)
            {
                if (curFileData == null) return;
                if (!IsResidualClothEmpty)
                {
                    MessageBoxMy Msg22 = new MessageBoxMy();
                    Msg22.ShowText = Language.ClearResidualCloth;
                    Msg22.ReCalFormSize(true, false, false);
                    Msg22.ShowDialog();
                    return;
                }
                CancelChoose_All();

                curOperMode = CurrentOperMode.DelPart;
                CurChooseType = ChooseType.Piece;
                if (m_ChoosedPieceNum.Count == 0)
                {
                    curDel_PartTask = Del_PartTask.ChoosePiece;
                    curInfo = Info.PutIn_Del_ChoosePiece;
                }
                else
                    if (m_ChoosedPieceNum.Count == 1)
                    {
                        curDel_PartTask = Del_PartTask.Del;
                        curInfo = Info.PutIn_Del_Element;
                    }
                Del_PartTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY), MouseNowPosX, MouseNowPosY);
            }
        }
        /// <summary>
        /// Advances curDel_PartTask. In ChoosePiece, one piece moves to Del and zero stays; with
        /// two or more pieces the state is left unchanged.
        /// </summary>
        private void Del_PartTask_Run(double x, double y, int cx, int cy)
        {
            switch (curDel_PartTask)
            {
                case Del_PartTask.Non:
                    curDel_PartTask = Del_PartTask.ChoosePiece;
                    curInfo = Info.PutIn_AddNewPunch_ChoosePiece;
                    break;
                case Del_PartTask.ChoosePiece:
                    if (m_ChoosedPieceNum.Count == 1)
                    {
                        curDel_PartTask = Del_PartTask.Del;
                        curInfo = Info.PutIn_Del_Element;
                    }
                    else if (m_ChoosedPieceNum.Count == 0)
                    {
                        curDel_PartTask = Del_PartTask.ChoosePiece;
                        curInfo = Info.PutIn_Del_ChoosePiece;
                    }
                    break;
                case Del_PartTask.Del:
                    // f records whether any locus is chosen; if none is, the click is treated
                    // purely as a piece pick below.
                    bool f = false;
                    if (curFileData != null)
                    {
                        for (int i = 0; i < curFileData.LocusList.Count; i++)
                        {
                            if (curFileData.LocusList[i].Choosed)
                            {
                                f = true;
                                // For each chosen locus, the click is first tested against its
                                // part lines. On a hit the loop goes on to the next chosen locus.
                                // On a miss the click tries to pick a single piece: success keeps
                                // Del, failure resets to ChoosePiece and cancels all selection.
                                // The break stops at the first miss.
                                bool p = ClickWhichLocusPartLine_OnlyOne(curFileData, x, y);
                                if (!p)
                                {
                                    if (ChooseClick_PieceOnlyOne(x, y))
                                    {
                                        curDel_PartTask = Del_PartTask.Del;
                                        curInfo = Info.PutIn_Del_Element;
                                    }
                                    else
                                    {
                                        curDel_PartTask = Del_PartTask.ChoosePiece;
                                        curInfo = Info.PutIn_Del_ChoosePiece;
                                        CancelChoose_All();
                                    }
                                    break;
                                }
                            }
                        }
                        // With no chosen locus, the click only selects a piece or resets the task.
                        if (!f)
                        {
                            if (ChooseClick_PieceOnlyOne(x, y))
                            {
                                curDel_PartTask = Del_PartTask.Del;
                                curInfo = Info.PutIn_Del_Element;
                            }
                            else
                            {
                                curDel_PartTask = Del_PartTask.ChoosePiece;
                                curInfo = Info.PutIn_Del_ChoosePiece;
                                CancelChoose_All();
                            }
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// Entry point for the DelI tool. With one piece the state skips straight to Del, and
        /// curInfo is not changed here in that case.
        /// </summary>
        public void DelJianKou()
        {
            lock (FileDataLock)
            {
                if (curFileData == null) return;
                if (!IsResidualClothEmpty)
                {
                    MessageBoxMy Msg22 = new MessageBoxMy();
                    Msg22.ShowText = Language.ClearResidualCloth;
                    Msg22.ReCalFormSize(true, false, false);
                    Msg22.ShowDialog();
                    return;
                }
                CancelChoose_All();

                curOperMode = CurrentOperMode.DelI;
                if (m_ChoosedPieceNum.Count == 0)
                {
                    curDel_ITask = Del_ITask.ChoosePiece;
                    curInfo = Info.PutIn_DelI_ChoosePiece;
                }
                else
                    if (m_ChoosedPieceNum.Count == 1) curDel_ITask = Del_ITask.Del;
                DelITask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }
        /// <summary>
        /// Entry point for the DelPunch tool; with one piece the state skips straight to Del and
        /// curInfo is left as it was.
        /// </summary>
        public void DelPunch()
        {
            lock (FileDataLock)
            {
                if (curFileData == null) return;
                if (!IsResidualClothEmpty)
                {
                    MessageBoxMy Msg22 = new MessageBoxMy();
                    Msg22.ShowText = Language.ClearResidualCloth;
                    Msg22.ReCalFormSize(true, false, false);
                    Msg22.ShowDialog();
                    return;
                }
                CancelChoose_All();

                curOperMode = CurrentOperMode.DelPunch;
                if (m_ChoosedPieceNum.Count == 0)
                {
                    curDel_PunchTask = Del_PunchTask.ChoosePiece;
                    curInfo = Info.PutIn_DelPunch_ChoosePiece;
                }
                else
                    if (m_ChoosedPieceNum.Count == 1) curDel_PunchTask = Del_PunchTask.Del;
                DelPunchTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }
        /// <summary>
        /// Entry point for adding a punch. With one piece the state skips to Location; with two or
        /// more, curAddNewPunchTask keeps its previous value.
        /// </summary>
        public void AddNewPunch()
        {
            lock (FileDataLock)
            {
                if (curFileData == null) return;
                if (!IsResidualClothEmpty)
                {
                    MessageBoxMy Msg22 = new MessageBoxMy();
                    Msg22.ShowText = Language.ClearResidualCloth;
                    Msg22.ReCalFormSize(true, false, false);
                    Msg22.ShowDialog();
                    return;
                }
                CancelChoose_All();

                curOperMode = CurrentOperMode.AddNewPunch;
                if (m_ChoosedPieceNum.Count == 0)
                {
                    curAddNewPunchTask = AddNewPunchTask.ChoosePiece;
                    curInfo = Info.PutIn_AddNewPunch_ChoosePiece;
                }
                else
                    if (m_ChoosedPieceNum.Count == 1) curAddNewPunchTask = AddNewPunchTask.Location;
                AddNewPunchTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }
        /// <summary>
        /// Chooses the LineChange start state. One piece with exactly three chosen points goes to
        /// MidPos. One piece with any other point count goes to ChooseNum. No piece goes to Non.
        /// Two or more pieces leave curLineChangeTask unchanged.
        /// </summary>
        public void LineChange()
        {
            lock (FileDataLock)
            {
                if (curFileData == null) return;
                if (!IsResidualClothEmpty)
                {
                    MessageBoxMy Msg22 = new MessageBoxMy();
                    Msg22.ShowText = Language.ClearResidualCloth;
                    Msg22.ReCalFormSize(true, false, false);
                    Msg22.ShowDialog();
                    return;
                }
                CancelChoose_All();


                curOperMode = CurrentOperMode.Mode_LineChange;
                if ((m_ChoosedPieceNum.Count == 1 && m_ChoosedPointNum.Count == 3)) curLineChangeTask = LineChangeTask.MidPos;
                else
                    if (m_ChoosedPieceNum.Count == 1) curLineChangeTask = LineChangeTask.ChooseNum;
                    else
                        if (m_ChoosedPieceNum.Count == 0) curLineChangeTask = LineChangeTask.Non;
                LineChangeTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }

        /// <summary>
        /// Same start-state rules as LineChange, but with no residual-cloth check and no
        /// CancelChoose_All, so the existing piece and point selection carries into the first step.
        /// </summary>
        public void PathPlanning()
        {
            lock (FileDataLock)
            {
                if (curFileData == null) return;

                curOperMode = CurrentOperMode.PathPlanning;
                if ((m_ChoosedPieceNum.Count == 1 && m_ChoosedPointNum.Count == 3)) curPathPlanningTask = PathPlanningTask.MidPos;
                else
                    if (m_ChoosedPieceNum.Count == 1) curPathPlanningTask = PathPlanningTask.ChooseNum;
                    else
                        if (m_ChoosedPieceNum.Count == 0) curPathPlanningTask = PathPlanningTask.Non;
                PathPlanningTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }

       

        /// <summary>
        /// No CancelChoose_All here, so the current selection decides the start. One piece with
        /// exactly one point goes to SelectPoint. One piece with any other point count, including
        /// zero, goes to ChooseNum, because both later branches give the same state. No piece goes
        /// to Non.
        /// </summary>
        public void InnerToOuter()
        {
            lock (FileDataLock)
            {
                if (curFileData == null) return;
                if (!IsResidualClothEmpty)
                {
                    MessageBoxMy Msg22 = new MessageBoxMy();
                    Msg22.ShowText = Language.ClearResidualCloth;
                    Msg22.ReCalFormSize(true, false, false);
                    Msg22.ShowDialog();
                    return;
                }

                curOperMode = CurrentOperMode.InnerToOuter;
                if ((m_ChoosedPieceNum.Count == 1 && m_ChoosedPointNum.Count == 1)) curInnerToOuterTask = InnerToOuterTask.SelectPoint;
                else
                    if (m_ChoosedPieceNum.Count == 1 && m_ChoosedPointNum.Count >= 1) curInnerToOuterTask = InnerToOuterTask.ChooseNum;
                    else
                        if (m_ChoosedPieceNum.Count == 1) curInnerToOuterTask = InnerToOuterTask.ChooseNum;
                        else
                            if (m_ChoosedPieceNum.Count == 0) curInnerToOuterTask = InnerToOuterTask.Non;
                InnerToOuterTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }
        /// <summary>
        /// Mirrors InnerToOuter for the OuterToInner task, keeping the selection and applying the
        /// same piece and point rules.
        /// </summary>
        public void OuterToInner()
        {
            lock (FileDataLock)
            {
                if (curFileData == null) return;
                if (!IsResidualClothEmpty)
                {
                    MessageBoxMy Msg22 = new MessageBoxMy();
                    Msg22.ShowText = Language.ClearResidualCloth;
                    Msg22.ReCalFormSize(true, false, false);
                    Msg22.ShowDialog();
                    return;
                }

                curOperMode = CurrentOperMode.OuterToInner;
                if ((m_ChoosedPieceNum.Count == 1 && m_ChoosedPointNum.Count == 1)) curOuterToInnerTask = OuterToInnerTask.SelectPoint;
                else
                    if (m_ChoosedPieceNum.Count == 1 && m_ChoosedPointNum.Count >= 1) curOuterToInnerTask = OuterToInnerTask.ChooseNum;
                    else
                        if (m_ChoosedPieceNum.Count == 1) curOuterToInnerTask = OuterToInnerTask.ChooseNum;
                        else
                            if (m_ChoosedPieceNum.Count == 0) curOuterToInnerTask = OuterToInnerTask.Non;
                OuterToInnerTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }
        /// <summary>
        /// For every locus with several sub-lists, treats each sub-list with more than three points
        /// whose ends meet as a closed outline. Every other sub-list of that locus whose points all
        /// fall inside it is removed. The file is copied into curFileData_Buf first. After any
        /// change, the history call is followed by OverlapDo and SelfOverlap.
        /// </summary>
        public void DelNeiBuXian()
        {
            if (curFileData != null)
            {
                bool isdo = false;
                if(curFileData_Buf == null) curFileData_Buf = new OneFileData();
                CopyFileData(curFileData, ref curFileData_Buf);
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    if (curFileData.LocusList[i].PosList.Count <= 1) continue;
                    else
                    {
                        isdo = true;
                        for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                        {
                            if (curFileData.LocusList[i].PosList[j].PosList.Count <= 3) continue;
                            else
                            {
                                int num = curFileData.LocusList[i].PosList[j].PosList.Count;
                                // The ends count as meeting when X and Y each differ by at most 1.
                                // For example, first (0, 0) and last (0.6, -0.4) pass, while first
                                // (0, 0) and last (1.5, 0) skip this sub-list.
                                if (Math.Abs(curFileData.LocusList[i].PosList[j].PosList[0].Pos.X - curFileData.LocusList[i].PosList[j].PosList[num - 1].Pos.X) > 1 || Math.Abs(curFileData.LocusList[i].PosList[j].PosList[0].Pos.Y - curFileData.LocusList[i].PosList[j].PosList[num - 1].Pos.Y) > 1) continue;
                                // IDs are reset to the current positions before each outline test
                                // because earlier removals shift the indices.
                                for (int m = 0; m < curFileData.LocusList[i].PosList.Count; m++)
                                {
                                    curFileData.LocusList[i].PosList[m].ID = m;
                                }
                                Region regiontemp = GetRegion(curFileData.LocusList[i].PosList[j]);
                                // The outline is recognised by ID rather than by index. IDs stay
                                // with their lists when later removals shift positions, so the
                                // self-test below still holds.
                                int ti = curFileData.LocusList[i].PosList[j].ID;
                                for (int m = 0; m < curFileData.LocusList[i].PosList.Count; m++)
                                {
                                    if (ti == curFileData.LocusList[i].PosList[m].ID) continue;
                                    else
                                    {
                                        bool ishaolie = false;
                                        for (int n = 0; n < curFileData.LocusList[i].PosList[m].PosList.Count; n++)
                                        {
                                            if (ishaolie == true) break;
                                            // Points are scaled by regionScale, as GetRegion
                                            // scales the outline. A single point outside the
                                            // region keeps the whole sub-list.
                                            if (!regiontemp.IsVisible((float)(curFileData.LocusList[i].PosList[m].PosList[n].Pos.X * regionScale), (float)(curFileData.LocusList[i].PosList[m].PosList[n].Pos.Y * regionScale)))
                                            {
                                                ishaolie = true;
                                                break;
                                            }
                                        }
                                        if (ishaolie) continue;
                                        else
                                        {
                                            // Removing an entry before j shifts the outline down
                                            // one place, so j is decremented to keep pointing at
                                            // it. For example, with the outline at j=3 and m=1
                                            // removed, the outline is now at 2 and j becomes 2.
                                            // m-- revisits the entry that moved into slot m.
                                            curFileData.LocusList[i].PosList.RemoveAt(m);
                                            if (m < j) j--;
                                            m--;
                                            isdo = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if(isdo==true)
                {
                    this.ChangeNote = true;
                    TransHisSubmit();

                    OverlapDo();
                    SelfOverlap();
                }
            }
        }
        /// <summary>
        /// Builds a closed GDI+ region from one sub-list. Consecutive points are joined by line
        /// segments, and CloseFigure adds the closing segment back to the first point. Coordinates
        /// are multiplied by regionScale and truncated to int, so with a scale of 100 an X of 2.376
        /// becomes 237 and finer detail is lost. A list with fewer than two points adds no
        /// segments. The returned Region is disposable and belongs to the caller.
        /// </summary>
        public static Region GetRegion(OnePosList PosList)
        {
            System.Drawing.Drawing2D.GraphicsPath gPath = new System.Drawing.Drawing2D.GraphicsPath();

            for (int i = 0; i < PosList.PosList.Count - 1; i++)
            {
                gPath.AddLine((int)(PosList.PosList[i].Pos.X * regionScale), (int)(PosList.PosList[i].Pos.Y * regionScale), (int)(PosList.PosList[i + 1].Pos.X * regionScale), (int)(PosList.PosList[i + 1].Pos.Y * regionScale));
            }
            gPath.CloseFigure();
            Region roundRegion = new Region(gPath);
            return roundRegion;
        }
    }
}
