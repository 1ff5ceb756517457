/*
 * Edits and views the cutting data held in curFileData. It builds residual-cloth cut lines across
 * the whole layout, converts and adjusts the lead-in positions of knife points, and sets zoom and
 * pan for three views. It also cancels or steps interactive operations and deletes pieces, points,
 * lines and poles. The lead-in and pole edits copy curFileData into curFileData_Buf before
 * changing anything; only when something changed do they set ChangeNote and call TransHisSubmit.
 * The four static comparers give ResidualClothCutOff its point order along each cut line.
 * DeleteRepeatArea drives a small state machine that waits for two chosen pieces before calling
 * RepeatAreaDelete.
 */
using System;
using System.Drawing;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        /// <summary>
        /// 辅助生成新残布线过滤条件
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        private static int X_SortCompareMintoMax(Point point1, Point point2)
        {
            // Compares by Y only, in ascending order, and returns 0 for equal Y.
            // ResidualClothCutOff uses it on odd-numbered cut lines of constant X, so their points
            // run from the MinY end toward the MaxY end.
            int num = 0;
            if (point1.Y < point2.Y)
            {
                num = -1;
            }
            else if (point1.Y > point2.Y)
            {
                num = 1;
            }
            return num;
        }

        /// <summary>
        /// 辅助生成新残布线过滤条件
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        private static int X_SortCompareMaxtoMin(Point point1, Point point2)
        {
            // Reverse of X_SortCompareMintoMax: larger Y sorts first, and equal Y gives 0. It is
            // used on even-numbered constant-X lines, so consecutive lines run in opposite
            // directions. Line i = 1 goes from MinY upward and line i = 2 from MaxY downward.
            int num = 0;
            if (point1.Y < point2.Y)
            {
                num = 1;
            }
            else if (point1.Y > point2.Y)
            {
                num = -1;
            }
            return num;
        }

        /// <summary>
        /// 辅助生成新残布线过滤条件
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        private static int Y_SortCompareMintoMax(Point point1, Point point2)
        {
            // Compares by X only, in ascending order, and returns 0 for equal X. It is used for
            // odd-numbered cut lines of constant Y, built in the second half of
            // ResidualClothCutOff.
            int num = 0;
            if (point1.X < point2.X)
            {
                num = -1;
            }
            else if (point1.X > point2.X)
            {
                num = 1;
            }
            return num;
        }

        /// <summary>
        /// 辅助生成新残布线过滤条件
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        private static int Y_SortCompareMaxtoMin(Point point1, Point point2)
        {
            // Sorts by descending X. Paired with Y_SortCompareMintoMax, it orders even-numbered
            // constant-Y lines from the MaxX end back toward MinX.
            int num = 0;
            if (point1.X < point2.X)
            {
                num = 1;
            }
            else if (point1.X > point2.X)
            {
                num = -1;
            }
            return num;
        }
        /// <summary>
        /// 生成过刀线,根据当前数据中的所有刀路生成残布线
        /// </summary>
        /// <param name="Type"></param>
        public void ResidualClothCutOff(ResidualLineType Type)
        {
            // The whole build runs under FileDataLock, so any edit that also takes the lock waits
            // until the lines are finished. With no data the method returns at once and leaves the
            // existing ResidualLines unchanged.
            lock (FileDataLock)
            {
                if (curFileData == null)//如果当前界面没有数据或窗口存在，则直接返回
                {
                    return;
                }
                // Reads the layout bounding box and the machine parameters. The Extra lengths
                // extend each cut line past the box, CutOff_XLenth and CutOff_YLenth set the
                // spacing between lines, and CutOff_MinLenth is the shortest segment that is kept.
                double MinX = curFileData.B_Rect.MinX;
                double MaxX = curFileData.B_Rect.MaxX;
                double Ylength = MachineParaList.Extra_YLength;
                double MinY = curFileData.B_Rect.MinY;
                double MaxY = curFileData.B_Rect.MaxY;
                double Xlength = MachineParaList.Extra_XLength;
                double CutOffXlength = MachineParaList.CutOff_XLenth;
                double CutOffYlength = MachineParaList.CutOff_YLenth;
                double MinCutOffLength = MachineParaList.CutOff_MinLenth;
                // CutOffTimesX and CutOffTimesY are the numbers of constant-X and constant-Y
                // lines. The loops run i from 1 up to these counts, so a count of zero or less
                // produces no lines in that direction.
                int CutOffTimesX = CaculateHelper.CutOffTimes(MaxX, MinX, CutOffXlength);
                int CutOffTimesY = CaculateHelper.CutOffTimes(MaxY, MinY, CutOffYlength);
                //生成Y方向的残布线
                AllResidualCloth newAllResidual = new AllResidualCloth();
                if (CutOffTimesX > 0)
                {
                    for (int i = 1; i <= CutOffTimesX; i++)
                    {
                        OneResidualClothLine newResidual = new OneResidualClothLine();//生成残布线
                        ResidualClothLinePoints sortpoints = new ResidualClothLinePoints();
                        //先将残布线的端点都存入点表中
                        Point newPoint1;
                        // The two end points lie Ylength beyond the layout box at both ends, so
                        // the outermost segments reach past the box.
                        newPoint1.X = MinX + i * CutOffXlength;
                        newPoint1.Y = curFileData.B_Rect.MinY - Ylength;
                        sortpoints.ResidualClothPoints.Add(newPoint1);
                        Point newPoint2;
                        newPoint2.X = MinX + i * CutOffXlength;
                        newPoint2.Y = curFileData.B_Rect.MaxY + Ylength;
                        sortpoints.ResidualClothPoints.Add(newPoint2);
                        //再取出与残布线的交点放到对应Y下的表中
                        for (int j = 0; j < curFileData.LocusList.Count; j++)
                        {
                            // Only loci whose bounding box strictly spans this X are intersected,
                            // so a line lying exactly on a box edge is skipped.
                            // X_IntercectionofLineandLoop appends the crossing points to
                            // sortpoints through the ref parameter.
                            if (MinX + i * CutOffXlength > curFileData.LocusList[j].B_Rect.MinX && MinX + i * CutOffXlength < curFileData.LocusList[j].B_Rect.MaxX)
                            {
                                X_IntercectionofLineandLoop(curFileData.LocusList[j], MinX + i * CutOffXlength, ref sortpoints);
                            }
                        }
                        //先进行点的排序,按Y的大小进行排序
                        if (i % 2 == 0)
                        {
                            // Even i sorts descending and odd i ascending, so consecutive lines
                            // alternate direction.
                            sortpoints.ResidualClothPoints.Sort(X_SortCompareMaxtoMin);
                        }
                        else
                        {
                            sortpoints.ResidualClothPoints.Sort(X_SortCompareMintoMax);
                        }
                        //再在表中将重叠的点去掉
                        if (sortpoints.ResidualClothPoints.Count >= 2)
                        {
                            //先取出取出两点连线的中点，再判断中点是否项链，项链则删除此段布线，否则在判断最短布线是否小于等于一个刀长
                            for (int j = 0; j <= sortpoints.ResidualClothPoints.Count - 2; j += 2)
                            {
                                // Points are taken in pairs (j, j + 1), and each pair is one
                                // candidate segment. If the midpoint of a pair lies inside any
                                // locus (ClickInPolygon), both points are removed. The j -= 2
                                // cancels the loop step, so the pair that shifted into index j is
                                // checked next.
                                double MidPosX = (sortpoints.ResidualClothPoints[j].X + sortpoints.ResidualClothPoints[j + 1].X) / 2;
                                double MidPosY = (sortpoints.ResidualClothPoints[j].Y + sortpoints.ResidualClothPoints[j + 1].Y) / 2;
                                for (int k = 0; k < curFileData.LocusList.Count; k++)
                                {
                                    bool ClickInloop = ClickInPolygon(curFileData.LocusList[k], MidPosX, MidPosY);
                                    if (ClickInloop)
                                    {
                                        // Calling RemoveAt(j) twice drops the point at j and then
                                        // the point that moved down into j, which was originally j
                                        // + 1.
                                        sortpoints.ResidualClothPoints.RemoveAt(j);
                                        sortpoints.ResidualClothPoints.RemoveAt(j); j -= 2;
                                        break;
                                    }
                                }
                            }
                            for (int j = 0; j <= sortpoints.ResidualClothPoints.Count - 2; j += 2)
                            {
                                // This second pass drops segments shorter than CutOff_MinLenth,
                                // comparing squared lengths so no square root is needed. With a
                                // minimum of 5, a segment from (100, 20) to (100, 23) gives 9 < 25
                                // and is removed, while (100, 20) to (100, 26) gives 36 and stays.
                                double x1 = sortpoints.ResidualClothPoints[j].X;
                                double y1 = sortpoints.ResidualClothPoints[j].Y;
                                double x2 = sortpoints.ResidualClothPoints[j + 1].X;
                                double y2 = sortpoints.ResidualClothPoints[j + 1].Y;
                                if ((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2) < MinCutOffLength * MinCutOffLength)
                                {
                                    sortpoints.ResidualClothPoints.RemoveAt(j);
                                    sortpoints.ResidualClothPoints.RemoveAt(j); j -= 2;
                                }
                            }
                        }
                        //过滤条件完成，加入到残布线组合中
                        for (int j = 0; j < sortpoints.ResidualClothPoints.Count; j += 2)
                        {
                            // Each remaining pair becomes one segment. The first pair (j = 0) and
                            // the last pair (j = Count - 2) are outer, and every pair between them
                            // is inner. With 8 points the pairs start at j = 0, 2, 4 and 6: 0 and
                            // 6 are outer, 2 and 4 inner. All keeps every pair, Outer keeps only
                            // the two end pairs and Inner only the middle ones.
                            switch (Type)
                            {
                                case ResidualLineType.All:
                                    OnePartResidualLine oneresidualpart = new OnePartResidualLine();
                                    oneresidualpart.StartPoint = sortpoints.ResidualClothPoints[j];
                                    oneresidualpart.EndPoint = sortpoints.ResidualClothPoints[j + 1];
                                    if (j > 1 && j < sortpoints.ResidualClothPoints.Count - 2)
                                        oneresidualpart.InnerOrOuter = ResidualInnerOuter.inner;
                                    else
                                        oneresidualpart.InnerOrOuter = ResidualInnerOuter.outer;

                                    // Direction is set only when a segment is added. A line whose
                                    // segments were all filtered out keeps its default Direction
                                    // but is still added to newAllResidual.
                                    newResidual.Direction = "X";
                                    newResidual.ADirResidualClothLine.Add(oneresidualpart);
                                    break;
                                case ResidualLineType.Outer:
                                    // For even j this test matches the j > 1 test used by All and
                                    // Inner, so Outer and Inner split the pairs with no overlap.
                                    if (j >= 2 && j < sortpoints.ResidualClothPoints.Count - 2)
                                        break;
                                    OnePartResidualLine oneOuterresidualpart = new OnePartResidualLine();
                                    oneOuterresidualpart.StartPoint = sortpoints.ResidualClothPoints[j];
                                    oneOuterresidualpart.EndPoint = sortpoints.ResidualClothPoints[j + 1];
                                    oneOuterresidualpart.InnerOrOuter = ResidualInnerOuter.outer;
                                    newResidual.Direction = "X";
                                    newResidual.ADirResidualClothLine.Add(oneOuterresidualpart);
                                    break;
                                case ResidualLineType.Inner:
                                    if (j > 1 && j < sortpoints.ResidualClothPoints.Count - 2)
                                    {
                                        OnePartResidualLine oneInnerresidualpart = new OnePartResidualLine();
                                        oneInnerresidualpart.StartPoint = sortpoints.ResidualClothPoints[j];
                                        oneInnerresidualpart.EndPoint = sortpoints.ResidualClothPoints[j + 1];
                                        oneInnerresidualpart.InnerOrOuter = ResidualInnerOuter.inner;
                                        newResidual.Direction = "X";
                                        newResidual.ADirResidualClothLine.Add(oneInnerresidualpart);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Every line index is added, even one with no segments.
                        // AllResidualClothLines therefore holds the constant-X lines first,
                        // followed by the constant-Y lines.
                        newAllResidual.AllResidualClothLines.Add(newResidual);
                    }
                }
                //生成X方向的残布线
                if (CutOffTimesY > 0)
                {
                    for (int i = 1; i <= CutOffTimesY; i++)
                    {
                        // Repeats the constant-X steps with the axes swapped. The line sits at Y =
                        // MinY + i * CutOffYlength, and its ends extend Xlength past the layout
                        // box. Intersections come from Y_IntercectionofLineandLoop, points are
                        // sorted by X, and segments get Direction "Y".
                        ResidualClothLinePoints sortpoints = new ResidualClothLinePoints();
                        OneResidualClothLine newResidual = new OneResidualClothLine();//生成残布线
                        Point newPoint1;
                        newPoint1.X = curFileData.B_Rect.MinX - Xlength;
                        newPoint1.Y = MinY + i * CutOffYlength;
                        sortpoints.ResidualClothPoints.Add(newPoint1);
                        Point newPoint2;
                        newPoint2.X = curFileData.B_Rect.MaxX + Xlength;
                        newPoint2.Y = MinY + i * CutOffYlength;
                        sortpoints.ResidualClothPoints.Add(newPoint2);
                        //再取出与残布线的交点放到对应Y下的表中
                        for (int j = 0; j < curFileData.LocusList.Count; j++)
                        {
                            // Strict comparison again: a locus whose box only touches this Y is
                            // not intersected.
                            if (MinY + i * CutOffYlength > curFileData.LocusList[j].B_Rect.MinY && MinY + i * CutOffYlength < curFileData.LocusList[j].B_Rect.MaxY)
                            {
                                Y_IntercectionofLineandLoop(curFileData.LocusList[j], MinY + i * CutOffYlength, ref sortpoints);
                            }
                        }
                        //先进行点的排序,按X的大小进行排序
                        if (i % 2 == 0)
                        {
                            // Odd i runs from MinX toward MaxX and even i back from MaxX, matching
                            // the back-and-forth order of the constant-X lines.
                            sortpoints.ResidualClothPoints.Sort(Y_SortCompareMaxtoMin);
                        }
                        else
                        {
                            sortpoints.ResidualClothPoints.Sort(Y_SortCompareMintoMax);
                        }
                        //再在表中将重叠的点去掉
                        if (sortpoints.ResidualClothPoints.Count >= 2)
                        {
                            //先取出取出两点连线的中点，再判断中点是否项链，项链则删除此段布线，否则在判断最短布线是否小于等于一个刀长
                            for (int j = 0; j <= sortpoints.ResidualClothPoints.Count - 2; j += 2)
                            {
                                // Same midpoint-in-locus test and in-place pair removal as the
                                // constant-X pass, with j -= 2 re-checking the shifted pair.
                                double MidPosX = (sortpoints.ResidualClothPoints[j].X + sortpoints.ResidualClothPoints[j + 1].X) / 2;
                                double MidPosY = (sortpoints.ResidualClothPoints[j].Y + sortpoints.ResidualClothPoints[j + 1].Y) / 2;
                                for (int k = 0; k < curFileData.LocusList.Count; k++)
                                {
                                    bool ClickInloop = ClickInPolygon(curFileData.LocusList[k], MidPosX, MidPosY);
                                    if (ClickInloop)
                                    {
                                        sortpoints.ResidualClothPoints.RemoveAt(j);
                                        sortpoints.ResidualClothPoints.RemoveAt(j); j -= 2;
                                        break;
                                    }
                                }
                            }
                            for (int j = 0; j <= sortpoints.ResidualClothPoints.Count - 2; j += 2)
                            {
                                double x1 = sortpoints.ResidualClothPoints[j].X;
                                double y1 = sortpoints.ResidualClothPoints[j].Y;
                                double x2 = sortpoints.ResidualClothPoints[j + 1].X;
                                double y2 = sortpoints.ResidualClothPoints[j + 1].Y;
                                // Same minimum-length test on squared distances as the constant-X
                                // pass.
                                if ((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2) < MinCutOffLength * MinCutOffLength)
                                {
                                    sortpoints.ResidualClothPoints.RemoveAt(j);
                                    sortpoints.ResidualClothPoints.RemoveAt(j); j -= 2;
                                }
                            }
                        }
                        //过滤条件完成，加入到残布线组合中
                        for (int j = 0; j < sortpoints.ResidualClothPoints.Count; j += 2)
                        {
                            switch (Type)
                            {
                                case ResidualLineType.All:
                                    OnePartResidualLine oneresidualpart = new OnePartResidualLine();
                                    oneresidualpart.StartPoint = sortpoints.ResidualClothPoints[j];
                                    oneresidualpart.EndPoint = sortpoints.ResidualClothPoints[j + 1];
                                    // Same inner/outer rule as before: only the first and last
                                    // pairs of the line are outer.
                                    if (j > 1 && j < sortpoints.ResidualClothPoints.Count - 2)
                                        oneresidualpart.InnerOrOuter = ResidualInnerOuter.inner;
                                    else
                                        oneresidualpart.InnerOrOuter = ResidualInnerOuter.outer;

                                    newResidual.Direction = "Y";
                                    newResidual.ADirResidualClothLine.Add(oneresidualpart);
                                    break;
                                case ResidualLineType.Outer:
                                    if (j >= 2 && j < sortpoints.ResidualClothPoints.Count - 2)
                                        break;
                                    OnePartResidualLine oneOuterresidualpart = new OnePartResidualLine();
                                    oneOuterresidualpart.StartPoint = sortpoints.ResidualClothPoints[j];
                                    oneOuterresidualpart.EndPoint = sortpoints.ResidualClothPoints[j + 1];
                                    oneOuterresidualpart.InnerOrOuter = ResidualInnerOuter.outer;
                                    newResidual.Direction = "Y";
                                    newResidual.ADirResidualClothLine.Add(oneOuterresidualpart);
                                    break;
                                case ResidualLineType.Inner:
                                    if (j > 1 && j < sortpoints.ResidualClothPoints.Count - 2)
                                    {
                                        OnePartResidualLine oneInnerresidualpart = new OnePartResidualLine();
                                        oneInnerresidualpart.StartPoint = sortpoints.ResidualClothPoints[j];
                                        oneInnerresidualpart.EndPoint = sortpoints.ResidualClothPoints[j + 1];
                                        oneInnerresidualpart.InnerOrOuter = ResidualInnerOuter.inner;
                                        newResidual.Direction = "Y";
                                        newResidual.ADirResidualClothLine.Add(oneInnerresidualpart);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        newAllResidual.AllResidualClothLines.Add(newResidual);
                    }
                }
                // The new set replaces the shared static ResidualLines as a whole, and CurShowMsg
                // is set to AddResidualLines.
                MainCtrl.ResidualLines = newAllResidual;
                CurShowMsg = ShowMsgEnum.AddResidualLines;
            }
            
        }
        /// <summary>
        /// 将数据中由I_V_U功能从I模式转换成的V模式进退刀还原为I模式
        /// </summary>
        public void KnifeChange_I_to_V()
        {
            // Runs without FileDataLock. The snapshot into curFileData_Buf is taken before
            // scanning, whether or not any V triple is found.
            if (curFileData == null)//如果当前界面没有数据或窗口存在，则直接返回
            {
                return;
            }
            bool HadChanged = false;
            CopyFileData(curFileData, ref curFileData_Buf);
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                {
                    // k stops two short of the end, so k + 2 is always a valid index. A V lead-in
                    // is recognised only as three consecutive points typed VCutpos_S, VCutpos_M
                    // and VCutpos_E within one sub-list.
                    for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count - 2; k++)
                    {
                        LocusPos pos1 = curFileData.LocusList[i].PosList[j].PosList[k];
                        LocusPos pos2 = curFileData.LocusList[i].PosList[j].PosList[k + 1];
                        LocusPos pos3 = curFileData.LocusList[i].PosList[j].PosList[k + 2];
                        if (pos1.Pointtype == PointType.VCutpos_S
                            && pos2.Pointtype == PointType.VCutpos_M
                            && pos3.Pointtype == PointType.VCutpos_E)
                        {
                            // The middle point moves to the midpoint of the start and end points,
                            // and its old position is kept in IVUCutPos.Pos. For example, S (0,
                            // 0), M (5, 3), E (10, 0) leaves the middle at (5, 0) with IVUCutPos
                            // (5, 3). The temporaries are needed because Pos is overwritten before
                            // IVUCutPos is set.
                            double tempX=pos2.Pos.X;
                            double tempY=pos2.Pos.Y;
                            pos2.Pos.X = (pos1.Pos.X + pos3.Pos.X) / 2;
                            pos2.Pos.Y = (pos1.Pos.Y + pos3.Pos.Y) / 2;
                            pos2.IVUCutPos.Pos.X = tempX;
                            pos2.IVUCutPos.Pos.Y = tempY;
                            // Once the middle is retyped as ICutpos, the next k, which starts at
                            // this point, cannot match the same triple again.
                            pos1.Pointtype = PointType.Locuspos;
                            pos3.Pointtype = PointType.Locuspos;
                            pos2.Pointtype = PointType.ICutpos;
                            HadChanged = true;
                        }
                    }
                }
            }
            // ChangeNote, the history submit and SelfOverlap all run only if at least one triple
            // was converted, and SelfOverlap runs last.
            if (HadChanged)
            {
                ChangeNote = true;
                TransHisSubmit();
                SelfOverlap();
            }
        }
        /// <summary>
        /// 用于对当前选中的刀路的进退刀模式进行转换（ItoV\ItoP\ItoUp\ItoDown\PtoI\VtoI\ItoA可转换模式）
        /// </summary>
        /// <param name="mode">模式转换的类型</param>
        public void KnifeChange(I_V_UCutPoint mode)
        {
            // Only loci with Choosed set are passed to NoteIVUPos, which gets the requested mode
            // and reports changes through HadChanged. A mode not listed leaves the data untouched.
            // The snapshot is taken even when nothing changes, but history is submitted only on a
            // change.
            lock (FileDataLock)
            {
                if (curFileData != null)//如果当前界面没有数据或窗口存在，则直接返回
                {
                    bool HadChanged = false;
                    CopyFileData(curFileData, ref curFileData_Buf);
                    for (int number1 = 0; number1 < curFileData.LocusList.Count; number1++)
                    {
                        if (curFileData.LocusList[number1].Choosed == true)
                        {
                            switch (mode)
                            {
                                case I_V_UCutPoint.ItoV:
                                    NoteIVUPos(curFileData.LocusList[number1], I_V_UCutPoint.ItoV, ref HadChanged);
                                    break;
                                case I_V_UCutPoint.ItoP:
                                    NoteIVUPos(curFileData.LocusList[number1], I_V_UCutPoint.ItoP, ref HadChanged);
                                    break;
                                case I_V_UCutPoint.ItoUp:
                                    NoteIVUPos(curFileData.LocusList[number1], I_V_UCutPoint.ItoUp, ref HadChanged);
                                    break;
                                case I_V_UCutPoint.ItoDown:
                                    NoteIVUPos(curFileData.LocusList[number1], I_V_UCutPoint.ItoDown, ref HadChanged);
                                    break;
                                case I_V_UCutPoint.PtoI:
                                    NoteIVUPos(curFileData.LocusList[number1], I_V_UCutPoint.PtoI, ref HadChanged);
                                    break;
                                case I_V_UCutPoint.VtoI:
                                    NoteIVUPos(curFileData.LocusList[number1], I_V_UCutPoint.VtoI, ref HadChanged);
                                    break;
                                case I_V_UCutPoint.ItoA:
                                    NoteIVUPos(curFileData.LocusList[number1], I_V_UCutPoint.ItoA, ref HadChanged);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    if (HadChanged)
                    {
                        ChangeNote = true;
                        TransHisSubmit();
                    }
                }
            }
        }
        /// <summary>
        /// 用于修改当前选中了的刀路的竖刀刀长大小(mm)
        /// </summary>
        /// <param name="ILength"></param>
        public void IDepthChange(double ILength)
        {
            // Changes only points that are chosen, belong to a chosen locus and are typed ICutpos.
            lock (FileDataLock)
            {
                if (curFileData != null)
                {
                    bool HadChanged = false;
                    CopyFileData(curFileData, ref curFileData_Buf);
                    for (int number1 = 0; number1 < curFileData.LocusList.Count; number1++)
                    {
                        if (curFileData.LocusList[number1].Choosed == true)
                        {
                            for (int number2 = 0; number2 < curFileData.LocusList[number1].PosList.Count; number2++)
                            {
                                for (int number3 = 0; number3 < curFileData.LocusList[number1].PosList[number2].PosList.Count; number3++)
                                {
                                    if (curFileData.LocusList[number1].PosList[number2].PosList[number3].Choosed == true)
                                    {
                                        if (curFileData.LocusList[number1].PosList[number2].PosList[number3].Pointtype == PointType.ICutpos)
                                        {
                                            Point IVPoint = new Point();
                                            // CaculateHelper.VLocusPoint takes the point's Pos,
                                            // its current IVUCutPos.Pos and ILength, and its
                                            // output becomes the new IVUCutPos.Pos. Pos itself is
                                            // not moved.
                                            CaculateHelper.VLocusPoint(curFileData.LocusList[number1].PosList[number2].PosList[number3].Pos, curFileData.LocusList[number1].PosList[number2].PosList[number3].IVUCutPos.Pos, ILength, out IVPoint);
                                            curFileData.LocusList[number1].PosList[number2].PosList[number3].IVUCutPos.Pos = IVPoint;
                                            HadChanged = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (HadChanged)
                    {
                        ChangeNote = true;
                        TransHisSubmit();
                    }
                }
            }
        }

        #region 放大缩小相关
        /// <summary>
        /// 整体显示
        /// </summary>
        public void WholeShow()
        {
            // Without loci the zoom and pan are left unchanged.
            if (curFileData == null || curFileData.LocusList.Count == 0)
            {   //如果没有加载数据，则直接返回
                return;
            }
            if (curFileData.LocusList.Count > 0)
            {
                // m_zoomInScale is the larger of the height and width ratios of box length to
                // pixels, with 60 pixels of height and 80 of width held back, so the box fits both
                // ways. A 1000 x 500 box in an 860 x 560 picture box gives 500 / 500 = 1 and 1000
                // / 780 ≈ 1.28, so the scale becomes 1.28.
                m_zoomInScale = (curFileData.B_Rect.Height / (PicBoxHeight - 60)) > (curFileData.B_Rect.Width / (PicBoxWidth - 80))
                                ? (curFileData.B_Rect.Height / (PicBoxHeight - 60)) : (curFileData.B_Rect.Width / (PicBoxWidth - 80));
            }
            else
                m_zoomInScale = 1;
            // The translation is half the picture box size, converted by ScreenToUser_Len, minus
            // the box centre. It is computed after the new scale has been set.
            m_transX = ScreenToUser_Len(PicBoxWidth / 2) - (curFileData.B_Rect.MaxX + curFileData.B_Rect.MinX) / 2;
            m_transY = ScreenToUser_Len(PicBoxHeight / 2) - (curFileData.B_Rect.MaxY + curFileData.B_Rect.MinY) / 2;
        }

        /// <summary>
        /// 刀路显示
        /// </summary>
        public void LocusShow()
        {
            if (curFileData == null || curFileData.LocusList.Count == 0)
            {   //如果没有加载数据，则直接返回
                return;
            }
            // The box is built from chosen loci only. The ±100000 start values are overwritten by
            // the edges of the chosen loci's boxes.
            double MaxX = -100000.0;
            double MaxY = -100000.0;
            double MinX = 100000.0;
            double MinY = 100000.0;
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (curFileData.LocusList[i].Choosed == true)
                {
                    if (curFileData.LocusList[i].B_Rect.MaxX > MaxX)
                        MaxX = curFileData.LocusList[i].B_Rect.MaxX;
                    if (curFileData.LocusList[i].B_Rect.MaxY > MaxY)
                        MaxY = curFileData.LocusList[i].B_Rect.MaxY;
                    if (curFileData.LocusList[i].B_Rect.MinX < MinX)
                        MinX = curFileData.LocusList[i].B_Rect.MinX;
                    if (curFileData.LocusList[i].B_Rect.MinY < MinY)
                        MinY = curFileData.LocusList[i].B_Rect.MinY;
                }
            }
            double Ylengh = MaxY - MinY;
            double Xlengh = MaxX - MinX;
            // Uses the same fit rule as WholeShow but with wider margins of 180 pixels of height
            // and 240 of width.
            m_zoomInScale = (Ylengh / (PicBoxHeight - 180)) > (Xlengh / (PicBoxWidth - 240))
                            ? (Ylengh / (PicBoxHeight - 180)) : (Xlengh / (PicBoxWidth - 240));

            m_transX = ScreenToUser_Len(PicBoxWidth / 2) - (MaxX + MinX) / 2;
            m_transY = ScreenToUser_Len(PicBoxHeight / 2) - (MaxY + MinY) / 2;
        }

        /// <summary>
        /// 裁床范围
        /// </summary>
        public void BedRangeShow()
        {

            // Fits the machine bed instead of the data. MacBedWidth_Y is set against the picture
            // height and MacBedHeigth_X against its width, each with an 80-pixel margin.
            m_zoomInScale = (MachineParaList.MacBedWidth_Y / (PicBoxHeight - 80)) > (MachineParaList.MacBedHeigth_X / (PicBoxWidth - 80))
                            ? (MachineParaList.MacBedWidth_Y / (PicBoxHeight - 80)) : (MachineParaList.MacBedHeigth_X / (PicBoxWidth - 80));

            // Centring on half the bed sizes treats the bed as spanning 0 to MacBedHeigth_X and 0
            // to MacBedWidth_Y.
            m_transX = ScreenToUser_Len(PicBoxWidth / 2) - MachineParaList.MacBedHeigth_X / 2.0;
            m_transY = ScreenToUser_Len(PicBoxHeight / 2) - MachineParaList.MacBedWidth_Y / 2.0;
        }
        #endregion

        #region 画出矩形框相关
        /// <summary>
        /// Stores the rectangle corners in screen pixels and sets m_drawRect. DrawRectDisable only
        /// clears the flag, so these corners stay stored until the next DrawRectEnable.
        /// </summary>
        public void DrawRectEnable(int sx, int sy, int ex, int ey)
        {
            m_rectStartX = sx;
            m_rectStartY = sy;
            m_rectEndX = ex;
            m_rectEndY = ey;
            m_drawRect = true;
        }

        public void DrawRectDisable()
        {
            m_drawRect = false;
        }
        #endregion
        #region 矢量平移旋转操作
        /// <summary>
        /// 取消当前操作
        /// </summary>
        public void CancelCurOper()
        {
            // The choose type is restored from curOperMode before curOperMode is reset to Space
            // further down, so these checks must stay ahead of that reset. DelPunch matches both
            // the Pole_Knife mapping and the pole-clearing block below.
            if (curOperMode == CurrentOperMode.Part_ChaiFen ||
                 curOperMode == CurrentOperMode.Part_TarChaiFen ||
                 curOperMode == CurrentOperMode.Part_ChangeLine ||
                 curOperMode == CurrentOperMode.Part_FanXiang ||
                 curOperMode == CurrentOperMode.Part_HeBing ||
                 curOperMode == CurrentOperMode.DelPart)
                CurChooseType = ChooseType.PartLine;
            if (curOperMode == CurrentOperMode.ZhongFen || curOperMode == CurrentOperMode.DelPoint)
                CurChooseType = ChooseType.Point;
            if (curOperMode == CurrentOperMode.AddNewPunch ||
                curOperMode == CurrentOperMode.DelPunch)
                CurChooseType = ChooseType.Pole_Knife;
            // Leaving DelPunch clears the chosen flag on every locus and on each of its poles.
            if (curOperMode == CurrentOperMode.DelPunch)
            {
                for (int i1 = 0; i1 < curFileData.LocusList.Count; i1++)
                {
                    curFileData.LocusList[i1].Choosed = false;
                    for (int j1 = 0; j1 < curFileData.LocusList[i1].PolePosList.Count; j1++)
                    {
                        curFileData.LocusList[i1].PolePosList[j1].Choosed = false;
                    }
                }
            }
            // Leaving DelI clears the chosen flags on loci, sub-lists and points. It leaves
            // m_ChoosedPointNum and m_ChoosedPieceNum as they are.
            if (curOperMode == CurrentOperMode.DelI)
            {
                for (int i1 = 0; i1 < curFileData.LocusList.Count; i1++)
                {
                    curFileData.LocusList[i1].Choosed = false;
                    for (int j1 = 0; j1 < curFileData.LocusList[i1].PosList.Count; j1++)
                    {
                        curFileData.LocusList[i1].PosList[j1].Choosed = false;
                        for (int k1 = 0; k1 < curFileData.LocusList[i1].PosList[j1].PosList.Count; k1++)
                        {
                            curFileData.LocusList[i1].PosList[j1].PosList[k1].Choosed = false;
                        }
                    }
                }
            }
            // These modes clear the same flags and also empty the chosen point and piece index
            // lists.
            if (curOperMode == CurrentOperMode.AddNewPunch ||
                curOperMode == CurrentOperMode.ZhongFen ||
                curOperMode == CurrentOperMode.Part_ChaiFen ||
                curOperMode == CurrentOperMode.Part_HeBing)
            {
                for (int i1 = 0; i1 < curFileData.LocusList.Count; i1++)
                {
                    curFileData.LocusList[i1].Choosed = false;
                    for (int j1 = 0; j1 < curFileData.LocusList[i1].PosList.Count; j1++)
                    {
                        curFileData.LocusList[i1].PosList[j1].Choosed = false;
                        for (int k1 = 0; k1 < curFileData.LocusList[i1].PosList[j1].PosList.Count; k1++)
                        {
                            curFileData.LocusList[i1].PosList[j1].PosList[k1].Choosed = false;
                        }
                    }
                }
                m_ChoosedPointNum.Clear();
                m_ChoosedPieceNum.Clear();
            }
            curOperMode = CurrentOperMode.Space;
            // For these progress states the selection is cancelled and the view reset with
            // WholeShow. Leaving PathPlanning also shows the Language.CloseManually message as a
            // modal dialog, which blocks until closed.
            if (curOperProgress == CurrentOperProgress.LineChange ||
                curOperProgress == CurrentOperProgress.InnerToOuter ||
                curOperProgress == CurrentOperProgress.OuterToInner ||
                curOperProgress == CurrentOperProgress.PathPlanning ||
                curOperProgress == CurrentOperProgress.Reverse ||
                curOperProgress == CurrentOperProgress.ChangeStartPos ||
                curOperProgress == CurrentOperProgress.Trans)
            {
                CancelChoose();
                WholeShow();
                if (curOperProgress == CurrentOperProgress.PathPlanning)
                {
                    MessageBoxMy msgbox = new MessageBoxMy();
                    msgbox.ShowText = Language.CloseManually;
                    msgbox.ReCalFormSize(true, false, false);
                    msgbox.ShowDialog();
                }
            }
            // Whatever the earlier state, progress, selection and prompt all end at their idle
            // values.
            curOperProgress = CurrentOperProgress.Space;
            CancelChoose();
            curInfo = Info.Space;
          }
        #endregion
        #region 删除操作
        /// <summary>
        /// Both DelPiece overloads delete under FileDataLock and then run SelfOverlap. This
        /// overload passes index to DeletePiece; the other calls DeletePiece's parameterless form.
        /// </summary>
        public void DelPiece(int index)
        {
            lock (FileDataLock)
            {
                DeletePiece(index);
                SelfOverlap();
            }
        }
        public void DelPiece()
        {
            lock (FileDataLock)
            {
                DeletePiece();
                SelfOverlap();
            }
        }
        /// <summary>
        /// Dispatches on CurChooseType. A type not listed deletes nothing, but SelfOverlap and the
        /// cleanup below still run.
        /// </summary>
        public void Del()
        {
            lock (FileDataLock)
            {
                switch (CurChooseType)
                {
                    case ChooseType.Piece:
                        DeletePiece();
                        break;
                    case ChooseType.Point:
                        DeletePoint();
                        break;
                    case ChooseType.PartLine:
                        DeletePartLine();
                        break;
                    case ChooseType.I_Knife:
                        DeleteKnife();
                        break;
                    case ChooseType.Pole_Knife:
                        DeletePole();
                        break;
                    default:
                        break;
                }
                SelfOverlap();
                // Cleanup after a deletion. In each chosen locus, empty sub-lists are removed as
                // the loop meets them, and ifit stays true only if no non-empty sub-list was seen.
                // In that case, including a locus with no sub-lists at all, the parameterless
                // DeletePiece is called.
                for (int i3 = 0; i3 < curFileData.LocusList.Count; i3++)
                {
                    if (curFileData.LocusList[i3].Choosed == true)
                    {
                        bool ifit = true;
                        for (int i4 = 0; i4 < curFileData.LocusList[i3].PosList.Count; i4++)
                        {
                            if (curFileData.LocusList[i3].PosList[i4].PosList.Count > 0)
                            {
                                ifit = false;
                            }
                            else
                                curFileData.LocusList[i3].PosList.RemoveAt(i4);
                        }
                        if (ifit == true)
                            DeletePiece();
                    }
                }
            }
        }

        /// <summary>
        /// 用于把当前数据中的所有定位孔删除
        /// </summary>
        public void DeleteAllPole()
        {
            lock (FileDataLock)
            {
                if (curFileData != null)//如果当前界面没有数据或窗口存在，则直接返回
                {
                    bool HadChanged = false;
                    CopyFileData(curFileData, ref curFileData_Buf);
                    for (int number1 = 0; number1 < curFileData.LocusList.Count; number1++)
                    {
                        for (int number2 = 0; number2 < curFileData.LocusList[number1].PolePosList.Count; number2++)
                        {
                            // Each RemoveAt(number2) is followed by number2--, so the index stays
                            // at 0 until the locus has no poles left. HadChanged is set if any
                            // pole existed.
                            curFileData.LocusList[number1].PolePosList.RemoveAt(number2);
                            number2--;
                            HadChanged = true;
                        }

                    }
                    if (HadChanged)
                    {
                        ChangeNote = true;
                        TransHisSubmit();
                    }
                    // CurShowMsg is set to DelPoles even when no pole was removed.
                    CurShowMsg = ShowMsgEnum.DelPoles;
                }
            }
        }
        /// <summary>
        /// 显示一个隐藏式的提示窗口
        /// </summary>
        /// <param name="msgtext">提示信息</param>
        /// <param name="posx">窗口中心在屏幕上的X坐标位置</param>
        /// <param name="posy">窗口中心在屏幕上的Y坐标位置</param>
        public static void ShowMsg(string msgtext, int posx, int posy)
        {
            // ReCalFormSize runs before Width and Height are read, so the centring uses the
            // resized window. For example, posx 500 with a width of 200 puts the left edge at 400.
            // Show is modeless, so the caller continues at once while the window stays on top.
            MsgShowOnly msg = new MsgShowOnly();
            msg.ShowText = msgtext;
            msg.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            System.Drawing.Point StartPos = new System.Drawing.Point();
            msg.ReCalFormSize();
            StartPos.X = posx - msg.Width / 2;
            StartPos.Y = posy - msg.Height / 2;
            msg.Location = StartPos;
            msg.TopMost = true;
            msg.Show();
        }

        public void DeleteRepeatArea()
        {
            lock (FileDataLock)
            {
                // Entering from any other state clears the selection and restarts the task at Non.
                // Calling again while DeleteRepeatArea is in progress keeps the task state, and
                // each call advances it by one step.
                if (curOperProgress != CurrentOperProgress.DeleteRepeatArea)//进行中时接着下一步
                {
                    CancelChoose();
                    curDeleteRepeatAreaTask = DeleteRepeatAreaTask.Non;
                }
                curOperMode = CurrentOperMode.DeleteRepeatArea;
                curOperProgress = CurrentOperProgress.DeleteRepeatArea;
                DeleteRepeatAreaTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }

        /// <summary>
        /// 用于删除重叠区的状态机
        /// </summary>
        /// <param name="x">当前的鼠标指针X坐标</param>
        /// <param name="y">当前的鼠标指针Y坐标</param>
        private void DeleteRepeatAreaTask_Run(double x, double y)
        {
            curOperProgress = CurrentOperProgress.DeleteRepeatArea;
            // One step per call. Non moves to ChooseFirstPiece and prompts for the first piece.
            switch (curDeleteRepeatAreaTask)
            {
                case DeleteRepeatAreaTask.Non:
                    curDeleteRepeatAreaTask = DeleteRepeatAreaTask.ChooseFirstPiece;
                    curInfo = Info.PutIn_DeleteRepeatAreaFirstPiece;
                    curOperMode = CurrentOperMode.Space;
                    break;
                case DeleteRepeatAreaTask.ChooseFirstPiece:
                    // Exactly one chosen locus advances to ChooseSecondPiece. Any other count
                    // clears the selection and goes back to Non, so the next call returns to
                    // ChooseFirstPiece with the same prompt.
                    if (LocusChoosedNum == 1)
                    {
                        curDeleteRepeatAreaTask = DeleteRepeatAreaTask.ChooseSecondPiece;
                        curInfo = Info.PutIn_DeleteRepeatAreaSecondPiece;
                        curOperMode = CurrentOperMode.Space;
                        curOperProgress = CurrentOperProgress.DeleteRepeatArea;
                    }
                    else
                    {
                        CancelChoose();
                        curDeleteRepeatAreaTask = DeleteRepeatAreaTask.Non;
                        curInfo = Info.PutIn_DeleteRepeatAreaFirstPiece;
                        CurChooseType = ChooseType.Piece;
                        curOperMode = CurrentOperMode.Space;
                        curOperProgress = CurrentOperProgress.DeleteRepeatArea;
                    }
                    break;
                case DeleteRepeatAreaTask.ChooseSecondPiece:
                    // With exactly two chosen loci, the state is reset to idle first, then
                    // RepeatAreaDelete runs while both pieces are still chosen. The selection is
                    // cleared only afterwards. Any other count clears the selection and goes
                    // straight back to ChooseFirstPiece.
                    if (LocusChoosedNum == 2)
                    {
                        curDeleteRepeatAreaTask = DeleteRepeatAreaTask.Non;
                        curInfo = Info.Space;
                        CurChooseType = ChooseType.Piece;
                        curOperMode = CurrentOperMode.Space;
                        curOperProgress = CurrentOperProgress.Space;
                        RepeatAreaDelete();
                        CancelChoose();
                    }
                    else
                    {
                        CancelChoose();
                        curDeleteRepeatAreaTask = DeleteRepeatAreaTask.ChooseFirstPiece;
                        curInfo = Info.PutIn_DeleteRepeatAreaFirstPiece;
                        CurChooseType = ChooseType.Piece;
                        curOperMode = CurrentOperMode.Space;
                        curOperProgress = CurrentOperProgress.DeleteRepeatArea;
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
