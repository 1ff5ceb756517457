/*
 * Covers four kinds of work on the current file's pieces: ray-crossing tests used for winding and
 * inside/outside checks, overlap detection between pieces, click selection of points, knife marks
 * and punch holes, and editing operations. Overlapping pairs are kept as index pairs, lower index
 * first, in OverLapNumPair and IsoverlapList. Each edit copies curFileData into curFileData_Buf
 * before changing anything. After the change it recomputes the derived geometry, sets ChangeNote
 * and calls TransHisSubmit. Edits that can create overlaps then run OverlapDo, which lets the user
 * undo through transHis, and finally rebuild the pair lists with SelfOverlap. Click thresholds are
 * measured in screen pixels by converting user-unit distances with UserToScreen_Len.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        //-----射线相交-----//
        //线段a→b与从(x,y)向右(+X)射线的相交：0 不相交，+1 向上穿过(逆时针回转)，-1 向下穿过(顺时针回转)
        private static int Isintersect(Point a, Point b, double x, double y)
        {
            // Horizontal edges are skipped, which also avoids dividing by zero below. The
            // half-open range [minY, maxY) counts a vertex shared by two edges only once. For
            // example, a=(0,0), b=(10,10) and the point (2,5) give xi=5, which is greater than 2,
            // so the result is +1.
            if (a.Y == b.Y || y < Math.Min(a.Y, b.Y) || y >= Math.Max(a.Y, b.Y))
                return 0;
            double xi = a.X + (y - a.Y) * (b.X - a.X) / (b.Y - a.Y);
            // A crossing exactly at the start point, or to its left, does not count; only
            // crossings strictly to the right do.
            if (xi <= x)
                return 0;
            return a.Y < b.Y ? 1 : -1;
        }
        //线段a→b与从(x,y)向下(-Y)射线的相交：0 不相交，+1 向右穿过(逆时针回转)，-1 向左穿过(顺时针回转)
        private static int IsintersectDown(Point a, Point b, double x, double y)
        {
            // The same half-open rule applied on X, with vertical edges skipped. For example,
            // a=(0,0), b=(10,10) and the point (5,8) give yi=5, which is below 8, so the result is
            // +1.
            if (a.X == b.X || x < Math.Min(a.X, b.X) || x >= Math.Max(a.X, b.X))
                return 0;
            double yi = a.Y + (x - a.X) * (b.Y - a.Y) / (b.X - a.X);
            if (yi >= y)
                return 0;
            return a.X < b.X ? 1 : -1;
        }
        //判断内外轮廓用：右射线相交不计方向，相交为1
        private static int IsIOintersect(Point a, Point b, double x, double y)
        {
            // Drops the direction so that summing over all edges gives a plain crossing count
            // rather than the signed winding sum that Isintersect produces.
            return Isintersect(a, b, x, y) != 0 ? 1 : 0;
        }

        //-----重叠-----//
        //重新计算全部重叠块配对
        private void SelfOverlap()
        {
            // Both lists are cleared even when overlap checking is off, so stale pairs never
            // remain.
            OverLapNumPair.Clear();
            IsoverlapList.Clear();
            if (curFileData == null || !MachineParaList.IsOverlapDo)
                return;
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                // Each unordered pair is tested once (j > i), in both argument orders, so a pair
                // counts if either call reports an overlap.
                for (int j = i + 1; j < curFileData.LocusList.Count; j++)
                {
                    if (IsOverlap(curFileData.LocusList[i], curFileData.LocusList[j]) || IsOverlap(curFileData.LocusList[j], curFileData.LocusList[i]))
                    {
                        OverLapNumPair.Add(new OverLap(i, j));
                        IsoverlapList.Add(new OverLap(i, j));
                    }
                }
            }
        }
        //选中的衣片编辑后检查重叠，有重叠时询问是否继续，选否则撤销本次操作
        private void OverlapDo()
        {
            if (curFileData == null || !MachineParaList.IsOverlapDo)
                return;
            bool hasOverlap = false;
            for (int c = 0; c < curFileData.LocusList.Count; c++)
            {
                if (!curFileData.LocusList[c].Choosed)
                    continue;
                // The chosen piece's old pairs are dropped first, so pairs it no longer has
                // disappear and only current ones are re-added.
                OverLapNumPair.RemoveAll(p => p.LocusIndex1 == c || p.LocusIndex2 == c);
                for (int o = 0; o < curFileData.LocusList.Count; o++)
                {
                    if (o == c)
                        continue;
                    if (IsOverlap(curFileData.LocusList[c], curFileData.LocusList[o]) || IsOverlap(curFileData.LocusList[o], curFileData.LocusList[c]))
                    {
                        hasOverlap = true;
                        // Pairs are normalised to lower index first. The Exists check stops a
                        // duplicate when two chosen pieces overlap each other and are found from
                        // both sides.
                        int i1 = Math.Min(c, o), i2 = Math.Max(c, o);
                        if (!OverLapNumPair.Exists(p => p.LocusIndex1 == i1 && p.LocusIndex2 == i2))
                            OverLapNumPair.Add(new OverLap(i1, i2));
                    }
                }
            }
            if (hasOverlap)
            {
                MessageBoxMy Msg = new MessageBoxMy();
                Msg.ShowText = Language.DetectingOverlap;
                Msg.ReCalFormSize(true, true, false);
                // Only No undoes the edit. Yes, or closing the box (which gives Cancel), keeps it.
                // After Undo, SelfOverlap rebuilds the pairs from the restored data.
                if (Msg.ShowDialog() == DialogResult.No)
                {
                    transHis.Undo();
                    SelfOverlap();
                }
            }
        }

        //-----点选-----//
        //点选选中衣片上离点击处最近的点（POINTCLICKDIS像素内），按点击顺序记入m_ChoosedPointNum
        private bool ClickWhichLocusPos(OneFileData filedata, double ClickX, double ClickY)
        {
            if (filedata == null)
                return false;
            // While choosing start or end points for splitting, or the start point for the target
            // split, only the pieces' chosen parts can be hit.
            bool onlyChoosedPart = (CurOperMode == CurrentOperMode.Part_ChaiFen && (curPart_Part_ChaiFen_Task == Part_ChaiFen_Task.ChoosePosS || curPart_Part_ChaiFen_Task == Part_ChaiFen_Task.ChoosePosE))
                || (CurOperMode == CurrentOperMode.ZhongFen && (curPart_Point_ZhongFen_Task == Part_ZhongFen_Task.ChoosePosS || curPart_Point_ZhongFen_Task == Part_ZhongFen_Task.ChoosePosE))
                || (CurOperMode == CurrentOperMode.Part_TarChaiFen && curPart_Part_TarChaiFen_Task == Part_TarChaiFen_Task.ChoosePosS);
            Point click = new Point { X = ClickX, Y = ClickY };
            int li = -1, pi = -1, ki = -1;
            double minDis = double.MaxValue;
            for (int i = 0; i < filedata.LocusList.Count; i++)
            {
                if (!filedata.LocusList[i].Choosed)
                    continue;
                for (int j = 0; j < filedata.LocusList[i].PosList.Count; j++)
                {
                    List<LocusPos> posList = filedata.LocusList[i].PosList[j].PosList;
                    if (onlyChoosedPart && !filedata.LocusList[i].PosList[j].Choosed)
                        continue;
                    for (int k = 0; k < posList.Count; k++)
                    {
                        // The k > 0 guard keeps a one-point list selectable. Otherwise the closing
                        // point, which repeats the first point, is skipped so the same spot cannot
                        // be picked under two indices.
                        if (k > 0 && k == posList.Count - 1 && posList[k].Pos.X == posList[0].Pos.X && posList[k].Pos.Y == posList[0].Pos.Y)
                            continue;//闭合点与首点重合
                        double dis = Dis(posList[k].Pos, click);
                        // The distance must be within POINTCLICKDIS on screen, and among the hits
                        // the nearest in user units wins across all chosen pieces.
                        if (UserToScreen_Len(dis) < POINTCLICKDIS && dis < minDis)
                        {
                            minDis = dis;
                            li = i; pi = j; ki = k;
                        }
                    }
                }
            }
            if (li < 0)
                return false;
            LocusPos pos = filedata.LocusList[li].PosList[pi].PosList[ki];
            LocusPos_ClickOnePoint(pos);
            // The point's Choosed state after the click decides whether its index triple is
            // appended to or removed from m_ChoosedPointNum, so the list keeps the order of the
            // clicks.
            if (pos.Choosed)
                m_ChoosedPointNum.Add(new ChoosedPointNum(li, pi, ki));
            else
                m_ChoosedPointNum.RemoveAll(p => p.LocusIndex == li && p.PartIndex == pi && p.PointIndex == ki);
            return true;
        }
        //点选刀口：刀口点或刀口线（Pos→IVUCutPos.Pos）附近，每片只选一个
        private bool ClickWhichKnifePos(OneFileData filedata, double ClickX, double ClickY)
        {
            if (filedata == null)
                return false;
            Point click = new Point { X = ClickX, Y = ClickY };
            OneLocus hitLocus = null;
            int hitID = 0;
            double minDis = double.MaxValue;
            double footX, footY;
            for (int i = 0; i < filedata.LocusList.Count; i++)
            {
                if (!filedata.LocusList[i].Choosed)
                    continue;
                for (int j = 0; j < filedata.LocusList[i].PosList.Count; j++)
                {
                    for (int k = 0; k < filedata.LocusList[i].PosList[j].PosList.Count; k++)
                    {
                        LocusPos p = filedata.LocusList[i].PosList[j].PosList[k];
                        // Ordinary outline points are ignored; only knife-mark points are
                        // candidates.
                        if (p.Pointtype == PointType.Locuspos)
                            continue;
                        double dis = Dis(p.Pos, click);
                        // For an ICutpos mark whose click projects onto the segment from Pos to
                        // IVUCutPos.Pos, the smaller of the point distance and the segment
                        // distance is used, so clicking along the mark's line also selects it.
                        if (p.Pointtype == PointType.ICutpos && CaculateHelper.IsPointProjectionInLine(ClickX, ClickY, p.Pos.X, p.Pos.Y, p.IVUCutPos.Pos.X, p.IVUCutPos.Pos.Y))
                            dis = Math.Min(dis, CaculateHelper.PointToSegDist(ClickX, ClickY, p.Pos.X, p.Pos.Y, p.IVUCutPos.Pos.X, p.IVUCutPos.Pos.Y, out footX, out footY));
                        if (UserToScreen_Len(dis) < POINTCLICKDIS && dis < minDis)
                        {
                            minDis = dis;
                            hitLocus = filedata.LocusList[i];
                            hitID = p.PosID;
                        }
                    }
                }
            }
            if (hitLocus == null)
                return false;
            // Only the single nearest mark is selected, identified by its PosID within its piece.
            LocusPos_ChooseOnlyOne(hitLocus, hitID);
            return true;
        }
        //点选冲孔：选中衣片上离点击处最近的孔
        private bool ClickWhichPolePos(OneFileData filedata, double ClickX, double ClickY)
        {
            if (filedata == null)
                return false;
            Point click = new Point { X = ClickX, Y = ClickY };
            PolePos hitPole = null;
            double minDis = double.MaxValue;
            for (int i = 0; i < filedata.LocusList.Count; i++)
            {
                if (!filedata.LocusList[i].Choosed)
                    continue;
                for (int j = 0; j < filedata.LocusList[i].PolePosList.Count; j++)
                {
                    double dis = Dis(filedata.LocusList[i].PolePosList[j].Pos, click);
                    if (UserToScreen_Len(dis) < POINTCLICKDIS && dis < minDis)
                    {
                        minDis = dis;
                        hitPole = filedata.LocusList[i].PolePosList[j];
                    }
                }
            }
            if (hitPole == null)
                return false;
            PolePos_ClickOnePoint(hitPole);
            return true;
        }

        //-----编辑-----//
        //平移选中的衣片（可撤销）；PieceMoveType.Non：从任务起点移到终点
        private void TransPiece(PieceMoveType type)
        {
            if (curFileData == null)
                return;
            // The move vector is the task's end position minus its start position. A zero vector
            // returns before the data is copied, so no history step is submitted.
            double dx = curTaskPos.EPosX - curTaskPos.SPosX;
            double dy = curTaskPos.EPosY - curTaskPos.SPosY;
            if (dx == 0 && dy == 0)
                return;
            bool moved = false;
            // The copy into curFileData_Buf is taken before any coordinate changes.
            CopyFileData(curFileData, ref curFileData_Buf);
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                OneLocus locus = curFileData.LocusList[i];
                if (!locus.Choosed)
                    continue;
                moved = true;
                // Stripe points and RLine ends are moved here because TransPiece_NoBack does not
                // cover them.
                for (int k = 0; k < locus.StripePosList.Count; k++)
                {
                    locus.StripePosList[k].Pos.X += dx;
                    locus.StripePosList[k].Pos.Y += dy;
                }
                for (int k = 0; k < locus.RLine.Count; k++)
                {
                    locus.RLine[k].StartPos.X += dx;
                    locus.RLine[k].StartPos.Y += dy;
                    locus.RLine[k].EndPos.X += dx;
                    locus.RLine[k].EndPos.Y += dy;
                }
                TransPiece_NoBack(locus, dx, dy);//轨迹点、刀口、笔迹、冲孔，并重算外接矩形
            }
            if (moved)
            {
                CaculateHelper.GetBoundRect(curFileData);
                ChangeNote = true;
                TransHisSubmit();
                // OverlapDo may undo the move. SelfOverlap then rebuilds the full pair lists from
                // whatever state remains.
                OverlapDo();
                SelfOverlap();
            }
        }
        //选中衣片的选中线段反向
        private void Part_FanXiang()
        {
            // Works only with exactly one chosen piece.
            if (curFileData == null || m_ChoosedPieceNum.Count != 1)
                return;
            int locNum = m_ChoosedPieceNum[0].LocusIndex;
            if (locNum < 0 || locNum > curFileData.LocusList.Count - 1)
                return;
            CopyFileData(curFileData, ref curFileData_Buf);
            bool changed = false;
            for (int j = 0; j < curFileData.LocusList[locNum].PosList.Count; j++)
            {
                OnePosList part = curFileData.LocusList[locNum].PosList[j];
                if (!part.Choosed)
                    continue;
                // Reversing the point order changes the cutting direction, so CutDir is flipped to
                // match, CW to CCW and back.
                part.PosList.Reverse();
                part.CutDir = part.CutDir == Direction.CW ? Direction.CCW : Direction.CW;
                changed = true;
            }
            // With no chosen part nothing changed, so the method returns without recalculating or
            // submitting.
            if (!changed)
                return;
            CaculateHelper.GetBoundRect(curFileData);//计算外接矩形
            CaculateHelper.CaculateOneLocus_B_Rect(curFileData);
            CaculateHelper.CaculateOneLocus_Area(curFileData);//计算线圈内轮廓面积
            CaculateHelper.CaculateOneLocus_Dir(curFileData);//计算线圈方向
            Helper.GetCorner(curFileData);
            ChangeNote = true;
            TransHisSubmit();
        }
        //线段变更：把衣片A上起点S经中间点M到终点E的一段移到衣片B
        private void ChangeLine()
        {
            // Needs chosen pieces [0] = A (source) and [1] = B (target), and chosen points in
            // click order S, E, M, all on one part of A.
            if (curFileData == null || m_ChoosedPieceNum.Count < 2 || m_ChoosedPointNum.Count < 3)
                return;
            int a = m_ChoosedPieceNum[0].LocusIndex, b = m_ChoosedPieceNum[1].LocusIndex;
            if (a == b || a > curFileData.LocusList.Count - 1 || b > curFileData.LocusList.Count - 1)
                return;
            ChoosedPointNum s = m_ChoosedPointNum[0], e = m_ChoosedPointNum[1], m = m_ChoosedPointNum[2];
            if (s.LocusIndex != a || e.LocusIndex != a || m.LocusIndex != a || e.PartIndex != s.PartIndex || m.PartIndex != s.PartIndex)
                return;
            OneLocus locusA = curFileData.LocusList[a];
            if (s.PartIndex > locusA.PosList.Count - 1)
                return;
            List<LocusPos> P = locusA.PosList[s.PartIndex].PosList;
            int n = P.Count;
            if (n < 2 || s.PointIndex > n - 1 || e.PointIndex > n - 1 || m.PointIndex > n - 1)
                return;
            // A part is closed when its last point repeats its first, and then it has r = n - 1
            // distinct points.
            bool closed = P[0].Pos.X == P[n - 1].Pos.X && P[0].Pos.Y == P[n - 1].Pos.Y;
            int si = s.PointIndex, ei = e.PointIndex, mi = m.PointIndex;
            OnePosList moved, rest1 = null, rest2 = null;
            if (closed)
            {
                int r = n - 1;//闭合线段的首尾是同一点
                // Taking the indices mod r maps the repeated last index onto 0.
                si %= r; ei %= r; mi %= r;
                if (r < 2 || si == ei)
                    return;
                // M lies on the forward arc from S to E when its forward distance from S is not
                // greater than E's. For example, with r=6, S=1, E=4, M=2: 1 ≤ 3, so the moved part
                // is points 1,2,3,4 and the rest is 4,5,0,1. With M=5: 4 > 3, so the moved part is
                // 4,5,0,1 and the rest is 1,2,3,4.
                bool mOnSE = (mi - si + r) % r <= (ei - si + r) % r;//M在S向前到E的弧上
                int from = mOnSE ? si : ei, to = mOnSE ? ei : si;
                moved = CopyPosRange(P, from, to, r);
                rest1 = CopyPosRange(P, to, from, r);
            }
            else
            {
                // For an open part, M must lie between S and E. For example, n=8, S=5, E=2, M=3
                // gives a moved part of 2..5, rest1 of 0..2 and rest2 of 5..7; the pieces share
                // their end points.
                int lo = Math.Min(si, ei), hi = Math.Max(si, ei);
                if (lo == hi || mi < lo || mi > hi)
                    return;
                moved = CopyPosRange(P, lo, hi, 0);
                if (lo > 0)
                    rest1 = CopyPosRange(P, 0, lo, 0);
                if (hi < n - 1)
                    rest2 = CopyPosRange(P, hi, n - 1, 0);
            }

            CopyFileData(curFileData, ref curFileData_Buf);
            locusA.PosList.RemoveAt(s.PartIndex);
            // rest2 is inserted first and rest1 at the same index, so rest1 ends up before rest2
            // and the original order is kept.
            if (rest2 != null)
                locusA.PosList.Insert(s.PartIndex, rest2);
            if (rest1 != null)
                locusA.PosList.Insert(s.PartIndex, rest1);
            // B's part is added before A might be removed, so index b is still valid when it is
            // used.
            curFileData.LocusList[b].PosList.Add(moved);
            if (locusA.PosList.Count == 0)//A已空则删除（与本次操作同一步撤销）
            {
                ReMarkSerialNum(locusA.SerialNum);
                curFileData.LocusList.RemoveAt(a);
            }

            CaculateHelper.GetBoundRect(curFileData);//计算外接矩形
            CaculateHelper.CaculateOneLocus_B_Rect(curFileData);
            CaculateHelper.CaculateOneLocus_Area(curFileData);//计算线圈内轮廓面积
            CaculateHelper.CaculateOneLocus_Dir(curFileData);//计算线圈方向
            Helper.GetCorner(curFileData);
            ChangeNote = true;
            TransHisSubmit();
            SelfOverlap();
        }
        //复制src中from到to的点（ring>0时按闭合环取点）为新线段
        private static OnePosList CopyPosRange(List<LocusPos> src, int from, int to, int ring)
        {
            OnePosList part = new OnePosList();
            // Copies from `from` to `to` inclusive. With ring > 0 the index wraps modulo ring, so
            // from=4, to=1 with ring=6 gives 4,5,0,1. With ring = 0 the indices simply increase,
            // so `from` must not exceed `to`.
            for (int k = from; ; k = ring > 0 ? (k + 1) % ring : k + 1)
            {
                LocusPos temp = new LocusPos();
                // Each point is copied into a new LocusPos, so the new part shares no point
                // objects with src.
                CopyPosData(src[k], temp);
                part.PosList.Add(temp);
                if (k == to)
                    break;
            }
            return part;
        }
    }
}
