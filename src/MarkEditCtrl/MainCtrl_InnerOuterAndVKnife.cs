/*
 * Reads and rewrites curFileData.LocusList in place; each locus holds parts (PosList), and each
 * part holds points with a Pos and a Pointtype. IsInnerOuterline finds enclosed parts through
 * InnerOrOuterline, which sums IsIOintersect results of each point against the other parts'
 * segments. An odd sum must also pass a bounding-box containment test, and hits collect in
 * m_InnerOuterLine. RecognizeVKnife clears old V labels, then labels three-point windows whose
 * edge lengths, depth and turn angles fit the limits. PathPlanningExcute splits a part at three
 * chosen points, PartOrderChange steps through selection via curPartOrderChangeTask, and the print
 * members summarise the file.
 */
using System;
using System.Windows.Forms;

namespace MarkEditCtrl
{
    /// <summary>
    /// MarkEdit编辑器逻辑控制主类
    /// 主要包括:
    /// 1：层层盘剥算法
    /// 2：路径规划算法
    /// 3：干涉检测算法
    /// 4：长度检测算法
    /// 6：交替切割算法
    /// 7：V刀识别算法
    /// 8：加压划压识别算法
    /// 9：省略激光算法
    /// 10：编辑时，封闭曲线自相交情况
    /// 11：起切点优化算法
    /// </summary>
    public partial class MainCtrl
    {
        // 内外轮廓合并
        public void IsInnerOuterline()
        {
            // Marks enclosed parts. With no file loaded nothing happens; otherwise each qualifying
            // locus is tested and every part it reports gets AutoIOLine set to AutoInnerLine.
            if (curFileData == null)
            {
                return;
            }
            for (int Num = 0; Num < curFileData.LocusList.Count; Num++)
            {
                // A locus with a single part has no other part that could enclose it, so it is
                // skipped.
                if (curFileData.LocusList[Num].PosList.Count > 1)
                {
                    // InnerOrOuterline only appends to m_InnerOuterLine, and the entries are part
                    // indices of the current locus. It must be emptied before each call, or a
                    // stale entry would mark a part in the wrong locus.
                    m_InnerOuterLine.Clear();
                    if (InnerOrOuterline(curFileData.LocusList[Num]))
                    {
                        for (int i = 0; i < m_InnerOuterLine.Count; i++)
                        {
                            // Each entry was created from a part index of this same locus, so
                            // LocusIndex indexes PosList of the current locus here.
                            curFileData.LocusList[Num].PosList[m_InnerOuterLine[i].LocusIndex].AutoIOLine = AutoInnerOuterLine.AutoInnerLine;
                        }
                    }
                }
            }
        }
        /* 判断内外轮廓并合并
        * param locus 轮廓料片
        * return 是否存在被包围的轮廓
        */
        public bool InnerOrOuterline(OneLocus locus)
        {
            // Set once any part is found enclosed, so the method returns true exactly when at
            // least one index was added to m_InnerOuterLine.
            bool bISOuterline = false;
            for (int LocusNum = 0; LocusNum < locus.PosList.Count; LocusNum++)
            {
                // Each point of the part is tried in turn until one proves the part enclosed; the
                // break below then moves straight on to the next part.
                for (int i = 0; i < locus.PosList[LocusNum].PosList.Count; i++)
                {
                    // iceil sums the values IsIOintersect returns for this point against every
                    // segment of every other part. iSurroundedNum keeps the last part that gave a
                    // nonzero value, and that part becomes the candidate enclosing part.
                    int iceil = 0;
                    int iSurroundedNum = -1;
                    for (int j = 0; j < locus.PosList.Count; j++)
                    {
                        if (LocusNum == j)
                        {
                            continue;
                        }
                        if (locus.PosList[j].PosList.Count > 0)
                        {
                            // Segments join consecutive points k and k+1, so a part with a single
                            // point contributes no segment and no closing segment.
                            for (int k = 0; k < locus.PosList[j].PosList.Count - 1; k++)
                            {
                                int bIsIOintersect = IsIOintersect(locus.PosList[j].PosList[k].Pos, locus.PosList[j].PosList[k + 1].Pos, locus.PosList[LocusNum].PosList[i].Pos.X, locus.PosList[LocusNum].PosList[i].Pos.Y);
                                if (bIsIOintersect != 0)
                                {
                                    iceil += bIsIOintersect;
                                    iSurroundedNum = j;
                                }
                                // At the last segment, if the part's final point differs from its
                                // point 0, one more segment from the final point back to point 0
                                // is tested. An open outline is therefore counted as if it were
                                // closed.
                                if (k == locus.PosList[j].PosList.Count - 2)
                                {
                                    if (locus.PosList[j].PosList[locus.PosList[j].PosList.Count - 1].Pos.X != locus.PosList[j].PosList[0].Pos.X ||
                                        locus.PosList[j].PosList[locus.PosList[j].PosList.Count - 1].Pos.Y != locus.PosList[j].PosList[0].Pos.Y)
                                    {
                                        bIsIOintersect = IsIOintersect(locus.PosList[j].PosList[k + 1].Pos, locus.PosList[j].PosList[0].Pos, locus.PosList[LocusNum].PosList[i].Pos.X, locus.PosList[LocusNum].PosList[i].Pos.Y);
                                        if (bIsIOintersect != 0)
                                        {
                                            iceil += bIsIOintersect;
                                            iSurroundedNum = j;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Only a positive sum counts. An even sum such as 2 leaves the point as
                    // outside, and the next point is tried. An odd sum such as 1 or 3 leads to the
                    // bounding-box check.
                    if (iceil > 0)
                    {
                        if (iceil % 2 == 0)
                        {
                            continue;
                        }
                        else
                        {
                            // The parity test can pass at a single point, so the part is recorded
                            // only when its whole bounding box also lies inside the candidate's.
                            // If the box test fails, the next point of the same part is tried.
                            if (InnerOrOuterline(locus, LocusNum, iSurroundedNum))
                            {
                                m_InnerOuterLine.Add(new InnerOuterLine(LocusNum));
                                bISOuterline = true;
                                break;
                            }
                        }
                    }
                }
            }
            if (bISOuterline)
            {
                return true;
            }
            return false;
        }
        /* 判断内外轮廓并合并
        * param locus 轮廓料片
        * Num 当前料片部分序数
        * SurroundedNum 被圈的料片序数
        */
        public bool InnerOrOuterline(OneLocus locus, int Num, int SurroundedNum)
        {            
            // Both boxes are seeded from point 0 and widened by SeekPartMaxMin, so both parts need
            // at least one point. From the caller, SurroundedNum always supplied a segment and Num
            // always supplied a point.
            Point SurrounddMax = new Point { X = locus.PosList[SurroundedNum].PosList[0].Pos.X, Y = locus.PosList[SurroundedNum].PosList[0].Pos.Y };
            Point SurrounddMin = new Point { X = locus.PosList[SurroundedNum].PosList[0].Pos.X, Y = locus.PosList[SurroundedNum].PosList[0].Pos.Y };
            Point CurrentMax = new Point { X = locus.PosList[Num].PosList[0].Pos.X, Y = locus.PosList[Num].PosList[0].Pos.Y };
            Point CurrentMin = new Point { X = locus.PosList[Num].PosList[0].Pos.X, Y = locus.PosList[Num].PosList[0].Pos.Y };
            SeekPartMaxMin(locus.PosList[SurroundedNum], ref SurrounddMax, ref SurrounddMin);
            SeekPartMaxMin(locus.PosList[Num], ref CurrentMax, ref CurrentMin);                      
            // The test is inclusive on all four sides. A current box (2,2)-(5,5) inside
            // (0,0)-(10,10) gives true, and two identical boxes also give true. Any coordinate
            // past an edge gives false.
            if (CurrentMax.X <= SurrounddMax.X && CurrentMax.Y <= SurrounddMax.Y && CurrentMin.X >= SurrounddMin.X && CurrentMin.Y >= SurrounddMin.Y)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Widens the caller-seeded Max and Min in place to cover the part's points. The loop stops
        /// before the last point, so that point never enters the box.
        /// </summary>
        private void SeekPartMaxMin(OnePosList poslist, ref Point Max, ref Point Min)
        {
            for (int k = 0; k < poslist.PosList.Count - 1; k++)
            {
                if (poslist.PosList[k].Pos.X >= Max.X)
                {
                    Max.X = poslist.PosList[k].Pos.X;
                }
                if (poslist.PosList[k].Pos.X <= Min.X)
                {
                    Min.X = poslist.PosList[k].Pos.X;
                }
                if (poslist.PosList[k].Pos.Y >= Max.Y)
                {
                    Max.Y = poslist.PosList[k].Pos.Y;
                }
                if (poslist.PosList[k].Pos.Y <= Min.Y)
                {
                    Min.Y = poslist.PosList[k].Pos.Y;
                }
            }           
        }


        
        // 检测料片宽度是都超过机床宽度
        private void CheckPieceLength()
        {
            
            // m_PartNum is rebuilt on each call. Afterwards it holds the index of every locus
            // whose bounding-box width exceeds MachineParaList.MacBedHeigth_X; a width exactly
            // equal to it is not recorded.
            m_PartNum.Clear();
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (curFileData.LocusList[i].B_Rect.Width > MachineParaList.MacBedHeigth_X)
                {
                    m_PartNum.Add(new PartNum(i));
                }
            }
            // A single modal prompt covers the whole file, however many loci were recorded, and
            // the method waits until it is closed.
            if (m_PartNum.Count > 0)
            {
                MessageBoxMy MyMessageBox = new MessageBoxMy();
                MyMessageBox.ShowText = Language.PromptChangeLine;
                MyMessageBox.ReCalFormSize(true, false, false);
                MyMessageBox.ShowDialog();
            }
        }

        /* 识别V刀算法
        * param VWidthMax V刀折弯宽最大范围
        * VWidthMin V刀折弯宽最小范围
        * VDepthMax V刀折弯高最大范围
        * VDepthMin V刀折弯高最小范围
        * return  none
        * 2011-12-09
        */
        public void RecognizeVKnife(float VWidthMax, float VWidthMin, float VDepthMax, float VDepthMin)
        {
            // Each limit is the slant side of a V built from half its width and its depth. Width
            // 10 and depth 5 give sqrt(25 + 25) ≈ 7.07; width 4 and depth 2 give sqrt(4 + 4) ≈
            // 2.83. Both V edges must fall strictly between the two limits.
            double LengthMax = Math.Sqrt(0.25 * VWidthMax * VWidthMax + VDepthMax * VDepthMax);
            double LengthMin = Math.Sqrt(0.25 * VWidthMin * VWidthMin + VDepthMin * VDepthMin);

            if (curFileData == null)
            {
                return;
            }
            // The first pass resets every earlier V label to Locuspos, so a run with new limits
            // leaves no labels from a previous run.
            for (int Locus = 0; Locus < curFileData.LocusList.Count; Locus++)
            {
                for (int PosList = 0; PosList < curFileData.LocusList[Locus].PosList.Count; PosList++)
                {
                    for (int Pos = 0; Pos < curFileData.LocusList[Locus].PosList[PosList].PosList.Count; Pos++)
                    {
                        if (curFileData.LocusList[Locus].PosList[PosList].PosList[Pos].Pointtype == PointType.VCutpos_S ||
                            curFileData.LocusList[Locus].PosList[PosList].PosList[Pos].Pointtype == PointType.VCutpos_E ||
                            curFileData.LocusList[Locus].PosList[PosList].PosList[Pos].Pointtype == PointType.VCutpos_M)
                        {
                            curFileData.LocusList[Locus].PosList[PosList].PosList[Pos].Pointtype = PointType.Locuspos;
                        }
                    }
                }
            }
            for (int Locus = 0; Locus < curFileData.LocusList.Count; Locus++)
            {
                for (int PosList = 0; PosList < curFileData.LocusList[Locus].PosList.Count; PosList++)
                {
                    // Each window of three consecutive points Pos, Pos+1 and Pos+2 is a candidate
                    // V with Pos+1 as its tip. Stopping at Count - 2 keeps Pos+2 inside the list.
                    for (int Pos = 0; Pos < curFileData.LocusList[Locus].PosList[PosList].PosList.Count - 2; Pos++)
                    {
                        double Dis1 = Dis(curFileData.LocusList[Locus].PosList[PosList].PosList[Pos].Pos, curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 1].Pos);
                        double Dis2 = Dis(curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 1].Pos, curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 2].Pos);
                        if (Dis1 < LengthMax && Dis1 > LengthMin)
                        {
                            if (Dis2 < LengthMax && Dis2 > LengthMin)
                            {
                                // The two edges must also be nearly equal, differing by less than
                                // 0.5 in coordinate units. Lengths 5.0 and 5.3 pass; 5.0 and 5.6
                                // do not.
                                if (Math.Abs(Dis1 - Dis2) < 0.5)
                                {
                                    // disMM is the distance from the tip to the midpoint of Pos
                                    // and Pos+2, which for two equal edges is the depth of the V.
                                    double disMM = Dis(new Point { X = 0.5 * (curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 2].Pos.X + curFileData.LocusList[Locus].PosList[PosList].PosList[Pos].Pos.X), Y = 0.5 * (curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 2].Pos.Y + curFileData.LocusList[Locus].PosList[PosList].PosList[Pos].Pos.Y) }, curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 1].Pos);
                                    // The depth bounds here are inclusive, while the edge-length
                                    // bounds above are strict. Pos > 0 is required because the
                                    // angle check needs the point before Pos to form the incoming
                                    // edge.
                                    if (disMM <= VDepthMax && disMM >= VDepthMin && Pos > 0)
                                    {
                                        // Angles are in radians, from the steepest and flattest
                                        // allowed edge slopes. With widths 4..10 and depths 2..5,
                                        // maxDegree = atan(10/4) ≈ 1.190 and minDegree =
                                        // atan(4/10) ≈ 0.381.
                                        double maxDegree = Math.Atan(2 * VDepthMax / VWidthMin);
                                        double minDegree = Math.Atan(2 * VDepthMin / VWidthMax);
                                        double AngeleA = 0;
                                        double AngeleB = 0;
                                        // AngeleA is the turn from the incoming edge (Pos-1 to
                                        // Pos) into the first V edge. AngeleB is the turn from the
                                        // second V edge into the following edge (Pos+2 to Pos+3).
                                        if (Pos != curFileData.LocusList[Locus].PosList[PosList].PosList.Count - 3)
                                        {
                                            #region      计算角度
                                            SolvingAngle(curFileData.LocusList[Locus].PosList[PosList].PosList[Pos - 1].Pos, curFileData.LocusList[Locus].PosList[PosList].PosList[Pos].Pos, curFileData.LocusList[Locus].PosList[PosList].PosList[Pos].Pos, curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 1].Pos, ref AngeleA);
                                            SolvingAngle(curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 1].Pos, curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 2].Pos, curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 2].Pos, curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 3].Pos, ref AngeleB);
                                        #endregion
                                        }
                                        else
                                        {
                                            // When Pos+2 is the last point there is no Pos+3, so
                                            // point 1 serves as the end of the following edge,
                                            // continuing the path from its end into its start.
                                            SolvingAngle(curFileData.LocusList[Locus].PosList[PosList].PosList[Pos - 1].Pos, curFileData.LocusList[Locus].PosList[PosList].PosList[Pos].Pos, curFileData.LocusList[Locus].PosList[PosList].PosList[Pos].Pos, curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 1].Pos, ref AngeleA);
                                            SolvingAngle(curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 1].Pos, curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 2].Pos, curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 2].Pos, curFileData.LocusList[Locus].PosList[PosList].PosList[1].Pos, ref AngeleB);
                                        }

                                        // Both turns must lie inside the inclusive range; a
                                        // right-angle turn of about 1.571 exceeds 1.190 and
                                        // rejects the window. The scan then resumes at Pos+1, so
                                        // an overlapping later window can relabel these points.
                                        if (AngeleA >= minDegree && AngeleA <= maxDegree && AngeleB >= minDegree && AngeleB <= maxDegree)
                                        {
                                            curFileData.LocusList[Locus].PosList[PosList].PosList[Pos].Pointtype = PointType.VCutpos_S;
                                            curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 1].Pointtype = PointType.VCutpos_M;
                                            curFileData.LocusList[Locus].PosList[PosList].PosList[Pos + 2].Pointtype = PointType.VCutpos_E;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }
        /* 计算夹角
        * param FirstPos 第一个点坐标值
        * SecondPos 第二个点坐标值
        * ThirdPos 第三个点坐标值
        * ForthPos 第四个点坐标值
        * return Angle 输出的角度值
        * 2011-12-09
        */
        private void SolvingAngle(Point FirstPos, Point SecondPos, Point ThirdPos, Point ForthPos, ref double Angle)
        {
            // Returns the angle between vectors Second-First and Forth-Third as acos of their
            // normalised dot product, in 0 to π radians; (1,0) and (0,1) give π/2. A zero-length
            // vector gives 0/0, so Angle becomes NaN and every range comparison in RecognizeVKnife
            // fails.
            Angle = Math.Acos(((SecondPos.X - FirstPos.X) * (ForthPos.X - ThirdPos.X) + (SecondPos.Y - FirstPos.Y) * (ForthPos.Y - ThirdPos.Y)) / (Math.Sqrt((SecondPos.X - FirstPos.X) * (SecondPos.X - FirstPos.X) + (SecondPos.Y - FirstPos.Y) * (SecondPos.Y - FirstPos.Y)) * Math.Sqrt((ForthPos.X - ThirdPos.X) * (ForthPos.X - ThirdPos.X) + (ForthPos.Y - ThirdPos.Y) * (ForthPos.Y - ThirdPos.Y))));
        }

        
        /* 轮廓改变激光开始点的路径
        */
        public void PathPlanningExcute()
        {
            // Uses m_ChoosedPieceNum[0] for the locus and entries 0, 1 and 2 of m_ChoosedPointNum
            // for the points. All three points are read from the part named by the first point's
            // PartIndex. With fewer entries the list indexing throws.
            if (curFileData == null)
            {
                return;
            }
            for (int LocusNum = 0; LocusNum < curFileData.LocusList.Count; LocusNum++)
            {
                // Only the selected locus is edited, and every case ends with break, so at most
                // one rearrangement runs. If two point indices are equal, no case matches and the
                // data stays unchanged, but the clean-up after the loop still runs.
                if (LocusNum == m_ChoosedPieceNum[0].LocusIndex)
                {
                    int iChoosedPart = m_ChoosedPointNum[0].PartIndex;
                    // OriginalPosnum is the part's point count before any removal; several loops
                    // below compare the shrinking Count against it to know when to stop.
                    int OriginalPosnum = curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count;
                    #region 从0到1到2  正序

                    // Trace with 10 points (0..9) and points 0, 1 and 2 at 2, 5 and 7. PosList1
                    // becomes 2,1,0,9,8,7,6,5, running from point 0 backwards round the end,
                    // through point 2, to point 1. The part keeps 2,3,4,5.
                    if (m_ChoosedPointNum[0].PointIndex < m_ChoosedPointNum[1].PointIndex && m_ChoosedPointNum[1].PointIndex < m_ChoosedPointNum[2].PointIndex)
                    {
                        OnePosList PosList1 = new OnePosList();
                        // Removing at i and then decrementing keeps reading the new front, and
                        // each removed point is pushed to the front of PosList1, so it builds
                        // reversed. Once PointIndex points are gone, the original point 0 is
                        // copied to the front too, giving 2,1,0 in the trace.
                        for (int i = 0; i < m_ChoosedPointNum[0].PointIndex; i++)
                        {
                            LocusPos LocusPosData = new LocusPos();
                            CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                            PosList1.PosList.Insert(0, LocusPosData);
                            curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.RemoveAt(i);
                            i--;
                            if (curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count == OriginalPosnum - m_ChoosedPointNum[0].PointIndex)
                            {
                                LocusPosData = new LocusPos();
                                CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i + 1], LocusPosData);
                                PosList1.PosList.Insert(0, LocusPosData);
                                break;
                            }
                        }
                        // Indices are now shifted down by point 0's index, so j starts just after
                        // the original point 1. Each pass removes that point and inserts it at
                        // PointIndex + 1 in PosList1, reversing them. When Count equals j, the
                        // part holds only point 0 through point 1, and the original point 1 is
                        // appended as the end.
                        for (int j = m_ChoosedPointNum[1].PointIndex - m_ChoosedPointNum[0].PointIndex + 1; j < m_ChoosedPointNum[2].PointIndex; j++)
                        {
                            LocusPos LocusPosData = new LocusPos();
                            if (curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count == j)
                            {
                                CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[m_ChoosedPointNum[1].PointIndex - m_ChoosedPointNum[0].PointIndex], LocusPosData);
                                PosList1.PosList.Add(LocusPosData);
                                break;
                            }
                            CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[j], LocusPosData);
                            PosList1.PosList.Insert(m_ChoosedPointNum[0].PointIndex + 1, LocusPosData);
                            curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.RemoveAt(j);
                            j--;
                        }
                        // The new part goes into the locus at index CutOrder - 1.
                        curFileData.LocusList[LocusNum].PosList.Insert(CutOrder - 1, PosList1);

                        break;
                    }
                    #endregion
                    #region 从0到2到1

                    // Trace with 10 points and points 0, 2 and 1 at 2, 4 and 6. PosList1 becomes
                    // 2,3,4,5,6, running from point 0 forwards through point 2 to point 1.
                    // PosList2 gets 6,7,8,9 and the part is cut to 0,1,2.
                    if (m_ChoosedPointNum[0].PointIndex < m_ChoosedPointNum[2].PointIndex && m_ChoosedPointNum[2].PointIndex < m_ChoosedPointNum[1].PointIndex)
                    {
                        OnePosList PosList1 = new OnePosList();
                        // Points after point 0 are removed one at a time from the same index and
                        // appended. Once Count shows that every point strictly between point 0 and
                        // point 1 is gone, the original point 0 is put in front and the original
                        // point 1 appended, so both ends stay shared with the rest of the contour.
                        for (int i = m_ChoosedPointNum[0].PointIndex + 1; i < m_ChoosedPointNum[1].PointIndex; i++)/*第2，移到0+1*/
                        {
                            LocusPos LocusPosData = new LocusPos();                            
                            if (curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count == OriginalPosnum - (m_ChoosedPointNum[1].PointIndex - m_ChoosedPointNum[0].PointIndex - 1))
                            {
                                CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i - 1], LocusPosData);
                                PosList1.PosList.Insert(0, LocusPosData);
                                LocusPosData = new LocusPos();
                                CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                                PosList1.PosList.Add(LocusPosData);
                                break;
                            }
                            CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                            PosList1.PosList.Add(LocusPosData);

                            curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.RemoveAt(i);
                            i--;
                        }
                        OnePosList PosList2 = new OnePosList();
                        // PosList2 copies everything after point 0's index, which now begins at
                        // the original point 1. The next loop removes that same range, so the part
                        // ends at point 0.
                        for (int i = m_ChoosedPointNum[0].PointIndex + 1; i < curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count; i++)/*第3，从0到移至最后*/
                        {
                            LocusPos LocusPosData = new LocusPos();
                            CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                            PosList2.PosList.Add(LocusPosData);

                        }
                        for (int i = m_ChoosedPointNum[0].PointIndex + 1; i < curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count; i++)
                        {
                            curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.RemoveAt(i);
                            i--;
                        }
                        OnePosList PosList3 = new OnePosList();
                        for (int i = 0; i < curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count; i++)
                        {
                            LocusPos LocusPosData = new LocusPos();
                            CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                            PosList3.PosList.Add(LocusPosData);
                        }
                        // If PosList2 ends where the trimmed part begins, CombineTwoPart(PosList3,
                        // PosList2) is called and PosList3 replaces the part at index 0. Otherwise
                        // PosList2 is inserted at index 0 ahead of the trimmed part.
                        if (PosList2.PosList[PosList2.PosList.Count - 1].Pos.X == curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[0].Pos.X &&
                            PosList2.PosList[PosList2.PosList.Count - 1].Pos.Y == curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[0].Pos.Y)
                        {
                            CombineTwoPart(PosList3, PosList2);
                            curFileData.LocusList[LocusNum].PosList.RemoveAt(iChoosedPart);
                            curFileData.LocusList[LocusNum].PosList.Insert(0, PosList3);
                        }
                        else
                            curFileData.LocusList[LocusNum].PosList.Insert(0, PosList2);

                        // This insertion comes after the index-0 insertion above, so CutOrder - 1
                        // counts positions in a list that already includes it.
                        curFileData.LocusList[LocusNum].PosList.Insert(CutOrder - 1, PosList1);

                        break;
                    }
                    #endregion
                    #region 从1到0到2  倒序

                    if (m_ChoosedPointNum[1].PointIndex < m_ChoosedPointNum[0].PointIndex && m_ChoosedPointNum[0].PointIndex < m_ChoosedPointNum[2].PointIndex)
                    {
                        OnePosList PosList1 = new OnePosList();
                        // PosList1 takes point 0 and every point after it, in order. Point 0 stays
                        // in the part while the later points are removed, so the part then ends at
                        // point 0's index.
                        for (int i = m_ChoosedPointNum[0].PointIndex; i < curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count; i++)
                        {
                            LocusPos LocusPosData = new LocusPos();
                            CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                            PosList1.PosList.Add(LocusPosData);
                            if (i != m_ChoosedPointNum[0].PointIndex)
                            {
                                curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.RemoveAt(i);
                                i--;
                            }
                        }
                        for (int i = 1; i <= m_ChoosedPointNum[1].PointIndex; i++)
                        {
                            LocusPos LocusPosData = new LocusPos();
                            CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                            PosList1.PosList.Add(LocusPosData);
                            if (curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count == m_ChoosedPointNum[0].PointIndex + 1)
                            {
                                curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.RemoveAt(0);
                                break;
                            }
                            curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.RemoveAt(i);
                            i--;

                        }
                        curFileData.LocusList[LocusNum].PosList.Insert(CutOrder - 1, PosList1);

                        break;
                    }
                    #endregion
                    #region 从1到2到0

                    // Trace with 10 points and points 1, 2 and 0 at 2, 4 and 6. PosList1 becomes
                    // 2,3,4,5,6, running from point 1 forwards through point 2 to point 0.
                    // PosList2 gets 6,7,8,9 and the part is cut to 0,1,2.
                    if (m_ChoosedPointNum[1].PointIndex < m_ChoosedPointNum[2].PointIndex && m_ChoosedPointNum[2].PointIndex < m_ChoosedPointNum[0].PointIndex)
                    {
                        OnePosList PosList1 = new OnePosList();
                        // Same removal pattern as the 0-2-1 case with points 0 and 1 swapped: the
                        // Count test fires once every point strictly between them is removed, and
                        // then both end points are copied in.
                        for (int i = m_ChoosedPointNum[1].PointIndex + 1; i < m_ChoosedPointNum[0].PointIndex; i++)/* 第2，移到0+1*/
                        {
                            LocusPos LocusPosData = new LocusPos();
                            if (curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count == OriginalPosnum - (m_ChoosedPointNum[0].PointIndex - m_ChoosedPointNum[1].PointIndex) + 1)
                            {
                                LocusPosData = new LocusPos();
                                CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i - 1], LocusPosData);
                                PosList1.PosList.Insert(0, LocusPosData);
                                LocusPosData = new LocusPos();
                                CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                                PosList1.PosList.Add(LocusPosData);
                                break;
                            }
                            CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                            PosList1.PosList.Add(LocusPosData);

                            curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.RemoveAt(i);
                            i--;
                        }
                        OnePosList PosList2 = new OnePosList();
                        for (int i = m_ChoosedPointNum[1].PointIndex + 1; i < curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count; i++)/*第3，从0到移至最后*/
                        {
                            LocusPos LocusPosData = new LocusPos();
                            CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                            PosList2.PosList.Add(LocusPosData);
                        }
                        // Inserting PosList2 at index 0 shifts the chosen part one place, so
                        // iChoosedPart is incremented before the part is trimmed to end at point
                        // 1's index.
                        curFileData.LocusList[LocusNum].PosList.Insert(0, PosList2);
                        iChoosedPart = iChoosedPart + 1;
                        for (int i = m_ChoosedPointNum[1].PointIndex + 1; i < curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count; i++)
                        {
                            curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.RemoveAt(i);
                            i--;
                        }
                        curFileData.LocusList[LocusNum].PosList.Insert(CutOrder - 1, PosList1);

                        break;
                    }
                    #endregion
                    #region 从2到0到1

                    // Trace with 10 points and points 2, 0 and 1 at 2, 4 and 7. PosList1 gets
                    // 0,1,2,3,4 and PosList2 gets 7,8,9, and both then go to CombineTwoPart. The
                    // part keeps 4,5,6,7.
                    if (m_ChoosedPointNum[2].PointIndex < m_ChoosedPointNum[0].PointIndex && m_ChoosedPointNum[0].PointIndex < m_ChoosedPointNum[1].PointIndex)
                    {
                        OnePosList PosList1 = new OnePosList();
                        // The front point is removed and appended repeatedly. Once Count has
                        // dropped by point 0's index, the new front (the original point 0) is
                        // appended and the loop stops. When point 2 has index 0, the loop body
                        // never runs.
                        for (int i = 0; i < m_ChoosedPointNum[2].PointIndex; i++)/*第1，移到（1-2）尾部*/
                        {
                            LocusPos LocusPosData = new LocusPos();
                            if (curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count == OriginalPosnum - m_ChoosedPointNum[0].PointIndex)
                            {
                                CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                                PosList1.PosList.Add(LocusPosData);
                                break;
                            }
                            CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                            PosList1.PosList.Add(LocusPosData);
                            curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.RemoveAt(i);
                            i--;
                        }
                        OnePosList PosList2 = new OnePosList();
                        // Indices are shifted down by point 0's index, so i starts just after the
                        // original point 1. Points are appended and removed until Count equals i;
                        // the original point 1 is then put in front, so PosList2 runs from point 1
                        // to the end.
                        for (int i = m_ChoosedPointNum[1].PointIndex - m_ChoosedPointNum[0].PointIndex + 1; i <= m_ChoosedPointNum[1].PointIndex; i++)
                        {
                            LocusPos LocusPosData = new LocusPos();
                            if (curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count == i)
                            {
                                CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i - 1], LocusPosData);
                                PosList2.PosList.Insert(0, LocusPosData);
                                break;
                            }
                            CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                            PosList2.PosList.Add(LocusPosData);
                            curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.RemoveAt(i);
                            i--;
                        }
                        // PosList1 and PosList2 are passed to CombineTwoPart, and PosList1 is then
                        // inserted as the new part.
                        CombineTwoPart(PosList1, PosList2);
                        curFileData.LocusList[LocusNum].PosList.Insert(CutOrder - 1, PosList1);

                        break;
                    }
                    #endregion
                    #region 从2到1到0

                    // Trace with 10 points and points 2, 1 and 0 at 1, 3 and 6. PosList1 gets
                    // 0,1,2,3 and PosList2 gets 6,7,8,9, and the part keeps 3,4,5,6. The loops
                    // match the previous case with points 0 and 1 swapped.
                    if (m_ChoosedPointNum[2].PointIndex < m_ChoosedPointNum[1].PointIndex && m_ChoosedPointNum[1].PointIndex < m_ChoosedPointNum[0].PointIndex)
                    {
                        OnePosList PosList1 = new OnePosList();
                        for (int i = 0; i < m_ChoosedPointNum[1].PointIndex; i++)
                        {
                            LocusPos LocusPosData = new LocusPos();
                            if (curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count == OriginalPosnum - m_ChoosedPointNum[1].PointIndex)
                            {
                                CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                                PosList1.PosList.Add(LocusPosData);
                                break;
                            }
                            CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                            PosList1.PosList.Add(LocusPosData);
                            curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.RemoveAt(i);
                            i--;
                        }
                        OnePosList PosList2 = new OnePosList();
                        for (int i = m_ChoosedPointNum[0].PointIndex - m_ChoosedPointNum[1].PointIndex + 1; i <= m_ChoosedPointNum[0].PointIndex; i++)
                        {
                            LocusPos LocusPosData = new LocusPos();
                            if (curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.Count == i)
                            {
                                CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i - 1], LocusPosData);
                                PosList2.PosList.Insert(0, LocusPosData);
                                break;
                            }
                            CopyPosData(curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList[i], LocusPosData);
                            PosList2.PosList.Add(LocusPosData);
                            curFileData.LocusList[LocusNum].PosList[iChoosedPart].PosList.RemoveAt(i);
                            i--;
                        }
                        CombineTwoPart(PosList1, PosList2);
                        curFileData.LocusList[LocusNum].PosList.Insert(CutOrder - 1, PosList1);
                        break;
                    }
                    #endregion
                }
            }
            // Whichever case ran, or none, TransHisSubmit runs next. The point and piece
            // selections are then cancelled, with CurChooseType set before each CancelChoose call
            // so each call runs under that type. The view is redrawn, and info, mode and progress
            // return to Space.
            TransHisSubmit();
            CurChooseType = ChooseType.Point;
            CancelChoose();
            CurChooseType = ChooseType.Piece;
            CancelChoose();
            WholeShow();
            curInfo = Info.Space;
            curOperMode = CurrentOperMode.Space;
            curOperProgress = CurrentOperProgress.Space;
        }
        
 

        #region 料片细节编辑调序

        /* 料片部分调序
        */
        public void PartOrderChange()
        {
            // The whole step runs under FileDataLock; the early return on a missing file also
            // releases the lock.
            lock (FileDataLock)
            {
                if (curFileData == null)
                {
                    return;
                }
                curOperMode = CurrentOperMode.PartOrderChange;
                // One piece with one point goes straight to SelectPoint. One piece with several
                // points or none goes to ChooseNum, and no piece restarts at Non. Two or more
                // pieces leave curPartOrderChangeTask as it was.
                if (m_ChoosedPieceNum.Count == 1 && m_ChoosedPointNum.Count == 1)
                {
                    curPartOrderChangeTask = PartOrderChangeTask.SelectPoint;
                }
                else if (m_ChoosedPieceNum.Count == 1 && m_ChoosedPointNum.Count >= 1)
                {
                    curPartOrderChangeTask = PartOrderChangeTask.ChooseNum;
                }
                else if (m_ChoosedPieceNum.Count == 1)
                {
                    curPartOrderChangeTask = PartOrderChangeTask.ChooseNum;
                }
                else if (m_ChoosedPieceNum.Count == 0)
                {
                    curPartOrderChangeTask = PartOrderChangeTask.Non;
                }
                // The current mouse position is converted to user coordinates before the task step
                // runs.
                PartOrderChangeTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }
        /// <summary>
        /// Non prompts for a piece, ChooseNum checks the piece and moves on to point choosing, and
        /// SelectPoint hands a single chosen point to InnerToOuterLine. Every branch sets
        /// curOperMode back to Space, so each PartOrderChange call sets it anew.
        /// </summary>
        private void PartOrderChangeTask_Run(double x, double y)
        {
            curOperProgress = CurrentOperProgress.PartOrderChange;
            switch (curPartOrderChangeTask)
            {
                case PartOrderChangeTask.Non:
                    {
                        curPartOrderChangeTask = PartOrderChangeTask.ChooseNum;
                        curInfo = Info.PutIn_ConversePiece;
                        CurChooseType = ChooseType.Piece;
                        curOperMode = CurrentOperMode.Space;
                        break;
                    }
                case PartOrderChangeTask.ChooseNum:
                    {
                        // A piece is accepted only when exactly one is chosen and it has more than
                        // one part. A single-part piece is refused, and the task resets to Non
                        // with the selections cancelled.
                        if (LocusChoosedNum == 1)
                        {
                            if (LocusChosenMaxPartNum > 1)
                            {
                                curPartOrderChangeTask = PartOrderChangeTask.SelectPoint;
                                curInfo = Info.PutIn_InnerToOuterSelectPos;
                                CurChooseType = ChooseType.Point;
                                curOperMode = CurrentOperMode.Space;
                                LocusShow();
                            }
                            else
                            {
                                MessageBoxMy MyMessageBox = new MessageBoxMy();
                                MyMessageBox.ShowText = Language.OperationMeaningless;
                                MyMessageBox.ReCalFormSize(true, false, false);
                                MyMessageBox.ShowDialog();
                                curPartOrderChangeTask = PartOrderChangeTask.Non;
                                curOperMode = CurrentOperMode.Space;
                                CurChooseType = ChooseType.Piece;
                                curInfo = Info.Space;
                                curOperProgress = CurrentOperProgress.Space;
                                CancelChoose();
                            }
                        }
                        else
                        {
                            // Any other piece count clears the piece selection and stays in
                            // ChooseNum so a piece can be chosen again.
                            MessageBoxMy MyMessageBox = new MessageBoxMy();
                            MyMessageBox.ShowText = Language.SelectPiece;
                            MyMessageBox.ReCalFormSize(true, false, false);
                            MyMessageBox.ShowDialog();
                            CancelChoose();
                            m_ChoosedPieceNum.Clear();
                            curPartOrderChangeTask = PartOrderChangeTask.ChooseNum;
                            curInfo = Info.PutIn_ConversePiece;
                            CurChooseType = ChooseType.Piece;
                            curOperMode = CurrentOperMode.Space;
                        }
                        break;
                    }
                case PartOrderChangeTask.SelectPoint:
                    {
                        if (PointChoosedNum == 1)
                        {
                            // All state is reset to Space with piece choosing before
                            // InnerToOuterLine runs.
                            curPartOrderChangeTask = PartOrderChangeTask.Non;
                            curOperMode = CurrentOperMode.Space;
                            CurChooseType = ChooseType.Piece;
                            curInfo = Info.Space;
                            curOperProgress = CurrentOperProgress.Space;
                            InnerToOuterLine();
                        }
                        else
                        {
                            // With no point or several points chosen, the point selection is
                            // cleared and the task stays in SelectPoint.
                            MessageBoxMy MyMessageBox = new MessageBoxMy();
                            MyMessageBox.ShowText = Language.ReselectPos;
                            MyMessageBox.ReCalFormSize(true, false, false);
                            MyMessageBox.ShowDialog();
                            CancelChoose();
                            m_ChoosedPointNum.Clear();
                            curPartOrderChangeTask = PartOrderChangeTask.SelectPoint;
                            curInfo = Info.PutIn_InnerToOuterSelectPos;
                            CurChooseType = ChooseType.Point;
                            curOperMode = CurrentOperMode.Space;
                        }
                        break;
                    }
            }
        }
        #endregion

        #region 打印预览

        /// <summary>
        /// Returns the text after the last backslash or slash of FileName, so a\b/c gives c; a name
        /// without separators comes back whole.
        /// </summary>
        public string Print_FileName
        {
            get
            {
                if (curFileData != null)
                {
                    string path = curFileData.FileName;
                    string[] paths = path.Split('\\', '/');
                    if (paths.Length != 0)
                    {
                        return paths[paths.Length - 1];
                    }
                    return "";

                }
                else
                {
                    return "";
                }
            }
        }
        public string Print_Width
        {
            get
            {
                if (curFileData != null)
                {
                    // The bounding-box width divided by 10, with two decimals in the current
                    // culture's format: 1234 gives 123.40. Height and circumference below use the
                    // same scaling.
                    return (curFileData.B_Rect.Width / 10.0).ToString("0.00");
                }
                else
                {
                    return "";
                }
            }
        }
        public string Print_Height
        {
            get
            {
                if (curFileData != null)
                {
                    return (curFileData.B_Rect.Height / 10.0).ToString("0.00");
                }
                else
                {
                    return "";
                }
            }
        }
        public string Print_PieceNum
        {
            get
            {
                if (curFileData != null)
                {
                    return curFileData.LocusList.Count.ToString();
                }
                else
                {
                    return "";
                }
            }
        }
        public string Print_Utilization
        {
            get
            {
                if (curFileData != null)
                {
                    // Sum of all loci areas as a percentage of the file's bounding-box area: areas
                    // totalling 5000 in a 100 by 100 box give 50.00. A zero width or height makes
                    // the double division yield infinity or NaN instead of throwing.
                    double TotalArea = 0;
                    double dArea = 0;
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        TotalArea += curFileData.LocusList[i].Area;
                    }
                    dArea = TotalArea * 100 / (curFileData.B_Rect.Width * curFileData.B_Rect.Height);
                    return dArea.ToString("0.00");
                }
                else
                {
                    return "";
                }
            }
        }
        public string Print_Circumference
        {
            get
            {
                if (curFileData != null)
                {
                    return (curFileData.B_Rect.Circumference / 10.0).ToString("0.00");
                }
                else
                {
                    return "";
                }
            }
        }
        public void Print_RefreshShow(System.Drawing.Graphics g, double sx, double sy, double xlen, double ylen, double picboxHeight)
        {
            // Drawing is forwarded to DrawShow.Print_Draw only while a file is loaded; otherwise
            // nothing is drawn on g.
            if (curFileData != null)
            {
                DrawShow.Print_Draw(g, sx, sy, xlen, ylen, picboxHeight);

            }
        }
        public System.Drawing.Color ColorGet(int colornum)
        {
            System.Drawing.Color SomeColor;
            SomeColor = new System.Drawing.Color();
            // The returned colour comes from ShowLocus.GetColor; the Color created just before is
            // replaced.
            SomeColor = ShowLocus.GetColor(colornum);
            return SomeColor;
        }
        #endregion


        #region 相交判断
        /*判断两线段是否相交，返回一个点*/
        private void segment_segment(Point p1, Point p2, Point p3, Point p4, ref Point IntersectXY)
        {
            // Each line is written as A*x + B*y + C = 0 with A = y1 - y2, B = x2 - x1 and C =
            // x1*y2 - x2*y1, and the crossing is solved by Cramer's rule with determinant m.
            double A1, B1, C1;//直线p1p2 
            double A2, B2, C2;//直线p3p4 
            double m, x, y;
            A1 = p1.Y - p2.Y;
            A2 = p3.Y - p4.Y;
            B1 = p2.X - p1.X;
            B2 = p4.X - p3.X;
            m = A2 * B1 - A1 * B2;
            // m is zero for parallel or collinear lines, and for a zero-length segment;
            // IntersectXY is then left as the caller passed it.
            if (m != 0)//判断斜率是否相等，相等则不存在交点
            {
                C1 = (p2.Y - p1.Y) * p1.X - (p2.X - p1.X) * p1.Y;
                C2 = (p4.Y - p3.Y) * p3.X - (p4.X - p3.X) * p3.Y;

                // Example: (0,0)-(2,2) against (0,2)-(2,0) gives A1 = -2, B1 = 2, C1 = 0, A2 = 2,
                // B2 = 2, C2 = -4 and m = 8, so x = 8/8 = 1 and y = 8/8 = 1.
                x = (B2 * C1 - B1 * C2) / m;
                y = (A1 * C2 - A2 * C1) / m;
                // Results within 1e-8 of a segment's lower x or y bound are snapped onto that
                // bound, so rounding does not push a hit at that end outside the range test.
                if (Math.Abs(x - Math.Min(p1.X, p2.X)) < 0.00000001) { x = Math.Min(p1.X, p2.X); }
                if (Math.Abs(x - Math.Min(p3.X, p4.X)) < 0.00000001) { x = Math.Min(p3.X, p4.X); }
                if (Math.Abs(y - Math.Min(p1.Y, p2.Y)) < 0.00000001) { y = Math.Min(p1.Y, p2.Y); }
                if (Math.Abs(y - Math.Min(p3.Y, p4.Y)) < 0.00000001) { y = Math.Min(p3.Y, p4.Y); }
                // The point must lie within both segments' bounding boxes widened by 1e-8. Only
                // then is IntersectXY overwritten, so a caller must preset it to tell a hit from a
                // miss.
                if (x >= (Math.Min(p3.X, p4.X) - 0.00000001) && x <= (Math.Max(p3.X, p4.X) + 0.00000001) && y >= (Math.Min(p3.Y, p4.Y) - 0.00000001) && y <= (Math.Max(p3.Y, p4.Y) + 0.00000001) && x >= (Math.Min(p1.X, p2.X) - 0.00000001) && x <= (Math.Max(p1.X, p2.X) + 0.00000001) && y >= (Math.Min(p1.Y, p2.Y) - 0.00000001) && y <= (Math.Max(p1.Y, p2.Y) + 0.00000001))
                {
                    IntersectXY.X = x;
                    IntersectXY.Y = y;
                }
            }
        }
        #endregion

        
    }
}
