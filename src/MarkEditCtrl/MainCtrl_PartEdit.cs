/*
 * Carries out the editing commands of the control on the current drawing data: moving a segment
 * between pieces, joining two segments, adding a midpoint, splitting segments at one or two chosen
 * points, marking a segment as manually outer or inner, mirroring or rotating chosen pieces, and
 * deleting a piece. Data is nested as curFileData.LocusList (pieces), each piece's PosList
 * (OnePosList segments), and each segment's PosList (LocusPos points). Most edits first snapshot
 * curFileData into curFileData_Buf with CopyFileData, then mutate, then recompute derived geometry
 * through CaculateHelper and Helper.GetCorner, and finish with TransHisSubmit. Selection arrives
 * through the shared fields m_ChoosedPieceNum (LocusIndex), m_ChoosedPointNum (PointIndex,
 * PartIndex) and the Choosed flags on segments and pieces. The static conversions map user
 * coordinates to screen pixels and back through the shared m_transX, m_transY, UserToScreen,
 * ScreenToUser and PicBoxHeight, with the Y axis flipped.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        #region 窗口编辑部分

        /// <summary>
        /// Moves the first segment flagged Choosed in the piece at m_ChoosedPieceNum[0] into the
        /// piece at m_ChoosedPieceNum[1], appending it as a new last segment of the target. If the
        /// source piece is left without any point, it is removed. At least two piece choices with
        /// different, in-range LocusIndex values are required; otherwise the method returns without
        /// touching LocusList.
        /// </summary>
        private void Part_ChangeLine()
        {

            // The snapshot is taken before the selection checks below, so curFileData_Buf is
            // refreshed even when the method then returns early.
            CopyFileData(curFileData, ref curFileData_Buf);


            //转移线圈
            int seq1 = 0;
            int seq2 = 0;

            // Fewer than two chosen pieces leaves no target to move into.
            if (m_ChoosedPieceNum.Count < 2)
                return;

            // A segment cannot be moved into the piece it already belongs to.
            if (m_ChoosedPieceNum[0].LocusIndex == m_ChoosedPieceNum[1].LocusIndex)
                return;

            // Both indices must lie in 0..LocusList.Count-1 before they are used to index the
            // list.
            if (m_ChoosedPieceNum[0].LocusIndex < 0 || m_ChoosedPieceNum[0].LocusIndex > curFileData.LocusList.Count - 1 ||

                m_ChoosedPieceNum[1].LocusIndex < 0 || m_ChoosedPieceNum[1].LocusIndex > curFileData.LocusList.Count - 1)
                return;


            seq1 = m_ChoosedPieceNum[0].LocusIndex;
            seq2 = m_ChoosedPieceNum[1].LocusIndex;


            // A single receiving segment is created, which matches the break at the end of the
            // loop: only one chosen segment is moved per call.
            OnePosList ChangedList = new OnePosList();

            for (int i = 0; i < curFileData.LocusList[seq1].PosList.Count; i++)
            {
                //判断是否有被选中的线圈
                if (curFileData.LocusList[seq1].PosList[i].Choosed)
                {
                    //将被选中转移的点添加到新的链表中  
                    for (int j = 0; j < curFileData.LocusList[seq1].PosList[i].PosList.Count; j++)
                    {
                        // Each point is copied with CopyPosData into a fresh LocusPos, so the
                        // moved segment is built from copies of the source points.
                        LocusPos temp = new LocusPos();
                        CopyPosData(curFileData.LocusList[seq1].PosList[i].PosList[j], temp);
                        ChangedList.PosList.Add(temp);
                    }
                    //删除第一个芯片中的数据
                    curFileData.LocusList[seq1].PosList.RemoveAt(i);

                    //将线圈添加到第二个芯片中
                    curFileData.LocusList[seq2].PosList.Add(ChangedList);

                    //删除原来的芯片
                    bool havePos = false;
                    // After the RemoveAt, a source piece counts as empty when none of its
                    // remaining segments holds a point. For example, a piece that had only the
                    // moved segment now has PosList.Count 0, the loop does not run, havePos stays
                    // false, and the piece is deleted.
                    for (int j = 0; j < curFileData.LocusList[seq1].PosList.Count; j++)
                    {
                        if (curFileData.LocusList[seq1].PosList[j].PosList.Count != 0)
                        {
                            havePos = true;
                            break;
                        }
                    }

                    if (!havePos)
                    {
                        // ReMarkSerialNum receives the piece's SerialNum before RemoveAt, while
                        // the piece can still be read.
                        ReMarkSerialNum(curFileData.LocusList[seq1].SerialNum);
                        curFileData.LocusList.RemoveAt(seq1);
                        // The change flag and SelfOverlap run only when a whole piece is removed,
                        // not when a segment alone moves.
                        ChangeNote = true;
                        SelfOverlap();
                    }

                    // Leaving here matters because RemoveAt(i) has shifted the later segments down
                    // by one, so i no longer points where the loop expects.
                    break;
                }
            }

            // Derived geometry is recomputed over the whole curFileData in a fixed order: file
            // bound rect, per-piece B_Rect, area, direction, then corners. It runs even when no
            // chosen segment was found.
            CaculateHelper.GetBoundRect(curFileData);//计算外接矩形
            CaculateHelper.CaculateOneLocus_B_Rect(curFileData);
            CaculateHelper.CaculateOneLocus_Area(curFileData);//计算线圈内轮廓面积
            CaculateHelper.CaculateOneLocus_Dir(curFileData);//计算线圈方向
            Helper.GetCorner(curFileData);

            // History is submitted only after every derived value has been recomputed.
            TransHisSubmit();

        }
        /// <summary>
        /// Joins two chosen, non-empty segments of the piece at m_ChoosedPieceNum[0] into one new
        /// segment appended to that piece, after the two originals are removed. It reads
        /// m_ChoosedPieceNum[0] without a count check, so at least one piece choice must exist. The
        /// join happens only when one endpoint of each segment lies within squared distance 0.1 of
        /// the other; the four endpoint pairings are tried in order and the first match wins.
        /// </summary>
        private void Part_HeBing()
        {

            CopyFileData(curFileData, ref curFileData_Buf);

            int seq1 = 0;//修改第一个线圈段索引
            int seq2 = 0;//修改第二个线圈段索引
            int num = 0;//选中的线圈段数量
            int seqLoc = 0;

            // The loop only locates the piece whose index equals LocusIndex. An index outside the
            // list matches nothing, so num stays 0 and nothing is joined.
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (i == m_ChoosedPieceNum[0].LocusIndex)
                {
                    seqLoc = i;
                    for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                    {
                        // Chosen segments with no points are skipped because the endpoint reads
                        // further down index PosList[0]. The first qualifying segment becomes seq1
                        // and the second becomes seq2.
                        if (curFileData.LocusList[i].PosList[j].Choosed && curFileData.LocusList[i].PosList[j].PosList.Count > 0)
                        {
                            num++;
                            if (num == 1)
                                seq1 = j;
                            else
                                seq2 = j;

                            if (num == 2)
                                break;
                        }
                    }
                    break;//对该片芯片操作完毕
                }
            }

            // Exactly two qualifying segments are needed; with fewer, the data is left as it is,
            // but the recomputation and history submit below still run.
            if (num == 2)
            {
                OnePosList addPosList = new OnePosList();

                //判断两电池片段之间的方向
                LocusPos p1_F = curFileData.LocusList[seqLoc].PosList[seq1].PosList[0];	//片段1头位置
                // The two endpoints of each segment are read once, so the four proximity tests
                // below compare head/tail pairs without re-indexing.
                LocusPos p1_E = curFileData.LocusList[seqLoc].PosList[seq1].PosList[curFileData.LocusList[seqLoc].PosList[seq1].PosList.Count - 1];	//片段1尾位置
                LocusPos p2_F = curFileData.LocusList[seqLoc].PosList[seq2].PosList[0];	//片段2头位置
                LocusPos p2_E = curFileData.LocusList[seqLoc].PosList[seq2].PosList[curFileData.LocusList[seqLoc].PosList[seq2].PosList.Count - 1];	//片段2尾位置


                // Tail of segment 1 meets head of segment 2, so both are copied forward. Squared
                // distance is compared against 0.1 without a square root. For example, p1_E (10,
                // 5) and p2_F (10.2, 5.1) give 0.04 + 0.01 = 0.05, which is below 0.1, so they
                // count as touching.
                if ((p2_F.Pos.X - p1_E.Pos.X) * (p2_F.Pos.X - p1_E.Pos.X) + (p2_F.Pos.Y - p1_E.Pos.Y) * (p2_F.Pos.Y - p1_E.Pos.Y) < 0.1)
                {
                    //第一部分直接加入
                    for (int k = 0; k < curFileData.LocusList[seqLoc].PosList[seq1].PosList.Count; k++)
                    {
                        LocusPos temp = new LocusPos();
                        CopyPosData(curFileData.LocusList[seqLoc].PosList[seq1].PosList[k], temp);
                        addPosList.PosList.Add(temp);
                    }
                    //第二段正向加入
                    for (int k = 0; k < curFileData.LocusList[seqLoc].PosList[seq2].PosList.Count; k++)
                    {
                        // The junction point of segment 2 is dropped when it is a plain Locuspos,
                        // because it duplicates the last point already added from segment 1. A
                        // point of any other type is kept.
                        if (k == 0)
                        {
                            if (curFileData.LocusList[seqLoc].PosList[seq2].PosList[0].Pointtype != PointType.Locuspos)
                            {
                                LocusPos temp = new LocusPos();
                                CopyPosData(curFileData.LocusList[seqLoc].PosList[seq2].PosList[k], temp);
                                addPosList.PosList.Add(temp);
                            }

                        }
                        else
                        {
                            LocusPos temp = new LocusPos();
                            CopyPosData(curFileData.LocusList[seqLoc].PosList[seq2].PosList[k], temp);
                            addPosList.PosList.Add(temp);
                        }
                    }
                    // Removing the lower index first shifts the higher one down by one, hence the
                    // -1. For example, with seq1 = 3 and seq2 = 1: RemoveAt(1) moves old index 3
                    // to 2, then RemoveAt(2) removes it. The joined segment goes to the end of
                    // PosList.
                    if (seq1 > seq2)
                    {
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq2);
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq1 - 1);
                        curFileData.LocusList[seqLoc].PosList.Add(addPosList);
                    }
                    else
                    {
                        // Same removal with the roles swapped. For seq1 = 1 and seq2 = 3,
                        // RemoveAt(1) and then RemoveAt(2) remove both originals.
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq1);
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq2 - 1);
                        curFileData.LocusList[seqLoc].PosList.Add(addPosList);
                    }
                }
                else if ((p2_F.Pos.X - p1_F.Pos.X) * (p2_F.Pos.X - p1_F.Pos.X) + (p2_F.Pos.Y - p1_F.Pos.Y) * (p2_F.Pos.Y - p1_F.Pos.Y) < 0.1)
                {
                    //第一部分逆向加入
                    for (int k = curFileData.LocusList[seqLoc].PosList[seq1].PosList.Count - 1; k >= 0; k--)
                    {
                        // Here the heads of the two segments touch, so segment 1 is copied back to
                        // front and ends at the shared head, and segment 2 then follows forward
                        // from that point.
                        LocusPos temp = new LocusPos();
                        CopyPosData(curFileData.LocusList[seqLoc].PosList[seq1].PosList[k], temp);
                        addPosList.PosList.Add(temp);
                    }
                    //第二段正向加入
                    for (int k = 0; k < curFileData.LocusList[seqLoc].PosList[seq2].PosList.Count; k++)
                    {
                        if (k == 0)
                        {
                            // As in the first case, a Locuspos junction point from segment 2 is
                            // skipped so the shared head appears once.
                            if (curFileData.LocusList[seqLoc].PosList[seq2].PosList[0].Pointtype != PointType.Locuspos)
                            {
                                LocusPos temp = new LocusPos();
                                CopyPosData(curFileData.LocusList[seqLoc].PosList[seq2].PosList[k], temp);
                                addPosList.PosList.Add(temp);
                            }

                        }
                        else
                        {
                            LocusPos temp = new LocusPos();
                            CopyPosData(curFileData.LocusList[seqLoc].PosList[seq2].PosList[k], temp);
                            addPosList.PosList.Add(temp);
                        }
                    }
                    if (seq1 > seq2)
                    {
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq2);
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq1 - 1);
                        curFileData.LocusList[seqLoc].PosList.Add(addPosList);
                    }
                    else
                    {
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq1);
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq2 - 1);
                        curFileData.LocusList[seqLoc].PosList.Add(addPosList);
                    }
                }
                else if ((p2_E.Pos.X - p1_E.Pos.X) * (p2_E.Pos.X - p1_E.Pos.X) + (p2_E.Pos.Y - p1_E.Pos.Y) * (p2_E.Pos.Y - p1_E.Pos.Y) < 0.1)
                {
                    //第一部分直接加入
                    for (int k = 0; k < curFileData.LocusList[seqLoc].PosList[seq1].PosList.Count; k++)
                    {
                        // Here the tails touch: segment 1 is copied forward to its tail, and
                        // segment 2 is then walked back from its tail to its head.
                        LocusPos temp = new LocusPos();
                        CopyPosData(curFileData.LocusList[seqLoc].PosList[seq1].PosList[k], temp);
                        addPosList.PosList.Add(temp);
                    }
                    //第二段逆方向加入
                    for (int k = curFileData.LocusList[seqLoc].PosList[seq2].PosList.Count - 1; k >= 0; k--)
                    {
                        // In the reversed walk, the junction is segment 2's last point, so that is
                        // the one dropped when it is a plain Locuspos.
                        if (k == curFileData.LocusList[seqLoc].PosList[seq2].PosList.Count - 1)
                        {
                            if (curFileData.LocusList[seqLoc].PosList[seq2].PosList[curFileData.LocusList[seqLoc].PosList[seq2].PosList.Count - 1].Pointtype != PointType.Locuspos)
                            {
                                LocusPos temp = new LocusPos();
                                CopyPosData(curFileData.LocusList[seqLoc].PosList[seq2].PosList[k], temp);
                                addPosList.PosList.Add(temp);
                            }

                        }
                        else
                        {
                            LocusPos temp = new LocusPos();
                            CopyPosData(curFileData.LocusList[seqLoc].PosList[seq2].PosList[k], temp);
                            addPosList.PosList.Add(temp);
                        }
                    }
                    if (seq1 > seq2)
                    {
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq2);
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq1 - 1);
                        curFileData.LocusList[seqLoc].PosList.Add(addPosList);
                    }
                    else
                    {
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq1);
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq2 - 1);
                        curFileData.LocusList[seqLoc].PosList.Add(addPosList);
                    }
                }
                else if ((p2_E.Pos.X - p1_F.Pos.X) * (p2_E.Pos.X - p1_F.Pos.X) + (p2_E.Pos.Y - p1_F.Pos.Y) * (p2_E.Pos.Y - p1_F.Pos.Y) < 0.1)
                {
                    //第二部分直接加入
                    for (int k = 0; k < curFileData.LocusList[seqLoc].PosList[seq2].PosList.Count; k++)
                    {
                        // Here segment 2's tail touches segment 1's head, so segment 2 comes first
                        // in forward order and segment 1 follows. Segment 1's first point is the
                        // junction that may be skipped.
                        LocusPos temp = new LocusPos();
                        CopyPosData(curFileData.LocusList[seqLoc].PosList[seq2].PosList[k], temp);
                        addPosList.PosList.Add(temp);
                    }
                    //第一段正向加入
                    for (int k = 0; k < curFileData.LocusList[seqLoc].PosList[seq1].PosList.Count; k++)
                    {
                        if (k == 0)
                        {
                            if (curFileData.LocusList[seqLoc].PosList[seq1].PosList[0].Pointtype != PointType.Locuspos)
                            {
                                LocusPos temp = new LocusPos();
                                CopyPosData(curFileData.LocusList[seqLoc].PosList[seq1].PosList[k], temp);
                                addPosList.PosList.Add(temp);
                            }

                        }
                        else
                        {
                            LocusPos temp = new LocusPos();
                            CopyPosData(curFileData.LocusList[seqLoc].PosList[seq1].PosList[k], temp);
                            addPosList.PosList.Add(temp);
                        }
                    }
                    if (seq1 > seq2)
                    {
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq2);
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq1 - 1);
                        curFileData.LocusList[seqLoc].PosList.Add(addPosList);
                    }
                    else
                    {
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq1);
                        curFileData.LocusList[seqLoc].PosList.RemoveAt(seq2 - 1);
                        curFileData.LocusList[seqLoc].PosList.Add(addPosList);
                    }
                }

            }

            // If no endpoint pair was close enough, addPosList is discarded and the segments stay
            // unchanged, yet geometry is still recomputed and history submitted.
            CaculateHelper.GetBoundRect(curFileData);//计算外接矩形
            CaculateHelper.CaculateOneLocus_B_Rect(curFileData);
            CaculateHelper.CaculateOneLocus_Area(curFileData);//计算线圈内轮廓面积
            CaculateHelper.CaculateOneLocus_Dir(curFileData);//计算线圈方向
            Helper.GetCorner(curFileData);

            TransHisSubmit();

        }
        /// <summary>
        /// Inserts a Locuspos point at the midpoint between two neighbouring chosen points of a
        /// chosen segment in the piece at m_ChoosedPieceNum[0]. For example, points at index 3 (0,
        /// 0) and index 4 (2, 6) give a new point (1, 3) inserted at index 4, pushing the old
        /// index-4 point to index 5.
        /// </summary>
        private void Part_ZhongFen()
        {
            CopyFileData(curFileData, ref curFileData_Buf);

            //根据所选点位置坐标，中间增加新的点
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (i == m_ChoosedPieceNum[0].LocusIndex)
                {
                    for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                    {
                        if (curFileData.LocusList[i].PosList[j].Choosed)
                        {
                            // Point indices carry no segment, so they are checked against each
                            // chosen segment in turn. Fewer than two point choices, or an index
                            // outside this segment, ends the segment search with no insertion.
                            if (m_ChoosedPointNum.Count < 2 || m_ChoosedPointNum[0].PointIndex < 0 || m_ChoosedPointNum[0].PointIndex > curFileData.LocusList[i].PosList[j].PosList.Count - 1 ||
                       m_ChoosedPointNum[1].PointIndex < 0 || m_ChoosedPointNum[1].PointIndex > curFileData.LocusList[i].PosList[j].PosList.Count - 1)
                                break;

                            // Only adjacent indices (difference of exactly 1) get a midpoint.
                            // Otherwise the search moves on to the next chosen segment.
                            if (Math.Abs(m_ChoosedPointNum[0].PointIndex - m_ChoosedPointNum[1].PointIndex) == 1)
                            {
                                LocusPos temp = new LocusPos();
                                temp.Pointtype = PointType.Locuspos;
                                temp.Pos.X = (curFileData.LocusList[i].PosList[j].PosList[m_ChoosedPointNum[0].PointIndex].Pos.X +
                                    curFileData.LocusList[i].PosList[j].PosList[m_ChoosedPointNum[1].PointIndex].Pos.X) / 2;
                                temp.Pos.Y = (curFileData.LocusList[i].PosList[j].PosList[m_ChoosedPointNum[0].PointIndex].Pos.Y +
                                    curFileData.LocusList[i].PosList[j].PosList[m_ChoosedPointNum[1].PointIndex].Pos.Y) / 2;
                                // Inserting at the larger of the two indices places the new point
                                // between them, whichever order the points were chosen in.
                                curFileData.LocusList[i].PosList[j].PosList.Insert(Math.Max(m_ChoosedPointNum[0].PointIndex, m_ChoosedPointNum[1].PointIndex), temp);
                                break;
                            }
                        }
                    }
                }
            }
            // Geometry is recomputed and history submitted even when no point was inserted.
            CaculateHelper.GetBoundRect(curFileData);//计算外接矩形
            CaculateHelper.CaculateOneLocus_B_Rect(curFileData);
            CaculateHelper.CaculateOneLocus_Area(curFileData);//计算线圈内轮廓面积
            CaculateHelper.CaculateOneLocus_Dir(curFileData);//计算线圈方向
            Helper.GetCorner(curFileData);
            TransHisSubmit();

        }
        /// <summary>
        /// Splits each chosen segment of the piece at m_ChoosedPieceNum[0] at
        /// m_ChoosedPointNum[0].PointIndex. Both halves keep the split point; the tail half is
        /// stored reversed as a new last segment. For example, with 6 points and PointIndex 2, the
        /// new segment is [5,4,3,2] and the original keeps [0,1,2].
        /// </summary>
        private void Part_TarChaiFen()
        {

            // The range check comes before the snapshot, so an invalid piece index returns without
            // touching curFileData_Buf.
            if (m_ChoosedPieceNum[0].LocusIndex < 0 || m_ChoosedPieceNum[0].LocusIndex > curFileData.LocusList.Count - 1)
                return;

            CopyFileData(curFileData, ref curFileData_Buf);

            int locNum = m_ChoosedPieceNum[0].LocusIndex;
            //根据所选点位置拆分线圈段
            for (int j = 0; j < curFileData.LocusList[locNum].PosList.Count; j++)
            {
                if (curFileData.LocusList[locNum].PosList[j].Choosed)
                {
                    // A segment of two or fewer points has no interior point to split at.
                    if (curFileData.LocusList[locNum].PosList[j].PosList.Count <= 2)//如果只有两个点，则退出
                        break;

                    // If either end point of the segment is flagged Choosed, nothing is split, and
                    // the search over the remaining segments stops.
                    if (curFileData.LocusList[locNum].PosList[j].PosList[0].Choosed)
                        break;

                    if (curFileData.LocusList[locNum].PosList[j].PosList[curFileData.LocusList[locNum].PosList[j].PosList.Count - 1].Choosed)
                        break;

                    // The split index must be strictly inside the segment, so that each half gets
                    // at least two points.
                    if (!(m_ChoosedPointNum[0].PointIndex > 0 &&
                        m_ChoosedPointNum[0].PointIndex < curFileData.LocusList[locNum].PosList[j].PosList.Count - 1))
                        break;

                    OnePosList chaifenPosList = new OnePosList();
                    // Walking from the last point down to the split point makes the new segment
                    // start at the old end and finish at the split point.
                    for (int k = curFileData.LocusList[locNum].PosList[j].PosList.Count - 1; k >= m_ChoosedPointNum[0].PointIndex; k--)
                    {
                        LocusPos temp = new LocusPos();
                        CopyPosData(curFileData.LocusList[locNum].PosList[j].PosList[k], temp);
                        chaifenPosList.PosList.Add(temp);
                    }
                    // The loop does not break, and it re-reads PosList.Count on each pass, so
                    // further segments flagged Choosed are split at the same PointIndex.
                    curFileData.LocusList[locNum].PosList.Add(chaifenPosList);


                    // RemoveRange(start, count) keeps indices 0..PointIndex. With 6 points and
                    // PointIndex 2, this is RemoveRange(3, 3), which leaves three points.
                    curFileData.LocusList[locNum].PosList[j].PosList.RemoveRange(
                        m_ChoosedPointNum[0].PointIndex + 1, curFileData.LocusList[locNum].PosList[j].PosList.Count - (m_ChoosedPointNum[0].PointIndex + 1));
                }

            }

            CaculateHelper.GetBoundRect(curFileData);//计算外接矩形
            CaculateHelper.CaculateOneLocus_B_Rect(curFileData);
            CaculateHelper.CaculateOneLocus_Area(curFileData);//计算线圈内轮廓面积
            CaculateHelper.CaculateOneLocus_Dir(curFileData);//计算线圈方向
            Helper.GetCorner(curFileData);
            TransHisSubmit();
        }
        /// <summary>
        /// Cuts each chosen segment of the piece at m_ChoosedPieceNum[0] at two chosen points into
        /// a head, a middle and a tail, with each cut point shared by the neighbouring parts.
        /// m_ChoosedPointNum[0] and [1] are read without count or range checks, so two point
        /// choices within the segment must exist. For example, with 8 points cut at 2 and 5, the
        /// parts are [0,1,2], [2,3,4,5] and [5,6,7].
        /// </summary>
        private void Part_ChaiFen()
        {
            if (m_ChoosedPieceNum[0].LocusIndex < 0 || m_ChoosedPieceNum[0].LocusIndex > curFileData.LocusList.Count - 1)
                return;
            CopyFileData(curFileData, ref curFileData_Buf);

            int locNum = m_ChoosedPieceNum[0].LocusIndex;
            //根据所选两点位置拆分线圈段
            for (int j = 0; j < curFileData.LocusList[locNum].PosList.Count; j++)
            {
                if (curFileData.LocusList[locNum].PosList[j].Choosed)
                {
                    OnePosList chaifen1 = new OnePosList();
                    OnePosList chaifen2 = new OnePosList();
                    OnePosList chaifen3 = new OnePosList();
                    // The middle part always runs from the first chosen point to the second. When
                    // the first index is larger, Insert(0) builds it reversed; for example,
                    // choices 5 then 2 give [5,4,3,2].
                    if (m_ChoosedPointNum[0].PointIndex < m_ChoosedPointNum[1].PointIndex)
                    {
                        for (int k = 0; k < curFileData.LocusList[locNum].PosList[j].PosList.Count; k++)
                        {
                            if (k <= m_ChoosedPointNum[0].PointIndex)
                            {
                                LocusPos temp = new LocusPos();
                                CopyPosData(curFileData.LocusList[locNum].PosList[j].PosList[k], temp);
                                chaifen1.PosList.Add(temp);
                            }
                            if (k >= m_ChoosedPointNum[0].PointIndex && k <= m_ChoosedPointNum[1].PointIndex)
                            {
                                LocusPos temp = new LocusPos();
                                CopyPosData(curFileData.LocusList[locNum].PosList[j].PosList[k], temp);
                                chaifen2.PosList.Add(temp);
                            }
                            if (k >= m_ChoosedPointNum[1].PointIndex)
                            {
                                LocusPos temp = new LocusPos();
                                CopyPosData(curFileData.LocusList[locNum].PosList[j].PosList[k], temp);
                                chaifen3.PosList.Add(temp);
                            }
                        }
                        // The original segment is replaced by its parts, appended at the end of
                        // PosList. A head or tail of a single point is dropped; for example, a cut
                        // at index 0 leaves chaifen1 as [0] only, and it is not added. The middle
                        // part is always added.
                        curFileData.LocusList[locNum].PosList.RemoveAt(j);
                        if (chaifen1.PosList.Count > 1)
                            curFileData.LocusList[locNum].PosList.Add(chaifen1);
                        curFileData.LocusList[locNum].PosList.Add(chaifen2);
                        if (chaifen3.PosList.Count > 1)
                            curFileData.LocusList[locNum].PosList.Add(chaifen3);
                    }
                    else
                    {
                        for (int k = 0; k < curFileData.LocusList[locNum].PosList[j].PosList.Count; k++)
                        {
                            if (k <= m_ChoosedPointNum[1].PointIndex)
                            {
                                LocusPos temp = new LocusPos();
                                CopyPosData(curFileData.LocusList[locNum].PosList[j].PosList[k], temp);
                                chaifen1.PosList.Add(temp);
                            }
                            if (k >= m_ChoosedPointNum[1].PointIndex && k <= m_ChoosedPointNum[0].PointIndex)
                            {
                                LocusPos temp = new LocusPos();
                                CopyPosData(curFileData.LocusList[locNum].PosList[j].PosList[k], temp);
                                chaifen2.PosList.Insert(0, temp);
                            }
                            if (k >= m_ChoosedPointNum[0].PointIndex)
                            {
                                LocusPos temp = new LocusPos();
                                CopyPosData(curFileData.LocusList[locNum].PosList[j].PosList[k], temp);
                                chaifen3.PosList.Add(temp);
                            }
                        }
                        // Same replacement for the reversed choice order. The dropping rule for
                        // one-point heads and tails applies in the same way.
                        curFileData.LocusList[locNum].PosList.RemoveAt(j);
                        if (chaifen1.PosList.Count > 1)
                            curFileData.LocusList[locNum].PosList.Add(chaifen1);
                        curFileData.LocusList[locNum].PosList.Add(chaifen2);
                        if (chaifen3.PosList.Count > 1)
                            curFileData.LocusList[locNum].PosList.Add(chaifen3);
                    }

                }

            }

            // Geometry is recomputed and history submitted after all chosen segments have been
            // processed, including when none was chosen.
            CaculateHelper.GetBoundRect(curFileData);//计算外接矩形
            CaculateHelper.CaculateOneLocus_B_Rect(curFileData);
            CaculateHelper.CaculateOneLocus_Area(curFileData);//计算线圈内轮廓面积
            CaculateHelper.CaculateOneLocus_Dir(curFileData);//计算线圈方向
            Helper.GetCorner(curFileData);
            TransHisSubmit();
        }
        /// <summary>
        /// Marks the segment at m_ChoosedPointNum[0].PartIndex of the piece at m_ChoosedPieceNum[0]
        /// as manually outer. No geometry is recomputed here; only SelfOverlap runs, and only after
        /// a mark was actually set.
        /// </summary>
        private void InnerToOuterLine()
        {
            bool hasChanged = false;
            //手工设置内外线为外线
            CopyFileData(curFileData, ref curFileData_Buf);

            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (i == m_ChoosedPieceNum[0].LocusIndex)
                {
                    // A piece with fewer than two segments cannot be marked. The user sees
                    // Language.OperationMeaningless, and CancelChoose runs while CurChooseType is
                    // temporarily Point, after which the mode is set back to Piece.
                    if (curFileData.LocusList[i].PosList.Count < 2)//不能只有一段
                    {
                        MessageBoxMy MyMessageBox2 = new MessageBoxMy();
                        MyMessageBox2.ShowText = Language.OperationMeaningless;
                        MyMessageBox2.ReCalFormSize(true, false, false);
                        MyMessageBox2.ShowDialog();
                        CurChooseType = ChooseType.Point;
                        CancelChoose();
                        CurChooseType = ChooseType.Piece;
                        break;
                    }

                    for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                    {
                        if (j == m_ChoosedPointNum[0].PartIndex)
                        {
                            curFileData.LocusList[i].PosList[j].ManualIOLine = ManualInnerOuterLine.ManualOuterLine;
                            hasChanged = true;
                        }
                    }
                }
            }
            // When no segment index matched PartIndex, nothing is flagged or submitted, although
            // the snapshot above was still taken.
            if (hasChanged)
            {
                ChangeNote = true;
                SelfOverlap();
                TransHisSubmit();
            }

        }
        /// <summary>
        /// Counterpart of InnerToOuterLine that sets ManualInnerLine on the segment at
        /// m_ChoosedPointNum[0].PartIndex. It follows the same rule for fewer than two segments,
        /// the same message, and the same submit only on change.
        /// </summary>
        private void OuterToInnerLine()
        {
            bool hasChanged = false;
            //手工设置内外线为内线
            CopyFileData(curFileData, ref curFileData_Buf);

            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (i == m_ChoosedPieceNum[0].LocusIndex)
                {
                    if (curFileData.LocusList[i].PosList.Count < 2)//不能只有一段
                    {
                        MessageBoxMy MyMessageBox2 = new MessageBoxMy();
                        MyMessageBox2.ShowText = Language.OperationMeaningless;
                        MyMessageBox2.ReCalFormSize(true, false, false);
                        MyMessageBox2.ShowDialog();
                        CurChooseType = ChooseType.Point;
                        CancelChoose();
                        CurChooseType = ChooseType.Piece;
                        break;
                    }

                    for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                    {
                        if (j == m_ChoosedPointNum[0].PartIndex)
                        {
                            curFileData.LocusList[i].PosList[j].ManualIOLine = ManualInnerOuterLine.ManualInnerLine;
                            hasChanged = true;
                        }
                    }
                }
            }
            if (hasChanged)
            {
                ChangeNote = true;
                SelfOverlap();
                TransHisSubmit();
            }

        }
        /// <summary>
        /// Adds to IntersectionList.ResidualClothPoints the points where the vertical line x =
        /// Xvalue crosses the locus's AutoOuterLine segments. Each such segment must hold at least
        /// one point because its first and last points are read. An open segment, whose first and
        /// last points differ, contributes only the two points at B_Rect.MinY and B_Rect.MaxY on
        /// the line.
        /// </summary>
        private void X_IntercectionofLineandLoop(OneLocus locus, double Xvalue, ref ResidualClothLinePoints IntersectionList)
        {
            //垃圾桶判断线段
            double Xins = Xvalue - 0.000000001;
            // Xins is Xvalue moved left by 1e-9, so a vertex lying exactly on the line falls
            // strictly inside only one of its two edges and is counted once. For example, at a
            // vertex x = 2 shared by edges from x = 0 and to x = 5, only the first edge straddles
            // Xins.
            for (int i = 0; i < locus.PosList.Count; i++)
            {
                if (locus.PosList[i].AutoIOLine == AutoInnerOuterLine.AutoOuterLine)
                {
                    Point p1 = locus.PosList[i].PosList[0].Pos;
                    Point p2 = locus.PosList[i].PosList[locus.PosList[i].PosList.Count - 1].Pos;

                    if (!(p1.X == p2.X && p1.Y == p2.Y))
                    {
                        Point temp1 = new Point();
                        temp1.X = Xvalue;
                        temp1.Y = locus.B_Rect.MinY;
                        IntersectionList.ResidualClothPoints.Add(temp1);

                        Point temp2 = new Point();
                        temp2.X = Xvalue;
                        temp2.Y = locus.B_Rect.MaxY;
                        IntersectionList.ResidualClothPoints.Add(temp2);

                    }
                    else
                    {
                        for (int j = 0; j < locus.PosList[i].PosList.Count - 1; j++)
                        {
                            double startPointx = locus.PosList[i].PosList[j].Pos.X;
                            double startPointy = locus.PosList[i].PosList[j].Pos.Y;
                            double endPointx = locus.PosList[i].PosList[j + 1].Pos.X;
                            double endPointy = locus.PosList[i].PosList[j + 1].Pos.Y;
                            // A negative product means the edge's endpoints lie strictly on
                            // opposite sides of Xins, which also guarantees endpointx !=
                            // startPointx for the division. For example, edge (0,0)-(4,8) with
                            // Xvalue 1 gives (1-0)(1-4) = -3, and Y = 8*1/4 + 0 = 2.
                            if ((Xins - startPointx) * (Xins - endPointx) < 0)
                            {
                                Point temp = new Point();
                                temp.X = Xvalue;
                                temp.Y = (endPointy - startPointy) * (Xvalue - startPointx) / (endPointx - startPointx) + startPointy;
                                IntersectionList.ResidualClothPoints.Add(temp);
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Horizontal counterpart of X_IntercectionofLineandLoop. It collects crossings of the line
        /// y = Yvalue with AutoOuterLine segments, and an open segment contributes only the points
        /// at B_Rect.MinX and B_Rect.MaxX.
        /// </summary>
        private void Y_IntercectionofLineandLoop(OneLocus locus, double Yvalue, ref ResidualClothLinePoints IntersectionList)
        {
            //垃圾桶判断线段
            double Yins = Yvalue - 0.000000001;
            for (int i = 0; i < locus.PosList.Count; i++)
            {
                if (locus.PosList[i].AutoIOLine == AutoInnerOuterLine.AutoOuterLine)
                {
                    Point p1 = locus.PosList[i].PosList[0].Pos;
                    Point p2 = locus.PosList[i].PosList[locus.PosList[i].PosList.Count - 1].Pos;

                    if (!(p1.X == p2.X && p1.Y == p2.Y))
                    {
                        Point temp1 = new Point();
                        temp1.X = locus.B_Rect.MinX;
                        temp1.Y = Yvalue;
                        IntersectionList.ResidualClothPoints.Add(temp1);

                        Point temp2 = new Point();
                        temp2.X = locus.B_Rect.MaxX;
                        temp2.Y = Yvalue;
                        IntersectionList.ResidualClothPoints.Add(temp2);
                    }
                    else
                    {
                        for (int j = 0; j < locus.PosList[i].PosList.Count - 1; j++)
                        {
                            double startPointx = locus.PosList[i].PosList[j].Pos.X;
                            double startPointy = locus.PosList[i].PosList[j].Pos.Y;
                            double endPointx = locus.PosList[i].PosList[j + 1].Pos.X;
                            double endPointy = locus.PosList[i].PosList[j + 1].Pos.Y;
                            // Yins is shifted by 1e-9 for the same reason as Xins, so a vertex on
                            // the line is counted once. The straddle test guarantees endpointy !=
                            // startPointy, and X is then interpolated linearly at the exact
                            // Yvalue.
                            if ((Yins - startPointy) * (Yins - endPointy) < 0)
                            {
                                Point temp = new Point();
                                temp.X = (endPointx - startPointx) * (Yvalue - startPointy) / (endPointy - startPointy) + startPointx;
                                temp.Y = Yvalue;
                                IntersectionList.ResidualClothPoints.Add(temp);
                            }
                        }
                    }
                }
            }

        }
        #endregion 编辑窗口


        #region FileOpendo
        /// <summary>
        /// Mirrors every piece whose Choosed flag is set across the line from (curTaskPos.SPosX,
        /// SPosY) to (EPosX, EPosY). Segment points, the IVUCutPos of non-Locuspos points, pole
        /// points, stripe points and RLine endpoints all move together, and each changed piece gets
        /// its rect recomputed. The file bound rect is recomputed whether or not anything changed.
        /// History is submitted before OverlapDo runs.
        /// </summary>
        private void FoldPiece()
        {
            if (curFileData != null)
            {
                bool hasChanged = false;
                CopyFileData(curFileData, ref curFileData_Buf);
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    if (curFileData.LocusList[i].Choosed)
                    {
                        hasChanged = true;
                        for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                        {
                            for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                            {
                                // Passing the Pos field by ref lets FoldPos rewrite the stored
                                // point in place.
                                FoldPos(ref curFileData.LocusList[i].PosList[j].PosList[k].Pos);
                                // Only points of a type other than Locuspos carry an IVUCutPos
                                // that is mirrored along with them.
                                if (curFileData.LocusList[i].PosList[j].PosList[k].Pointtype != PointType.Locuspos)
                                {
                                    FoldPos(ref curFileData.LocusList[i].PosList[j].PosList[k].IVUCutPos.Pos);
                                }
                            }
                        }

                        for (int j = 0; j < curFileData.LocusList[i].PolePosList.Count; j++)
                        {
                            FoldPos(ref curFileData.LocusList[i].PolePosList[j].Pos);
                        }


                        for (int j = 0; j < curFileData.LocusList[i].StripePosList.Count; j++)
                        {
                            FoldPos(ref curFileData.LocusList[i].StripePosList[j].Pos);
                        }
                        for (int j = 0; j < curFileData.LocusList[i].RLine.Count; j++)
                        {
                            FoldPos(ref curFileData.LocusList[i].RLine[j].StartPos);
                            FoldPos(ref curFileData.LocusList[i].RLine[j].EndPos);
                        }
                        // Each mirrored piece gets its own rect recomputed before the file-wide
                        // bound rect below.
                        ReCalBRect(curFileData.LocusList[i]);
                    }
                }
                CaculateHelper.GetBoundRect(curFileData);
                if (hasChanged)
                {
                    ChangeNote = true;
                    curOperProgress = CurrentOperProgress.Space;
                    TransHisSubmit();
                    OverlapDo();
                }
            }
        }
        /// <summary>
        /// Rotates every chosen piece with RotatePos, touching the same point sets as FoldPiece and
        /// following the same recompute, flag, history and overlap order.
        /// </summary>
        private void RotatePiece()
        {
            if (curFileData != null)
            {
                bool hasChanged = false;
                CopyFileData(curFileData, ref curFileData_Buf);
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    if (curFileData.LocusList[i].Choosed)
                    {
                        hasChanged = true;
                        for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                        {
                            for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                            {
                                // Each RotatePos call recomputes the angle from the same unchanged
                                // task fields and mouse position, so all points of a call turn by
                                // the same angle.
                                RotatePos(ref curFileData.LocusList[i].PosList[j].PosList[k].Pos);
                                if (curFileData.LocusList[i].PosList[j].PosList[k].Pointtype != PointType.Locuspos)
                                {
                                    RotatePos(ref curFileData.LocusList[i].PosList[j].PosList[k].IVUCutPos.Pos);
                                }
                            }
                        }

                        for (int j = 0; j < curFileData.LocusList[i].PolePosList.Count; j++)
                        {
                            RotatePos(ref curFileData.LocusList[i].PolePosList[j].Pos);
                        }

                        for (int j = 0; j < curFileData.LocusList[i].StripePosList.Count; j++)
                        {
                            RotatePos(ref curFileData.LocusList[i].StripePosList[j].Pos);
                        }
                        for (int j = 0; j < curFileData.LocusList[i].RLine.Count; j++)
                        {
                            RotatePos(ref curFileData.LocusList[i].RLine[j].StartPos);
                            RotatePos(ref curFileData.LocusList[i].RLine[j].EndPos);
                        }
                        ReCalBRect(curFileData.LocusList[i]);
                    }
                }
                CaculateHelper.GetBoundRect(curFileData);
                if (hasChanged)
                {
                    ChangeNote = true;
                    curOperProgress = CurrentOperProgress.Space;
                    TransHisSubmit();
                    OverlapDo();
                }
            }
        }
        /// <summary>
        /// Reflects pos across the line through the task's start and end points. The line is tested
        /// in screen pixels, so a line within one pixel column or row is treated as exactly
        /// vertical or horizontal.
        /// </summary>
        private void FoldPos(ref Point pos)
        {

            // When both ends fall in the same screen column, X mirrors about x = SPosX. For
            // example, SPosX 10 and pos.X 13 give 7.
            if (UserToScreen_XPos(curTaskPos.SPosX) == UserToScreen_XPos(curTaskPos.EPosX))//水平折叠
            {
                pos.X = 2 * curTaskPos.SPosX - pos.X;
            }
            else if (UserToScreen_YPos(curTaskPos.SPosY) == UserToScreen_YPos(curTaskPos.EPosY))//竖直折叠
            {
                // When both ends fall in the same screen row, Y mirrors about y = SPosY.
                pos.Y = 2 * curTaskPos.SPosY - pos.Y;
            }
            else
            {
                double posX1 = curTaskPos.SPosX;
                double posY1 = curTaskPos.SPosY;
                double posX2 = curTaskPos.EPosX;
                double posY2 = curTaskPos.EPosY;
                double posX3 = pos.X;
                double posY3 = pos.Y;
                //直线AB的方程：(y2-y1)x-(x2-x1)y+(x2-x1)*y1-(y2-y1)*x1=0；
                //求点P关于直线AB的对称点
                //P(posX3,posY3)） A(posX1,posY1)） B(posX2,posY2)）  

                double k = (posY2 - posY1) / (posX2 - posX1);
                // Reaching this branch means SPosX and EPosX mapped to different pixels, so they
                // differ and the slope k has a nonzero denominator. b is the y-intercept of y = kx
                // + b.
                double b = posY1 - k * posX1;

                // Reflection across y = kx + b. For k = 1, b = 0 and the point (3, 1): x' = 2*4/2
                // - 3 = 1 and y' = 2*4/2 - 1 = 3, giving (1, 3).
                pos.X = 2 * (posX3 + k * posY3 - k * b) / (k * k + 1) - posX3;
                pos.Y = 2 * (k * posX3 + k * k * posY3 + b) / (k * k + 1) - posY3;
            }
        }
        /// <summary>
        /// Rotates pos about (CenPosX, CenPosY) by the angle CalCornerAngle returns for the first
        /// point and the last mouse position. The mouse position is converted from screen to user
        /// units first, and the angle is treated as degrees.
        /// </summary>
        private void RotatePos(ref Point pos)
        {
            double angle = CaculateHelper.CalCornerAngle(curRotateTaskPos.CenPosX, curRotateTaskPos.CenPosY,
                curRotateTaskPos.FirPosX, curRotateTaskPos.FirPosY, ScreenToUser_XPos(RotateLastPosX), ScreenToUser_YPos(RotateLastPosY));
            double posX = pos.X - curRotateTaskPos.CenPosX;
            double posY = pos.Y - curRotateTaskPos.CenPosY;

            // This is the standard rotation about the centre. For example, with centre (0,0) and
            // 90 degrees, the point (1,0) becomes (0,1) up to rounding. With Y pointing up in user
            // units, this is counter-clockwise.
            pos.X = posX * Math.Cos(angle / 180 * Math.PI) - posY * Math.Sin(angle / 180 * Math.PI)
                + curRotateTaskPos.CenPosX;

            pos.Y = posX * Math.Sin(angle / 180 * Math.PI) + posY * Math.Cos(angle / 180 * Math.PI)
                + curRotateTaskPos.CenPosY;
        }
        /// <summary>
        /// Maps a user X to a screen pixel as (X + m_transX) * UserToScreen. NaN or infinity yields
        /// 0. For example, X 5, m_transX 2 and UserToScreen 10 give 70.
        /// </summary>
        public static int UserToScreen_XPos(double X)
        {
            if (double.IsNaN(X) || double.IsInfinity(X))
                return 0;
            double result = (X + m_transX) * UserToScreen;
            // Convert.ToInt32 throws OverflowException outside the int range. Clamping to one
            // inside each bound keeps its rounding from pushing past the limit.
            if (result > ((long)1 << 31) - 1)
                result = ((long)1 << 31) - 2.0;

            if (result < -((long)1 << 31))
                result = -((long)1 << 31) + 1.0;

            return Convert.ToInt32(result);
        }
        /// <summary>
        /// Print variant with explicit parameters and no clamping. Here the offset is added after
        /// scaling, so X 5, scale 10 and transX 2 give 52, not 70.
        /// </summary>
        public static int Print_UserToScreen_XPos(double X, double transX, double scale)
        {
            return Convert.ToInt32(X * scale + transX);
        }
        /// <summary>
        /// Maps a user Y to a screen row, flipped so that larger Y lies higher on screen. With
        /// UserToScreen 10, m_transY 0 and PicBoxHeight 600, Y 5 gives 600 - 50 = 550.
        /// </summary>
        public static int UserToScreen_YPos(double Y)
        {
            if (double.IsNaN(Y) || double.IsInfinity(Y))
                return 0;
            double result = (Y + m_transY) * UserToScreen;
            if (result > (1L << 31) - 1)
                result = (1L << 31) - 2.0;

            // The lower clamp is chosen so that the final PicBoxHeight minus result equals
            // int.MaxValue instead of overflowing the subtraction.
            if (result < -(1L << 31))
                result = int.MinValue + PicBoxHeight + 1.0;
            return PicBoxHeight - Convert.ToInt32(result);
        }
        /// <summary>
        /// Print variant of the flipped Y mapping. The height is truncated to int, and nothing is
        /// clamped.
        /// </summary>
        public static int Print_UserToScreen_YPos(double Y, double transY, double scale, double picboxHeight)
        {
            return (int)picboxHeight - Convert.ToInt32(Y * scale + transY);
        }
        /// <summary>
        /// Undoes UserToScreen_XPos when ScreenToUser is the reciprocal of UserToScreen: it scales
        /// the pixel and then removes the offset. For example, 70 * 0.1 - 2 gives 5.
        /// </summary>
        public static double ScreenToUser_XPos(int X)
        {
            return X * ScreenToUser - m_transX;
        }
        /// <summary>
        /// The flip is undone before scaling. For example, with PicBoxHeight 600, Y 550,
        /// ScreenToUser 0.1 and m_transY 0, the result is 50 * 0.1 = 5.
        /// </summary>
        public static double ScreenToUser_YPos(int Y)
        {
            return (PicBoxHeight - Y) * ScreenToUser - m_transY;//内部保存的图形数据，长度为（mm）
        }
        /// <summary>
        /// Scales a length with no translation or flip, using the same NaN/infinity and int-range
        /// guards as the position mappings.
        /// </summary>
        public static int UserToScreen_Len(double Len)
        {
            if (double.IsNaN(Len) || double.IsInfinity(Len))
                return 0;
            double result = Len * UserToScreen;
            if (result > ((long)1 << 31) - 1)
                result = ((long)1 << 31) - 2.0;

            if (result < -((long)1 << 31))
                result = -((long)1 << 31) + 1.0;
            return Convert.ToInt32(result);
        }

        /// <summary>
        /// Scales a pixel length back to user units with no rounding or clamping.
        /// </summary>
        public static double ScreenToUser_Len(int Len)
        {
            return Len * ScreenToUser;
        }

        #endregion FileOpendo

        /// <summary>
        /// Removes the piece at index, which is not range-checked, so it must be a valid LocusList
        /// index. While the residual cloth is not empty, the user is shown
        /// Language.ClearResidualCloth and the data is left as it is.
        /// </summary>
        private void DeletePiece(int index)
        {
            if (curFileData != null)
            {
                {
                    if (!IsResidualClothEmpty)
                    {
                        MessageBoxMy MyMessageBox2 = new MessageBoxMy();
                        MyMessageBox2.ShowText = Language.ClearResidualCloth;
                        MyMessageBox2.ReCalFormSize(true, false, false);
                        MyMessageBox2.ShowDialog();
                    }
                    else
                    {
                        bool hasChanged = false;
                        CopyFileData(curFileData, ref curFileData_Buf);

                        // The serial number is taken from the piece before RemoveAt discards it.
                        ReMarkSerialNum(curFileData.LocusList[index].SerialNum);

                        curFileData.LocusList.RemoveAt(index);
                        hasChanged = true;

                        // In this method history is submitted before the file bound rect is
                        // recomputed, unlike the Part_ edits, which recompute first.
                        if (hasChanged)
                        {
                            ChangeNote = true;
                            TransHisSubmit();
                            //计算外接矩形
                            CaculateHelper.GetBoundRect(curFileData);
                        }
                    }
                }
            }
        }
    }
}
