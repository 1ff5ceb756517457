/*
 * Edits the marker layout in curFileData. RepeatAreaDelete cuts one contour of the dragged piece
 * where it runs inside the source piece: Isintersect totals tell inside from outside by parity,
 * segment_segment gives the cut points, and a rebuilt locus replaces the old one before history
 * and overlap are updated. PieceDel, PieceTrans, PieceMove and PartMode_ChangePartLine take
 * FileDataLock and refuse while residual cloth remains; all but PieceMove then clear the selection
 * and switch curOperMode, while PieceMove moves pieces at once. FenChuang groups pieces into beds
 * by X range in Global.BedList, reorders LocusList by bed with sortagain, then rebuilds the beds
 * for the new order.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Management;
using System.Security.Cryptography;
using System.Web;
using System.Windows.Forms;


using MarkEditCtrl;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        #region 排料

        #region 内部排料

        /// <summary>
        /// Cuts at most one contour of the dragged piece per call. The dragged piece is
        /// m_ChoosedPieceNum[1] and the source piece is m_ChoosedPieceNum[0], so the selection list
        /// needs at least two entries, and both loci must have Choosed set. The first dragged point
        /// found inside the source decides the case. A later point leads to a cut between an entry
        /// point and an exit point. Point 0 inside keeps only the stretch between the first and
        /// last outside points. When no dragged point gives an odd total, only the buffer copy is
        /// made.
        /// </summary>
        private void RepeatAreaDelete()//内部排料
        {
            // Without a loaded file nothing is copied or changed.
            if (curFileData != null)
            {
                bool IsAssignable = false, IsBreakInside = false;
                // The snapshot into curFileData_Buf is taken before any edit, and also on calls
                // that end up cutting nothing.
                CopyFileData(curFileData, ref curFileData_Buf);
                // The two outer loops only find the indices that match m_ChoosedPieceNum[1] and
                // [0]. The body runs at most once for that pair, and only when the loci at those
                // indices are flagged Choosed.
                for (int i_locutDrag = 0; i_locutDrag < curFileData.LocusList.Count; i_locutDrag++)
                {
                    if (curFileData.LocusList[i_locutDrag].Choosed && i_locutDrag == m_ChoosedPieceNum[1].LocusIndex)
                    {
                        for (int i_locutSouce = 0; i_locutSouce < curFileData.LocusList.Count; i_locutSouce++)
                        {
                            if (curFileData.LocusList[i_locutSouce].Choosed && i_locutSouce == m_ChoosedPieceNum[0].LocusIndex)
                            {
                                // Reset for each source match, so an earlier pass cannot end this
                                // one early.
                                IsBreakInside = false;
                                for (int j_posDrag = 0; j_posDrag < curFileData.LocusList[i_locutDrag].PosList.Count; j_posDrag++)
                                {
                                    // Each point of each dragged contour is tested in turn,
                                    // stopping one short of the end, so the last stored point is
                                    // never the point that starts a cut.
                                    for (int j_posPosDrag = 0; j_posPosDrag < curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList.Count - 1; j_posPosDrag++)//遍历拉线
                                    {
                                        // The count is the sum of Isintersect results against
                                        // every segment of every contour of the source piece,
                                        // restarted for each dragged point. Example: three source
                                        // segments each returning 1 give 3, an odd total, so the
                                        // point is treated as inside; a total of 2 is treated as
                                        // outside.
                                        int IsintersectCount = 0;//判断交点为奇数，则说明遍历的点在内部
                                        for (int i_posSouce = 0; i_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList.Count; i_posSouce++)					//无洞
                                        {
                                            for (int j_posSouce = 0; j_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList.Count - 1; j_posSouce++)//遍历源布洞箍
                                            {
                                                // Each call passes one source segment and the
                                                // dragged point's coordinates; only nonzero results
                                                // change the total.
                                                int IsintersectType = Isintersect(curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce].Pos,
                                                                  curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce + 1].Pos,
                                                                  curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posPosDrag].Pos.X,
                                                                  curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posPosDrag].Pos.Y);
                                                if (IsintersectType != 0)
                                                {
                                                    IsintersectCount += IsintersectType;
                                                }
                                                // This extra test runs only for the last dragged
                                                // point the loop visits. It pairs the end of each
                                                // source segment with the source contour's first
                                                // point.
                                                if (j_posPosDrag == curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList.Count - 2)//首尾相连,这个点在平移之后可能还在内部，则需要和首个点再进行比较
                                                {
                                                    IsintersectType = Isintersect(curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce + 1].Pos,
                                                                curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[0].Pos,
                                                                curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posPosDrag].Pos.X,
                                                                curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posPosDrag].Pos.Y);
                                                    if (IsintersectType != 0)
                                                    {
                                                        IsintersectCount += IsintersectType;
                                                    }
                                                }
                                            }
                                        }

                                        // A total of zero skips to the next dragged point without
                                        // any cut.
                                        if (IsintersectCount != 0)//在放入衣片渲染之前已经判断了，进入这里说明存在交集，所以就可能是相交或在内部
                                        {
                                            // Even totals mean the dragged point is outside, so
                                            // the next point is tried.
                                            if (IsintersectCount % 2 == 0)//外部
                                                continue;
                                            //内部
                                            if (j_posPosDrag != 0)
                                            {
                                                // Reached when a point other than the first lies
                                                // inside. The scan walks forward to the first point
                                                // that counts as outside. The run from j_posPosDrag
                                                // up to the point before it is what the cut removes.
                                                for (int j_posPosDragRest = j_posPosDrag + 1; j_posPosDragRest < curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList.Count; j_posPosDragRest++)//从当前点往后遍历，找到第一个外部的点，将其切开
                                                {
                                                    // The count is rebuilt for the point at
                                                    // j_posPosDragRest, while the extra closing-segment
                                                    // test below is still keyed on j_posPosDrag, not on
                                                    // this scan index.
                                                    IsintersectCount = 0;//判断交点为奇数，则说明遍历的点在内部
                                                    for (int i_posSouce = 0; i_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList.Count; i_posSouce++)					//无洞
                                                    {
                                                        for (int j_posSouce = 0; j_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList.Count - 1; j_posSouce++)//遍历源布洞箍
                                                        {
                                                            int IsintersectType = Isintersect(curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce].Pos,
                                                                              curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce + 1].Pos,
                                                                              curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posPosDragRest].Pos.X,
                                                                              curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posPosDragRest].Pos.Y);
                                                            if (IsintersectType != 0)
                                                            {
                                                                IsintersectCount += IsintersectType;
                                                            }
                                                            if (j_posPosDrag == curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList.Count - 2)//首尾相连,这个点在平移之后可能还在内部，则需要和首个点再进行比较
                                                            {
                                                                IsintersectType = Isintersect(curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce + 1].Pos,
                                                                            curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[0].Pos,
                                                                            curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posPosDragRest].Pos.X,
                                                                            curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posPosDragRest].Pos.Y);
                                                                if (IsintersectType != 0)
                                                                {
                                                                    IsintersectCount += IsintersectType;
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // An even total, zero included, marks the first
                                                    // point back outside. The contour is split here
                                                    // using one cut point on the way in and one on the
                                                    // way out.
                                                    if (IsintersectCount % 2 == 0)//外部的点，按交点切开
                                                    {
                                                        // Both cut points start at (0,0), and (0,0) is also
                                                        // what the searches below treat as no hit yet.
                                                        Point leftPoint;	//拉线的左交点
                                                        leftPoint.X = 0;
                                                        leftPoint.Y = 0;
                                                        Point rightPoint;

                                                        rightPoint.X = 0;
                                                        rightPoint.Y = 0;
                                                        //查询拉线左交点
                                                        for (int i_posSouce = 0; i_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList.Count; i_posSouce++)
                                                        {
                                                            for (int j_posSouce = 0; j_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList.Count - 1; j_posSouce++)
                                                            {
                                                                // The left cut point lies on the dragged segment
                                                                // from point j_posPosDrag-1 to j_posPosDrag, which
                                                                // enters the source. In this branch j_posPosDrag is
                                                                // at least 1, so index -1 cannot occur.
                                                                segment_segment(	curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posPosDrag - 1].Pos,
                                                                                    curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posPosDrag].Pos,
                                                                                    curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce].Pos,
                                                                                    curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce + 1].Pos, ref leftPoint);
                                                                // This break leaves only the inner segment loop. The
                                                                // outer contour loop still runs and calls
                                                                // segment_segment again for the next source contour.
                                                                if (leftPoint.X != 0 || leftPoint.Y != 0)
                                                                    break;//跳出为当前需要求的交点
                                                            }
                                                        }//找到相交点
                                                        //查询拉线右交点
                                                        rightPoint.X = 0;
                                                        rightPoint.Y = 0;
                                                        for (int i_posSouce = 0; i_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList.Count; i_posSouce++)
                                                        {
                                                            for (int j_posSouce = 0; j_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList.Count - 1; j_posSouce++)
                                                            {
                                                                // The right cut point lies on the segment from
                                                                // j_posPosDragRest-1 to j_posPosDragRest, where the
                                                                // contour leaves the source.
                                                                segment_segment(	curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posPosDragRest - 1].Pos,
                                                                                    curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posPosDragRest].Pos,
                                                                                    curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce].Pos,
                                                                                    curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce + 1].Pos, ref rightPoint);
                                                                // Same sentinel rule as the left search: (0,0) means
                                                                // keep looking.
                                                                if (rightPoint.X != 0 || rightPoint.Y != 0)
                                                                    break;//跳出为当前需要求的交点
                                                            }
                                                        }//找到相交点

                                                        //重新排列衣片,重新放置新衣片并赋值
                                                        OneLocus newLocus = new OneLocus();

                                                        // The new locus is filled with new PolePos and
                                                        // LocusPos objects populated by CopyPoleData and
                                                        // CopyPosData. The old locus is swapped out
                                                        // afterwards rather than edited here.
                                                        for (int i9 = 0; i9 < curFileData.LocusList[i_locutDrag].PolePosList.Count; i9++)
                                                        {
                                                            PolePos tempPole = new PolePos();
                                                            CopyPoleData(curFileData.LocusList[i_locutDrag].PolePosList[i9], tempPole);
                                                            newLocus.PolePosList.Add(tempPole);
                                                        }

                                                        for (int iDrag_locusPosArr = 0; iDrag_locusPosArr < curFileData.LocusList[i_locutDrag].PosList.Count; iDrag_locusPosArr++)
                                                        {
                                                            // Contours other than the cut one are carried over
                                                            // point for point.
                                                            if (iDrag_locusPosArr != j_posDrag)
                                                            {
                                                                OnePosList posListTemp = new OnePosList();
                                                                newLocus.PosList.Add(posListTemp);
                                                                for (int j = 0; j < curFileData.LocusList[i_locutDrag].PosList[iDrag_locusPosArr].PosList.Count; j++)
                                                                {
                                                                    LocusPos tempLocusPosOne = new LocusPos();
                                                                    CopyPosData(curFileData.LocusList[i_locutDrag].PosList[iDrag_locusPosArr].PosList[j], tempLocusPosOne);
                                                                    posListTemp.PosList.Add(tempLocusPosOne);
                                                                }
                                                            }
                                                            else//产生断裂的外沿
                                                            {
                                                                // A contour whose last point equals its first is
                                                                // treated as closed and stays one list; otherwise
                                                                // the cut splits it into two lists.
                                                                if (curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList.Count - 1].Pos.X == curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[0].Pos.X && curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList.Count - 1].Pos.Y == curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[0].Pos.Y)
                                                                {
                                                                    OnePosList posListTemp = new OnePosList();
                                                                    newLocus.PosList.Add(posListTemp);

                                                                    // Closed case, traced: six points p0..p5 with p5
                                                                    // equal to p0, j_posPosDrag 2 and j_posPosDragRest
                                                                    // 4. The first loop writes the right cut point at
                                                                    // index 3, then p4. The second loop writes p0, p1
                                                                    // and then the left cut point at index 2. The result
                                                                    // is R, p4, p0, p1, L. The inside run p2, p3 is
                                                                    // gone, and the duplicated closing point p5 is not
                                                                    // copied.
                                                                    for (int j = j_posPosDragRest - 1; j < curFileData.LocusList[i_locutDrag].PosList[iDrag_locusPosArr].PosList.Count - 1; j++)
                                                                    {
                                                                        if (j == j_posPosDragRest - 1)
                                                                        {
                                                                            LocusPos tempLocusPosOne = new LocusPos();
                                                                            tempLocusPosOne.Pos.X = rightPoint.X;
                                                                            tempLocusPosOne.Pos.Y = rightPoint.Y;
                                                                            posListTemp.PosList.Add(tempLocusPosOne);
                                                                        }
                                                                        else
                                                                        {
                                                                            LocusPos tempLocusPosOne = new LocusPos();
                                                                            CopyPosData(curFileData.LocusList[i_locutDrag].PosList[iDrag_locusPosArr].PosList[j], tempLocusPosOne);
                                                                            posListTemp.PosList.Add(tempLocusPosOne);
                                                                        }
                                                                    }
                                                                    // Counting up to j_posPosDrag inclusive lets that
                                                                    // slot hold the left cut point instead of the inside
                                                                    // point.
                                                                    for (int j = 0; j <= j_posPosDrag; j++)
                                                                    {
                                                                        if (j == j_posPosDrag)
                                                                        {
                                                                            LocusPos tempLocusPosOne = new LocusPos();
                                                                            tempLocusPosOne.Pos.X = leftPoint.X;
                                                                            tempLocusPosOne.Pos.Y = leftPoint.Y;
                                                                            posListTemp.PosList.Add(tempLocusPosOne);
                                                                        }
                                                                        else//无交点，直接放
                                                                        {
                                                                            LocusPos tempLocusPosOne = new LocusPos();
                                                                            CopyPosData(curFileData.LocusList[i_locutDrag].PosList[iDrag_locusPosArr].PosList[j], tempLocusPosOne);
                                                                            posListTemp.PosList.Add(tempLocusPosOne);
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Open case, traced: p0..p5 with j_posPosDrag 2 and
                                                                    // j_posPosDragRest 4 gives a first list p0, p1, L
                                                                    // and a second list R, p4, p5, so one dragged
                                                                    // contour becomes two.
                                                                    OnePosList posListTemp = new OnePosList();
                                                                    newLocus.PosList.Add(posListTemp);
                                                                    for (int j = 0; j <= j_posPosDrag; j++)
                                                                    {
                                                                        if (j == j_posPosDrag)
                                                                        {
                                                                            LocusPos tempLocusPosOne = new LocusPos();
                                                                            tempLocusPosOne.Pos.X = leftPoint.X;
                                                                            tempLocusPosOne.Pos.Y = leftPoint.Y;
                                                                            posListTemp.PosList.Add(tempLocusPosOne);
                                                                        }
                                                                        else//无交点，直接放
                                                                        {
                                                                            LocusPos tempLocusPosOne = new LocusPos();
                                                                            CopyPosData(curFileData.LocusList[i_locutDrag].PosList[iDrag_locusPosArr].PosList[j], tempLocusPosOne);
                                                                            posListTemp.PosList.Add(tempLocusPosOne);
                                                                        }
                                                                    }

                                                                    posListTemp = new OnePosList();
                                                                    newLocus.PosList.Add(posListTemp);
                                                                    // This loop runs to Count, not Count-1 as in the
                                                                    // closed case, so the open contour keeps its real
                                                                    // last point.
                                                                    for (int j = j_posPosDragRest - 1; j < curFileData.LocusList[i_locutDrag].PosList[iDrag_locusPosArr].PosList.Count; j++)
                                                                    {
                                                                        if (j == j_posPosDragRest - 1)
                                                                        {
                                                                            LocusPos tempLocusPosOne = new LocusPos();
                                                                            tempLocusPosOne.Pos.X = rightPoint.X;
                                                                            tempLocusPosOne.Pos.Y = rightPoint.Y;
                                                                            posListTemp.PosList.Add(tempLocusPosOne);
                                                                        }
                                                                        else
                                                                        {
                                                                            LocusPos tempLocusPosOne = new LocusPos();
                                                                            CopyPosData(curFileData.LocusList[i_locutDrag].PosList[iDrag_locusPosArr].PosList[j], tempLocusPosOne);
                                                                            posListTemp.PosList.Add(tempLocusPosOne);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // The new locus takes the serial number of its slot
                                                        // and stays selected. Insert followed by RemoveAt at
                                                        // the next index replaces the old locus in the same
                                                        // position, leaving the LocusList length unchanged.
                                                        newLocus.SerialNum = i_locutDrag + 1;
                                                        newLocus.Choosed = true;

                                                        curFileData.LocusList.Insert(i_locutDrag, newLocus);
                                                        curFileData.LocusList.RemoveAt(i_locutDrag + 1);

                                                        ///衣片层
                                                        CaculateHelper.GetBoundRect(curFileData);
                                                        ///拉线层
                                                        CaculateHelper.CaculateOneLocus_B_Rect(curFileData);
                                                        //是否自重叠
                                                        CaculateHelper.CaculateOneLocus_Area(curFileData);

                                                        // IsAssignable makes the history and overlap step
                                                        // run after the loops. IsBreakInside unwinds every
                                                        // enclosing loop, because the indices the loops hold
                                                        // refer to the locus that was just replaced.
                                                        IsAssignable = true;
                                                        IsBreakInside = true;
                                                        // This leaves the forward scan; the IsBreakInside
                                                        // checks below carry the exit outward.
                                                        break;//判断之后就可以跳出j2了，因为已经按照交点切开
                                                    }

                                                    // Only reached when the point at j_posPosDragRest is
                                                    // still inside, because an outside point has already
                                                    // broken out above. On an open contour whose last
                                                    // point is inside there is no exit point, so the
                                                    // contour is cut at the left point and the rest is
                                                    // dropped. Example: open p0..p5 with j_posPosDrag 2
                                                    // and all later points inside gives p0, p1, L. A
                                                    // closed contour with all remaining points inside
                                                    // gets no cut from this scan.
                                                    if (j_posPosDragRest == curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList.Count - 1 && (curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList.Count - 1].Pos.X != curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[0].Pos.X || curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList.Count - 1].Pos.Y != curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[0].Pos.Y))//未闭合的拉线，终点仍在内部，只保留到左交点
                                                    {
                                                        Point leftPoint;	//拉线的左交点
                                                        leftPoint.X = 0;
                                                        leftPoint.Y = 0;
                                                        //查询拉线左交点
                                                        for (int i_posSouce = 0; i_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList.Count; i_posSouce++)
                                                        {
                                                            for (int j_posSouce = 0; j_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList.Count - 1; j_posSouce++)
                                                            {
                                                                segment_segment(	curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posPosDrag - 1].Pos,
                                                                                    curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posPosDrag].Pos,
                                                                                    curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce].Pos,
                                                                                    curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce + 1].Pos, ref leftPoint);
                                                                if (leftPoint.X != 0 || leftPoint.Y != 0)
                                                                    break;//跳出为当前需要求的交点
                                                            }
                                                        }//找到相交点

                                                        //重新排列衣片,重新放置新衣片并赋值
                                                        OneLocus newLocus = new OneLocus();

                                                        for (int i9 = 0; i9 < curFileData.LocusList[i_locutDrag].PolePosList.Count; i9++)
                                                        {
                                                            PolePos tempPole = new PolePos();
                                                            CopyPoleData(curFileData.LocusList[i_locutDrag].PolePosList[i9], tempPole);
                                                            newLocus.PolePosList.Add(tempPole);
                                                        }

                                                        // Same rebuild as above, but the cut contour keeps
                                                        // only its start, up to the left cut point.
                                                        for (int iDrag_locusPosArr = 0; iDrag_locusPosArr < curFileData.LocusList[i_locutDrag].PosList.Count; iDrag_locusPosArr++)
                                                        {
                                                            if (iDrag_locusPosArr != j_posDrag)
                                                            {
                                                                OnePosList posListTemp = new OnePosList();
                                                                newLocus.PosList.Add(posListTemp);
                                                                for (int j = 0; j < curFileData.LocusList[i_locutDrag].PosList[iDrag_locusPosArr].PosList.Count; j++)
                                                                {
                                                                    LocusPos tempLocusPosOne = new LocusPos();
                                                                    CopyPosData(curFileData.LocusList[i_locutDrag].PosList[iDrag_locusPosArr].PosList[j], tempLocusPosOne);
                                                                    posListTemp.PosList.Add(tempLocusPosOne);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                OnePosList posListTemp = new OnePosList();
                                                                newLocus.PosList.Add(posListTemp);
                                                                for (int j = 0; j <= j_posPosDrag; j++)
                                                                {
                                                                    if (j == j_posPosDrag)
                                                                    {
                                                                        LocusPos tempLocusPosOne = new LocusPos();
                                                                        tempLocusPosOne.Pos.X = leftPoint.X;
                                                                        tempLocusPosOne.Pos.Y = leftPoint.Y;
                                                                        posListTemp.PosList.Add(tempLocusPosOne);
                                                                    }
                                                                    else//无交点，直接放
                                                                    {
                                                                        LocusPos tempLocusPosOne = new LocusPos();
                                                                        CopyPosData(curFileData.LocusList[i_locutDrag].PosList[iDrag_locusPosArr].PosList[j], tempLocusPosOne);
                                                                        posListTemp.PosList.Add(tempLocusPosOne);
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // The old locus is replaced in place exactly as in
                                                        // the two-point cut.
                                                        newLocus.SerialNum = i_locutDrag + 1;
                                                        newLocus.Choosed = true;

                                                        curFileData.LocusList.Insert(i_locutDrag, newLocus);
                                                        curFileData.LocusList.RemoveAt(i_locutDrag + 1);

                                                        ///衣片层
                                                        CaculateHelper.GetBoundRect(curFileData);
                                                        ///拉线层
                                                        CaculateHelper.CaculateOneLocus_B_Rect(curFileData);
                                                        //是否自重叠
                                                        CaculateHelper.CaculateOneLocus_Area(curFileData);

                                                        // Same flags as the two-point cut: run history
                                                        // afterwards and unwind every loop.
                                                        IsAssignable = true;
                                                        IsBreakInside = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            else//内部的情况
                                            {
                                                // Point 0 lies inside, so there is no earlier
                                                // outside point to cut from. The code instead finds
                                                // the first outside point scanning forward and the
                                                // last outside point scanning backward, and keeps
                                                // only the stretch between them.
                                                Point leftPoint;	//拉线的左交点
                                                leftPoint.X = 0;
                                                leftPoint.Y = 0;
                                                Point rightPoint;

                                                rightPoint.X = 0;
                                                rightPoint.Y = 0;
                                                // The steps record where each cut point belongs;
                                                // they stay 0 when no intersection is found for that
                                                // side.
                                                int left_Point_step = 0, right_Point_step = 0;

                                                // Forward scan from point 1: the first point
                                                // counting as outside ends it.
                                                for (int j_posDrag_Left = j_posPosDrag + 1; j_posDrag_Left < curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList.Count; j_posDrag_Left++)
                                                {
                                                    IsintersectCount = 0;
                                                    for (int i_posSouce = 0; i_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList.Count; i_posSouce++)					//无洞
                                                    {
                                                        for (int j_posSouce = 0; j_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList.Count - 1; j_posSouce++)//遍历源布洞箍
                                                        {
                                                            int IsintersectType = Isintersect(curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce].Pos,
                                                                              curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce + 1].Pos,
                                                                              curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posDrag_Left].Pos.X,
                                                                              curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posDrag_Left].Pos.Y);
                                                            if (IsintersectType != 0)
                                                            {
                                                                IsintersectCount += IsintersectType;
                                                            }
                                                            // Here j_posPosDrag is 0, so this extra test only
                                                            // runs when the contour holds two points.
                                                            if (j_posPosDrag == curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList.Count - 2)//首尾相连,这个点在平移之后可能还在内部，则需要和首个点再进行比较
                                                            {
                                                                IsintersectType = Isintersect(curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce + 1].Pos,
                                                                            curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[0].Pos,
                                                                            curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posDrag_Left].Pos.X,
                                                                            curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posDrag_Left].Pos.Y);
                                                                if (IsintersectType != 0)
                                                                {
                                                                    IsintersectCount += IsintersectType;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // A negative total is not taken as outside here,
                                                    // while the earlier even test also accepts negative
                                                    // even totals.
                                                    if (IsintersectCount >= 0 && IsintersectCount % 2 == 0)//找到外部的点
                                                    {
                                                        for (int i_posSouce = 0; i_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList.Count; i_posSouce++)
                                                        {
                                                            for (int j_posSouce = 0; j_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList.Count - 1; j_posSouce++)
                                                            {
                                                                // The left cut point lies on the segment that leaves
                                                                // the source, from j_posDrag_Left-1 to
                                                                // j_posDrag_Left.
                                                                segment_segment(curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posDrag_Left - 1].Pos,
                                                                                curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posDrag_Left].Pos,
                                                                                curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce].Pos,
                                                                                curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce + 1].Pos, ref leftPoint);
                                                                if (leftPoint.X != 0 || leftPoint.Y != 0)
                                                                {
                                                                    left_Point_step = j_posDrag_Left;//这个点之后布洞箍就是外部，将其切开；其中这个相交点要插入到，上一个布洞箍的后面
                                                                    break;//已经找到了相交点，跳出当前循环,跳出到拐角点遍历
                                                                }
                                                            }
                                                        }//找到相交点
                                                        // The scan stops at the first outside point even if
                                                        // segment_segment returned no point for it, which
                                                        // leaves left_Point_step at 0.
                                                        break;
                                                    }
                                                }
                                                // Backward scan from the second-to-last point down
                                                // to point 1; unlike the forward scan, it adds no
                                                // closing-segment test.
                                                for (int j_posDrag_Right = curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList.Count - 2; j_posDrag_Right > 0; j_posDrag_Right--)
                                                {
                                                    IsintersectCount = 0;
                                                    for (int i_posSouce = 0; i_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList.Count; i_posSouce++)					//无洞
                                                    {
                                                        for (int j_posSouce = 0; j_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList.Count - 1; j_posSouce++)//遍历源布洞箍
                                                        {
                                                            int IsintersectType = Isintersect(curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce].Pos,
                                                                              curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce + 1].Pos,
                                                                              curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posDrag_Right].Pos.X,
                                                                              curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posDrag_Right].Pos.Y);
                                                            if (IsintersectType != 0)
                                                            {
                                                                IsintersectCount += IsintersectType;
                                                            }
                                                        }
                                                    }
                                                    if (IsintersectCount >= 0 && IsintersectCount % 2 == 0)//找到外部的点
                                                    {
                                                        for (int i_posSouce = 0; i_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList.Count; i_posSouce++)
                                                        {
                                                            for (int j_posSouce = 0; j_posSouce < curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList.Count - 1; j_posSouce++)
                                                            {
                                                                // The right cut point lies on the segment from
                                                                // j_posDrag_Right to j_posDrag_Right+1, which runs
                                                                // from the last outside point back into the source.
                                                                segment_segment(curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posDrag_Right].Pos,
                                                                                curFileData.LocusList[i_locutDrag].PosList[j_posDrag].PosList[j_posDrag_Right + 1].Pos,
                                                                                curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce].Pos,
                                                                                curFileData.LocusList[m_ChoosedPieceNum[0].LocusIndex].PosList[i_posSouce].PosList[j_posSouce + 1].Pos, ref rightPoint);
                                                                if (rightPoint.X != 0 || rightPoint.Y != 0)
                                                                {
                                                                    right_Point_step = j_posDrag_Right;//这个点之前布洞箍就是外部，将其切开
                                                                    break;
                                                                }
                                                            }
                                                        }//找到相交点
                                                        // As on the left side, the scan ends at the first
                                                        // outside point whether or not a cut point was
                                                        // found, leaving right_Point_step at 0 when none
                                                        // was.
                                                        break;
                                                    }
                                                }

                                                //重新排列衣片,重新放置新衣片并赋值
                                                OneLocus newLocus = new OneLocus();

                                                for (int i9 = 0; i9 < curFileData.LocusList[i_locutDrag].PolePosList.Count; i9++)
                                                {
                                                    PolePos tempPole = new PolePos();
                                                    CopyPoleData(curFileData.LocusList[i_locutDrag].PolePosList[i9], tempPole);
                                                    newLocus.PolePosList.Add(tempPole);
                                                }

                                                // Other contours are carried over as before; the cut
                                                // contour is replaced by one list.
                                                for (int i_locusPosArr = 0; i_locusPosArr < curFileData.LocusList[i_locutDrag].PosList.Count; i_locusPosArr++)//小于布洞箍总数
                                                {
                                                    if (i_locusPosArr != j_posDrag)
                                                    {
                                                        OnePosList posListTemp = new OnePosList();
                                                        newLocus.PosList.Add(posListTemp);
                                                        for (int j = 0; j < curFileData.LocusList[i_locutDrag].PosList[i_locusPosArr].PosList.Count; j++)
                                                        {
                                                            LocusPos tempLocusPosOne = new LocusPos();
                                                            CopyPosData(curFileData.LocusList[i_locutDrag].PosList[i_locusPosArr].PosList[j], tempLocusPosOne);
                                                            posListTemp.PosList.Add(tempLocusPosOne);
                                                        }
                                                    }
                                                    else//只有断裂之后的内沿保存下来
                                                    {
                                                        OnePosList posListTemp = new OnePosList();
                                                        newLocus.PosList.Add(posListTemp);
                                                        // Traced: eight points p0..p7 with p0 and p1 inside
                                                        // and p2 the first outside point, and with p6 inside
                                                        // and p5 the last outside point. left_Point_step 2
                                                        // and right_Point_step 5 give j from 1 to 5. Slot 1
                                                        // becomes L, then p2..p5 follow, then R after p5, so
                                                        // the list is L, p2, p3, p4, p5, R.
                                                        for (int j = left_Point_step - 1; j <= right_Point_step; j++)
                                                        {
                                                            if (j == left_Point_step - 1)
                                                            {
                                                                LocusPos tempLocusPosOne = new LocusPos();
                                                                tempLocusPosOne.Pos.X = leftPoint.X;
                                                                tempLocusPosOne.Pos.Y = leftPoint.Y;
                                                                posListTemp.PosList.Add(tempLocusPosOne);
                                                            }
                                                            else
                                                            {
                                                                LocusPos tempLocusPosOne = new LocusPos();
                                                                CopyPosData(curFileData.LocusList[i_locutDrag].PosList[i_locusPosArr].PosList[j], tempLocusPosOne);
                                                                posListTemp.PosList.Add(tempLocusPosOne);
                                                            }
                                                            // The right cut point follows the copied point, so
                                                            // both the last outside point and R are kept.
                                                            if (j == right_Point_step)
                                                            {
                                                                LocusPos tempLocusPosOne = new LocusPos();
                                                                tempLocusPosOne.Pos.X = rightPoint.X;
                                                                tempLocusPosOne.Pos.Y = rightPoint.Y;
                                                                posListTemp.PosList.Add(tempLocusPosOne);
                                                            }
                                                        }
                                                    }
                                                }

                                                // Same in-place replacement as in the other two
                                                // cuts.
                                                newLocus.SerialNum = i_locutDrag + 1;
                                                newLocus.Choosed = true;

                                                curFileData.LocusList.Insert(i_locutDrag, newLocus);
                                                curFileData.LocusList.RemoveAt(i_locutDrag + 1);

                                                ///衣片层
                                                CaculateHelper.GetBoundRect(curFileData);
                                                ///拉线层
                                                CaculateHelper.CaculateOneLocus_B_Rect(curFileData);
                                                //是否自重叠
                                                CaculateHelper.CaculateOneLocus_Area(curFileData);

                                                IsAssignable = true;
                                                IsBreakInside = true;
                                                break;
                                            }
                                        }
                                        // Each of these checks exits one loop level, so after a
                                        // cut no loop continues with the old indices.
                                        if (IsBreakInside) { break; }//打破上面j1的循环
                                    }
                                    if (IsBreakInside) { break; }
                                }
                                if (IsBreakInside) { break; }
                            }
                            if (IsBreakInside) { break; }
                        }
                        if (IsBreakInside) { break; }
                    }
                }
                // Runs at most once per call, since only one cut can happen. It marks the document
                // changed, submits history and rechecks overlap on the edited layout.
                if (IsAssignable)//可被定义，与其它相交-重新判断相关成员变量，有修改才执行，而不是只要进入就执行
                {
                    ChangeNote = true;

                    TransHisSubmit();

                    SelfOverlap();
                }
            }
        }
        #endregion

        #region //放衣片//单纯的插入衣片
        /// <summary>
        /// Enters delete-piece mode; nothing is deleted here. It refuses while residual cloth
        /// remains, showing a modal message while FileDataLock is still held. Otherwise it clears
        /// every selection and sets the mode and prompt.
        /// </summary>
        public void PieceDel()
        {
            lock (MainCtrl.FileDataLock)
            {
                // IsResidualClothEmpty must be true for this and the other edit commands below to
                // proceed.
                if (!IsResidualClothEmpty)
                {
                    MessageBoxMy msgtip = new MessageBoxMy();
                    msgtip.ShowText = Language.ClearResidualCloth;
                    msgtip.ReCalFormSize(true, false, false);
                    msgtip.ShowDialog();
                    return;
                }
                CancelChoose_All();

                curOperMode = CurrentOperMode.Mode_DelPiece;
                curInfo = Info.PutIn_DelPiece;
            }
        }
        #endregion

        #region //平移片//单纯的插入衣片
        /// <summary>
        /// Enters translate mode and immediately runs one step of the translate task at the current
        /// mouse position, converted to user coordinates.
        /// </summary>
        public void PieceTrans()
        {
            lock (MainCtrl.FileDataLock)
            {
                if (!IsResidualClothEmpty)
                {
                    MessageBoxMy msgtip = new MessageBoxMy();
                    msgtip.ShowText = Language.ClearResidualCloth;
                    msgtip.ReCalFormSize(true, false, false);
                    msgtip.ShowDialog();
                    return;
                }
                // The selection count must be read before CancelChoose_All. It picks whether the
                // task starts from the chosen count or from nothing.
                if (LocusChoosedNum > 0)
                {
                    curTransTask = TransTask.ChooseNum;
                }
                else curTransTask = TransTask.Non;
                CancelChoose_All();

                curOperMode = CurrentOperMode.Mode_TransPiece;
                // MouseNowPosX and MouseNowPosY are screen positions, so they are converted before
                // being handed to the task.
                TransTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }
        #endregion

        #region //更改MarkData
        /// <summary>
        /// Moves the selected pieces at once with TransPiece. Returns false with no change when no
        /// file is loaded or residual cloth remains, and true otherwise. The result does not report
        /// whether TransPiece moved anything.
        /// </summary>
        public bool PieceMove(PieceMoveType type)
        {
            lock (MainCtrl.FileDataLock)
            {
                // A missing file is checked before the residual-cloth message, so no dialog
                // appears when nothing is loaded.
                if (curFileData == null) return false;
                if (!IsResidualClothEmpty)
                {
                    MessageBoxMy msgtip = new MessageBoxMy();
                    msgtip.ShowText = Language.ClearResidualCloth;
                    msgtip.ReCalFormSize(true, false, false);
                    msgtip.ShowDialog();
                    return false;
                }
                TransPiece(type);
                return true;
            }
        }
        #endregion
        #endregion
        #region 分床相关
        /// <summary>
        /// Splits the layout into beds, and the order of steps matters. changeBedJudge rejects any
        /// piece wider than one bed window. The first changebed assigns beds, and sortagain
        /// reorders LocusList bed by bed. The second changebed rebuilds Global.BedList, because the
        /// first one's entries are indices into the order that sortagain replaced. Any failing step
        /// returns false, and Global.BedList may then hold a partial result.
        /// </summary>
        public bool FenChuang()
        {
            if (!changeBedJudge(curFileData))
                return false;

            // A false result here can come from an empty bed or from the 1000-bed cap.
            if(!changebed())
                return false;

             // Only reordering, with no result to check; from here the first bed list no longer
             // matches LocusList.
             sortagain();

             // The second pass assigns beds again over the reordered list, so BedNum and
             // Global.BedList line up with the new indices.
             if (!changebed())
                 return false;
             else
                 return true;

        }

        /// <summary>
        /// True only when the data exists, has at least one locus, and every locus's bounding width
        /// fits the window of bed length minus the reserved gap.
        /// </summary>
        private bool changeBedJudge(OneFileData date)
        {
            if (date != null && date.LocusList.Count > 0)
            {
                for (int i = 0; i < date.LocusList.Count; i++)
                {
                    // Example: MacBedHeigth_X 1000 and ObligateDis_ChangeBed 100 give a window of
                    // 900; a width of 900 passes and 900.5 fails.
                    double f = MachineParaList.MacBedHeigth_X - MachineParaList.ObligateDis_ChangeBed;
                    if (date.LocusList[i].B_Rect.Width > f)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks the layout from left to right, building one OneBedLocus per bed in Global.BedList
        /// and setting each assigned locus's BedNum. A bed window starts at a base line and spans
        /// bed length minus the reserved gap. Loci that start at or after the base and end before
        /// the window's end join the bed. The smallest MinX of those crossing the end becomes the
        /// next base. Returns false on empty data, on a bed that receives no locus, or after 1000
        /// beds.
        /// </summary>
        private bool changebed()
        {
            if (curFileData != null && curFileData.LocusList.Count > 0)
            {
                // The large starting values act as sentinels. m_screenX2 holds the previous bed's
                // right edge and starts high, so the first bed is not clamped.
                double m_maxx = 1000000, m_maxy = 1000000, m_minx = 1000000, m_miny = 1000000, m_screenX = 1000000, m_screenX2 = 1000000;
                // The bed list is rebuilt from scratch on each call.
                Global.BedList.Clear();
                OneBedLocus bedLocus;
                bool isBaseLocusUndetermined = true;
                // BedNum -1 marks a locus not yet placed; the scan skips any locus already given a
                // bed.
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                    curFileData.LocusList[i].BedNum = -1;

                // The loop has no end condition of its own. It stops on a finished walk, an empty
                // bed, or after 1000 beds.
                for (int i = 0; ; i++)
                {
                    if (i == 1000) return false;
                    bedLocus = new OneBedLocus();
                    m_maxx = 1000000; m_maxy = 1000000;

                    isBaseLocusUndetermined = true;

                    double m_baseLine;
                    double m_overLine;
                    bool isFirstLocus = true;

                    // The first bed starts at the layout's left edge; later beds start at the base
                    // chosen by the previous pass.
                    if (i == 0)
                    {
                        m_baseLine = curFileData.B_Rect.MinX;
                        m_overLine = m_baseLine + MachineParaList.MacBedHeigth_X - MachineParaList.ObligateDis_ChangeBed;
                    }
                    else
                    {
                        m_baseLine = m_screenX;
                        m_overLine = m_baseLine + MachineParaList.MacBedHeigth_X - MachineParaList.ObligateDis_ChangeBed;
                    }


                    // Example with a window of 900 and layout MinX 0: A spans 0..400, B 300..850,
                    // C 500..1200, D 1300..1600. Bed 0 takes A and B; C and D cross 900, so the
                    // next base is 500. Bed 1, from 500 to 1400, takes C; D crosses 1400, so the
                    // next base is 1300, clamped to 1200 by bed 1's right edge. Bed 2 takes D,
                    // nothing crosses, and the walk stops.
                    for (int j = 0; j < curFileData.LocusList.Count; j++)
                    {
                        if (curFileData.LocusList[j].BedNum != -1)
                            continue;
                        // A locus that starts left of the base line is not considered for this
                        // bed.
                        if (curFileData.LocusList[j].B_Rect.MinX >= m_baseLine)
                        {
                            if (curFileData.LocusList[j].B_Rect.MaxX < m_overLine)
                            {
                                bedLocus.LocusList.Add(j);
                                curFileData.LocusList[j].BedNum = i;

                                // The first placed locus seeds the extents and later ones widen
                                // them. As the comparisons show, m_maxx ends as the smallest MinX
                                // and m_minx as the largest MaxX of this bed's loci.
                                if (isFirstLocus)
                                {
                                    isFirstLocus = false;
                                    m_maxx = curFileData.LocusList[j].B_Rect.MinX;
                                    m_maxy = curFileData.LocusList[j].B_Rect.MinY;
                                    m_minx = curFileData.LocusList[j].B_Rect.MaxX;
                                    m_miny = curFileData.LocusList[j].B_Rect.MaxY;
                                }
                                else
                                {
                                    m_maxx = m_maxx < curFileData.LocusList[j].B_Rect.MinX ? m_maxx : curFileData.LocusList[j].B_Rect.MinX;
                                    m_maxy = m_maxy < curFileData.LocusList[j].B_Rect.MinY ? m_maxy : curFileData.LocusList[j].B_Rect.MinY;
                                    m_minx = m_minx > curFileData.LocusList[j].B_Rect.MaxX ? m_minx : curFileData.LocusList[j].B_Rect.MaxX;
                                    m_miny = m_miny > curFileData.LocusList[j].B_Rect.MaxY ? m_miny : curFileData.LocusList[j].B_Rect.MaxY;
                                }
                            }
                            else
                            {
                                // A locus that starts inside the window but ends past it is left
                                // for a later bed; the smallest such MinX becomes the next base
                                // line.
                                if (isBaseLocusUndetermined)
                                    m_screenX = curFileData.LocusList[j].B_Rect.MinX;
                                else
                                    m_screenX = m_screenX < curFileData.LocusList[j].B_Rect.MinX ? m_screenX : curFileData.LocusList[j].B_Rect.MinX;
                                isBaseLocusUndetermined = false;
                            }

                        }

                    }
                    // With no such locus, the base is set to the window end, and the walk stops
                    // after this bed.
                    if (isBaseLocusUndetermined)
                        m_screenX = m_overLine;

                    // The next base is never right of this bed's largest MaxX, so the next window
                    // overlaps or touches this bed.
                    m_screenX = m_screenX > m_minx ? m_minx : m_screenX;
                    // This bed's left edge is never right of the previous bed's right edge.
                    m_maxx = m_maxx > m_screenX2 ? m_screenX2 : m_maxx;

                    // The bed's screen rectangle uses its loci's X extent but the whole layout's Y
                    // range.
                    bedLocus.MinXOfScreen = m_maxx;
                    bedLocus.MinYOfScreen = curFileData.B_Rect.MinY;
                    bedLocus.MaxXOfScreen = m_minx;
                    bedLocus.MaxYOfScreen = curFileData.B_Rect.MaxY;
                    // The _Old fields start equal to the current screen bounds.
                    bedLocus.MinXOfScreen_OldX = bedLocus.MinXOfScreen;
                    bedLocus.MinYOfScreen_OldY = bedLocus.MinYOfScreen;
                    bedLocus.MaxXOfScreen_OldX = bedLocus.MaxXOfScreen;
                    bedLocus.MaxYOfScreen_OldY = bedLocus.MaxYOfScreen;

                    // Saved for the clamp on the next bed's left edge.
                    m_screenX2 = bedLocus.MaxXOfScreen;

                    // The bed is added before the empty check, so a failing call leaves the empty
                    // bed in Global.BedList.
                    Global.BedList.Add(bedLocus);
                    if (bedLocus.LocusList.Count == 0)
                        return false;
                    if (isBaseLocusUndetermined)//在根据x获取下一床的时候，如果未获取到，则说明剩下的都在一床上了
                        break;
                }
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Rewrites LocusList in bed order using the indices in Global.BedList, and renumbers
        /// SerialNum from 1. It reads from a full snapshot, because overwriting slots in place
        /// would destroy loci that later beds still need to read. Slots beyond the total number of
        /// bed entries keep their old contents.
        /// </summary>
        private void sortagain()
        {
            if (curFileData != null && curFileData.LocusList.Count > 0)
            {
                int num = 0;
                int m_secondnum = 0;
                OneFileData tempPictureData = new OneFileData();
                CopyFileData(curFileData, ref tempPictureData);
                for (int i = 0; i < Global.BedList.Count; i++)
                {
                    for (int j = 0; j < Global.BedList[i].LocusList.Count; j++)
                    {
                        // Example: beds holding [0, 3], [1] and [2] give the new order old 0, old
                        // 3, old 1, old 2, numbered 1 to 4.
                        CopyLocusData(tempPictureData.LocusList[Global.BedList[i].LocusList[j]], curFileData.LocusList[num]);
                        curFileData.LocusList[num].SerialNum = num + 1;
                        num++;
                    }
                }
            }
        }
        #endregion

        #region //换线//单纯的插入衣片

        /// <summary>
        /// Enters the change-part-line mode. With no chosen piece the task starts by asking for a
        /// piece. With exactly one, it skips ahead to choosing the first part line. Any other count
        /// leaves the current task as it was. The task then runs once at the mouse position in user
        /// coordinates.
        /// </summary>
        public void PartMode_ChangePartLine()
        {
            lock (MainCtrl.FileDataLock)
            {
                if (curFileData == null) return;
                if (!IsResidualClothEmpty)
                {
                    MessageBoxMy msgtip = new MessageBoxMy();
                    msgtip.ShowText = Language.ClearResidualCloth;
                    msgtip.ReCalFormSize(true, false, false);
                    msgtip.ShowDialog();
                    return;
                }
                CancelChoose_All();
                curOperMode = CurrentOperMode.Part_ChangeLine;
                // m_ChoosedPieceNum is read after CancelChoose_All, so the branch sees whatever
                // that call leaves in it.
                if (m_ChoosedPieceNum.Count == 0)
                {
                    curPart_Part_ChangeLine_Task = Part_ChangeLine_Task.ChoosePiece;
                    curInfo = Info.PartMode_ChangeLine_ChoosePiece;
                    CurChooseType = ChooseType.Piece;
                }
                else if (m_ChoosedPieceNum.Count == 1)
                {
                    curPart_Part_ChangeLine_Task = Part_ChangeLine_Task.ChooseFirPart;
                    curInfo = Info.PartMode_ChangeLine_ChooseFirPart;
                    CurChooseType = ChooseType.PartLine;
                }
                PartMode_ChangeLineTask_Run(ScreenToUser_XPos(MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }
        #endregion
    }
}
