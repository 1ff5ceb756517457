/*
 * Edits the current marker file's pieces in place. It rotates chosen pieces by an angle,
 * dispatches 90/180-degree, any-angle and fold commands for chosen pieces or the whole layout,
 * switches the show and simulate modes, and renumbers pieces by several sort orders. Every editing
 * path calls CopyFileData into curFileData_Buf before it changes anything. When something changed,
 * it then sets ChangeNote and calls TransHisSubmit, so that order matters. The automatic sorts
 * walk the layout in a serpentine grid of 300-wide columns, write SerialNum into each piece, and
 * finish with Rearrange, which reorders LocusList by those numbers.
 * PieceRotate(Rotate_FoldMothed), WholeRotate, PieceSort, ShowInfo and MoNi hold FileDataLock
 * while they work.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using System.Threading;
using System.Management;
using System.Drawing.Printing;
namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        /// <summary>
        /// 裁片局部旋转
        /// </summary>
        /// <param name="angle">角度制，以顺时针为正方向，比如向右90度，则angle等于90</param>
        public void PieceRotate(double angle)
        {
            // With no file loaded nothing happens at all. With a file but no chosen piece, the
            // file bounding rectangle is still rebuilt, but no change is recorded.
            if (curFileData != null)
            {
                // changeFlag becomes true as soon as one chosen piece is found. It alone decides
                // whether the follow-up calls at the end run.
                bool changeFlag = false;
                // Called before any point moves, so whatever CopyFileData records in
                // curFileData_Buf reflects the layout before this rotation.
                CopyFileData(curFileData, ref curFileData_Buf);
                for (int j = 0; j < curFileData.LocusList.Count; j++) //处理每个样片
                {
                    // Only chosen pieces turn. Each one turns about its own pivot, so several
                    // chosen pieces are not rotated as one group.
                    if (curFileData.LocusList[j].Choosed)
                    {
                        changeFlag = true;
                        #region 旋转轨迹信息
                        // The pivot is re-read from PosList[0].PosList[0] on every call, and that
                        // point is the first one rotated (k = 0, i = 0). Rotating a point about
                        // itself gives offsets 0 and 0 and leaves it where it is, so the pivot
                        // stays fixed for the rest of the piece. A chosen piece needs at least one
                        // row holding at least one point, otherwise this index lookup throws.
                        for (int k = 0; k < curFileData.LocusList[j].PosList.Count; k++) //处理轨迹中的每一行
                        {
                            for (int i = 0; i < curFileData.LocusList[j].PosList[k].PosList.Count; i++) //处理每行中的每个点
                            {
                                RotatePos(angle,
                                    curFileData.LocusList[j].PosList[0].PosList[0].Pos.X,
                                    curFileData.LocusList[j].PosList[0].PosList[0].Pos.Y,
                                    ref curFileData.LocusList[j].PosList[k].PosList[i].Pos);
                                // Points of type Locuspos carry only their position. Every other
                                // point type also carries an IVUCutPos, which is turned by the
                                // same angle about the same pivot so it keeps its place next to
                                // the point.
                                if (curFileData.LocusList[j].PosList[k].PosList[i].Pointtype != PointType.Locuspos)
                                {
                                    RotatePos(angle,
                                        curFileData.LocusList[j].PosList[0].PosList[0].Pos.X,
                                        curFileData.LocusList[j].PosList[0].PosList[0].Pos.Y,
                                        ref curFileData.LocusList[j].PosList[k].PosList[i].IVUCutPos.Pos);
                                }
                            }
                        }
                        #endregion

                        #region 旋转笔迹信息
                        // Pen strokes sit three levels deep (stroke set, line, point). They use
                        // the outline's first point as pivot, not a pivot of their own, so
                        // drawings keep their place relative to the outline.
                        for (int k = 0; k < curFileData.LocusList[j].LocusPenList.Count; k++) //处理多色笔迹中的每一行
                        {
                            for (int l = 0; l < curFileData.LocusList[j].LocusPenList[k].PenPList.Count; l++) //处理每行中的每个点
                            {
                                for (int i = 0; i < curFileData.LocusList[j].LocusPenList[k].PenPList[l].PosList.Count; i++) //处理每行中的每个点
                                {
                                    RotatePos(angle,
                                        curFileData.LocusList[j].PosList[0].PosList[0].Pos.X,
                                        curFileData.LocusList[j].PosList[0].PosList[0].Pos.Y,
                                        ref curFileData.LocusList[j].LocusPenList[k].PenPList[l].PosList[i].Pos);
                                }
                            }
                        }

                        #endregion

                        #region 旋转气孔信息
                        // Hole points turn about the outline pivot like every other part of the
                        // piece.
                        for (int i = 0; i < curFileData.LocusList[j].PolePosList.Count; i++) //处理每个气孔点
                        {
                            RotatePos(angle,
                               curFileData.LocusList[j].PosList[0].PosList[0].Pos.X,
                               curFileData.LocusList[j].PosList[0].PosList[0].Pos.Y,
                               ref curFileData.LocusList[j].PolePosList[i].Pos);
                        }
                        #endregion

                        #region 旋转止口条带信息
                        // Stripe points are rotated one by one about the same pivot, so their
                        // spacing is kept.
                        for (int i = 0; i < curFileData.LocusList[j].StripePosList.Count; i++) //处理每个条带点
                        {
                            RotatePos(angle,
                               curFileData.LocusList[j].PosList[0].PosList[0].Pos.X,
                               curFileData.LocusList[j].PosList[0].PosList[0].Pos.Y,
                               ref curFileData.LocusList[j].StripePosList[i].Pos);
                        }
                        #endregion

                        #region 旋转线头信息
                        // Each thread-end line stores two endpoints. Both are rotated so the
                        // segment keeps its length and turns with the piece.
                        for (int k = 0; k < curFileData.LocusList[j].RLine.Count; k++) //处理每条线头
                        {
                            RotatePos(angle,
                                curFileData.LocusList[j].PosList[0].PosList[0].Pos.X,
                                curFileData.LocusList[j].PosList[0].PosList[0].Pos.Y,
                                ref curFileData.LocusList[j].RLine[k].StartPos);
                            RotatePos(angle,
                                curFileData.LocusList[j].PosList[0].PosList[0].Pos.X,
                                curFileData.LocusList[j].PosList[0].PosList[0].Pos.Y,
                                ref curFileData.LocusList[j].RLine[k].EndPos);
                        }
                        #endregion

                        // The piece rectangle is rebuilt right after its points move and before
                        // the file-wide rectangle is recomputed below.
                        ReCalBRect(curFileData.LocusList[j]);
                    }
                }
                //文件图形外接矩形
                CaculateHelper.GetBoundRect(curFileData);
                
                // Marks the file as modified, then runs the history submit and the two overlap
                // passes in that order, only when at least one piece was chosen.
                if (changeFlag)
                {
                    this.ChangeNote = true;                   
                    TransHisSubmit();
                    OverlapDo();
                    SelfOverlap();
                }
            }
        }
        /// <summary>
        /// Rotates pos about (CenPosX, CenPosY) by angle degrees with the standard rotation matrix:
        /// shift to the centre, rotate, shift back. Positive angles turn +X toward +Y, which looks
        /// clockwise when Y grows downward on screen. Example: angle 90, centre (0, 0), pos (10,
        /// 0): cos is about 0 and sin is 1, so pos becomes about (0, 10).
        /// </summary>
        private void RotatePos(double angle, double CenPosX, double CenPosY, ref Point pos)
        {
            double tempX = pos.X - CenPosX;
            double tempY = pos.Y - CenPosY;
            // pos.X is overwritten here, but the next line works from the saved offsets tempX and
            // tempY, so the new X does not leak into the Y result.
            pos.X = tempX * Math.Cos(angle * Math.PI / 180) - tempY * Math.Sin(angle * Math.PI / 180) + CenPosX;
            pos.Y = tempX * Math.Sin(angle * Math.PI / 180) + tempY * Math.Cos(angle * Math.PI / 180) + CenPosY;
        }

        /// <summary>
        /// 裁片局部旋转、折叠
        /// </summary>
        /// <param name="mothed">折叠方法</param>
        /// <returns></returns>
        public bool PieceRotate(Rotate_FoldMothed mothed)
        {
            lock (FileDataLock)
            {
                // Without a loaded file the command returns false before any snapshot is taken.
                if (curFileData == null)
                {
                    return false;
                }
                // Leftover residual cloth blocks every rotate and fold command. The method only
                // sets the message asking to clear it first and returns false, taking no snapshot.
                // Past this guard the method returns true even when nothing changed.
                if (!IsResidualClothEmpty)
                {
                    CurShowMsg = ShowMsgEnum.ClearResidualClothFirst;

                    return false;
                }
                
                bool changeFlag = false;

                // The snapshot is taken for every command, including the interactive ones below
                // that change nothing yet.
                CopyFileData(curFileData, ref curFileData_Buf);
                switch (mothed)
                {
                    // The 90 and 180 helpers return whether they changed anything, and that value
                    // becomes changeFlag.
                    case Rotate_FoldMothed.Rotate_90:
                        changeFlag = PieceRotate_90();
                        break;
                    case Rotate_FoldMothed.Rotate_180:
                        changeFlag = PieceRotate_180();
                        break;
                    // Any-angle rotation does not rotate here. It switches the control into rotate
                    // mode, resets the rotate task and starts it at the current mouse position
                    // converted from screen to user coordinates. changeFlag stays false, so this
                    // call makes no history entry.
                    case Rotate_FoldMothed.Rotate_AnyAngle:
                        curOperMode = CurrentOperMode.Rotate;
                        curOperProgress = CurrentOperProgress.Rotate_Random;
                        curRotateTask = RotateTask.Non;
                        RotateTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
                        break;
                    // Free-line folding works like any-angle rotation: it enters fold mode, resets
                    // the fold task and starts it at the mouse position, recording nothing yet.
                    case Rotate_FoldMothed.Fold_AnyLine:
                        curOperMode = CurrentOperMode.Fold;
                        curOperProgress = CurrentOperProgress.Fold_Random;
                        curFoldTask = FoldTask.Non;
                        FoldTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
                        break;
                    // The X and Y folds, like the 90 and 180 rotations, act at once and report
                    // through changeFlag.
                    case Rotate_FoldMothed.Fold_X:
                        changeFlag = PieceFold_X();
                        break;
                    case Rotate_FoldMothed.Fold_Y:
                        changeFlag = PieceFold_Y();
                        break;
                }
                // Only the direct 90, 180, X-fold and Y-fold commands can set changeFlag. Their
                // helper's return value decides whether the change is recorded and the overlap
                // passes rerun.
                if (changeFlag)
                {
                    this.ChangeNote = true;                    
                    TransHisSubmit();
                    OverlapDo();
                    SelfOverlap();
                }
                return true;
            }
        }

        /// <summary>
        /// 显示样布信息
        /// </summary>
        /// <returns></returns>
        public bool ShowInfo()
        {
            lock (FileDataLock)
            {
                // Every current choice is dropped before the mode changes, so no piece stays
                // chosen in show mode. Choosing is then set to whole pieces. The method always
                // returns true.
                CancelChoose_All();
                curOperMode = CurrentOperMode.Mode_Show;
                CurChooseType = ChooseType.Piece;
                return true;
            }
        }

        /// <summary>
        /// 进行模拟
        /// </summary>
        /// <returns></returns>
        public bool MoNi()
        {
            lock (FileDataLock)
            {
                // Same steps as ShowInfo, but it enters simulate mode instead of show mode.
                CancelChoose_All();
                curOperMode = CurrentOperMode.Mode_MoNi;
                CurChooseType = ChooseType.Piece;
                return true;
            }
        }
        /// <summary>
        /// 整片旋转、折叠
        /// </summary>
        /// <param name="mothed"></param>
        /// <returns></returns>
        public bool WholeRotate(Rotate_FoldMothed mothed)
        {
            lock (FileDataLock)
            {
                // Whole-layout commands share the residual-cloth guard and the snapshot step with
                // the piece version.
                if (!IsResidualClothEmpty)
                {
                    CurShowMsg = ShowMsgEnum.ClearResidualClothFirst;

                    return false;
                }
                bool changeFlag = false;

                CopyFileData(curFileData, ref curFileData_Buf);

                // Each handled command sets its result message whether or not its helper reports a
                // change. Only Rotate_90, Rotate_180, Fold_X and Fold_Y are handled here. Any
                // other value leaves changeFlag false and still returns true.
                switch (mothed)
                {
                    case Rotate_FoldMothed.Rotate_90:
                        changeFlag = WholeRotate_90();
                        //显示操作结果
                        CurShowMsg = ShowMsgEnum.Rotate90;
                        break;
                    case Rotate_FoldMothed.Rotate_180:
                        changeFlag = WholeRotate_180();
                        //显示操作结果
                        CurShowMsg = ShowMsgEnum.Rotate180;
                        break;
                    case Rotate_FoldMothed.Fold_X:
                        changeFlag = WholeFold_X();
                        CurShowMsg = ShowMsgEnum.FoldX;
                        break;
                    case Rotate_FoldMothed.Fold_Y:
                        changeFlag = WholeFold_Y();
                        //显示操作结果
                        CurShowMsg = ShowMsgEnum.FoldY;
                        break;
                }
                // After a whole-layout change only SelfOverlap runs. OverlapDo, which the piece
                // commands also call, is not called on this path.
                if (changeFlag)
                {
                    this.ChangeNote = true;                    
                    TransHisSubmit();
                    SelfOverlap();
                }
                return true;
            }
        }
        /// <summary>
        /// 样片排序
        /// </summary>
        /// <param name="sort"></param>
        public void PieceSort(SortOrder sort)
        {
            lock (FileDataLock)
            {
                // The ranked sorts each run their helper, then Rearrange orders LocusList by
                // SerialNum, and SelfOverlap runs on the new order.
                switch (sort)
                {
                    case SortOrder.SmallToBig:
                        this.Sort_SmallToBig();
                        Rearrange();
                        SelfOverlap();
                        break;
                    case SortOrder.BigToSmall:
                        this.Sort_BigToSmall();
                        Rearrange();
                        SelfOverlap();
                        break;
                    case SortOrder.MoveCutLeastDis:
                        Sort_MoveCutLessRoad();
                        Rearrange();
                        SelfOverlap();
                        break;
                    // Manual sorting calls ManualSortTask_Start instead of a sort helper. Neither
                    // Rearrange nor SelfOverlap runs in this call.
                    case SortOrder.ManualSort:
                        if (this.LocusChoosedNum < 2 && sort != SortOrder.ManualSort)
                        {
                            return;                            
                        }                       
                        ManualSortTask_Start();                        
                        break;
                    // These four orders have no handler here. Only the choice is cleared
                    // afterwards.
                    case SortOrder.ZigzagDownToUp:
                    case SortOrder.ZigzagUpToDown:
                    case SortOrder.RunLeastDis:                    
                    case SortOrder.Up:
                        break;
                    // Starts the automatic sort on a background thread and returns at once. That
                    // thread takes FileDataLock, so it waits until this method has cleared the
                    // choice and left its lock.
                    case SortOrder.Auto:
                        this.Sort_Auto(true, true);                        
                        break;
                }
                CancelChoose_All();     // the sorts work on the chosen pieces: clear the choice after them
            }
        }

        /// <summary>
        /// Run左最小边
        /// </summary>

        private void autosortThread()
        {
            // Grid cells are 300 units wide in X and 100 units tall in Y. Sort_Auto and
            // Sort_Auto_Old use the same sizes, and autosortDO uses the same column width.
            int XSideLength = 300;
            int YSideLength = 100;
            // Returns before touching any progress state when no file is loaded or the file has no
            // pieces.
            if (curFileData == null)
            {
                return;
            }
            int i = 0;
            if (curFileData.LocusList.Count < 1)
            {
                return;
            }
            // Dealing is raised and DealStop lowered for the run, and both are flipped back at the
            // end. DealJinDu starts at column 1 of the total (int)((MaxX - MinX) / 300) + 1.
            ShowMsg_DealDataClass.Dealing = true;
            ShowMsg_DealDataClass.DealStop = false;
            ShowMsg_DealDataClass.DealName = Language.New_CurOpr_sortAuto;
            ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + 1.ToString() +
                                          "    " + Language.New_Msg_Total +
                                        ((int)((curFileData.B_Rect.MaxX - curFileData.B_Rect.MinX) / XSideLength) + 1).ToString();

            //根据項目标要求，默认X由小到大排序
            double XStart = curFileData.B_Rect.MinX, YStart = curFileData.B_Rect.MinY;

            // The grid origin is the lower of the layout minimum and zero, so the grid covers the
            // origin and any negative coordinates. Example: MinX 50 gives XStart 0, while MinX
            // -120 gives XStart -120.
            if (XStart > 0)
            {
                XStart = 0;
            }
            if (YStart > 0)
            {
                YStart = 0;
            }
            // This method does not read Auto_Sort_XScale. It sets it from the layout height, (MaxY
            // - MinY) / 300 + 2, for autosortDO's ranking key. Example: a height of 600 gives 4.
            Auto_Sort_XScale = (curFileData.B_Rect.MaxY - curFileData.B_Rect.MinY) / XSideLength + 2;
            bool changedFlag = false;

            // The snapshot is taken before any SerialNum is rewritten.
            CopyFileData(curFileData, ref curFileData_Buf);

            int sortedIdx = 1;
            // IsSorted must be cleared for every piece first. The cell scans skip sorted pieces,
            // so a flag left from an earlier run would keep that piece from being numbered.
            for (i = 0; i < curFileData.LocusList.Count; i++)
            {
                curFileData.LocusList[i].IsSorted = false;
            }

            // j_Store keeps the last row reached by an upward column, so the next, downward column
            // starts there. jIsDec flips after every column to alternate the direction, giving a
            // serpentine path.
            int j_Store = 0;
            bool jIsDec = true;

            // Columns advance while their left edge is below MaxX + 10. Example: XStart 0, MinX 50
            // and MaxX 700. Left edges 0, 300 and 600 pass and 900 stops, giving three columns.
            // The progress total is (int)(650 / 300) + 1 = 3.
            for (int iorigin = 0; XSideLength * iorigin + XStart < curFileData.B_Rect.MaxX + 10; iorigin++)
            {
                ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + (iorigin + 1).ToString() +
                                          "    " + Language.New_Msg_Total +
                                        ((int)((curFileData.B_Rect.MaxX - curFileData.B_Rect.MinX) / XSideLength) + 1).ToString();
                if (jIsDec)
                {
                    // Upward pass: rows run from index 0 while the row bottom is below MaxY + 100.
                    // With YStart 0 and MaxY 250 this visits rows 0 to 3 (bottoms 0, 100, 200,
                    // 300) and leaves j_Store at 3.
                    for (int jorigin = 0; YSideLength * jorigin + YStart < curFileData.B_Rect.MaxY + 100; jorigin++)
                    {
                        j_Store = jorigin;
                        double XL = iorigin * XSideLength + XStart;
                        double YL = jorigin * YSideLength + YStart;
                        double XR = (iorigin + 1) * XSideLength + XStart;
                        double YR = (jorigin + 1) * YSideLength + YStart;
                        bool HaveSomePiece = false;
                        List<pos_index> sortList = new List<pos_index>();
                        for (i = 0; i < curFileData.LocusList.Count; i++)
                        {
                            if (curFileData.LocusList[i].IsSorted)
                            {
                                continue;
                            }
                            // PosCenter is a field of the control, not a local. Each scan
                            // overwrites it with the centre of the last piece inspected.
                            PosCenter.X = curFileData.LocusList[i].CenterPos.X;
                            PosCenter.Y = curFileData.LocusList[i].CenterPos.Y;
                            // A piece belongs to a cell when its centre lies in (XL, XR] by (YL,
                            // YR]. Lower edges are open and upper edges closed, so a centre on a
                            // shared edge goes only to the cell to its left or below.
                            if (PosCenter.X > XL && PosCenter.X <= XR && PosCenter.Y > YL && PosCenter.Y <= YR)
                            {
                                // Both branches add the same entry. HaveSomePiece only records
                                // that the cell is not empty.
                                if (!HaveSomePiece)
                                {
                                    HaveSomePiece = true;
                                    pos_index tempLoc = new pos_index();
                                    tempLoc.x = PosCenter.X;
                                    tempLoc.i = i;
                                    sortList.Add(tempLoc);
                                }
                                else
                                {
                                    pos_index tempLoc = new pos_index();
                                    tempLoc.x = PosCenter.X;
                                    tempLoc.i = i;
                                    sortList.Add(tempLoc);
                                }
                            }
                        }
                        if (sortList.Count > 0)
                        {
                            // Exchange sort by centre X, ascending, within the cell. Entries are
                            // swapped by copying their x and i values between the two objects
                            // rather than moving list slots.
                            for (int t = 0; t < sortList.Count; t++)
                            {
                                for (int x = t + 1; x < sortList.Count; x++)
                                {
                                    if (sortList[t].x > sortList[x].x)
                                    {
                                        pos_index temp = new pos_index();
                                        temp.i = sortList[t].i;
                                        temp.x = sortList[t].x;
                                        sortList[t].i = sortList[x].i;
                                        sortList[t].x = sortList[x].x;
                                        sortList[x].i = temp.i;
                                        sortList[x].x = temp.x;
                                    }
                                }
                            }
                            // Numbers are handed out in sorted order and carry on across cells and
                            // columns, so SerialNum follows the serpentine path from 1 upward.
                            // Marking IsSorted stops a piece from being numbered again in a later
                            // cell.
                            for (int loop = 0; loop < sortList.Count; loop++)
                            {
                                curFileData.LocusList[sortList[loop].i].SerialNum = sortedIdx;
                                curFileData.LocusList[sortList[loop].i].IsSorted = true;
                                sortedIdx++;
                            }
                        }
                    }
                    jIsDec = false;
                }
                else//反
                {
                    // Downward pass: starts at the row where the previous column ended and steps
                    // down while 100 * jorigin is above YStart - 10. With YStart 0 this ends after
                    // row 0, so the example visits rows 3, 2, 1, 0.
                    for (int jorigin = j_Store; YSideLength * jorigin > -0 - 10 + YStart; jorigin--)
                    {
                        double XL = iorigin * XSideLength + XStart;
                        double YL = jorigin * YSideLength + YStart;
                        double XR = (iorigin + 1) * XSideLength + XStart;
                        double YR = (jorigin + 1) * YSideLength + YStart;
                        bool HaveSomePiece = false;
                        List<pos_index> sortList = new List<pos_index>();
                        for (i = 0; i < curFileData.LocusList.Count; i++)
                        {
                            if (curFileData.LocusList[i].IsSorted)
                            {
                                continue;
                            }
                            PosCenter.X = curFileData.LocusList[i].CenterPos.X;
                            PosCenter.Y = curFileData.LocusList[i].CenterPos.Y;
                            // Same half-open cell test as the upward pass, so edge centres land in
                            // the same cell whichever way the column is walked.
                            if (PosCenter.X > XL && PosCenter.X <= XR && PosCenter.Y > YL && PosCenter.Y <= YR)
                            {
                                if (!HaveSomePiece)
                                {
                                    HaveSomePiece = true;
                                    pos_index tempLoc = new pos_index();
                                    tempLoc.x = PosCenter.X;
                                    tempLoc.i = i;
                                    sortList.Add(tempLoc);
                                }
                                else
                                {
                                    pos_index tempLoc = new pos_index();
                                    tempLoc.x = PosCenter.X;
                                    tempLoc.i = i;
                                    sortList.Add(tempLoc);
                                }
                            }
                        }
                        // Within a cell the order is still left to right by centre X, even though
                        // the rows are walked downward.
                        if (sortList.Count > 0)
                        {
                            for (int t = 0; t < sortList.Count; t++)
                            {
                                for (int x = t + 1; x < sortList.Count; x++)
                                {
                                    if (sortList[t].x > sortList[x].x)
                                    {
                                        pos_index temp = new pos_index();
                                        temp.i = sortList[t].i;
                                        temp.x = sortList[t].x;
                                        sortList[t].i = sortList[x].i;
                                        sortList[t].x = sortList[x].x;
                                        sortList[x].i = temp.i;
                                        sortList[x].x = temp.x;
                                    }
                                }
                            }
                            for (int loop = 0; loop < sortList.Count; loop++)
                            {
                                curFileData.LocusList[sortList[loop].i].SerialNum = sortedIdx;
                                curFileData.LocusList[sortList[loop].i].IsSorted = true;
                                sortedIdx++;
                            }
                        }
                    }
                    jIsDec = true;
                }
            }
            // Rearrange reorders LocusList by the new SerialNum values. The change is always
            // recorded, since changedFlag is set true with no condition.
            Rearrange();
            changedFlag = true;
            if (changedFlag)
            {
                this.ChangeNote = true;

                TransHisSubmit();
            }
            // The progress flags are reset only when the run reaches the end. Nothing in this
            // method reads DealStop, so the run goes through every column.
            ShowMsg_DealDataClass.Dealing = false;
            ShowMsg_DealDataClass.DealStop = true;
        }

        /// <summary>
        /// Do左最小边
        /// </summary>
        private void autosortDO()
        {
            // Walks the same 300-wide columns with the same origin rule as autosortThread, but
            // with no row cells. Every unsorted piece whose centre X lies in (XL, XR] joins that
            // column's list at once, whatever its Y.
            int XSideLength = 300;
            int YSideLength = 100;
            if (curFileData == null)
            {
                return;
            }
            int i = 0;
            if (curFileData.LocusList.Count < 1)
            {
                return;
            }
            // Same progress setup as autosortThread. The flags are reset at the end of a full run.
            ShowMsg_DealDataClass.Dealing = true;
            ShowMsg_DealDataClass.DealStop = false;
            ShowMsg_DealDataClass.DealName = Language.New_CurOpr_sortAuto;
            ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + 1.ToString() +
                                          "    " + Language.New_Msg_Total +
                                        ((int)((curFileData.B_Rect.MaxX - curFileData.B_Rect.MinX) / XSideLength) + 1).ToString();

            //根据項目标要求，默认X由小到大排序
            double XStart = curFileData.B_Rect.MinX, YStart = curFileData.B_Rect.MinY;

            if (XStart > 0)
            {
                XStart = 0;
            }
            if (YStart > 0)
            {
                YStart = 0;
            }
            bool changedFlag = false;

            CopyFileData(curFileData, ref curFileData_Buf);

            int sortedIdx = 1;
            for (i = 0; i < curFileData.LocusList.Count; i++)
            {
                curFileData.LocusList[i].IsSorted = false;
            }

            int j_Store = 0;
            bool jIsDec = true;
            double XTemp = 0, YTemp = 0;

            for (int iorigin = 0; XSideLength * iorigin + XStart < curFileData.B_Rect.MaxX + 10; iorigin++)
            {
                ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + (iorigin + 1).ToString() +
                                          "    " + Language.New_Msg_Total +
                                        ((int)((curFileData.B_Rect.MaxX - curFileData.B_Rect.MinX) / XSideLength) + 1).ToString();
                if (jIsDec)//正
                {
                    List<pos_index> sortList = new List<pos_index>();
                    sortList.Clear();
                    XTemp = XSideLength * iorigin + XStart;
                    YTemp = YStart;
                    for (i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        if (curFileData.LocusList[i].IsSorted)
                        {
                            continue;
                        }
                        double XL = iorigin * XSideLength + XStart;
                        double XR = (iorigin + 1) * XSideLength + XStart;
                        PosCenter.X = curFileData.LocusList[i].CenterPos.X;
                        PosCenter.Y = curFileData.LocusList[i].CenterPos.Y;
                        if (PosCenter.X > XL && PosCenter.X <= XR)
                        {
                            pos_index tempLoc = new pos_index();
                            // The ranking key is a weighted sum of centre X and Y using
                            // Auto_Sort_XScale, which autosortThread assigns, and
                            // Auto_Sort_YScale, which this method reads but does not set. Example:
                            // scales 3 and 1 give (100, 50) key 350 and (90, 90) key 360, so the
                            // first piece is numbered first.
                            tempLoc.x = PosCenter.X * Auto_Sort_XScale + PosCenter.Y * Auto_Sort_YScale;
                            tempLoc.i = i;
                            sortList.Add(tempLoc);
                        }
                    }
                    if (sortList.Count > 0)
                    {
                        // Ascending exchange sort on the weighted key. The smallest key in each
                        // column gets the next SerialNum.
                        for (int t = 0; t < sortList.Count; t++)
                        {
                            for (int x = t + 1; x < sortList.Count; x++)
                            {
                                if (sortList[t].x > sortList[x].x)
                                {
                                    pos_index temp = new pos_index();
                                    temp.i = sortList[t].i;
                                    temp.x = sortList[t].x;
                                    sortList[t].i = sortList[x].i;
                                    sortList[t].x = sortList[x].x;
                                    sortList[x].i = temp.i;
                                    sortList[x].x = temp.x;
                                }
                            }
                        }
                        // sortedIdx carries across columns, so numbers run from 1 through all
                        // columns in left-to-right order.
                        for (int loop = 0; loop < sortList.Count; loop++)
                        {
                            curFileData.LocusList[sortList[loop].i].SerialNum = sortedIdx;
                            curFileData.LocusList[sortList[loop].i].IsSorted = true;
                            sortedIdx++;
                        }
                    }
                    jIsDec = false;
                }
                else//反
                {
                    List<pos_index> sortList = new List<pos_index>();
                    sortList.Clear();
                    XTemp = XSideLength * iorigin + XStart;
                    YTemp = curFileData.B_Rect.MaxY;
                    for (i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        if (curFileData.LocusList[i].IsSorted)
                        {
                            continue;
                        }
                        double XL = iorigin * XSideLength + XStart;
                        double XR = (iorigin + 1) * XSideLength + XStart;
                        PosCenter.X = curFileData.LocusList[i].CenterPos.X;
                        PosCenter.Y = curFileData.LocusList[i].CenterPos.Y;
                        if (PosCenter.X > XL && PosCenter.X <= XR)
                        {
                            pos_index tempLoc = new pos_index();
                            // The downward branch ranks by the same weighted key, again ascending.
                            tempLoc.x = PosCenter.X * Auto_Sort_XScale + PosCenter.Y * Auto_Sort_YScale;
                            tempLoc.i = i;
                            sortList.Add(tempLoc);
                        }
                    }
                    if (sortList.Count > 0)
                    {
                        for (int t = 0; t < sortList.Count; t++)
                        {
                            for (int x = t + 1; x < sortList.Count; x++)
                            {
                                if (sortList[t].x > sortList[x].x)
                                {
                                    pos_index temp = new pos_index();
                                    temp.i = sortList[t].i;
                                    temp.x = sortList[t].x;
                                    sortList[t].i = sortList[x].i;
                                    sortList[t].x = sortList[x].x;
                                    sortList[x].i = temp.i;
                                    sortList[x].x = temp.x;
                                }
                            }
                        }
                        for (int loop = 0; loop < sortList.Count; loop++)
                        {
                            curFileData.LocusList[sortList[loop].i].SerialNum = sortedIdx;
                            curFileData.LocusList[sortList[loop].i].IsSorted = true;
                            sortedIdx++;
                        }
                    }
                    jIsDec = true;
                }
            }
            // Same ending as autosortThread: Rearrange, then an unconditional history entry and
            // the progress reset.
            Rearrange();
            changedFlag = true;
            if (changedFlag)
            {
                this.ChangeNote = true;
                TransHisSubmit();
            }
            ShowMsg_DealDataClass.Dealing = false;
            ShowMsg_DealDataClass.DealStop = true;
        }

        /// <summary>
        /// 优化前左最小边
        /// </summary>
        private void Sort_Auto(bool isNote, bool thread)
        {
            // thread picks the path. True hands the work to autosortThread on a new thread. False
            // runs the same serpentine grid numbering inline in the caller.
            int XSideLength = 300;
            int YSideLength = 100;
            if (curFileData == null)
            {
                return;
            }
            if (thread)
            {
                // The new thread takes FileDataLock itself before running autosortThread, so it
                // blocks while any caller holds that lock. isNote has no effect on this path,
                // because autosortThread always snapshots and records.
                Thread auto = new Thread(new ThreadStart(delegate { lock (FileDataLock) { autosortThread(); } }));
                auto.Start();
            }
            else
            {
                int i = 0;
                // The inline path returns with nothing changed when the file has no pieces.
                if (curFileData.LocusList.Count < 1)
                {
                    return;
                }
                //根据項目标要求，默认X由小到大排序
                double XStart = curFileData.B_Rect.MinX, YStart = curFileData.B_Rect.MinY;

                // Same origin rule as autosortThread: the grid starts at the lower of the layout
                // minimum and zero.
                if (XStart > 0)
                {
                    XStart = 0;
                }
                if (YStart > 0)
                {
                    YStart = 0;
                }
                bool changedFlag = false;

                // With isNote false, no snapshot is taken and no history entry or ChangeNote
                // follows. The numbering and reordering still happen.
                if (isNote) CopyFileData(curFileData, ref curFileData_Buf);

                int sortedIdx = 1;
                for (i = 0; i < curFileData.LocusList.Count; i++)
                {
                    curFileData.LocusList[i].IsSorted = false;
                }

                int j_Store = 0;
                bool jIsDec = true;
                for (int iorigin = 0; XSideLength * iorigin + XStart < curFileData.B_Rect.MaxX + 10; iorigin++)
                {
                    ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + (iorigin + 1).ToString() +
                                         "    " + Language.New_Msg_Total +
                                       ((int)((curFileData.B_Rect.MaxX - curFileData.B_Rect.MinX) / XSideLength) + 1).ToString();
                    // DealStop is checked once per column. When it is set, the method returns at
                    // once and skips Rearrange: SerialNum values already written stay, but
                    // LocusList is not reordered. This path never lowers DealStop itself, so it
                    // runs only while DealStop is false on entry.
                    if (ShowMsg_DealDataClass.DealStop) return;

                    if (jIsDec)
                    {
                        // Upward rows follow the same bounds as autosortThread, and j_Store
                        // records where the column ended.
                        for (int jorigin = 0; YSideLength * jorigin + YStart < curFileData.B_Rect.MaxY + 100; jorigin++)
                        {
                            j_Store = jorigin;
                            double XL = iorigin * XSideLength + XStart;
                            double YL = jorigin * YSideLength + YStart;
                            double XR = (iorigin + 1) * XSideLength + XStart;
                            double YR = (jorigin + 1) * YSideLength + YStart;
                            bool HaveSomePiece = false;
                            List<pos_index> sortList = new List<pos_index>();
                            for (i = 0; i < curFileData.LocusList.Count; i++)
                            {
                                if (curFileData.LocusList[i].IsSorted)
                                {
                                    continue;
                                }
                                PosCenter.X = curFileData.LocusList[i].CenterPos.X;
                                PosCenter.Y = curFileData.LocusList[i].CenterPos.Y;
                                // Half-open cell test, (XL, XR] by (YL, YR], as in autosortThread.
                                if (PosCenter.X > XL && PosCenter.X <= XR && PosCenter.Y > YL && PosCenter.Y <= YR)
                                {
                                    if (!HaveSomePiece)
                                    {
                                        HaveSomePiece = true;
                                        pos_index tempLoc = new pos_index();
                                        tempLoc.x = PosCenter.X;
                                        tempLoc.i = i;
                                        sortList.Add(tempLoc);
                                    }
                                    else
                                    {
                                        pos_index tempLoc = new pos_index();
                                        tempLoc.x = PosCenter.X;
                                        tempLoc.i = i;
                                        sortList.Add(tempLoc);
                                    }
                                }
                            }
                            if (sortList.Count > 0)
                            {
                                for (int t = 0; t < sortList.Count; t++)
                                {
                                    for (int x = t + 1; x < sortList.Count; x++)
                                    {
                                        if (sortList[t].x > sortList[x].x)
                                        {
                                            pos_index temp = new pos_index();
                                            temp.i = sortList[t].i;
                                            temp.x = sortList[t].x;
                                            sortList[t].i = sortList[x].i;
                                            sortList[t].x = sortList[x].x;
                                            sortList[x].i = temp.i;
                                            sortList[x].x = temp.x;
                                        }
                                    }
                                }
                                for (int loop = 0; loop < sortList.Count; loop++)
                                {
                                    curFileData.LocusList[sortList[loop].i].SerialNum = sortedIdx;
                                    curFileData.LocusList[sortList[loop].i].IsSorted = true;
                                    sortedIdx++;
                                }

                            }
                        }
                        jIsDec = false;
                    }
                    else//反
                    {
                        // The downward column starts at j_Store and stops once 100 * jorigin is no
                        // longer above YStart - 10.
                        for (int jorigin = j_Store; YSideLength * jorigin > -0 - 10 + YStart; jorigin--)
                        {
                            double XL = iorigin * XSideLength + XStart;
                            double YL = jorigin * YSideLength + YStart;
                            double XR = (iorigin + 1) * XSideLength + XStart;
                            double YR = (jorigin + 1) * YSideLength + YStart;
                            bool HaveSomePiece = false;
                            List<pos_index> sortList = new List<pos_index>();
                            for (i = 0; i < curFileData.LocusList.Count; i++)
                            {
                                if (curFileData.LocusList[i].IsSorted)
                                {
                                    continue;
                                }
                                PosCenter.X = curFileData.LocusList[i].CenterPos.X;
                                PosCenter.Y = curFileData.LocusList[i].CenterPos.Y;
                                if (PosCenter.X > XL && PosCenter.X <= XR && PosCenter.Y > YL && PosCenter.Y <= YR)
                                {
                                    if (!HaveSomePiece)
                                    {
                                        HaveSomePiece = true;
                                        pos_index tempLoc = new pos_index();
                                        tempLoc.x = PosCenter.X;
                                        tempLoc.i = i;
                                        sortList.Add(tempLoc);
                                    }
                                    else
                                    {
                                        pos_index tempLoc = new pos_index();
                                        tempLoc.x = PosCenter.X;
                                        tempLoc.i = i;
                                        sortList.Add(tempLoc);
                                    }
                                }
                            }
                            if (sortList.Count > 0)
                            {
                                for (int t = 0; t < sortList.Count; t++)
                                {
                                    for (int x = t + 1; x < sortList.Count; x++)
                                    {
                                        if (sortList[t].x > sortList[x].x)
                                        {
                                            pos_index temp = new pos_index();
                                            temp.i = sortList[t].i;
                                            temp.x = sortList[t].x;
                                            sortList[t].i = sortList[x].i;
                                            sortList[t].x = sortList[x].x;
                                            sortList[x].i = temp.i;
                                            sortList[x].x = temp.x;
                                        }
                                    }
                                }
                                for (int loop = 0; loop < sortList.Count; loop++)
                                {
                                    curFileData.LocusList[sortList[loop].i].SerialNum = sortedIdx;
                                    curFileData.LocusList[sortList[loop].i].IsSorted = true;
                                    sortedIdx++;
                                }

                            }
                        }
                        jIsDec = true;
                    }
                }
                // changedFlag is always true here, so isNote alone decides whether the change is
                // recorded. The & on two bools gives the same result as &&.
                Rearrange();
                changedFlag = true;
                if (changedFlag & isNote)
                {
                    this.ChangeNote = true;

                    TransHisSubmit();
                }
            }
        }

        /// <summary>
        /// 优化前左最小边 arc4和5
        /// </summary>
        private void Sort_Auto_Old()
        {
            int XSideLength = 300;
            int YSideLength = 100;
            if (curFileData == null)
            {
                return;
            }
            // Same serpentine numbering as the inline Sort_Auto path, but with the grid fixed at
            // origin (0, 0) and no progress text. Pieces whose centre X or Y is at or below zero
            // fall into no cell and keep their previous SerialNum, which Rearrange then sorts by
            // as is.
            int i = 0;
            if (curFileData.LocusList.Count < 1)
            {
                return;
            }           
           
            bool changedFlag = false;

            CopyFileData(curFileData, ref curFileData_Buf);

            int sortedIdx = 1;            
            for (i = 0; i < curFileData.LocusList.Count; i++)
            {
                curFileData.LocusList[i].IsSorted = false;
            }

            int j_Store = 0;
            bool jIsDec = true;

            // Columns start at X = 0 and advance while the left edge is below MaxX + 10, whatever
            // MinX is.
            for (int iorigin = 0; XSideLength * iorigin < curFileData.B_Rect.MaxX + 10; iorigin++)
            {
                if (jIsDec)
                {
                    // Rows start at Y = 0 and rise while the row bottom is below MaxY + 100.
                    for (int jorigin = 0; YSideLength * jorigin < curFileData.B_Rect.MaxY + 100; jorigin++)
                    {
                        j_Store = jorigin;
                        double XL = iorigin * XSideLength;
                        double YL = jorigin * YSideLength;
                        double XR = (iorigin + 1) * XSideLength;
                        double YR = (jorigin + 1) * YSideLength;
                        bool HaveSomePiece = false;
                        List<pos_index> sortList = new List<pos_index>();
                        for (i = 0; i < curFileData.LocusList.Count; i++)
                        {
                            if (curFileData.LocusList[i].IsSorted)
                            {
                                continue;
                            }
                            PosCenter.X = curFileData.LocusList[i].CenterPos.X;
                            PosCenter.Y = curFileData.LocusList[i].CenterPos.Y;
                            if (PosCenter.X > XL && PosCenter.X <= XR && PosCenter.Y > YL && PosCenter.Y <= YR)
                            {
                                if (!HaveSomePiece)
                                {
                                    HaveSomePiece = true;
                                    pos_index tempLoc = new pos_index();
                                    tempLoc.x = PosCenter.X;
                                    tempLoc.i = i;
                                    sortList.Add(tempLoc);
                                }
                                else
                                {
                                    pos_index tempLoc = new pos_index();
                                    tempLoc.x = PosCenter.X;
                                    tempLoc.i = i;
                                    sortList.Add(tempLoc);
                                }
                            }
                        }
                        if (sortList.Count > 0)
                        {
                            for (int t = 0; t < sortList.Count; t++)
                            {
                                for (int x = t + 1; x < sortList.Count; x++)
                                {
                                    if (sortList[t].x > sortList[x].x)
                                    {
                                        pos_index temp = new pos_index();
                                        temp.i = sortList[t].i;
                                        temp.x = sortList[t].x;
                                        sortList[t].i = sortList[x].i;
                                        sortList[t].x = sortList[x].x;
                                        sortList[x].i = temp.i;
                                        sortList[x].x = temp.x;
                                    }
                                }
                            }
                            for (int loop = 0; loop < sortList.Count; loop++)
                            {                              
                                curFileData.LocusList[sortList[loop].i].SerialNum = sortedIdx;
                                curFileData.LocusList[sortList[loop].i].IsSorted = true;
                                sortedIdx++;
                            }
                        }
                    }
                    jIsDec = false;
                }
                else//反
                {
                    // The downward walk stops once 100 * jorigin is not above -10, so row 0 is the
                    // last row visited.
                    for (int jorigin = j_Store; YSideLength * jorigin > -0 - 10; jorigin--)
                    {
                        double XL = iorigin * XSideLength;
                        double YL = jorigin * YSideLength;
                        double XR = (iorigin + 1) * XSideLength;
                        double YR = (jorigin + 1) * YSideLength;
                        bool HaveSomePiece = false;
                        List<pos_index> sortList = new List<pos_index>();
                        for (i = 0; i < curFileData.LocusList.Count; i++)
                        {
                            if (curFileData.LocusList[i].IsSorted)
                            {
                                continue;
                            }
                            PosCenter.X = curFileData.LocusList[i].CenterPos.X;
                            PosCenter.Y = curFileData.LocusList[i].CenterPos.Y;
                            if (PosCenter.X > XL && PosCenter.X <= XR && PosCenter.Y > YL && PosCenter.Y <= YR)
                            {
                                if (!HaveSomePiece)
                                {
                                    HaveSomePiece = true;
                                    pos_index tempLoc = new pos_index();
                                    tempLoc.x = PosCenter.X;
                                    tempLoc.i = i;
                                    sortList.Add(tempLoc);
                                }
                                else
                                {
                                    pos_index tempLoc = new pos_index();
                                    tempLoc.x = PosCenter.X;
                                    tempLoc.i = i;
                                    sortList.Add(tempLoc);
                                }
                            }
                        }
                        if (sortList.Count > 0)
                        {
                            for (int t = 0; t < sortList.Count; t++)
                            {
                                for (int x = t + 1; x < sortList.Count; x++)
                                {
                                    if (sortList[t].x > sortList[x].x)
                                    {
                                        pos_index temp = new pos_index();
                                        temp.i = sortList[t].i;
                                        temp.x = sortList[t].x;
                                        sortList[t].i = sortList[x].i;
                                        sortList[t].x = sortList[x].x;
                                        sortList[x].i = temp.i;
                                        sortList[x].x = temp.x;
                                    }
                                }
                            }
                            for (int loop = 0; loop < sortList.Count; loop++)
                            {
                                curFileData.LocusList[sortList[loop].i].SerialNum = sortedIdx;
                                curFileData.LocusList[sortList[loop].i].IsSorted = true;
                                sortedIdx++;
                            }
                        }
                    }
                    jIsDec = true;
                }
            }            
            // Rearrange turns the numbers into list order. The change is always recorded and the
            // progress flags reset.
            Rearrange();
            changedFlag = true;
            if (changedFlag)
            {
                this.ChangeNote = true;               
                TransHisSubmit();
            }
            ShowMsg_DealDataClass.Dealing = false;
            ShowMsg_DealDataClass.DealStop = true;
        }

        /// <summary>
        /// Reorders LocusList in place by ascending SerialNum with a selection sort, then renumbers
        /// SerialNum to 1 through n so the numbers match list positions. An empty or one-item list
        /// keeps its order and is only renumbered.
        /// </summary>
        private void Rearrange()
        {
            int ct = curFileData.LocusList.Count;
            //选择排序
            for (int i = 0; i < curFileData.LocusList.Count - 1; i++)
            {
                // Starting value for the minimum scan. SerialNum values must be below 100000000 to
                // be picked.
                int s = 100000000;
                int minIndex = 0;
                for (int j = i; j < curFileData.LocusList.Count; j++)
                {
                    // The strict comparison keeps the first of several equal SerialNum values as
                    // the minimum.
                    if (s > curFileData.LocusList[j].SerialNum)
                    {
                        minIndex = j;
                        s = curFileData.LocusList[j].SerialNum;
                    }
                }
                // Moves the minimum to slot i without a swap. Insert shifts every later item right
                // by one, so the old entry now sits at minIndex + 1 and is removed. When minIndex
                // equals i, the list ends up unchanged. Example SerialNum [3, 1, 2]: i = 0 picks
                // index 1, giving [1, 3, 1, 2] then [1, 3, 2]; i = 1 picks index 2, giving [1, 2,
                // 3, 2] then [1, 2, 3].
                curFileData.LocusList.Insert(i, curFileData.LocusList[minIndex]);
                curFileData.LocusList.RemoveAt(minIndex + 1);
            }

            // Renumbering closes gaps and repeats left by the sort helpers, so [2, 5, 9] becomes
            // [1, 2, 3].
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                curFileData.LocusList[i].SerialNum = i + 1;
            }

        }


    }
}
