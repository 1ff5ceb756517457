/*
 * Reorders, mirrors and rotates the pieces (loci) of the loaded drawing held in curFileData, and
 * supplies small swap and free-ID helpers for that work. Sort_MoveCutLessRoad and the two Enter
 * handlers first copy curFileData into curFileData_Buf, then change serial numbers or part order.
 * They set ChangeNote and call TransHisSubmit only when something changed. Each interactive sort
 * runs in order: a Start method sets curOperMode and a task state, the Run methods advance that
 * state on clicks, and Enter applies the result and returns the mode to Space. The rotate and flip
 * methods combine FoldX, FoldY and FoldXY, which mirror every coordinate list of a locus in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.IO.MemoryMappedFiles;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace MarkEditCtrl
{
    /// <summary>
    /// 雕刻管理类，用于处理各类雕刻数据的读取，增删改及预览  (region序号为 行数/550/50)
    /// </summary>
    public partial class MainCtrl
    {
        #region 自定义功能

        /// <summary>
        /// 优化片子;劣弧最少优化法
        /// </summary>
        private void Sort_MoveCutLessRoad()
        {
            if (curFileData == null) return;
            int i = 0;
            int j = 0;
            int k = 0;
            if (curFileData.LocusList.Count < 1) return;
            // Becomes true only inside the nearest-to-origin loop, which starts at j = 1, so at
            // least two chosen pieces are needed before history is submitted.
            Boolean ChangeSerialNumFlag = false;
            

            #region 数据初始化
            CopyFileData(curFileData, ref curFileData_Buf);
            ArrayList Posnum = new ArrayList();
            ArrayList Indexnum = new ArrayList();
            ArrayList Filenum = new ArrayList();
            Point temppoint = new Point();
            Point tempnextpoint = new Point();
            i = 0;
            // Builds three parallel lists for the chosen pieces: Filenum holds the LocusList
            // index, Posnum the first point of the first part, and Indexnum the SerialNum. Every
            // chosen piece must have at least one part with at least one point, or the [0][0]
            // access throws. Posnum and Filenum are always swapped together; Indexnum is sorted on
            // its own later.
            for (; i < curFileData.LocusList.Count; i++)
            {
                if (curFileData.LocusList[i].Choosed)
                {
                    Filenum.Add(i);
                    temppoint.X = curFileData.LocusList[i].PosList[0].PosList[0].Pos.X;
                    temppoint.Y = curFileData.LocusList[i].PosList[0].PosList[0].Pos.Y;
                    Posnum.Add(temppoint);
                    Indexnum.Add(curFileData.LocusList[i].SerialNum);
                }
            }

            #region  计算移刀数值找出第一刀

            // Nothing is chosen, so the method returns without touching serial numbers or history.
            if (Posnum.Count < 1) return;
            temppoint = (Point)Posnum[0];
            // Squared distance from the origin. Skipping the square root keeps the same ordering
            // and is enough to find the minimum.
            double LastDistace = temppoint.X * temppoint.X + temppoint.Y * temppoint.Y;
            int tempnum = 0;
            j = 1;
            for (; j < Posnum.Count; j++)
            {
                temppoint = (Point)Posnum[j];
                if (LastDistace > temppoint.X * temppoint.X + temppoint.Y * temppoint.Y)
                {
                    LastDistace = temppoint.X * temppoint.X + temppoint.Y * temppoint.Y;
                    tempnum = j;
                }
                ChangeSerialNumFlag = true;
            }
            // Moves the start point nearest the origin to slot 0, so the cutting path begins
            // there.
            if (tempnum != 0)
            {
                ExChangeNum_Point(Posnum, 0, tempnum);
                ExChangeNum_Int(Filenum, 0, tempnum);
            }
            #endregion

            #region 计算移刀数值--找出后续各刀
            // Greedy nearest-neighbour ordering. For each slot j, the closest remaining start
            // point after it is swapped into slot j + 1. Example: with (1,1) first and remaining
            // (10,10) and (12,10), the squared distances are 162 and 202, so (10,10) stays next.
            j = 0;
            for (; j < Posnum.Count - 1; j++)
            {
                temppoint = (Point)Posnum[j];
                tempnextpoint = (Point)Posnum[j + 1];
                tempnum = j + 1;
                LastDistace =
                    (temppoint.X - tempnextpoint.X) * (temppoint.X - tempnextpoint.X)
                    + (temppoint.Y - tempnextpoint.Y) * (temppoint.Y - tempnextpoint.Y);
                k = j + 2;
                for (; k < Posnum.Count; k++)
                {
                    temppoint = (Point)Posnum[j];
                    tempnextpoint = (Point)Posnum[k];
                    if (LastDistace > (temppoint.X - tempnextpoint.X) * (temppoint.X - tempnextpoint.X)
                    + (temppoint.Y - tempnextpoint.Y) * (temppoint.Y - tempnextpoint.Y))
                    {
                        LastDistace =
                       (temppoint.X - tempnextpoint.X) * (temppoint.X - tempnextpoint.X)
                    + (temppoint.Y - tempnextpoint.Y) * (temppoint.Y - tempnextpoint.Y);
                        tempnum = k;
                    }
                }
                // A swap is made only when a later point beat the one already in slot j + 1.
                // Strict > keeps the earlier point on ties.
                if (tempnum != j + 1)
                {
                    ExChangeNum_Point(Posnum, j + 1, tempnum);
                    ExChangeNum_Int(Filenum, j + 1, tempnum);
                }
            }

            #endregion

            #region 预处理;将输入序号按升序排列
            // Exchange sort that puts the collected serial numbers in ascending order. The chosen
            // pieces keep the same set of numbers and only their assignment changes.
            j = 0;
            for (; j < Indexnum.Count; j++)
            {
                k = j + 1;
                for (; k < Indexnum.Count; k++)
                {
                    if ((int)Indexnum[j] > (int)Indexnum[k])
                    {
                        ExChangeNum_Int(Indexnum, j, k);
                    }
                }
            }
            #endregion

            #region 按移刀数值赋输入序号
            // Hands the ascending serial numbers out along the greedy path. Example: chosen loci
            // 2, 5 and 7 start at (10,10), (1,1) and (12,10) with serials 8, 3 and 5. The path
            // order is 5, 2, 7, so locus 5 gets 3, locus 2 gets 5 and locus 7 gets 8.
            i = 0;
            for (; i < Filenum.Count; i++)
            {
                curFileData.LocusList[(int)Filenum[i]].SerialNum = (int)Indexnum[i];

            }
            #endregion

            #endregion

            if (ChangeSerialNumFlag)
            {
                ChangeNote = true;
                TransHisSubmit();
            }
        }



        /// <summary>
        /// 用于开始插刀排序任务;
        /// </summary>
        public void Part_ManualSortTask_Start()
        {
            // Starts only from the idle Space mode with a file loaded, so it cannot interrupt
            // another operation.
            if (curFileData == null || curOperMode != CurrentOperMode.Space) return;
            this.Part_ManualSortTask_PartSerialNum_List.Clear();
            CurChooseType = ChooseType.Piece;
            curOperMode = CurrentOperMode.Part_PartSort;
            curPart_ManualSortTask = Part_PartSort_Task.Non;
            // Runs the state machine once at the current mouse position. This moves it from Non to
            // ChoosePiece without waiting for a click.
            Part_ManualSortTask_Run(MainCtrl.ScreenToUser_XPos(MouseNowPosX),
                    MainCtrl.ScreenToUser_YPos(MouseNowPosY));
        }
        /// <summary>
        /// 用于实现插刀排序过程中的状态转换；
        /// </summary>
        public void Part_ManualSortTask_Run(double x, double y)
        {
            // Non clears the selection and asks for a piece. ChoosePiece moves on only when
            // exactly one piece is chosen, because parts are reordered inside a single piece.
            // ChoosePart does nothing here; part clicks are handled by Part_ManualSort_Run.
            switch (curPart_ManualSortTask)
            {
                case Part_PartSort_Task.Non:
                    CancelChoose();
                    curPart_ManualSortTask = Part_PartSort_Task.ChoosePiece;
                    curInfo = Info.Info_PartMode_PartSort_ChoosePiece;
                    CurChooseType = ChooseType.Piece;
                    break;
                case Part_PartSort_Task.ChoosePiece:
                    // With zero or several pieces chosen, the state stays ChoosePiece and the
                    // piece prompt is shown again.
                    if (this.m_ChoosedPieceNum.Count == 1)
                    {
                        curPart_ManualSortTask = Part_PartSort_Task.ChoosePart;
                        curInfo = Info.Info_PartMode_PartSort_ChoosePart;
                        CurChooseType = ChooseType.PartLine;
                        LocusShow();
                        if (this.PartLineChoosedNum == 1)
                        {
                            Part_ManualSortTask_Run(x, y);
                        }
                    }
                    else
                    {
                        curPart_ManualSortTask = Part_PartSort_Task.ChoosePiece;
                        curInfo = Info.Info_PartMode_PartSort_ChoosePiece;
                        CurChooseType = ChooseType.Piece;
                    }
                    break;
                case Part_PartSort_Task.ChoosePart:

                    break;
            }
        }
        /// <summary>
        /// 用于实现插刀排序状态下，按下回车键后的效果；
        /// </summary>
        public void Part_ManualSortTask_Enter()
        {
            // Holds FileDataLock for the whole rebuild, so other code that takes the same lock
            // never sees a piece whose PosList is half rebuilt.
            lock (FileDataLock)
            {
                if (curFileData == null) return;
                Boolean ChangeSerialNumFlag = false;

                #region 数据初始化
                CopyFileData(curFileData, ref curFileData_Buf);
                // Only the first chosen locus in list order is reordered.
                int ChoosedLocusNum = -1;
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    if (curFileData.LocusList[i].Choosed)
                    {
                        ChoosedLocusNum = i;
                        break;
                    }
                }
                if (ChoosedLocusNum == -1)
                {
                    return;
                }
                OneLocus templocus = new OneLocus();
                // At least two picked parts are needed for a reorder. The early returns leave
                // curOperMode in the part-sort mode and keep the selection.
                if (Part_ManualSortTask_PartSerialNum_List.Count > 1)
                {
                    // Works from a copy because the live PosList is cleared next and rebuilt from
                    // templocus.
                    CopyLocusData(curFileData.LocusList[ChoosedLocusNum], templocus);
                }
                else
                {
                    return;
                }
                curFileData.LocusList[ChoosedLocusNum].PosList.Clear();
                int m = 0;
                // Walks the original parts in order. An unpicked part keeps its slot, and each
                // slot of a picked part is filled by the next part in click order. Example: four
                // parts with picks [3, 1] give the order 0, 3, 2, 1.
                for (int k = 0; k < templocus.PosList.Count; k++)
                {
                    if (Part_ManualSortTask_PartSerialNum_List.Contains(k))
                    {
                        OnePosList tempnpospos = new OnePosList();
                        // Guards m so it never reads past the click list. For example, a duplicate
                        // index in the list can leave fewer matching slots than entries.
                        if (m < Part_ManualSortTask_PartSerialNum_List.Count)
                        {
                            CopyPartData(templocus.PosList[(int)Part_ManualSortTask_PartSerialNum_List[m]], tempnpospos);
                            curFileData.LocusList[ChoosedLocusNum].PosList.Add(tempnpospos);
                            m++;
                        }
                    }
                    else
                    {
                        OnePosList tempnpospos = new OnePosList();
                        CopyPartData(templocus.PosList[k], tempnpospos);
                        curFileData.LocusList[ChoosedLocusNum].PosList.Add(tempnpospos);
                    }
                }
                // Any rebuild counts as a change, even when the resulting order matches the old
                // one.
                ChangeSerialNumFlag = true;
                #endregion

                #region 复位相关数据
                if (ChangeSerialNumFlag)
                {
                    ChangeNote = true;
                    TransHisSubmit();
                }
                // Returns to the idle mode and clears the prompt. It then calls Rearrange,
                // FenChuang and SelfOverlap on the reordered data before clearing the selection.
                curOperMode = CurrentOperMode.Space;
                curOperProgress = CurrentOperProgress.Space;
                curInfo = Info.Space;
                Rearrange();
                FenChuang();
                SelfOverlap();

                CancelChoose();
                #endregion
            }
        }

        /// <summary>
        /// Routes a click during part sorting. In ChoosePiece it advances the state machine. In
        /// ChoosePart it hit-tests part lines and adds the clicked part to the manual order.
        /// </summary>
        private void Part_ManualSort_Run(double x, double y)
        {
            if (curPart_ManualSortTask == Part_PartSort_Task.ChoosePiece)
            {
                Part_ManualSortTask_Run(x, y);
            }
            else if (curPart_ManualSortTask == Part_PartSort_Task.ChoosePart)
            {
                if (curFileData != null)
                {
                    for (int i = 0; i < curFileData.LocusList.Count;i++)
                    {
                        if (curFileData.LocusList[i].Choosed)
                        {
                            int index = 0;
                            // The hit test runs against the whole file data. On success, index is
                            // the part index within the chosen locus that is passed to
                            // PartAddInHandSort.
                            bool find = ClickWhichLocusPartLine_OnlyOne(curFileData, x, y, ref index);
                            if (find)
                            {
                                PartAddInHandSort(curFileData.LocusList[i].PosList[index],index);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 用于开始手动排序任务;
        /// </summary>
        private void ManualSortTask_Start()
        {
            // Same guard as the part sort: file loaded and idle mode. Both lists are cleared so a
            // new session starts with no recorded picks.
            if (curFileData == null || curOperMode != CurrentOperMode.Space) return;
            this.ManualTask_SerialNum_List.Clear();
            this.ManualTask_Index_List.Clear();
            CurChooseType = ChooseType.Piece;
            curOperMode = CurrentOperMode.Mode_ManualSort;
            curManualSortTask = ManualSortTask.Non;
            // Advances the state from Non to ChooseNum at once, using the current mouse position
            // in user coordinates.
            ManualSortTask_Run(MainCtrl.ScreenToUser_XPos(MouseNowPosX),
                    MainCtrl.ScreenToUser_YPos(MouseNowPosY));
        }
        /// <summary>
        /// 用于实现手动排序过程中的状态转换；
        /// </summary>
        public void ManualSortTask_Run(double x, double y)
        {
            // Non clears the selection and asks for picks. ChooseNum only changes the prompt,
            // depending on whether any locus is chosen.
            switch (curManualSortTask)
            {
                case ManualSortTask.Non:
                    CancelChoose();
                    curManualSortTask = ManualSortTask.ChooseNum;
                    curInfo = Info.PutIn_ManualSort;
                    break;
                case ManualSortTask.ChooseNum:
                    // Both branches set curOperMode back to Space but leave curManualSortTask at
                    // ChooseNum. Only the prompt differs: OK/Cancel once something is chosen.
                    if (this.LocusChoosedNum > 0)
                    {
                        curInfo = Info.PutIn_ManualSortOkCancel;
                        CurChooseType = ChooseType.Piece;

                        curOperMode = CurrentOperMode.Space;
                    }
                    else
                    {
                        curManualSortTask = ManualSortTask.ChooseNum;
                        curInfo = Info.PutIn_ManualSort;
                        CurChooseType = ChooseType.Piece;
                        curOperMode = CurrentOperMode.Space;
                    }
                    break;
            }
        }
        /// <summary>
        /// 用于实现手动排序状态下，按下回车键后的效果；
        /// </summary>
        public void ManualSortTask_Enter()
        {
            lock (FileDataLock)
            {
                if (curFileData == null) return;
                Boolean ChangeSerialNumFlag = false;
                #region 数据初始化
                CopyFileData(curFileData, ref curFileData_Buf);


                #region 重新对其进行排序：手动选中的片子按选择顺序记录序号（于ManualTask_SerialNum_List中）及其索引（于ManualTask_Index_List中）
                //1.将记录的序号列表按升序排列，2.随后将排序后的序号依次赋值给之前选中的片子的序号属性
                for (int i = 0; i < this.ManualTask_SerialNum_List.Count; i++)
                {
                    // Sorts the recorded serial numbers in ascending order. ChangeSerialNumFlag is
                    // set only when a swap actually happens.
                    for (int j = i + 1; j < this.ManualTask_SerialNum_List.Count; j++)
                    {
                        if ((int)this.ManualTask_SerialNum_List[i] > (int)this.ManualTask_SerialNum_List[j])
                        {
                            ExChangeNum_Int(this.ManualTask_SerialNum_List, i, j);
                            ChangeSerialNumFlag = true;
                        }
                    }
                }
                // Assigns the ascending numbers to the loci in the order they were picked.
                // Example: picks with serials 7, 2 and 5 become 2, 5 and 7. The loop is driven by
                // ManualTask_Index_List, so ManualTask_SerialNum_List must have at least as many
                // entries.
                for (int i = 0; i < this.ManualTask_Index_List.Count; i++)
                {

                    curFileData.LocusList[(int)this.ManualTask_Index_List[i]].SerialNum = (int)this.ManualTask_SerialNum_List[i];

                }
                #endregion
                #endregion

                #region 复位相关数据
                // If no swap occurred, the list was already ascending and every locus got its own
                // serial back, so no history entry is needed.
                if (ChangeSerialNumFlag)
                {
                    ChangeNote = true;
                    TransHisSubmit();
                }
                curOperMode = CurrentOperMode.Space;
                curOperProgress = CurrentOperProgress.Space;
                curInfo = Info.Space;
                Rearrange();
                FenChuang();
                SelfOverlap();

                CancelChoose();
                #endregion
            }
        }
        /// <summary>
        /// 选中片子-旋转90度
        /// </summary>
        private Boolean PieceRotate_90()
        {
            OneLocus templocus;
            // This file-wide value is replaced for each chosen piece before use, so only each
            // piece's own bounding box decides its turn.
            double tempnum = (curFileData.B_Rect.MinY + curFileData.B_Rect.MaxY) / 2 - (curFileData.B_Rect.MinX + curFileData.B_Rect.MaxX) / 2;
            Boolean ChooseFlag = false;
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (!curFileData.LocusList[i].Choosed) continue;

                templocus = curFileData.LocusList[i];
                // offset = centreY - centreX, so the line y = x + offset passes through the
                // piece's box centre. Example: box X 0..4, Y 10..12 has centre (2, 11) and offset
                // 9. FoldXY then maps (4, 10) to (1, 13), and the box becomes X 1..3, Y 9..13 with
                // the same centre.
                tempnum = (templocus.B_Rect.MinY + templocus.B_Rect.MaxY) / 2 - (templocus.B_Rect.MinX + templocus.B_Rect.MaxX) / 2;
                FoldXY(templocus, tempnum);
                ReCalBRect(templocus);
                ChooseFlag = true;
            }
            // A diagonal mirror followed by a mirror about the vertical centre line gives a
            // quarter turn. This call also refreshes the file bounds, but its return value is
            // ignored in favour of ChooseFlag.
            PieceFold_X();

            return ChooseFlag;
        }
        /// <summary>
        /// 选中片子-旋转180度
        /// </summary>
        private Boolean PieceRotate_180()
        {
            // Mirroring about the centre X and then the centre Y of each piece is a point
            // reflection, which is a half turn. The result reports whether any piece was chosen.
            PieceFold_X();

            return PieceFold_Y();
        }
        /// <summary>
        /// 选中片子-X方向翻转
        /// </summary>
        private Boolean PieceFold_X()
        {
            OneLocus templocus;

            double tempnum = 0;
            Boolean ChooseFlag = false;
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (!curFileData.LocusList[i].Choosed) continue;

                templocus = curFileData.LocusList[i];
                // Each chosen piece is mirrored about its own centre X, so it flips in place
                // without moving across the drawing.
                tempnum = (templocus.B_Rect.MaxX + templocus.B_Rect.MinX) / 2;
                FoldX(templocus, tempnum);
                ReCalBRect(templocus);
                ChooseFlag = true;
            }
            // The file's bounding rectangle is recomputed after the pieces move, so later
            // whole-drawing operations use current bounds.
            CaculateHelper.GetBoundRect(curFileData);

            return ChooseFlag;
        }
        /// <summary>
        /// 选中片子-Y方向翻转
        /// </summary>
        private Boolean PieceFold_Y()
        {
            OneLocus templocus;

            double tempnum = 0;
            Boolean ChooseFlag = false;
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (!curFileData.LocusList[i].Choosed) continue;

                templocus = curFileData.LocusList[i];
                tempnum = (templocus.B_Rect.MaxY + templocus.B_Rect.MinY) / 2;
                FoldY(templocus, tempnum);
                ReCalBRect(templocus);
                ChooseFlag = true;
            }
            CaculateHelper.GetBoundRect(curFileData);

            return ChooseFlag;
        }
        /// <summary>
        /// 整个图形-图形外框旋转90度
        /// </summary>
        private Boolean WholeRotate_90()
        {
            OneLocus templocus;
            // A single offset from the whole drawing's box is used for every locus, so the drawing
            // turns as one body about its own centre.
            double tempnum = (curFileData.B_Rect.MinY + curFileData.B_Rect.MaxY) / 2 - (curFileData.B_Rect.MinX + curFileData.B_Rect.MaxX) / 2;

            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                templocus = curFileData.LocusList[i];
                // No ReCalBRect here, because FoldXY already transposes each locus's B_Rect
                // together with its points.
                FoldXY(templocus, tempnum);
            }
            CaculateHelper.GetBoundRect(curFileData);

            // Mirroring about the drawing's centre X completes the quarter turn, as in
            // PieceRotate_90. It always returns true.
            return WholeFold_X();
        }
        /// <summary>
        /// 整个图形-图形外框旋转180度
        /// </summary>
        private Boolean WholeRotate_180()
        {
            WholeFold_X();

            return WholeFold_Y();
        }
        /// <summary>
        /// 整个图形-沿X轴翻转
        /// </summary>
        private Boolean WholeFold_X()
        {
            OneLocus templocus;
            // Mirror line is the centre X of the file bounding rectangle. Each locus's box is
            // recomputed and the file bounds are refreshed afterwards.
            double tempnum = (curFileData.B_Rect.MaxX + curFileData.B_Rect.MinX) / 2;

            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                templocus = curFileData.LocusList[i];
                FoldX(templocus, tempnum);
                ReCalBRect(templocus);
            }
            CaculateHelper.GetBoundRect(curFileData);

            // Returns true even when LocusList is empty, unlike the piece versions, which report
            // whether anything was chosen.
            return true;
        }
        /// <summary>
        /// 整个图形-沿Y轴翻转
        /// </summary>
        private Boolean WholeFold_Y()
        {
            OneLocus templocus;
            // Same as WholeFold_X, but about the centre Y of the file bounding rectangle.
            double tempnum = (curFileData.B_Rect.MaxY + curFileData.B_Rect.MinY) / 2;

            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                templocus = curFileData.LocusList[i];
                FoldY(templocus, tempnum);
                ReCalBRect(templocus);
            }
            CaculateHelper.GetBoundRect(curFileData);

            return true;
        }
        /// <summary>
        /// X轴折叠功能
        /// </summary>
        /// <param name="locus"></param>
        /// <param name="midline"></param>
        private void FoldX(OneLocus locus, double midline)
        {
            double dev = 0;
            #region 折叠工作轨迹、轮廓线
            for (int i = 0; i < locus.PosList.Count; i++)
            {


                for (int j = 0; j < locus.PosList[i].PosList.Count; j++)
                {
                    // x + 2(m - x) = 2m - x mirrors a coordinate about the midline m. Example: m =
                    // 5 moves x = 2 to 8.
                    dev = (midline - locus.PosList[i].PosList[j].Pos.X) * 2;
                    locus.PosList[i].PosList[j].Pos.X += dev;
                    // Points of any type other than Locuspos also carry an IVUCutPos, which is
                    // mirrored the same way so it stays with its point.
                    if (locus.PosList[i].PosList[j].Pointtype != PointType.Locuspos)
                    {
                        dev = (midline - locus.PosList[i].PosList[j].IVUCutPos.Pos.X) * 2;
                        locus.PosList[i].PosList[j].IVUCutPos.Pos.X += dev;
                    }

                }
                // A mirror reverses winding, so CW becomes CCW. Any value other than CW becomes
                // CW.
                if (locus.PosList[i].CutDir == Direction.CW) locus.PosList[i].CutDir = Direction.CCW;
                else locus.PosList[i].CutDir = Direction.CW;
            }


            for (int i = 0; i < locus.LocusPenList.Count; i++)
            {
                for (int j = 0; j < locus.LocusPenList[i].PenPList.Count; j++)
                {
                    for (int k = 0; k < locus.LocusPenList[i].PenPList[j].PosList.Count; k++)
                    {
                        dev = (midline - locus.LocusPenList[i].PenPList[j].PosList[k].Pos.X) * 2;
                        locus.LocusPenList[i].PenPList[j].PosList[k].Pos.X += dev;
                    }
                }
            }


            for (int i = 0; i < locus.PolePosList.Count; i++)
            {
                dev = (midline - locus.PolePosList[i].Pos.X) * 2;
                locus.PolePosList[i].Pos.X += dev;
            }

            for (int i = 0; i < locus.StripePosList.Count; i++)
            {
                dev = (midline - locus.StripePosList[i].Pos.X) * 2;
                locus.StripePosList[i].Pos.X += dev;
            }

            for (int i = 0; i < locus.RLine.Count; i++)
            {
                dev = (midline - locus.RLine[i].StartPos.X) * 2;
                locus.RLine[i].StartPos.X += dev;
                dev = (midline - locus.RLine[i].EndPos.X) * 2;
                locus.RLine[i].EndPos.X += dev;
            }

            #endregion

            double temp;
            #region 折叠矩形大小坐标
            // The new MinX comes from the old MaxX and the new MaxX from the old MinX, so min ≤
            // max still holds. Example: MinX 1, MaxX 3 and m = 5 give MinX 7, MaxX 9. temp holds
            // the new MinX until MaxX has been computed from the old MinX.
            dev = (midline - locus.B_Rect.MaxX) * 2;
            temp = locus.B_Rect.MaxX + dev;
            dev = (midline - locus.B_Rect.MinX) * 2;
            locus.B_Rect.MaxX = locus.B_Rect.MinX + dev;
            locus.B_Rect.MinX = temp;
            #endregion

            #region 折叠CenterPos属性
            dev = (midline - locus.CenterPos.X) * 2;
            locus.CenterPos.X += dev;
            #endregion

        }
        /// <summary>
        /// Y轴折叠功能
        /// </summary>
        private void FoldY(OneLocus locus, double midline)
        {
            // Mirror image of FoldX on the Y axis: every Y becomes 2m - Y, winding is flipped, and
            // MinY and MaxY swap roles.
            double dev = 0;
            #region 折叠工作轨迹、轮廓线
            for (int i = 0; i < locus.PosList.Count; i++)
            {


                for (int j = 0; j < locus.PosList[i].PosList.Count; j++)
                {
                    dev = (midline - locus.PosList[i].PosList[j].Pos.Y) * 2;
                    locus.PosList[i].PosList[j].Pos.Y += dev;
                    if (locus.PosList[i].PosList[j].Pointtype != PointType.Locuspos)
                    {
                        dev = (midline - locus.PosList[i].PosList[j].IVUCutPos.Pos.Y) * 2;
                        locus.PosList[i].PosList[j].IVUCutPos.Pos.Y += dev;
                    }

                }
                if (locus.PosList[i].CutDir == Direction.CW) locus.PosList[i].CutDir = Direction.CCW;
                else locus.PosList[i].CutDir = Direction.CW;
            }


            for (int i = 0; i < locus.LocusPenList.Count; i++)
            {
                for (int j = 0; j < locus.LocusPenList[i].PenPList.Count; j++)
                {
                    for (int k = 0; k < locus.LocusPenList[i].PenPList[j].PosList.Count; k++)
                    {
                        dev = (midline - locus.LocusPenList[i].PenPList[j].PosList[k].Pos.Y) * 2;
                        locus.LocusPenList[i].PenPList[j].PosList[k].Pos.Y += dev;
                    }
                }
            }


            for (int i = 0; i < locus.PolePosList.Count; i++)
            {
                dev = (midline - locus.PolePosList[i].Pos.Y) * 2;
                locus.PolePosList[i].Pos.Y += dev;
            }

            for (int i = 0; i < locus.StripePosList.Count; i++)
            {
                dev = (midline - locus.StripePosList[i].Pos.Y) * 2;
                locus.StripePosList[i].Pos.Y += dev;
            }

            for (int i = 0; i < locus.RLine.Count; i++)
            {
                dev = (midline - locus.RLine[i].StartPos.Y) * 2;
                locus.RLine[i].StartPos.Y += dev;
                dev = (midline - locus.RLine[i].EndPos.Y) * 2;
                locus.RLine[i].EndPos.Y += dev;
            }
            #endregion

            #region 折叠矩形大小坐标
            double temp;
            dev = (midline - locus.B_Rect.MaxY) * 2;
            temp = locus.B_Rect.MaxY + dev;
            dev = (midline - locus.B_Rect.MinY) * 2;
            locus.B_Rect.MaxY = locus.B_Rect.MinY + dev;
            locus.B_Rect.MinY = temp;
            #endregion
            #region 折叠CenterPos属性
            dev = (midline - locus.CenterPos.Y) * 2;
            locus.CenterPos.Y += dev;
            #endregion
        }

        /// <summary>
        /// 折叠XY坐标转换
        /// </summary>
        private void FoldXY(OneLocus locus, double offsety)
        {
            // Mirrors across the line y = x + offsety by swapping coordinates: X becomes Y -
            // offsety and Y becomes X + offsety. Example: offsety 9 maps (4, 10) to (1, 13).
            // CenterPos is not changed by this method.
            double tempnum = 0;

            #region 折叠工作轨迹、轮廓线
            for (int i = 0; i < locus.PosList.Count; i++)
            {


                for (int j = 0; j < locus.PosList[i].PosList.Count; j++)
                {
                    tempnum = locus.PosList[i].PosList[j].Pos.X;
                    locus.PosList[i].PosList[j].Pos.X = locus.PosList[i].PosList[j].Pos.Y - offsety;
                    locus.PosList[i].PosList[j].Pos.Y = tempnum + offsety;
                    // IVUCutPos is transposed under the same condition as in FoldX, so it follows
                    // its point.
                    if (locus.PosList[i].PosList[j].Pointtype != PointType.Locuspos)
                    {
                        tempnum = locus.PosList[i].PosList[j].IVUCutPos.Pos.X;
                        locus.PosList[i].PosList[j].IVUCutPos.Pos.X = locus.PosList[i].PosList[j].IVUCutPos.Pos.Y - offsety;
                        locus.PosList[i].PosList[j].IVUCutPos.Pos.Y = tempnum + offsety;
                    }
                }
                // A diagonal mirror also reverses winding, so the cut direction is flipped here
                // too.
                if (locus.PosList[i].CutDir == Direction.CW) locus.PosList[i].CutDir = Direction.CCW;
                else locus.PosList[i].CutDir = Direction.CW;
            }

            for (int i = 0; i < locus.LocusPenList.Count; i++)
            {
                for (int j = 0; j < locus.LocusPenList[i].PenPList.Count; j++)
                {
                    for (int k = 0; k < locus.LocusPenList[i].PenPList[j].PosList.Count; k++)
                    {
                        tempnum = locus.LocusPenList[i].PenPList[j].PosList[k].Pos.X;
                        locus.LocusPenList[i].PenPList[j].PosList[k].Pos.X = locus.LocusPenList[i].PenPList[j].PosList[k].Pos.Y - offsety;
                        locus.LocusPenList[i].PenPList[j].PosList[k].Pos.Y = tempnum + offsety;
                    }
                }
            }


            for (int i = 0; i < locus.PolePosList.Count; i++)
            {
                tempnum = locus.PolePosList[i].Pos.X;
                locus.PolePosList[i].Pos.X = locus.PolePosList[i].Pos.Y - offsety;
                locus.PolePosList[i].Pos.Y = tempnum + offsety;
            }

            for (int i = 0; i < locus.StripePosList.Count; i++)
            {
                tempnum = locus.StripePosList[i].Pos.X;
                locus.StripePosList[i].Pos.X = locus.StripePosList[i].Pos.Y - offsety;
                locus.StripePosList[i].Pos.Y = tempnum + offsety;
            }

            for (int i = 0; i < locus.RLine.Count; i++)
            {
                tempnum = locus.RLine[i].StartPos.X;
                locus.RLine[i].StartPos.X = locus.RLine[i].StartPos.Y - offsety;
                locus.RLine[i].StartPos.Y = tempnum + offsety;
                tempnum = locus.RLine[i].EndPos.X;
                locus.RLine[i].EndPos.X = locus.RLine[i].EndPos.Y - offsety;
                locus.RLine[i].EndPos.Y = tempnum + offsety;
            }


            #endregion

            #region 更新工作区域数据：矩形大小、工作区高和宽
            // Transposition maps MinX to MinY and MaxX to MaxY, each with the offset applied, so
            // the box stays ordered.
            tempnum = locus.B_Rect.MaxX;
            locus.B_Rect.MaxX = locus.B_Rect.MaxY - offsety;
            locus.B_Rect.MaxY = tempnum + offsety;
            tempnum = locus.B_Rect.MinX;
            locus.B_Rect.MinX = locus.B_Rect.MinY - offsety;
            locus.B_Rect.MinY = tempnum + offsety;

            // Swapping coordinates swaps the box's extents, so Height and Width are exchanged.
            tempnum = locus.B_Rect.Height;
            locus.B_Rect.Height = locus.B_Rect.Width;
            locus.B_Rect.Width = tempnum;

            #endregion

        }
        #endregion

        #region 功能函数


        /// <summary>
        /// Swaps two boxed entries in an ArrayList. The unbox of entry j throws
        /// InvalidCastException unless it holds an Int32.
        /// </summary>
        private void ExChangeNum_Int(ArrayList IndexList, int j, int k)
        {
            int tempnum;
            tempnum = (Int32)IndexList[j];
            IndexList[j] = IndexList[k];
            IndexList[k] = tempnum;
        }
        private void ExChangeNum_Double(ArrayList IndexList, int j, int k)
        {
            double tempnum;
            tempnum = (double)IndexList[j];
            IndexList[j] = IndexList[k];
            IndexList[k] = tempnum;
        }
        /// <summary>
        /// Point is a struct, so the unboxed values are copies. Writing both back into the list is
        /// what makes the swap take effect.
        /// </summary>
        private void ExChangeNum_Point(ArrayList IndexList, int j, int k)
        {
            Point temppoint = new Point();
            Point temppoint1 = (Point)IndexList[j];
            Point temppoint2 = (Point)IndexList[k];
            temppoint.X = temppoint1.X;
            temppoint.Y = temppoint1.Y;
            temppoint1.X = temppoint2.X;
            temppoint1.Y = temppoint2.Y;
            temppoint2.X = temppoint.X;
            temppoint2.Y = temppoint.Y;
            IndexList[j] = temppoint1;
            IndexList[k] = temppoint2;
        }
        private void ExChangeNum(int num1, int num2)
        {
            int temp;
            temp = num1;
            num1 = num2;
            num2 = temp;

        }
        private void ExChangeNum(double num1, double num2)
        {
            double temp;
            temp = num1;
            num1 = num2;
            num2 = temp;
        }
        private void ExChangeNum(Boolean num1, Boolean num2)
        {
            Boolean temp;
            temp = num1;
            num1 = num2;
            num2 = temp;
        }
        private void ExChangeNum(List<LocusPos> num1, List<LocusPos> num2)
        {
            List<LocusPos> temp;
            temp = num1;
            num1 = num2;
            num2 = temp;
        }

        /// <summary>
        /// Returns the smallest ID ≥ list.Count that no pole uses. Each hit bumps id and restarts
        /// the scan (i = -1 becomes 0 after i++). Example: Count 3 with IDs {3, 4, 0} gives 5. At
        /// most Count bumps can occur, so the loop ends.
        /// </summary>
        private int GetAvailablePoleID(List<PolePos> list)
        {
            int id = list.Count;
            for (int i = 0; i < list.Count; i++)
            {
                if (id == list[i].PosID)
                {
                    id++;
                    i = -1;
                }
            }
            return id;
        }


        /// <summary>
        /// 计算可取的序号
        /// </summary>
        private int GetAvailableLocusPosID(List<OnePosList> list)
        {
            // Collects the PosID of every point in every part, so the search covers the whole
            // locus rather than one part.
            List<int> numList = new List<int>();

            int id = list.Count;
            for (int i = 0; i < list.Count; i++)
            {
                for (int j = 0; j < list[i].PosList.Count; j++)
                {
                    numList.Add(list[i].PosList[j].PosID);
                }

            }
            // The start value is the total number of points, replacing the part count set above.
            // The search then works as in GetAvailablePoleID, and an empty list returns 0.
            id = numList.Count;
            for (int i = 0; i < numList.Count; i++)
            {
                if (id == numList[i])
                {
                    id++;
                    i = -1;
                }
            }
            return id;
        }
        #endregion
    }
}
