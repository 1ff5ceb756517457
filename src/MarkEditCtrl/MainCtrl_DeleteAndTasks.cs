/*
 * Deletes chosen items from curFileData and drives click-by-click state machines for editing
 * operations. Each delete method first copies curFileData into curFileData_Buf with CopyFileData.
 * It then removes or resets the chosen entries. Only when something changed does it set ChangeNote
 * and call TransHisSubmit, and some methods also recompute derived data. Each *_Task_Run method
 * takes a click in user coordinates, reads the current selection counts and stores positions in
 * curTaskPos or curRotateTaskPos. It then updates the curInfo prompt, advances its own enum, and
 * at the last step calls the operation itself. A bad selection shows a MessageBoxMy and resets the
 * selection.
 */
#region

using System;
using System.Drawing;
using adtoCommon;

#endregion

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        /// <summary>
        /// Removes every locus whose Choosed flag is set. A null curFileData does nothing. When
        /// residual cloth is not empty, only a message is shown and no data is touched, so the
        /// caller cannot rely on the selection being gone afterwards.
        /// </summary>
        private void DeletePiece()
        {
            if (curFileData != null)
            {
                // This gate applies to piece, point and part-line deletion. DeleteKnife and
                // DeletePole have no such check.
                if (!IsResidualClothEmpty)
                {
                    var MsgForm = new MessageBoxMy();
                    MsgForm.ShowText = Language.ClearResidualCloth;
                    MsgForm.ReCalFormSize(true, false, false);
                    MsgForm.ShowDialog();
                }
                else
                {
                    var isChange = false;

                    // The snapshot is taken before the loop and also when no locus is chosen, so
                    // curFileData_Buf is overwritten even if nothing ends up removed.
                    CopyFileData(curFileData, ref curFileData_Buf);

                    for (var i = 0; i < curFileData.LocusList.Count; i++)
                        if (curFileData.LocusList[i].Choosed)
                        {
                            isChange = true;
                            // ReMarkSerialNum gets the serial number of the locus about to go. It
                            // is called before RemoveAt, while the element is still at index i.
                            ReMarkSerialNum(curFileData.LocusList[i].SerialNum);
                            curFileData.LocusList.RemoveAt(i);
                            // Trace with LocusList [A*, B*, C], where A and B are chosen. At i=0,
                            // A is removed and the list becomes [B, C]. The decrement makes i -1,
                            // and the loop increment brings it back to 0, so B is tested and
                            // removed next. Without it, i would become 1 and B would survive.
                            i--; //一定得加这个，不然会少删除一个；
                        }
                    // History submission and the bound rectangle run only if at least one locus
                    // was removed. GetBoundRect comes last so that it measures the shortened list.
                    if (isChange)
                    {
                        ChangeNote = true;
                        TransHisSubmit();
                        CaculateHelper.GetBoundRect(curFileData);
                    }
                }
            }
        }

        /// <summary>
        /// Removes chosen points from the innermost PosList of each chosen locus. A point marked
        /// Choosed inside a locus that is not chosen is left alone. Returns early, with only a
        /// message, when residual cloth is present.
        /// </summary>
        private void DeletePoint()
        {
            if (curFileData != null)
            {
                bool isChange;
                if (!IsResidualClothEmpty)
                {
                    var MsgForm = new MessageBoxMy();
                    MsgForm.ShowText = Language.ClearResidualCloth;
                    MsgForm.ReCalFormSize(true, false, false);
                    MsgForm.ShowDialog();
                }
                else
                {
                    isChange = false;
                    CopyFileData(curFileData, ref curFileData_Buf);
                    // Three nested levels are walked: LocusList, then each locus's PosList, then
                    // each entry's own PosList. Removal happens only at the innermost level.
                    for (var i = 0; i < curFileData.LocusList.Count; i++)
                        if (curFileData.LocusList[i].Choosed)
                        {
                            // k restarts at 0 for every middle-level entry. After a RemoveAt, the
                            // k-- below keeps the next point at the same index from being skipped,
                            // exactly as in the DeletePiece trace.
                            for (var j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                                for (var k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                    if (curFileData.LocusList[i].PosList[j].PosList[k].Choosed)
                                    {
                                        curFileData.LocusList[i].PosList[j].PosList.RemoveAt(k);
                                        k--; //一定得加这个，不然会少删除一个；
                                        isChange = true;
                                    }
                        }
                    // Nothing past this check runs when no point was removed, so the V-knife
                    // recognition and the bounds stay as they were.
                    if (isChange)
                    {
                        ChangeNote = true;
                        TransHisSubmit();
                        // RecognizeVKnife is given the machine's V width and depth limits (max and
                        // min) from MachineParaList after the points are gone, so it works on the
                        // edited geometry. GetBoundRect then follows.
                        RecognizeVKnife(MachineParaList.VWidthMax, MachineParaList.VWidthMin,
                            MachineParaList.VDepthMax, MachineParaList.VDepthMin);
                        CaculateHelper.GetBoundRect(curFileData);
                    }
                }
            }
        }

        /// <summary>
        /// Removes whole middle-level PosList entries that are chosen, within chosen loci. Each
        /// removed entry takes its inner point list with it. The residual-cloth gate, the snapshot
        /// and the follow-up steps match DeletePoint.
        /// </summary>
        private void DeletePartLine()
        {
            if (curFileData != null)
            {
                bool isChange;
                if (!IsResidualClothEmpty)
                {
                    var MsgForm = new MessageBoxMy();
                    MsgForm.ShowText = Language.ClearResidualCloth;
                    MsgForm.ReCalFormSize(true, false, false);
                    MsgForm.ShowDialog();
                }
                else
                {
                    isChange = false;
                    CopyFileData(curFileData, ref curFileData_Buf);
                    for (var i = 0; i < curFileData.LocusList.Count; i++)
                        if (curFileData.LocusList[i].Choosed)
                        {
                            for (var j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                                if (curFileData.LocusList[i].PosList[j].Choosed)
                                {
                                    // After RemoveAt(j), the following entry moves down to index
                                    // j. The j-- makes the loop test it next, so two adjacent
                                    // chosen entries are both removed.
                                    curFileData.LocusList[i].PosList.RemoveAt(j);
                                    j--; //一定得加这个，不然会少删除一个；
                                    isChange = true;
                                }
                        }
                    // The same order as in DeletePoint applies: history first, then V-knife
                    // recognition with the machine limits, then the bound rectangle.
                    if (isChange)
                    {
                        ChangeNote = true;
                        TransHisSubmit();
                        RecognizeVKnife(MachineParaList.VWidthMax, MachineParaList.VWidthMin,
                            MachineParaList.VDepthMax, MachineParaList.VDepthMin);
                        CaculateHelper.GetBoundRect(curFileData);
                    }
                }
            }
        }

        /// <summary>
        /// Removes nothing. Every chosen point in a chosen locus whose type is not Locuspos is
        /// turned back into a Locuspos point, with its cut angles and its IVUCutPos length, width
        /// and position zeroed. There is no residual-cloth gate here, and neither RecognizeVKnife
        /// nor GetBoundRect is called.
        /// </summary>
        private void DeleteKnife()
        {
            if (curFileData != null)
            {
                var isChange = false;
                CopyFileData(curFileData, ref curFileData_Buf);
                // The lists are only modified in place, so no index correction is needed in these
                // loops.
                for (var i = 0; i < curFileData.LocusList.Count; i++)
                    if (curFileData.LocusList[i].Choosed)
                        for (var j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                            for (var k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                if (curFileData.LocusList[i].PosList[j].PosList[k].Choosed &&
                                    curFileData.LocusList[i].PosList[j].PosList[k].Pointtype != PointType.Locuspos)
                                {
                                    // All three angle fields and all four IVUCutPos values are
                                    // cleared before the type changes, so the converted point
                                    // carries no leftover cut data.
                                    curFileData.LocusList[i].PosList[j].PosList[k].ICutAbsAngle = 0;
                                    curFileData.LocusList[i].PosList[j].PosList[k].ICutRelAngleAft = 0;
                                    curFileData.LocusList[i].PosList[j].PosList[k].ICutRelAngleBef = 0;
                                    curFileData.LocusList[i].PosList[j].PosList[k].IVUCutPos.CutLen = 0;
                                    curFileData.LocusList[i].PosList[j].PosList[k].IVUCutPos.CutWidth = 0;
                                    curFileData.LocusList[i].PosList[j].PosList[k].IVUCutPos.Pos.X = 0;
                                    curFileData.LocusList[i].PosList[j].PosList[k].IVUCutPos.Pos.Y = 0;
                                    curFileData.LocusList[i].PosList[j].PosList[k].Pointtype = PointType.Locuspos; //切割点转为起切点
                                    isChange = true;
                                }
                // ChangeNote and TransHisSubmit run only if at least one point was converted. The
                // snapshot above is taken regardless.
                if (isChange)
                {
                    ChangeNote = true;
                    TransHisSubmit();
                }
            }
        }

        /// <summary>
        /// Removes the chosen entries from the PolePosList of each chosen locus. Like DeleteKnife,
        /// it skips the residual-cloth check and does not recompute bounds.
        /// </summary>
        private void DeletePole()
        {
            if (curFileData != null)
            {
                var isChange = false;
                CopyFileData(curFileData, ref curFileData_Buf);
                for (var i = 0; i < curFileData.LocusList.Count; i++)
                    if (curFileData.LocusList[i].Choosed)
                        for (var j = 0; j < curFileData.LocusList[i].PolePosList.Count; j++)
                            if (curFileData.LocusList[i].PolePosList[j].Choosed)
                            {
                                // Only PolePosList shrinks here; the locus's PosList geometry is
                                // untouched.
                                curFileData.LocusList[i].PolePosList.RemoveAt(j);
                                // The same index correction as in the other deletions: after
                                // RemoveAt(j), the next pole sits at j and must be tested before j
                                // advances.
                                j--; //一定得加这个，不然会少删除一个；
                                isChange = true;
                            }

                // History is submitted only when at least one pole was removed.
                if (isChange)
                {
                    ChangeNote = true;
                    TransHisSubmit();
                }
            }
        }

        /// <summary>
        /// Fills the ref target from the source. A null source returns at once and leaves the
        /// target as it was, even if that target is null. A null target is replaced by a new
        /// OneFileData, and the caller sees it through ref. Each source locus gets a fresh OneLocus
        /// filled by CopyLocusData, so the target list holds its own OneLocus objects, not the
        /// source's. Calls that pass the target with ref, as the delete methods do, resolve to this
        /// overload.
        /// </summary>
        public static void CopyFileData(OneFileData sourceData, //把sourceData 的拷贝到targetData 中；
            ref OneFileData targetData)
        {
            if (sourceData == null)
                return;
            if (targetData == null)
                targetData = new OneFileData();
            // The existing loci are cleared first. Without this, reusing the same buffer for a
            // later snapshot would append to the earlier copy.
            targetData.LocusList.Clear();
            for (var i = 0; i < sourceData.LocusList.Count; i++)
            {
                var TempLocus = new OneLocus();
                CopyLocusData(sourceData.LocusList[i], TempLocus);
                targetData.LocusList.Add(TempLocus);
            }
            // All seven B_Rect values are copied field by field, including Width, Height and
            // Circumference.
            targetData.B_Rect.MaxX = sourceData.B_Rect.MaxX;
            targetData.B_Rect.MaxY = sourceData.B_Rect.MaxY;
            targetData.B_Rect.MinX = sourceData.B_Rect.MinX;
            targetData.B_Rect.MinY = sourceData.B_Rect.MinY;
            targetData.B_Rect.Width = sourceData.B_Rect.Width;
            targetData.B_Rect.Height = sourceData.B_Rect.Height;
            targetData.B_Rect.Circumference = sourceData.B_Rect.Circumference;
            // The three file name fields are copied last. They are plain assignments of the source
            // values.
            targetData.FileName = sourceData.FileName;
            targetData.SaveFileName = sourceData.SaveFileName;
            targetData.FileNameOnly = sourceData.FileNameOnly;
        }

        /// <summary>
        /// A non-ref overload that fills an existing target object in place. It copies the loci the
        /// same way as the static overload, but only the four B_Rect extremes and the three name
        /// fields. The target's Width, Height and Circumference keep whatever values they already
        /// had.
        /// </summary>
        private void CopyFileData(OneFileData sourceData, //把sourceData 的拷贝到 当前中；
            OneFileData targetData)
        {
            if (sourceData == null)
                return;
            if (targetData == null)
                targetData = new OneFileData();
            // Clearing first keeps the target from ending up with the old loci plus the new ones.
            targetData.LocusList.Clear();
            for (var i = 0; i < sourceData.LocusList.Count; i++)
            {
                var TempLocus = new OneLocus();
                CopyLocusData(sourceData.LocusList[i], TempLocus);
                targetData.LocusList.Add(TempLocus);
            }
            targetData.B_Rect.MaxX = sourceData.B_Rect.MaxX;
            targetData.B_Rect.MaxY = sourceData.B_Rect.MaxY;
            targetData.B_Rect.MinX = sourceData.B_Rect.MinX;
            targetData.B_Rect.MinY = sourceData.B_Rect.MinY;
            targetData.FileName = sourceData.FileName;
            targetData.SaveFileName = sourceData.SaveFileName;
            targetData.FileNameOnly = sourceData.FileNameOnly;
        }


        /// <summary>
        /// A move operation driven by clicks. Non only sets the piece prompt. ChooseNum waits for
        /// at least one chosen locus. StartPos and EndPos each store the click point, and at EndPos
        /// TransPiece runs. The state then returns to ChooseNum, not Non, so a new move can begin
        /// from the choose step.
        /// </summary>
        private void TransTask_Run(double x, double y)
        {
            switch (curTransTask)
            {
                case TransTask.Non:
                    curTransTask = TransTask.ChooseNum;
                    curInfo = Info.PutIn_TransPiece;
                    break;
                case TransTask.ChooseNum:
                    // When no locus is chosen, the state and prompt stay at the choose step and
                    // the click coordinates are not used.
                    if (LocusChoosedNum > 0)
                    {
                        curTransTask = TransTask.StartPos;
                        curInfo = Info.PutIn_TransStartPos;
                    }
                    else
                    {
                        curTransTask = TransTask.ChooseNum;
                        curInfo = Info.PutIn_TransPiece;
                    }
                    break;
                case TransTask.StartPos:
                    curTransTask = TransTask.EndPos;
                    curInfo = Info.PutIn_TransEndPos;
                    // The click that leaves StartPos becomes the start of the move, stored in
                    // curTaskPos.
                    curTaskPos.SPosX = x;
                    curTaskPos.SPosY = y;
                    break;
                case TransTask.EndPos:
                    // Both ends are in curTaskPos before TransPiece is called, so the move sees
                    // the complete start and end pair.
                    curTaskPos.EPosX = x;
                    curTaskPos.EPosY = y;
                    TransPiece(PieceMoveType.Non);
                    // curInfo is not updated here, so the end-position prompt stays shown until
                    // the next click moves the state on.
                    curTransTask = TransTask.ChooseNum;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A line-change operation that gathers three points (start, end, middle) and then two
        /// pieces before calling ChangeLine. At each point step, PointChoosedNum is compared with
        /// the number of points that step expects. Lower counts drop back to the matching earlier
        /// step. Higher counts show a message, clear m_ChoosedPointNum, cancel the selection and
        /// restart at StartPos.
        /// </summary>
        private void LineChangeTask_Run(double x, double y)
        {
            switch (curLineChangeTask)
            {
                case LineChangeTask.Non:
                    curLineChangeTask = LineChangeTask.ChooseNum;
                    curInfo = Info.PutIn_ChangePiece;
                    break;
                case LineChangeTask.ChooseNum:
                    // ChooseNum checks no count. It switches selection to points and refreshes
                    // with LocusShow, so the next clicks pick points.
                    curLineChangeTask = LineChangeTask.StartPos;
                    curInfo = Info.PutIn_ChangeStartPos;
                    CurChooseType = ChooseType.Point;
                    LocusShow();
                    break;
                case LineChangeTask.StartPos:
                    // Example: after the first point click the count is 1, so the state moves to
                    // EndPos and this click is stored as the start. A count of 0 keeps StartPos.
                    // Two or more points at this step shows SelectStartPos and starts the
                    // selection over.
                    if (PointChoosedNum == 1)
                    {
                        curLineChangeTask = LineChangeTask.EndPos;
                        curInfo = Info.PutIn_ChangeEndPos;
                        curTaskPos.SPosX = x;
                        curTaskPos.SPosY = y;
                    }
                    else if (PointChoosedNum == 0)
                        //不改变状态
                    {
                        curLineChangeTask = LineChangeTask.StartPos;
                        curInfo = Info.PutIn_ChangeStartPos;
                    }
                    else
                    {
                        var MsgForm = new MessageBoxMy();
                        MsgForm.ShowText = Language.SelectStartPos;
                        MsgForm.ReCalFormSize(true, false, false);
                        MsgForm.ShowDialog();
                        m_ChoosedPointNum.Clear();
                        CancelChoose();
                        curLineChangeTask = LineChangeTask.StartPos;
                        curInfo = Info.PutIn_ChangeStartPos;
                        CurChooseType = ChooseType.Point;
                        curOperMode = CurrentOperMode.Space;
                    }
                    break;
                case LineChangeTask.EndPos:
                    // With two points chosen, this click becomes the end and the state goes to
                    // MidPos.
                    if (PointChoosedNum == 2)
                    {
                        curLineChangeTask = LineChangeTask.MidPos;
                        curInfo = Info.PutIn_ChangeMidPos;
                        curTaskPos.EPosX = x;
                        curTaskPos.EPosY = y;
                    }
                    else if (PointChoosedNum == 1)
                        //不改变状态
                    {
                        curLineChangeTask = LineChangeTask.EndPos;
                        curInfo = Info.PutIn_ChangeEndPos;
                        curTaskPos.SPosX = x;
                        curTaskPos.SPosY = y;
                    }
                    else if (PointChoosedNum == 0)
                    {
                        curLineChangeTask = LineChangeTask.StartPos;
                        curInfo = Info.PutIn_ChangeStartPos;
                    }
                    else
                    {
                        // Three or more points at the end step resets to StartPos, with the point
                        // choose type and curOperMode Space.
                        var MsgForm = new MessageBoxMy();
                        MsgForm.ShowText = Language.ReselectStartEndPos;
                        MsgForm.ReCalFormSize(true, false, false);
                        MsgForm.ShowDialog();
                        m_ChoosedPointNum.Clear();
                        CancelChoose();
                        curLineChangeTask = LineChangeTask.StartPos;
                        curInfo = Info.PutIn_ChangeStartPos;
                        CurChooseType = ChooseType.Point;
                        curOperMode = CurrentOperMode.Space;
                    }
                    break;
                case LineChangeTask.MidPos:
                    // The third point completes the set. The click is stored as the middle
                    // position, and selection switches to pieces for the final step.
                    if (PointChoosedNum == 3)
                    {
                        curLineChangeTask = LineChangeTask.PieceNum;
                        CurChooseType = ChooseType.Piece;
                        curInfo = Info.PutIn_ChangeToNum;
                        curTaskPos.MPosX = x;
                        curTaskPos.MPosY = y;
                    }
                    else if (PointChoosedNum == 2)
                        //不改变状态
                    {
                        curLineChangeTask = LineChangeTask.MidPos;
                        curInfo = Info.PutIn_ChangeMidPos;
                        curTaskPos.EPosX = x;
                        curTaskPos.EPosY = y;
                    }
                    else if (PointChoosedNum == 1)
                    {
                        curLineChangeTask = LineChangeTask.EndPos;
                        curInfo = Info.PutIn_ChangeEndPos;
                        curTaskPos.SPosX = x;
                        curTaskPos.SPosY = y;
                    }
                    else if (PointChoosedNum == 0)
                    {
                        curLineChangeTask = LineChangeTask.StartPos;
                        curInfo = Info.PutIn_ChangeStartPos;
                    }
                    else
                    {
                        // Unlike the error branches of StartPos and EndPos, this one leaves
                        // CurChooseType and curOperMode as they are.
                        var MsgForm = new MessageBoxMy();
                        MsgForm.ShowText = Language.ReselectStartEndMiddlePos;
                        MsgForm.ReCalFormSize(true, false, false);
                        MsgForm.ShowDialog();
                        m_ChoosedPointNum.Clear();
                        CancelChoose();
                        curLineChangeTask = LineChangeTask.StartPos;
                        curInfo = Info.PutIn_ChangeStartPos;
                    }
                    break;
                case LineChangeTask.PieceNum:
                    // ChangeLine runs only once exactly two pieces are in m_ChoosedPieceNum. Any
                    // other count leaves the state at PieceNum with no prompt change. The state,
                    // prompt and mode are reset before ChangeLine, and all selections are
                    // cancelled after it.
                    if (m_ChoosedPieceNum.Count == 2)
                    {
                        curLineChangeTask = LineChangeTask.Non;
                        curInfo = Info.Space;
                        curOperMode = CurrentOperMode.Space;
                        ChangeLine();
                        CancelChoose_All();
                        CurShowMsg = ShowMsgEnum.ChangeLineOver;
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Steps through choosing exactly one piece and then handles clicks in the Del state. If
        /// one piece is already chosen, the state advances directly. If none is chosen, the click
        /// itself is tried as a piece pick. With more than one chosen, the ChoosePiece branch
        /// changes nothing.
        /// </summary>
        private void DelITask_Run(double x, double y)
        {
            switch (curDel_ITask)
            {
                case Del_ITask.Non:
                    curDel_ITask = Del_ITask.ChoosePiece;
                    curInfo = Info.PutIn_DelI_ChoosePiece;
                    break;
                case Del_ITask.ChoosePiece:
                    if (m_ChoosedPieceNum.Count == 1)
                    {
                        curDel_ITask = Del_ITask.Del;
                        curInfo = Info.PutIn_DelI_ChoosePunch;
                    }
                    else if (m_ChoosedPieceNum.Count == 0)
                    {
                        // ChooseClick_PieceOnlyOne decides from the click position. The state
                        // moves to Del only when it returns true; otherwise the piece prompt
                        // stays.
                        if (ChooseClick_PieceOnlyOne(x, y))
                        {
                            curDel_ITask = Del_ITask.Del;
                            curInfo = Info.PutIn_DelI_ChoosePunch;
                        }
                        else
                        {
                            curDel_ITask = Del_ITask.ChoosePiece;
                            curInfo = Info.PutIn_DelI_ChoosePiece;
                        }
                    }
                    break;
                // The loop stops at the first chosen locus that the click lies outside. There, it
                // tries to pick the clicked piece and returns. A click inside every chosen locus
                // runs the loop to the end without changing any state here.
                case Del_ITask.Del:
                    if (curFileData != null)
                        for (var i = 0; i < curFileData.LocusList.Count; i++)
                            if (curFileData.LocusList[i].Choosed)
                            {
                                var IsClickInWhichPiece = ClickInPolygon(curFileData.LocusList[i], x, y);
                                if (IsClickInWhichPiece) continue;
                                // If no piece is found at the click, this version leaves the state
                                // at Del and keeps the current selection.
                                if (ChooseClick_PieceOnlyOne(x, y))
                                {
                                    curDel_ITask = Del_ITask.Del;
                                    curInfo = Info.PutIn_DelI_ChoosePunch;
                                }
                                return;
                            }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Works like DelITask_Run for choosing a piece. In the Del state, a click outside the
        /// chosen piece that picks no new piece sends the state back to ChoosePiece and cancels all
        /// selections.
        /// </summary>
        private void DelPunchTask_Run(double x, double y)
        {
            switch (curDel_PunchTask)
            {
                case Del_PunchTask.Non:
                    curDel_PunchTask = Del_PunchTask.ChoosePiece;
                    curInfo = Info.PutIn_DelPunch_ChoosePiece;
                    break;
                case Del_PunchTask.ChoosePiece:
                    if (m_ChoosedPieceNum.Count == 1)
                    {
                        curDel_PunchTask = Del_PunchTask.Del;
                        curInfo = Info.PutIn_DelPunch_ChoosePunch;
                    }
                    else if (m_ChoosedPieceNum.Count == 0)
                    {
                        // When no piece is chosen yet, the click itself is offered to
                        // ChooseClick_PieceOnlyOne. Only a successful single pick moves the state
                        // to Del.
                        if (ChooseClick_PieceOnlyOne(x, y))
                        {
                            curDel_PunchTask = Del_PunchTask.Del;
                            curInfo = Info.PutIn_DelPunch_ChoosePunch;
                        }
                        else
                        {
                            curDel_PunchTask = Del_PunchTask.ChoosePiece;
                            curInfo = Info.PutIn_DelPunch_ChoosePiece;
                        }
                    }
                    break;
                case Del_PunchTask.Del:
                    if (curFileData != null)
                        for (var i = 0; i < curFileData.LocusList.Count; i++)
                            if (curFileData.LocusList[i].Choosed)
                            {
                                // A click inside a chosen locus skips to the next chosen locus.
                                // Only a click outside leads to re-picking or to the reset below.
                                var IsClickInWhichPiece = ClickInPolygon(curFileData.LocusList[i], x, y);
                                if (IsClickInWhichPiece) continue;
                                if (ChooseClick_PieceOnlyOne(x, y))
                                {
                                    curDel_PunchTask = Del_PunchTask.Del;
                                    curInfo = Info.PutIn_DelPunch_ChoosePunch;
                                }
                                else
                                {
                                    curDel_PunchTask = Del_PunchTask.ChoosePiece;
                                    curInfo = Info.PutIn_DelPunch_ChoosePiece;
                                    CancelChoose_All();
                                }
                                return;
                            }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds punch positions to one chosen piece. After a piece is chosen, each click inside it
        /// appends a PolePos at the click point, and the state stays at Location so more punches
        /// can be placed. A click outside either picks another piece or resets to piece choosing
        /// with all selections cancelled.
        /// </summary>
        private void AddNewPunchTask_Run(double x, double y)
        {
            switch (curAddNewPunchTask)
            {
                case AddNewPunchTask.Non:
                    curAddNewPunchTask = AddNewPunchTask.ChoosePiece;
                    curInfo = Info.PutIn_AddNewPunch_ChoosePiece;
                    break;
                case AddNewPunchTask.ChoosePiece:
                    if (m_ChoosedPieceNum.Count == 1)
                    {
                        curAddNewPunchTask = AddNewPunchTask.Location;
                        curInfo = Info.PutIn_AddNewPunch_Location;
                    }
                    else if (m_ChoosedPieceNum.Count == 0)
                    {
                        // With nothing chosen, the click tries to pick a single piece. On success
                        // the state moves to Location; otherwise the piece prompt repeats.
                        if (ChooseClick_PieceOnlyOne(x, y))
                        {
                            curAddNewPunchTask = AddNewPunchTask.Location;
                            curInfo = Info.PutIn_AddNewPunch_Location;
                        }
                        else
                        {
                            curAddNewPunchTask = AddNewPunchTask.ChoosePiece;
                            curInfo = Info.PutIn_AddNewPunch_ChoosePiece;
                        }
                    }
                    break;
                case AddNewPunchTask.Location:
                    if (curFileData != null)
                        for (var i = 0; i < curFileData.LocusList.Count; i++)
                            if (curFileData.LocusList[i].Choosed)
                            {
                                // The click is tested against each chosen locus in turn. A hit
                                // adds a pole to that locus, and the loop continues without
                                // returning.
                                var IsClickInWhichPiece = ClickInPolygon(curFileData.LocusList[i], x, y);
                                if (IsClickInWhichPiece)
                                {
                                    // A snapshot is taken for every added pole, right before the
                                    // Add, and history is submitted after. ChangeNote is not set
                                    // on this path.
                                    CopyFileData(curFileData, ref curFileData_Buf);
                                    var TempPole = new PolePos();
                                    TempPole.Pos.X = x;
                                    TempPole.Pos.Y = y;
                                    curFileData.LocusList[i].PolePosList.Add(TempPole);
                                    TransHisSubmit();
                                }
                                else
                                {
                                    // The first chosen locus that the click falls outside of ends
                                    // the handling with a return, whether or not a new piece is
                                    // picked.
                                    if (ChooseClick_PieceOnlyOne(x, y))
                                    {
                                        curAddNewPunchTask =
                                            AddNewPunchTask.Location;
                                        curInfo = Info.PutIn_AddNewPunch_Location;
                                    }
                                    else
                                    {
                                        curAddNewPunchTask =
                                            AddNewPunchTask.ChoosePiece;
                                        curInfo = Info.PutIn_AddNewPunch_ChoosePiece;
                                        CancelChoose_All();
                                    }
                                    return;
                                }
                            }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets curOperProgress to PathPlanning on every click before switching. It gathers one
        /// piece and then start, end and middle points, counting them the way LineChangeTask_Run
        /// does. Reaching three points only shows the OK/Cancel prompt; nothing here starts the
        /// planning.
        /// </summary>
        private void PathPlanningTask_Run(double x, double y)
        {
            curOperProgress = CurrentOperProgress.PathPlanning;
            switch (curPathPlanningTask)
            {
                case PathPlanningTask.Non:
                    curPathPlanningTask = PathPlanningTask.ChooseNum;
                    curInfo = Info.PutIn_PathPlanningPiece;
                    CurChooseType = ChooseType.Piece;
                    curOperMode = CurrentOperMode.Space;
                    break;
                case PathPlanningTask.ChooseNum:
                    // Exactly one chosen locus is required. Zero or several shows SelectPiece,
                    // clears both the selection and m_ChoosedPieceNum, and stays at ChooseNum.
                    if (LocusChoosedNum == 1)
                    {
                        curPathPlanningTask = PathPlanningTask.StartPos;
                        curInfo = Info.PutIn_PathPlanningStartPos;
                        CurChooseType = ChooseType.Point;
                        curOperMode = CurrentOperMode.Space;
                        LocusShow();
                    }
                    else
                    {
                        var MsgForm = new MessageBoxMy();
                        MsgForm.ShowText = Language.SelectPiece;
                        MsgForm.ReCalFormSize(true, false, false);
                        MsgForm.ShowDialog();
                        CancelChoose();
                        m_ChoosedPieceNum.Clear();
                        curPathPlanningTask = PathPlanningTask.ChooseNum;
                        curInfo = Info.PutIn_PathPlanningPiece;
                        CurChooseType = ChooseType.Piece;
                        curOperMode = CurrentOperMode.Space;
                    }
                    break;
                case PathPlanningTask.StartPos:
                    // The first point click is stored as the start. A count of 0 stays at
                    // StartPos, and more than one point is treated as an error and re-selected.
                    if (PointChoosedNum == 1)
                    {
                        curPathPlanningTask = PathPlanningTask.EndPos;
                        curInfo = Info.PutIn_PathPlanningEndPos;
                        curOperMode = CurrentOperMode.Space;
                        curTaskPos.SPosX = x;
                        curTaskPos.SPosY = y;
                    }
                    else if (PointChoosedNum == 0)
                        //不改变状态
                    {
                        curPathPlanningTask = PathPlanningTask.StartPos;
                        curInfo = Info.PutIn_PathPlanningStartPos;
                        CurChooseType = ChooseType.Point;
                        curOperMode = CurrentOperMode.Space;
                    }
                    else
                    {
                        var MsgForm = new MessageBoxMy();
                        MsgForm.ShowText = Language.SelectStartPos;
                        MsgForm.ReCalFormSize(true, false, false);
                        MsgForm.ShowDialog();
                        m_ChoosedPointNum.Clear();
                        CancelChoose();
                        curPathPlanningTask = PathPlanningTask.StartPos;
                        curInfo = Info.PutIn_PathPlanningStartPos;
                        CurChooseType = ChooseType.Point;
                        curOperMode = CurrentOperMode.Space;
                    }
                    break;
                case PathPlanningTask.EndPos:
                    // Two points store this click as the end. One point keeps EndPos and
                    // overwrites the start with this click. Zero returns to StartPos.
                    if (PointChoosedNum == 2)
                    {
                        curPathPlanningTask = PathPlanningTask.MidPos;
                        curInfo = Info.PutIn_PathPlanningMidPos;
                        curOperMode = CurrentOperMode.Space;
                        curTaskPos.EPosX = x;
                        curTaskPos.EPosY = y;
                    }
                    else if (PointChoosedNum == 1)
                        //不改变状态
                    {
                        curPathPlanningTask = PathPlanningTask.EndPos;
                        curInfo = Info.PutIn_PathPlanningEndPos;
                        curOperMode = CurrentOperMode.Space;
                        curTaskPos.SPosX = x;
                        curTaskPos.SPosY = y;
                    }
                    else if (PointChoosedNum == 0)
                    {
                        curPathPlanningTask = PathPlanningTask.StartPos;
                        curInfo = Info.PutIn_PathPlanningStartPos;
                        CurChooseType = ChooseType.Point;
                        curOperMode = CurrentOperMode.Space;
                    }
                    else
                    {
                        var MsgForm = new MessageBoxMy();
                        MsgForm.ShowText = Language.ReselectStartEndPos;
                        MsgForm.ReCalFormSize(true, false, false);
                        MsgForm.ShowDialog();
                        m_ChoosedPointNum.Clear();
                        CancelChoose();
                        curPathPlanningTask = PathPlanningTask.StartPos;
                        curInfo = Info.PutIn_PathPlanningStartPos;
                        CurChooseType = ChooseType.Point;
                        curOperMode = CurrentOperMode.Space;
                    }
                    break;
                case PathPlanningTask.MidPos:
                    // The state is not changed when three points are reached; it stays MidPos. A
                    // further click while the count is still 3 stores the middle position again
                    // from that click.
                    if (PointChoosedNum == 3)
                    {
                        curInfo = Info.PutIn_PathPlanningOKCancel;
                        CurChooseType = ChooseType.Point;
                        curOperMode = CurrentOperMode.Space;
                        curTaskPos.MPosX = x;
                        curTaskPos.MPosY = y;
                    }
                    else if (PointChoosedNum == 2)
                        //不改变状态
                    {
                        curPathPlanningTask = PathPlanningTask.MidPos;
                        curInfo = Info.PutIn_PathPlanningMidPos;
                        curOperMode = CurrentOperMode.Space;
                        curTaskPos.EPosX = x;
                        curTaskPos.EPosY = y;
                    }
                    else if (PointChoosedNum == 1)
                    {
                        curPathPlanningTask = PathPlanningTask.EndPos;
                        curInfo = Info.PutIn_PathPlanningEndPos;
                        curOperMode = CurrentOperMode.Space;
                        curTaskPos.SPosX = x;
                        curTaskPos.SPosY = y;
                    }
                    else if (PointChoosedNum == 0)
                    {
                        curPathPlanningTask = PathPlanningTask.StartPos;
                        curInfo = Info.PutIn_PathPlanningStartPos;
                        CurChooseType = ChooseType.Point;
                        curOperMode = CurrentOperMode.Space;
                    }
                    else
                    {
                        var MsgForm = new MessageBoxMy();
                        MsgForm.ShowText = Language.ReselectStartEndMiddlePos;
                        MsgForm.ReCalFormSize(true, false, false);
                        MsgForm.ShowDialog();
                        m_ChoosedPointNum.Clear();
                        CancelChoose();
                        curPathPlanningTask = PathPlanningTask.StartPos;
                        curInfo = Info.PutIn_PathPlanningStartPos;
                        CurChooseType = ChooseType.Point;
                        curOperMode = CurrentOperMode.Space;
                    }
                    break;
            }
        }

        /// <summary>
        /// Converts a line of one chosen piece from inner to outer. It sets curOperProgress on
        /// every click. The piece must be the only chosen one, and LocusChosenMaxPartNum must be
        /// above 1. After that, a single point selection triggers InnerToOuterLine. Otherwise the
        /// operation either restarts piece choosing or is cancelled with progress back to Space.
        /// </summary>
        private void InnerToOuterTask_Run(double x, double y)
        {
            curOperProgress = CurrentOperProgress.InnerToOuter;
            switch (curInnerToOuterTask)
            {
                case InnerToOuterTask.Non:
                    curInnerToOuterTask = InnerToOuterTask.ChooseNum;
                    curInfo = Info.PutIn_ConversePiece;
                    CurChooseType = ChooseType.Piece;
                    curOperMode = CurrentOperMode.Space;
                    break;
                case InnerToOuterTask.ChooseNum:
                    // There are nested ifs without braces. The first else belongs to the
                    // LocusChosenMaxPartNum test, and the second belongs to the LocusChoosedNum
                    // test.
                    if (LocusChoosedNum == 1)
                        if (LocusChosenMaxPartNum > 1)
                        {
                            curInnerToOuterTask = InnerToOuterTask.SelectPoint;
                            curInfo = Info.PutIn_InnerToOuterSelectPos;
                            CurChooseType = ChooseType.Point;
                            curOperMode = CurrentOperMode.Space;
                            LocusShow();
                        }
                        else
                        {
                            // A single-part piece makes the operation pointless: the message is
                            // shown and the whole task is reset to Non, not just sent back to the
                            // choose step.
                            var MsgForm = new MessageBoxMy();
                            MsgForm.ShowText = Language.OperationMeaningless;
                            MsgForm.ReCalFormSize(true, false, false);
                            MsgForm.ShowDialog();
                            curInnerToOuterTask = InnerToOuterTask.Non;
                            curOperMode = CurrentOperMode.Space;
                            curInfo = Info.Space;
                            CurChooseType = ChooseType.Piece;
                            curOperProgress = CurrentOperProgress.Space;
                            CancelChoose();
                        }
                    else
                    {
                        var MsgForm = new MessageBoxMy();
                        MsgForm.ShowText = Language.SelectPiece;
                        MsgForm.ReCalFormSize(true, false, false);
                        MsgForm.ShowDialog();
                        CancelChoose();
                        m_ChoosedPieceNum.Clear();
                        curInnerToOuterTask = InnerToOuterTask.ChooseNum;
                        curInfo = Info.PutIn_ConversePiece;
                        CurChooseType = ChooseType.Piece;
                        curOperMode = CurrentOperMode.Space;
                    }
                    break;
                case InnerToOuterTask.SelectPoint:
                    if (PointChoosedNum == 1)
                    {
                        // All task state is reset before InnerToOuterLine runs. Afterwards
                        // CancelChoose is called once with the choose type set to Point and once
                        // with Piece, which leaves the type as Piece. WholeShow then redraws.
                        curInnerToOuterTask = InnerToOuterTask.Non;
                        curOperMode = CurrentOperMode.Space;
                        CurChooseType = ChooseType.Piece;
                        curInfo = Info.Space;
                        curOperProgress = CurrentOperProgress.Space;
                        InnerToOuterLine();
                        CurChooseType = ChooseType.Point;
                        CancelChoose();
                        CurChooseType = ChooseType.Piece;
                        CancelChoose();
                        WholeShow();
                    }
                    else
                    {
                        // Any count other than exactly one point shows ReselectPos, clears the
                        // point selection and stays at SelectPoint.
                        var MsgForm = new MessageBoxMy();
                        MsgForm.ShowText = Language.ReselectPos;
                        MsgForm.ReCalFormSize(true, false, false);
                        MsgForm.ShowDialog();
                        CancelChoose();
                        m_ChoosedPointNum.Clear();
                        curInnerToOuterTask = InnerToOuterTask.SelectPoint;
                        curInfo = Info.PutIn_InnerToOuterSelectPos;
                        CurChooseType = ChooseType.Point;
                        curOperMode = CurrentOperMode.Space;
                    }
                    break;
            }
        }

        /// <summary>
        /// Mirrors InnerToOuterTask_Run for the outer-to-inner direction: the same piece and
        /// part-count checks, and one selected point before OuterToInnerLine. It reuses the
        /// inner-to-outer point prompt.
        /// </summary>
        private void OuterToInnerTask_Run(double x, double y)
        {
            curOperProgress = CurrentOperProgress.OuterToInner;
            switch (curOuterToInnerTask)
            {
                case OuterToInnerTask.Non:
                    curOuterToInnerTask = OuterToInnerTask.ChooseNum;
                    curInfo = Info.PutIn_ConversePiece;
                    CurChooseType = ChooseType.Piece;
                    curOperMode = CurrentOperMode.Space;
                    break;
                case OuterToInnerTask.ChooseNum:
                    // The same brace-less nesting applies here: the first else handles a
                    // single-part piece, and the second handles a locus count other than one.
                    if (LocusChoosedNum == 1)
                        if (LocusChosenMaxPartNum > 1)
                        {
                            curOuterToInnerTask = OuterToInnerTask.SelectPoint;
                            curInfo = Info.PutIn_InnerToOuterSelectPos;
                            CurChooseType = ChooseType.Point;
                            curOperMode = CurrentOperMode.Space;
                            LocusShow();
                        }
                        else
                        {
                            var MsgForm = new MessageBoxMy();
                            MsgForm.ShowText = Language.OperationMeaningless;
                            MsgForm.ReCalFormSize(true, false, false);
                            MsgForm.ShowDialog();
                            curOuterToInnerTask = OuterToInnerTask.Non;
                            curOperMode = CurrentOperMode.Space;
                            curInfo = Info.Space;
                            CurChooseType = ChooseType.Piece;
                            curOperProgress = CurrentOperProgress.Space;
                            CancelChoose();
                        }
                    else
                    {
                        var MsgForm = new MessageBoxMy();
                        MsgForm.ShowText = Language.SelectPiece;
                        MsgForm.ReCalFormSize(true, false, false);
                        MsgForm.ShowDialog();
                        CancelChoose();
                        m_ChoosedPieceNum.Clear();
                        curOuterToInnerTask = OuterToInnerTask.ChooseNum;
                        curInfo = Info.PutIn_ConversePiece;
                        CurChooseType = ChooseType.Piece;
                        curOperMode = CurrentOperMode.Space;
                    }
                    break;
                case OuterToInnerTask.SelectPoint:
                    if (PointChoosedNum == 1)
                    {
                        // As in the inner-to-outer case, state is reset first, and then both point
                        // and piece selections are cancelled after OuterToInnerLine before
                        // WholeShow.
                        curOuterToInnerTask = OuterToInnerTask.Non;
                        curOperMode = CurrentOperMode.Space;
                        curInfo = Info.Space;
                        CurChooseType = ChooseType.Piece;
                        curOperProgress = CurrentOperProgress.Space;
                        OuterToInnerLine();
                        CurChooseType = ChooseType.Point;
                        CancelChoose();
                        CurChooseType = ChooseType.Piece;
                        CancelChoose();
                        WholeShow();
                    }
                    else
                    {
                        var MsgForm = new MessageBoxMy();
                        MsgForm.ShowText = Language.ReselectPos;
                        MsgForm.ReCalFormSize(true, false, false);
                        MsgForm.ShowDialog();
                        CancelChoose();
                        m_ChoosedPointNum.Clear();
                        curOuterToInnerTask = OuterToInnerTask.SelectPoint;
                        curInfo = Info.PutIn_InnerToOuterSelectPos;
                        CurChooseType = ChooseType.Point;
                        curOperMode = CurrentOperMode.Space;
                    }
                    break;
            }
        }

        /// <summary>
        /// A fold operation made of two clicks: the first is stored as the start and the second as
        /// the end, after which FoldPiece runs. No selection counts are checked at any step.
        /// </summary>
        private void FoldTask_Run(double x, double y)
        {
            switch (curFoldTask)
            {
                case FoldTask.Non:
                    curFoldTask = FoldTask.StartPos;
                    curInfo = Info.PutIn_FoldStartPos;
                    break;
                case FoldTask.StartPos:
                    curFoldTask = FoldTask.EndPos;
                    curInfo = Info.PutIn_FoldEndPos;
                    curTaskPos.SPosX = x;
                    curTaskPos.SPosY = y;
                    break;
                case FoldTask.EndPos:
                    // The state returns to Non and the prompt is cleared before FoldPiece is
                    // called, with both positions already set in curTaskPos.
                    curFoldTask = FoldTask.Non;
                    curInfo = Info.Space;
                    curOperMode = CurrentOperMode.Space;
                    curTaskPos.EPosX = x;
                    curTaskPos.EPosY = y;
                    FoldPiece();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A rotate operation made of three clicks: a centre, a first point and a second point.
        /// RotatePiece runs after the third click, and the state resets to Non before it.
        /// </summary>
        private void RotateTask_Run(double x, double y)
        {
            switch (curRotateTask)
            {
                case RotateTask.Non:
                    curRotateTask = RotateTask.CenterPos;
                    curInfo = Info.PutIn_RotateCenterPos;
                    break;
                case RotateTask.CenterPos:
                    curRotateTask = RotateTask.FirPos;
                    curInfo = Info.PutIn_RotateFirPos;
                    curRotateTaskPos.CenPosX = x;
                    curRotateTaskPos.CenPosY = y;
                    break;
                case RotateTask.FirPos:
                    // Both the centre and the click are converted to screen coordinates, so the
                    // ROTATELEASTKDIS limit is compared in screen units at any zoom. The click is
                    // ignored only when both axis offsets are under the limit. For example, if the
                    // limit were 5, an offset of (3, 2) would be ignored, but (3, 10) would be
                    // accepted.
                    if (Math.Abs(UserToScreen_XPos(curRotateTaskPos.CenPosX) - UserToScreen_XPos(x)) < ROTATELEASTKDIS &&
                        Math.Abs(UserToScreen_YPos(curRotateTaskPos.CenPosY) - UserToScreen_YPos(y)) < ROTATELEASTKDIS)
                    {
                        //停留在这一步
                        return;
                    }
                        // A first point far enough from the centre is stored, and the state moves
                        // to SecPos.
                        curRotateTask = RotateTask.SecPos;
                        curInfo = Info.PutIn_RotateSecPos;
                        curRotateTaskPos.FirPosX = x;
                        curRotateTaskPos.FirPosY = y;
                        break;
                case RotateTask.SecPos:
                        // The second point is stored, and the state, prompt and mode are reset
                        // before RotatePiece uses the centre and both points.
                        curRotateTask = RotateTask.Non;
                        curInfo = Info.Space;
                        curOperMode = CurrentOperMode.Space;
                        curRotateTaskPos.SecPosX = x;
                        curRotateTaskPos.SecPosY = y;
                        RotatePiece();

                    break;
                default:
                    break;
            }
        }
    }
}
