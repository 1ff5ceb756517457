/*
 * Merges and splits the point lists of OneLocus objects. DealRepeatCut_HeBingTwoLocus joins the
 * open point lists of Tglocus onto those of Sclocus wherever their ends lie within
 * RepeatCutMaxWidth on both axes. It then keeps joining Sclocus's own lists to each other and
 * closing nearly closed ones, and finally adds copies of the leftover Tglocus lists, its pen lists
 * and its pole positions to Sclocus. DealJianJiaoCut measures how close each Tglocus point comes
 * to Sclocus, marks the closest point of each close stretch, and cuts Tglocus's lists at those
 * marks. It then replaces Tglocus in filedata.LocusList with the result. Both methods work in
 * place on the objects they are given, and every copied point is a new LocusPos filled by
 * CopyPosData.
 */
using System;
using System.Windows.Forms;
using MarkEditCtrl;
using System.Management;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {


        #region 算法


        //待填框为Tglocus,实填框为Sclocus
        private void DealRepeatCut_HeBingTwoLocus(OneLocus Tglocus, OneLocus Sclocus)
        {
            // Phase one pairs every open Sclocus list ii with every open Tglocus list jj, compares
            // their ends, splices a matching Tglocus list into list ii and removes it from
            // Tglocus. The ends are read inside the jj loop, so a list ii that has just grown is
            // tested with its new ends against the later Tglocus lists. Several Tglocus lists can
            // therefore chain onto one Sclocus list in a single pass.
            int ii = 0;
            int jj = 0;

            // x1t,y1t and x2t,y2t are the first and last points of Sclocus list ii; x3t,y3t and
            // x4t,y4t are the first and last points of Tglocus list jj.
            double x1t, y1t, x2t, y2t, x3t, y3t, x4t, y4t;
            for (ii = 0; ii < Sclocus.PosList.Count; ii++)
            {

                if (Sclocus.PosList[ii].isChongDieBian) continue; //实填圆作为沿Sclocus，不判断

                // A list needs at least two points to have two separate ends; this also keeps the
                // [Count - 1] reads below away from empty lists.
                if (Sclocus.PosList[ii].PosList.Count < 2) continue;

                for (jj = 0; jj < Tglocus.PosList.Count; jj++)
                {

                    if (Tglocus.PosList[jj].isChongDieBian)
                        continue; //待填圆不可以吸附沿途，判断

                    if (Tglocus.PosList[jj].PosList.Count < 2) //待填的是点或者串口
                        continue;

                    x1t = Sclocus.PosList[ii].PosList[0].Pos.X;
                    y1t = Sclocus.PosList[ii].PosList[0].Pos.Y;

                    x2t = Sclocus.PosList[ii].PosList[Sclocus.PosList[ii].PosList.Count - 1].Pos.X;
                    y2t = Sclocus.PosList[ii].PosList[Sclocus.PosList[ii].PosList.Count - 1].Pos.Y;

                    x3t = Tglocus.PosList[jj].PosList[0].Pos.X;
                    y3t = Tglocus.PosList[jj].PosList[0].Pos.Y;

                    x4t = Tglocus.PosList[jj].PosList[Tglocus.PosList[jj].PosList.Count - 1].Pos.X;
                    y4t = Tglocus.PosList[jj].PosList[Tglocus.PosList[jj].PosList.Count - 1].Pos.Y;

                    // The four end pairings are tried in the order end-to-start, end-to-end,
                    // start-to-end, start-to-start, and only the first match is applied. The test
                    // is a per-axis box, not a straight distance: with RepeatCutMaxWidth 2, ends
                    // 1.5 apart in X and 1.9 in Y match, although they are about 2.4 apart in a
                    // straight line.
                    if (Math.Abs(x2t - x3t) < MachineParaList.RepeatCutMaxWidth &&
                        Math.Abs(y2t - y3t) < MachineParaList.RepeatCutMaxWidth)
                    {
                        //吸附到尾部
                        OnePosList newposlist = new OnePosList();
                        // Only one of the two touching junction points survives. Tglocus's
                        // junction point is dropped if it is a Locuspos. Otherwise, if Sclocus's
                        // junction point is a Locuspos, that one is removed and Tglocus's is kept;
                        // in any other case Tglocus's is dropped. All four branches use this rule
                        // on their touching ends.
                        int startnum = 0;

                        //判断减去Locus点还是补充Locus点
                        if (Tglocus.PosList[jj].PosList[0].Pointtype == PointType.Locuspos)
                        {
                            startnum = 1;
                        }
                        else if (Sclocus.PosList[ii].PosList[Sclocus.PosList[ii].PosList.Count - 1].Pointtype == PointType.Locuspos)
                        {
                            Sclocus.PosList[ii].PosList.RemoveAt(Sclocus.PosList[ii].PosList.Count - 1);
                        }
                        else
                        {
                            startnum = 1;
                        }

                        // Tglocus list jj continues list ii forwards, so its points are appended
                        // in their own order, starting after any dropped junction point.
                        for (int i = startnum; i < Tglocus.PosList[jj].PosList.Count; i++)
                        {

                            LocusPos locuspos = new LocusPos();
                            CopyPosData(Tglocus.PosList[jj].PosList[i], locuspos);
                            Sclocus.PosList[ii].PosList.Add(locuspos);
                        }

                        // The merged list is removed from Tglocus and jj is stepped back, so the
                        // list that slides into index jj is still tested.
                        Tglocus.PosList.RemoveAt(jj);
                        jj = jj - 1;
                    }
                    else if (Math.Abs(x2t - x4t) < MachineParaList.RepeatCutMaxWidth &&
                        Math.Abs(y2t - y4t) < MachineParaList.RepeatCutMaxWidth)
                    {
                        //开头接尾部
                        OnePosList newposlist = new OnePosList();
                        // Here the Tglocus list is walked backwards from its last point, which is
                        // the one touching Sclocus's end; startnum becomes Count - 2 when that
                        // junction point is to be dropped.
                        int startnum = Tglocus.PosList[jj].PosList.Count - 1;
                        //判断减去Locus点还是补充Locus点

                        if (Tglocus.PosList[jj].PosList[Tglocus.PosList[jj].PosList.Count - 1].Pointtype == PointType.Locuspos)
                        {
                            startnum = Tglocus.PosList[jj].PosList.Count - 1 - 1;
                        }
                        else if (Sclocus.PosList[ii].PosList[Sclocus.PosList[ii].PosList.Count - 1].Pointtype == PointType.Locuspos)
                        {
                            Sclocus.PosList[ii].PosList.RemoveAt(Sclocus.PosList[ii].PosList.Count - 1);
                        }
                        else
                        {
                            startnum = Tglocus.PosList[jj].PosList.Count - 1 - 1;
                        }

                        // Appending from startnum down to 0 reverses the Tglocus list, so it runs
                        // away from the junction.
                        for (int i = startnum; i >= 0; i--)
                        {

                            LocusPos locuspos = new LocusPos();
                            CopyPosData(Tglocus.PosList[jj].PosList[i], locuspos);
                            Sclocus.PosList[ii].PosList.Add(locuspos);
                        }

                        Tglocus.PosList.RemoveAt(jj);
                        jj = jj - 1;
                    }
                    else if (Math.Abs(x1t - x4t) < MachineParaList.RepeatCutMaxWidth &&
                        Math.Abs(y1t - y4t) < MachineParaList.RepeatCutMaxWidth)
                    {
                        //吸附到头部
                        OnePosList newposlist = new OnePosList();
                        // Sclocus's first point touches Tglocus's last point, so the Tglocus list
                        // is placed in front of list ii.
                        int startnum = Tglocus.PosList[jj].PosList.Count - 1;
                        //判断减去Locus点还是补充Locus点

                        if (Tglocus.PosList[jj].PosList[Tglocus.PosList[jj].PosList.Count - 1].Pointtype == PointType.Locuspos)
                        {
                            startnum = Tglocus.PosList[jj].PosList.Count - 1 - 1;
                        }
                        else if (Sclocus.PosList[ii].PosList[0].Pointtype == PointType.Locuspos)
                        {
                            Sclocus.PosList[ii].PosList.RemoveAt(0);
                        }
                        else
                        {
                            startnum = Tglocus.PosList[jj].PosList.Count - 1 - 1;
                        }

                        // Inserting each point at index 0 while i counts down keeps the Tglocus
                        // points in their own order: for points A,B,C with C dropped, B is
                        // inserted and then A, giving A,B followed by the old list.
                        for (int i = startnum; i >= 0; i--)
                        {

                            LocusPos locuspos = new LocusPos();
                            CopyPosData(Tglocus.PosList[jj].PosList[i], locuspos);
                            Sclocus.PosList[ii].PosList.Insert(0, locuspos);
                        }

                        Tglocus.PosList.RemoveAt(jj);
                        jj = jj - 1;
                    }
                    else if (Math.Abs(x1t - x3t) < MachineParaList.RepeatCutMaxWidth &&
                        Math.Abs(y1t - y3t) < MachineParaList.RepeatCutMaxWidth)
                    {
                        //接头部
                        OnePosList newposlist = new OnePosList();
                        // Both lists start at the junction, so the Tglocus list must go in front
                        // of list ii reversed; startnum 1 drops its first point.
                        int startnum = 0;
                        //判断减去Locus点还是补充Locus点

                        if (Tglocus.PosList[jj].PosList[0].Pointtype == PointType.Locuspos)
                        {
                            startnum = 1;
                        }
                        else if (Sclocus.PosList[ii].PosList[0].Pointtype == PointType.Locuspos)
                        {
                            Sclocus.PosList[ii].PosList.RemoveAt(0);
                        }
                        else
                        {
                            startnum = 1;
                        }

                        // Inserting at index 0 while i counts up reverses the points: A,B,C with A
                        // dropped gives C,B followed by the old list.
                        for (int i = startnum; i < Tglocus.PosList[jj].PosList.Count; i++)
                        {

                            LocusPos locuspos = new LocusPos();
                            CopyPosData(Tglocus.PosList[jj].PosList[i], locuspos);
                            Sclocus.PosList[ii].PosList.Insert(0, locuspos);
                        }

                        Tglocus.PosList.RemoveAt(jj);
                        jj = jj - 1;
                    }

                }
            }

            // Phase two joins the open lists of Sclocus to each other, including lists that phase
            // one extended. After each join the scan restarts from the first list, so it stops
            // only after a full pass finds no joinable pair. Each join removes one list, so there
            // are at most Count - 1 restarts.
            for (int i = 0; i < Sclocus.PosList.Count; i++)
            {

                {

                    if (Sclocus.PosList[i].isChongDieBian) continue;

                    if (Sclocus.PosList[i].PosList.Count < 2) continue;


                    double x1 = Sclocus.PosList[i].PosList[0].Pos.X;
                    double y1 = Sclocus.PosList[i].PosList[0].Pos.Y;

                    double x2 = Sclocus.PosList[i].PosList[Sclocus.PosList[i].PosList.Count - 1].Pos.X;
                    double y2 = Sclocus.PosList[i].PosList[Sclocus.PosList[i].PosList.Count - 1].Pos.Y;

                    // A list whose ends are within RepeatCutMaxWidth on both axes but more than
                    // 0.1 apart on at least one axis is closed onto its first point. With a width
                    // of 1, a list from (0,0) ending at (0.5,0.3) is closed; one ending at
                    // (0.05,0.05) is left as it is.
                    if (Math.Abs(x1 - x2) < MachineParaList.RepeatCutMaxWidth &&
                        Math.Abs(y1 - y2) < MachineParaList.RepeatCutMaxWidth &&
                        (Math.Abs(x1 - x2) > 0.1 || Math.Abs(y1 - y2) > 0.1))
                    {
                        // A Locuspos end point is moved onto the start. Otherwise the end is kept
                        // and a new point is appended at the start's coordinates. Either way start
                        // and end then match exactly, so the list is not closed again after a
                        // restart.
                        if (Sclocus.PosList[i].PosList[Sclocus.PosList[i].PosList.Count - 1].Pointtype == PointType.Locuspos)
                        {
                            Sclocus.PosList[i].PosList[Sclocus.PosList[i].PosList.Count - 1].Pos.X = x1;
                            Sclocus.PosList[i].PosList[Sclocus.PosList[i].PosList.Count - 1].Pos.Y = y1;
                        }
                        else
                        {
                            // Only X and Y of the new point are set; its other fields keep
                            // whatever the LocusPos constructor gives them.
                            LocusPos newlocuspos = new LocusPos();
                            newlocuspos.Pos.X = x1;
                            newlocuspos.Pos.Y = y1;
                            Sclocus.PosList[i].PosList.Add(newlocuspos);
                        }
                    }

                    for (int j = 0; j < Sclocus.PosList.Count; j++)
                    {

                        // Curlocus is the same object as Sclocus, so j walks the other lists of
                        // the same locus; i == j is skipped so a list is never joined to itself.
                        OneLocus Curlocus = Sclocus;

                        if (i == j) continue;

                        if (Curlocus.PosList[j].isChongDieBian) continue;

                        if (Curlocus.PosList[j].PosList.Count < 2) continue;


                        x1t = Sclocus.PosList[i].PosList[0].Pos.X;
                        y1t = Sclocus.PosList[i].PosList[0].Pos.Y;

                        x2t = Sclocus.PosList[i].PosList[Sclocus.PosList[i].PosList.Count - 1].Pos.X;
                        y2t = Sclocus.PosList[i].PosList[Sclocus.PosList[i].PosList.Count - 1].Pos.Y;


                        x3t = Curlocus.PosList[j].PosList[0].Pos.X;
                        y3t = Curlocus.PosList[j].PosList[0].Pos.Y;

                        x4t = Curlocus.PosList[j].PosList[Curlocus.PosList[j].PosList.Count - 1].Pos.X;
                        y4t = Curlocus.PosList[j].PosList[Curlocus.PosList[j].PosList.Count - 1].Pos.Y;


                        // The same four end pairings and the same junction-point rule as in phase
                        // one are used. Here they are separate ifs that each end in break, so
                        // still only the first matching pairing is applied.
                        if (Math.Abs(x2t - x3t) < MachineParaList.RepeatCutMaxWidth &&
                            Math.Abs(y2t - y3t) < MachineParaList.RepeatCutMaxWidth)
                        {
                            OnePosList newposlist = new OnePosList();
                            int startnum = 0;
                            //判断减去Locus点还是补充Locus点

                            if (Curlocus.PosList[j].PosList[0].Pointtype == PointType.Locuspos)
                            {
                                startnum = 1;
                            }
                            else if (Sclocus.PosList[i].PosList[Sclocus.PosList[i].PosList.Count - 1].Pointtype == PointType.Locuspos)
                            {
                                Sclocus.PosList[i].PosList.RemoveAt(Sclocus.PosList[i].PosList.Count - 1);
                            }
                            else
                            {
                                startnum = 1;
                            }


                            for (int k = startnum; k < Curlocus.PosList[j].PosList.Count; k++)
                            {

                                LocusPos locuspos = new LocusPos();
                                CopyPosData(Curlocus.PosList[j].PosList[k], locuspos);
                                Sclocus.PosList[i].PosList.Add(locuspos);
                            }

                            // List j is removed and i is set to -1, so the outer loop's increment
                            // restarts at 0. The restart is needed because removing j shifts the
                            // later indices, and list i now has a new end that may meet lists
                            // already passed.
                            Curlocus.PosList.RemoveAt(j);
                            i = -1;

                            break;
                        }




                        if (Math.Abs(x2t - x4t) < MachineParaList.RepeatCutMaxWidth &&
                            Math.Abs(y2t - y4t) < MachineParaList.RepeatCutMaxWidth)
                        {
                            OnePosList newposlist = new OnePosList();
                            int startnum = Curlocus.PosList[j].PosList.Count - 1;
                            //判断减去Locus点还是补充Locus点

                            if (Curlocus.PosList[j].PosList[Curlocus.PosList[j].PosList.Count - 1].Pointtype == PointType.Locuspos)
                            {
                                startnum = Curlocus.PosList[j].PosList.Count - 1 - 1;
                            }
                            else if (Sclocus.PosList[i].PosList[Sclocus.PosList[i].PosList.Count - 1].Pointtype == PointType.Locuspos)
                            {
                                Sclocus.PosList[i].PosList.RemoveAt(Sclocus.PosList[i].PosList.Count - 1);
                            }
                            else
                            {
                                startnum = Curlocus.PosList[j].PosList.Count - 1 - 1;
                            }


                            for (int k = startnum; k >= 0; k--)
                            {

                                LocusPos locuspos = new LocusPos();
                                CopyPosData(Curlocus.PosList[j].PosList[k], locuspos);
                                Sclocus.PosList[i].PosList.Add(locuspos);
                            }

                            Curlocus.PosList.RemoveAt(j);
                            i = -1;

                            break;
                        }

                        if (Math.Abs(x1t - x4t) < MachineParaList.RepeatCutMaxWidth &&
                            Math.Abs(y1t - y4t) < MachineParaList.RepeatCutMaxWidth)
                        {
                            OnePosList newposlist = new OnePosList();
                            int startnum = Curlocus.PosList[j].PosList.Count - 1;
                            //判断减去Locus点还是补充Locus点

                            if (Curlocus.PosList[j].PosList[Curlocus.PosList[j].PosList.Count - 1].Pointtype == PointType.Locuspos)
                            {
                                startnum = Curlocus.PosList[j].PosList.Count - 1 - 1;
                            }
                            else if (Sclocus.PosList[i].PosList[0].Pointtype == PointType.Locuspos)
                            {
                                Sclocus.PosList[i].PosList.RemoveAt(0);
                            }
                            else
                            {
                                startnum = Curlocus.PosList[j].PosList.Count - 1 - 1;
                            }


                            for (int k = startnum; k >= 0; k--)
                            {

                                LocusPos locuspos = new LocusPos();
                                CopyPosData(Curlocus.PosList[j].PosList[k], locuspos);
                                Sclocus.PosList[i].PosList.Insert(0, locuspos);
                            }

                            Curlocus.PosList.RemoveAt(j);
                            i = -1;

                            break;
                        }

                        if (Math.Abs(x1t - x3t) < MachineParaList.RepeatCutMaxWidth &&
                            Math.Abs(y1t - y3t) < MachineParaList.RepeatCutMaxWidth)
                        {
                            OnePosList newposlist = new OnePosList();
                            int startnum = 0;
                            //判断减去Locus点还是补充Locus点

                            if (Curlocus.PosList[j].PosList[0].Pointtype == PointType.Locuspos)
                            {
                                startnum = 1;
                            }
                            else if (Sclocus.PosList[i].PosList[0].Pointtype == PointType.Locuspos)
                            {
                                Sclocus.PosList[i].PosList.RemoveAt(0);
                            }
                            else
                            {
                                startnum = 1;
                            }


                            for (int k = startnum; k < Curlocus.PosList[j].PosList.Count; k++)
                            {

                                LocusPos locuspos = new LocusPos();
                                CopyPosData(Curlocus.PosList[j].PosList[k], locuspos);
                                Sclocus.PosList[i].PosList.Insert(0, locuspos);
                            }

                            Curlocus.PosList.RemoveAt(j);
                            i = -1;

                            break;
                        }

                    }
                }
            }


            //将剩下的待填圆添加到sclocus上
            if (Tglocus.PosList.Count > 0)
            {
                // Tglocus lists that found no partner are copied point by point into new
                // OnePosList objects at the end of Sclocus; only their points are copied. These
                // include Tglocus's flagged lists and its lists of fewer than two points, which
                // phase one skips.
                for (int i = 0; i < Tglocus.PosList.Count; i++)
                {
                    OnePosList newposlist = new OnePosList();

                    for (int j = 0; j < Tglocus.PosList[i].PosList.Count; j++)
                    {
                        LocusPos locuspos = new LocusPos();
                        CopyPosData(Tglocus.PosList[i].PosList[j], locuspos);
                        newposlist.PosList.Add(locuspos);
                    }

                    Sclocus.PosList.Add(newposlist);
                }
            }

            // Pen lists are rebuilt field by field in the same OneLocusPenList and OnePartPen
            // nesting; each PenPos gets its source's AbsCorner, RelCorner, PosID and coordinates.
            if (Tglocus.LocusPenList.Count > 0)
            {
                for (int i = 0; i < Tglocus.LocusPenList.Count; i++)
                {
                    OneLocusPenList newlocuspenlist = new OneLocusPenList();

                    for (int j = 0; j < Tglocus.LocusPenList[i].PenPList.Count; j++)
                    {
                        OnePartPen newpartpen = new OnePartPen();

                        for (int k = 0; k < Tglocus.LocusPenList[i].PenPList[j].PosList.Count; k++)
                        {
                            PenPos newpenpos = new PenPos();
                            newpenpos.AbsCorner = Tglocus.LocusPenList[i].PenPList[j].PosList[k].AbsCorner;
                            newpenpos.RelCorner = Tglocus.LocusPenList[i].PenPList[j].PosList[k].RelCorner;
                            newpenpos.PosID = Tglocus.LocusPenList[i].PenPList[j].PosList[k].PosID;

                            newpenpos.Pos.X = Tglocus.LocusPenList[i].PenPList[j].PosList[k].Pos.X;
                            newpenpos.Pos.Y = Tglocus.LocusPenList[i].PenPList[j].PosList[k].Pos.Y;

                            newpartpen.PosList.Add(newpenpos);
                        }

                        newlocuspenlist.PenPList.Add(newpartpen);
                    }

                    Sclocus.LocusPenList.Add(newlocuspenlist);
                }
            }

            // Pole positions are copied the same way, with size, type, PosID and coordinates.
            if (Tglocus.PolePosList.Count > 0)
            {
                for (int i = 0; i < Tglocus.PolePosList.Count; i++)
                {
                    PolePos newpolepos = new PolePos();

                    newpolepos.PoleSize = Tglocus.PolePosList[i].PoleSize;
                    newpolepos.PoleType = Tglocus.PolePosList[i].PoleType;
                    newpolepos.PosID = Tglocus.PolePosList[i].PosID;
                    newpolepos.Pos.X = Tglocus.PolePosList[i].Pos.X;
                    newpolepos.Pos.Y = Tglocus.PolePosList[i].Pos.Y;

                    Sclocus.PolePosList.Add(newpolepos);
                }
            }

            //强制确保该图元需要最终寻找针位区域。
            Sclocus.PenMo_NeedFindPenAreaNum++;
        }


        /// <summary>
        /// 用于处理被打印得图段比打印头还小情况下的切割处理	20150801
        /// </summary>
        /// <param name="filedata"></param>
        /// <param name="Sclocus">实填文件</param>
        /// <param name="Tglocus">待填文件</param>
        /// <returns></returns>
        private bool DealJianJiaoCut(OneFileData filedata, OneLocus Sclocus, OneLocus Tglocus, int Tgindex)
        {
            // Missing loci return false with nothing changed; every other call returns true after
            // Tglocus has been replaced in filedata.
            if (Sclocus == null || Tglocus == null) return false;
            int i = 0, j = 0;
            LocusPos locuspossc, locuspostg;

            //寻找待填点，是否在实填点的边上，如果在，那么赋予最小距离
            for (i = 0; i < Tglocus.PosList.Count; i++)
            {
                // Phase one stores in each Tglocus point's DisToOtherLocus the smallest caldis
                // value it has to any counted Sclocus point.
                for (j = 0; j < Tglocus.PosList[i].PosList.Count; j++)
                {
                    // mindis is seeded from the first point of Sclocus's first list before the box
                    // filter below runs, so that point always counts. If Sclocus's first list is
                    // empty, nothing seeds it and mindis starts from 0.
                    double mindis = 0;
                    for (int k = 0; k < Sclocus.PosList.Count; k++)
                    {
                        for (int n = 0; n < Sclocus.PosList[k].PosList.Count; n++)
                        {
                            locuspossc = Sclocus.PosList[k].PosList[n];
                            locuspostg = Tglocus.PosList[i].PosList[j];
                            if (n == 0 && k == 0) mindis = caldis(locuspossc.Pos, locuspostg.Pos);
                            // An Sclocus point is skipped only when it lies outside Tglocus's
                            // bounding rectangle widened by twice JianJiaoCutMaxWidth on each
                            // side, and the Tglocus point also lies outside Sclocus's rectangle
                            // widened the same way. If either point lies inside the other's
                            // widened rectangle, the distance counts.
                            if ((locuspossc.Pos.X < Tglocus.B_Rect.MinX - 2 * MachineParaList.JianJiaoCutMaxWidth ||
                                locuspossc.Pos.X > Tglocus.B_Rect.MaxX + 2 * MachineParaList.JianJiaoCutMaxWidth ||
                                locuspossc.Pos.Y < Tglocus.B_Rect.MinY - 2 * MachineParaList.JianJiaoCutMaxWidth ||
                                locuspossc.Pos.Y > Tglocus.B_Rect.MaxY + 2 * MachineParaList.JianJiaoCutMaxWidth) &&
                                (locuspostg.Pos.X < Sclocus.B_Rect.MinX - 2 * MachineParaList.JianJiaoCutMaxWidth ||
                                locuspostg.Pos.X > Sclocus.B_Rect.MaxX + 2 * MachineParaList.JianJiaoCutMaxWidth ||
                                locuspostg.Pos.Y < Sclocus.B_Rect.MinY - 2 * MachineParaList.JianJiaoCutMaxWidth ||
                                locuspostg.Pos.Y > Sclocus.B_Rect.MaxY + 2 * MachineParaList.JianJiaoCutMaxWidth))
                            {
                                continue;
                            }
                            double curdis = caldis(locuspossc.Pos, locuspostg.Pos);
                            if (mindis > curdis)
                                mindis = curdis;
                        }
                    }
                    Tglocus.PosList[i].PosList[j].DisToOtherLocus = mindis;
                }
            }

            //寻找最小密度的点
            for (int k = 0; k < Tglocus.PosList.Count; k++)
            {
                // Phase two finds, in each Tglocus list, runs of consecutive points with
                // DisToOtherLocus below JianJiaoCutMaxWidth and marks the closest point of each
                // run. With a width of 3 and distances 5,1,0.5,2,9, a run starts at index 1 and
                // ends when index 4 exceeds 3. That gives the run 1..3, whose index 2 is marked
                // with DisToOtherLocus_S 1 and DisToOtherLocus_E 3.
                int starnum = 0, endnum = 0;
                bool isBegin = false;
                for (int n = 0; n < Tglocus.PosList[k].PosList.Count; n++)
                {

                    if (!isBegin)
                    {
                        if (Tglocus.PosList[k].PosList[n].DisToOtherLocus < MachineParaList.JianJiaoCutMaxWidth)
                        {
                            isBegin = true;
                            starnum = n;
                        }
                    }
                    else
                    {
                        // A run ends at the first point above the width, or at the list's last
                        // point, and endnum is the point before it, so a run reaching the end
                        // never includes the last point. A distance exactly equal to the width
                        // neither starts nor ends a run.
                        if (Tglocus.PosList[k].PosList[n].DisToOtherLocus > MachineParaList.JianJiaoCutMaxWidth || n == Tglocus.PosList[k].PosList.Count - 1)
                        {
                            isBegin = false;
                            endnum = n - 1;
                        }

                        // Single-point runs, where endnum is not above starnum, are not marked.
                        // Within a run the first point with the smallest distance wins, because
                        // only a strictly smaller value moves minnum.
                        if (!isBegin && endnum > starnum)
                        {
                            int minnum = starnum;
                            double minmis = Tglocus.PosList[k].PosList[minnum].DisToOtherLocus;
                            for (int m = starnum; m <= endnum; m++)
                            {
                                if (minmis > Tglocus.PosList[k].PosList[m].DisToOtherLocus)
                                {
                                    minnum = m;
                                    minmis = Tglocus.PosList[k].PosList[minnum].DisToOtherLocus;
                                }
                            }
                            Tglocus.PosList[k].PosList[minnum].isMinDisPoint = true;
                            Tglocus.PosList[k].PosList[minnum].DisToOtherLocus_S = starnum;
                            Tglocus.PosList[k].PosList[minnum].DisToOtherLocus_E = endnum;
                        }
                    }
                }
            }

            // Phase three builds newLocus as a copy of Tglocus's locus data with an empty PosList.
            // It fills that list with pieces of each Tglocus list, cut at the marked points and at
            // the last point. Every piece is written so that it finishes on a cut point.
            OneLocus newLocus = new OneLocus();
            OnePosList newPosList = new OnePosList();
            CopyLocusData(Tglocus, newLocus);
            newLocus.PosList.Clear();
            for (int k = 0; k < Tglocus.PosList.Count; k++)
            {
                // startnum is where the first piece begins, endnum the previous cut point and
                // curnum the current one; isBegin turns true at the first cut point.
                int startnum = 0, endnum = 0; int curnum = 0; bool isBegin = false;

                int pldispoint_num = 0;
                for (int n = 0; n < Tglocus.PosList[k].PosList.Count; n++)
                {

                    // Cut points are the points marked in phase two plus the list's last point,
                    // which is always one.
                    if (Tglocus.PosList[k].PosList[n].isMinDisPoint || n == Tglocus.PosList[k].PosList.Count - 1)
                    {
                        pldispoint_num++;
                        // At the first cut point, the points from the list's start up to it become
                        // the first piece, in their own order.
                        if (!isBegin)
                        {
                            isBegin = true;
                            endnum = n;
                            newPosList = new OnePosList();
                            for (int m = startnum; m <= endnum; m++)
                            {

                                LocusPos Curlocuspos = new LocusPos();
                                CopyPosData(Tglocus.PosList[k].PosList[m], Curlocuspos);
                                newPosList.PosList.Add(Curlocuspos);
                            }
                            // A one-point piece is kept only when the source list has a single
                            // point, so such a list stays a piece of its own, while a first cut at
                            // index 0 adds no piece.
                            if (newPosList.PosList.Count > 1 || Tglocus.PosList[k].PosList.Count == 1)
                                newLocus.PosList.Add(newPosList);
                        }
                        else
                        {

                            // Every branch below that is not at the list's end sets isBegin back
                            // to true, so all later cut points land here.
                            isBegin = false;
                            curnum = n;
                            // A gap of more than 20 points between the previous and the current
                            // cut point is split into two pieces; a shorter gap becomes one piece.
                            if (curnum - endnum > 20)
                            {

                                // When the current cut is the unmarked last point, the stretch
                                // from the end back to the previous cut point becomes one reversed
                                // piece that finishes on that marked point.
                                if (n == Tglocus.PosList[k].PosList.Count - 1 && !Tglocus.PosList[k].PosList[n].isMinDisPoint)
                                {
                                    newPosList = new OnePosList();
                                    for (int m = Tglocus.PosList[k].PosList.Count - 1; m >= endnum; m--)
                                    {
                                        LocusPos Curlocuspos = new LocusPos();
                                        CopyPosData(Tglocus.PosList[k].PosList[m], Curlocuspos);
                                        newPosList.PosList.Add(Curlocuspos);
                                    }
                                    if (newPosList.PosList.Count > 1) newLocus.PosList.Add(newPosList);
                                }
                                else
                                {
                                    // Otherwise both the previous and the current cut point are
                                    // marked, so their run bounds are set. The divider is the
                                    // first point after the previous run's end and before the
                                    // current run's start whose RelCorner exceeds 20 in absolute
                                    // value.
                                    bool hasColigate = false;
                                    int divnum = endnum;
                                    for (int m = Tglocus.PosList[k].PosList[endnum].DisToOtherLocus_E + 1; m < Tglocus.PosList[k].PosList[curnum].DisToOtherLocus_S; m++)
                                    {
                                        if (Math.Abs(Tglocus.PosList[k].PosList[m].RelCorner) > 20)
                                        {
                                            hasColigate = true;
                                            divnum = m;
                                            break;
                                        }
                                    }

                                    // Without such a point the divider is the integer midpoint of
                                    // the two run bounds: for a previous run ending at 12 and a
                                    // current run starting at 38, divnum is 25.
                                    if (!hasColigate) divnum = (Tglocus.PosList[k].PosList[endnum].DisToOtherLocus_E + Tglocus.PosList[k].PosList[curnum].DisToOtherLocus_S) / 2;

                                    // The first piece runs backwards from the divider to the
                                    // previous cut and the second forwards from the divider to the
                                    // current cut, so both share the divider point. With cuts at
                                    // 10 and 40 and divnum 25, the pieces are 25..10 and 25..40.
                                    newPosList = new OnePosList();
                                    for (int m = divnum; m >= endnum; m--)
                                    {
                                        LocusPos Curlocuspos = new LocusPos();
                                        CopyPosData(Tglocus.PosList[k].PosList[m], Curlocuspos);
                                        newPosList.PosList.Add(Curlocuspos);
                                    }
                                    if (newPosList.PosList.Count > 1) newLocus.PosList.Add(newPosList);
                                    newPosList = new OnePosList();
                                    for (int m = divnum; m <= curnum; m++)
                                    {
                                        LocusPos Curlocuspos = new LocusPos();
                                        CopyPosData(Tglocus.PosList[k].PosList[m], Curlocuspos);
                                        newPosList.PosList.Add(Curlocuspos);
                                    }

                                    if (newPosList.PosList.Count > 1) newLocus.PosList.Add(newPosList);




                                    // The current cut point becomes the previous cut for the next
                                    // gap.
                                    isBegin = true;
                                    endnum = n;
                                    curnum = n;
                                    startnum = n;
                                }
                            }
                            else
                            {
                                // A gap of 20 points or fewer is copied forwards as one piece from
                                // the previous cut point to the current one.
                                newPosList = new OnePosList();
                                for (int m = endnum; m <= curnum; m++)
                                {
                                    LocusPos Curlocuspos = new LocusPos();
                                    CopyPosData(Tglocus.PosList[k].PosList[m], Curlocuspos);
                                    newPosList.PosList.Add(Curlocuspos);
                                }
                                if (newPosList.PosList.Count > 1) newLocus.PosList.Add(newPosList);

                                isBegin = true;
                                endnum = n;
                                curnum = n;
                                startnum = n;
                            }
                        }

                    }
                }



            }

            // The new locus takes the slot at Tgindex, so the order of filedata.LocusList is kept.
            // The distance, mark and run-bound values written in the first two phases stay on
            // Tglocus's own points.
            filedata.LocusList.RemoveAt(Tgindex);


            filedata.LocusList.Insert(Tgindex, newLocus);

            return true;
        }
        #endregion







    }
}
