/*
 * Detects where segments of two loci overlap and marks or splits those stretches so the two loci
 * can be merged into one. Every segment of Sclocus is compared with every segment of Tglocus.
 * Pairs whose end points all lie well outside the other locus's bounding rectangle are skipped.
 * The rest are sorted into eight cases, using end-to-end closeness and perpendicular projections
 * measured against MachineParaList.RepeatCutMaxWidth. Matching points get PosID set to FenGeID,
 * projected points are inserted to split segments, and LineDis is updated; both loci are changed
 * in place. Only after this scan do the DealRepeatCut_* cleanup and merge routines run, first on
 * Tglocus and then on Sclocus.
 */
using System;
using adtoCommon;
using System.Windows.Forms;
using System.Drawing;
using Rectangle = System.Drawing.Rectangle;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        /// <summary>
        /// 新的幅格线重叠模式：新的幅格线和幅格线组上一个线段有重合部分的，以新的幅格线的点部分增加到点组中（复合标靶）
        /// </summary>
        private bool DealRepeatCut_HeYingMode(OneFileData filedata, int index, OneLocus Sclocus, OneLocus Tglocus)
        {
            // A missing locus ends the call with false before either list is read or changed.
            if ((Sclocus == null) || (Tglocus == null))
            {
                return false;
            }

            // Set to true by every tagging or insertion branch below; the value the method returns
            // comes from the cleanup step after the scan, not from this flag.
            bool isrepeat = false;
            //计算两条直线的点判断
            Point po = new Point();
            Point pd = new Point();
            Point po1 = new Point();
            Point pd1 = new Point();
            Point pd1OnSc = new Point();
            Point poOnTg = new Point();
            Point po1OnSc = new Point();
            Point pdOnTg = new Point();
            // cutdis..cutdis3 are caldis values for the four end-point pairings; each isfar flag
            // is true when its value is strictly below RepeatCutMaxWidth.
            double cutdis, cutdis1, cutdis2, cutdis3;
            bool isfar, isfar1, isfar2, isfar3;
            // f3..f6 hold the straight-line distance from an end point to its projected point.
            // f1,f2 is the Sclocus segment vector and a_x,a_y the Tglocus segment vector; their
            // dot product separates same-direction from opposite-direction overlaps.
            double f3, f4, f5, f6;
            double f1 = 0, f2 = 0, a_x = 0, a_y = 0;
            double d_x, d_y;

            // Each isin flag is true when the matching projected point falls inside the box
            // spanned by the target segment's two end points.
            bool isin, isin1, isin2, isin3;
            // Every sub-list of Sclocus is scanned; each sub-list is a separate chain of points,
            // and a segment joins two neighbouring entries.
            for (int i = 0; i < Sclocus.PosList.Count; i++)
            {
                // Count is read again on every pass, so points inserted into this sub-list during
                // the scan extend the loop, and later pairs see the shortened segment j.
                for (int j = 0; j < Sclocus.PosList[i].PosList.Count - 1; j++)
                {
                    // A segment whose start point is already tagged FenGeID is not compared again.
                    // The tag can also be set later in this same j pass, but the remaining m,n
                    // pairs for this j still run because the check happens only here.
                    if (Sclocus.PosList[i].PosList[j].PosID == FenGeID)

                    {
                        continue;
                    }

                    //原图形线段，处于可重合更新条件中
                    for (int m = 0; m < Tglocus.PosList.Count; m++)
                    {
                        // As on the Sclocus side, Count is re-read each pass. Branches that insert
                        // into this sub-list may also advance n by hand, so some pieces of a split
                        // segment are not compared again with the current Sclocus segment.
                        for (int n = 0; n < Tglocus.PosList[m].PosList.Count - 1; n++)
                        {
                            // The end points are read fresh from the lists for every pair, because
                            // earlier insertions may have moved the neighbours of j or n.
                            pd = Sclocus.PosList[i].PosList[j + 1].Pos;
                            po = Sclocus.PosList[i].PosList[j].Pos;
                            po1 = Tglocus.PosList[m].PosList[n + 1].Pos;
                            pd1 = Tglocus.PosList[m].PosList[n].Pos;
                            // Quick rejection: the pair is skipped only when all four end points
                            // are outside the other locus's B_Rect grown by twice
                            // RepeatCutMaxWidth. For example, with RepeatCutMaxWidth 0.5 and
                            // Tglocus MinX 10, a po.X of 8.9 is outside but 9.0 is not. If any
                            // single point is inside, the full test runs.
                            if ((po.X < Tglocus.B_Rect.MinX - 2*MachineParaList.RepeatCutMaxWidth) ||(po.X > Tglocus.B_Rect.MaxX+ 2*MachineParaList.RepeatCutMaxWidth)||
                                (po.Y < Tglocus.B_Rect.MinY - 2 * MachineParaList.RepeatCutMaxWidth) || (po.Y > Tglocus.B_Rect.MaxY + 2 * MachineParaList.RepeatCutMaxWidth))
                            {
                                if ((pd.X < Tglocus.B_Rect.MinX - 2 * MachineParaList.RepeatCutMaxWidth) || (pd.X > Tglocus.B_Rect.MaxX + 2 * MachineParaList.RepeatCutMaxWidth) ||
                                    (pd.Y < Tglocus.B_Rect.MinY - 2 * MachineParaList.RepeatCutMaxWidth) || (pd.Y > Tglocus.B_Rect.MaxY + 2 * MachineParaList.RepeatCutMaxWidth))
                                {
                                    if ((pd1.X < Sclocus.B_Rect.MinX - 2 * MachineParaList.RepeatCutMaxWidth) || (pd1.X > Sclocus.B_Rect.MaxX + 2 * MachineParaList.RepeatCutMaxWidth) ||
                                        (pd1.Y < Sclocus.B_Rect.MinY - 2 * MachineParaList.RepeatCutMaxWidth) || (pd1.Y > Sclocus.B_Rect.MaxY + 2 * MachineParaList.RepeatCutMaxWidth))
                                    {
                                        if ((po1.X < Sclocus.B_Rect.MinX - 2 * MachineParaList.RepeatCutMaxWidth) || (po1.X > Sclocus.B_Rect.MaxX + 2 * MachineParaList.RepeatCutMaxWidth) ||
                                       (po1.Y < Sclocus.B_Rect.MinY - 2 * MachineParaList.RepeatCutMaxWidth) || (po1.Y > Sclocus.B_Rect.MaxY + 2 * MachineParaList.RepeatCutMaxWidth))
                                        {
                                            // Reached only when po, pd, pd1 and po1 all failed the
                                            // grown-rectangle test.
                                            continue;
                                        }
                                    }
                                }
                            }

                            // po against pd1: the start of the Sclocus segment against the start
                            // of the Tglocus segment.
                            cutdis = caldis(po, pd1);
                            if (cutdis < MachineParaList.RepeatCutMaxWidth)
                            {
                                isfar = true;
                            }
                            else
                            {
                                isfar = false;
                            }

                            // po against po1: the start of the Sclocus segment against the end of
                            // the Tglocus segment.
                            cutdis1 = caldis(po, po1);
                            if (cutdis1 < MachineParaList.RepeatCutMaxWidth)
                            {
                                isfar1 = true;
                            }
                            else
                            {
                                isfar1 = false;
                            }

                            // pd against pd1: the end of the Sclocus segment against the start of
                            // the Tglocus segment.
                            cutdis2 = caldis(pd, pd1);
                            if (cutdis2 < MachineParaList.RepeatCutMaxWidth)
                            {
                                isfar2 = true;
                            }
                            else
                            {
                                isfar2 = false;
                            }

                            // pd against po1: the end of both segments. When isfar and isfar3 are
                            // both set, the two segments share their end points in opposite order.
                            cutdis3 = caldis(pd, po1);
                            if (cutdis3 < MachineParaList.RepeatCutMaxWidth)
                            {
                                isfar3 = true;
                            }
                            else
                            {
                                isfar3 = false;
                            }

                            //计算pd1点在po和pd线段上的投影
                            pd = Sclocus.PosList[i].PosList[j + 1].Pos;
                            // These reloads read the same list entries as above; each projection
                            // block reloads the points it uses.
                            po = Sclocus.PosList[i].PosList[j].Pos;
                            pd1 = Tglocus.PosList[m].PosList[n].Pos;
                            pd1OnSc.X = 0;
                            pd1OnSc.Y = 0;
                            // pd1OnSc is cleared first, then ProjectionPoint is given segment
                            // po-pd and the point pd1 and writes its result into pd1OnSc.
                            ProjectionPoint(po, pd, pd1, ref pd1OnSc);
                            // The Sclocus segment vector, later dotted with a_x,a_y. Example: po
                            // (0,0) and pd (10,0) give f1 = 10 and f2 = 0.
                            f1 = Sclocus.PosList[i].PosList[j + 1].Pos.X - Sclocus.PosList[i].PosList[j].Pos.X;
                            f2 = Sclocus.PosList[i].PosList[j + 1].Pos.Y - Sclocus.PosList[i].PosList[j].Pos.Y;
                            // f3 is the Euclidean gap between pd1 and the point written into
                            // pd1OnSc; the branches accept it as close when it is below
                            // RepeatCutMaxWidth.
                            f3 = Math.Sqrt((pd1.X - pd1OnSc.X) * (pd1.X - pd1OnSc.X) + (pd1.Y - pd1OnSc.Y) * (pd1.Y - pd1OnSc.Y));
                            // Only the segment bounds are rounded to six decimals, so a projected
                            // X of 3.0 still passes when the real end X is 2.9999999999. The test
                            // uses the axis-aligned box of the segment, so a horizontal segment
                            // only limits the projected Y to its single value.
                            if ((pd1OnSc.X <= Math.Round(Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X), 6))
                                && (pd1OnSc.X >= Math.Round(Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X), 6))
                                && (pd1OnSc.Y <= Math.Round(Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y), 6))
                                && (pd1OnSc.Y >= Math.Round(Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y), 6)))
                            {
                                isin = true;
                            }
                            else
                            {
                                isin = false;
                            }

                            //计算po点在pd1和po1线段上的投影
                            po1 = Tglocus.PosList[m].PosList[n + 1].Pos;
                            pd1 = Tglocus.PosList[m].PosList[n].Pos;
                            po = Sclocus.PosList[i].PosList[j].Pos;

                            poOnTg.X = 0;
                            poOnTg.Y = 0;
                            // Mirror of the pd1 test: po is projected onto the Tglocus segment
                            // pd1-po1 and the result goes into poOnTg.
                            ProjectionPoint(pd1, po1, po, ref poOnTg);
                            // f4 is the gap between po and poOnTg.
                            f4 = Math.Sqrt((po.X - poOnTg.X) * (po.X - poOnTg.X) + (po.Y - poOnTg.Y) * (po.Y - poOnTg.Y));
                            // isin1 checks that poOnTg lies within the box of Tglocus points n and
                            // n+1, using the same six-decimal rounding of the bounds.
                            if ((poOnTg.X <= Math.Round(Math.Max(Tglocus.PosList[m].PosList[n + 1].Pos.X, Tglocus.PosList[m].PosList[n].Pos.X), 6))
                               && (poOnTg.X >= Math.Round(Math.Min(Tglocus.PosList[m].PosList[n + 1].Pos.X, Tglocus.PosList[m].PosList[n].Pos.X), 6))
                               && (poOnTg.Y <= Math.Round(Math.Max(Tglocus.PosList[m].PosList[n + 1].Pos.Y, Tglocus.PosList[m].PosList[n].Pos.Y), 6))
                               && (poOnTg.Y >= Math.Round(Math.Min(Tglocus.PosList[m].PosList[n + 1].Pos.Y, Tglocus.PosList[m].PosList[n].Pos.Y), 6)))
                            {
                                isin1 = true;
                            }
                            else
                            {
                                isin1 = false;
                            }

                            //计算po1点在po和pd线段上的投影
                            pd = Sclocus.PosList[i].PosList[j + 1].Pos;
                            po = Sclocus.PosList[i].PosList[j].Pos;
                            po1 = Tglocus.PosList[m].PosList[n + 1].Pos;
                            po1OnSc.X = 0;
                            po1OnSc.Y = 0;
                            // po1 is projected onto the Sclocus segment po-pd; f5 is the gap to
                            // that point.
                            ProjectionPoint(po, pd, po1, ref po1OnSc);
                            f5 = Math.Sqrt((po1.X - po1OnSc.X) * (po1.X - po1OnSc.X) + (po1.Y - po1OnSc.Y) * (po1.Y - po1OnSc.Y));
                            // isin2 checks that po1OnSc lies within the box of Sclocus points j
                            // and j+1.
                            if ((po1OnSc.X <= Math.Round(Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X), 6))
                              && (po1OnSc.X >= Math.Round(Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X), 6))
                              && (po1OnSc.Y <= Math.Round(Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y), 6))
                              && (po1OnSc.Y >= Math.Round(Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y), 6)))
                            {
                                isin2 = true;
                            }
                            else
                            {
                                isin2 = false;
                            }

                            //计算pd点在pd1和po1线段上的投影
                            po1 = Tglocus.PosList[m].PosList[n + 1].Pos;
                            pd1 = Tglocus.PosList[m].PosList[n].Pos;
                            pd = Sclocus.PosList[i].PosList[j + 1].Pos;

                            pdOnTg.X = 0;
                            pdOnTg.Y = 0;
                            // pd is projected onto the Tglocus segment pd1-po1 and the result goes
                            // into pdOnTg.
                            ProjectionPoint(pd1, po1, pd, ref pdOnTg);
                            // The Tglocus segment vector, from point n to n+1. Example: pd1 (8,0)
                            // and po1 (2,0) give a_x = -6 and a_y = 0.
                            a_x = Tglocus.PosList[m].PosList[n + 1].Pos.X - Tglocus.PosList[m].PosList[n].Pos.X;
                            a_y = Tglocus.PosList[m].PosList[n + 1].Pos.Y - Tglocus.PosList[m].PosList[n].Pos.Y;
                            // f6 is the gap between pd and pdOnTg.
                            f6 = Math.Sqrt((pd.X - pdOnTg.X) * (pd.X - pdOnTg.X) + (pd.Y - pdOnTg.Y) * (pd.Y - pdOnTg.Y));
                            // isin3 checks that pdOnTg lies within the box of Tglocus points n and
                            // n+1.
                            if ((pdOnTg.X <= Math.Round(Math.Max(Tglocus.PosList[m].PosList[n + 1].Pos.X, Tglocus.PosList[m].PosList[n].Pos.X), 6))
                             && (pdOnTg.X >= Math.Round(Math.Min(Tglocus.PosList[m].PosList[n + 1].Pos.X, Tglocus.PosList[m].PosList[n].Pos.X), 6))
                             && (pdOnTg.Y <= Math.Round(Math.Max(Tglocus.PosList[m].PosList[n + 1].Pos.Y, Tglocus.PosList[m].PosList[n].Pos.Y), 6))
                             && (pdOnTg.Y >= Math.Round(Math.Min(Tglocus.PosList[m].PosList[n + 1].Pos.Y, Tglocus.PosList[m].PosList[n].Pos.Y), 6)))
                            {
                                isin3 = true;
                            }
                            else
                            {
                                isin3 = false;
                            }

                            //情况1：po和pd1很近
                            if (isfar)
                            {
                                // Case 1 (po close to pd1). The cases form an else-if chain, so
                                // only the first matching case among the eight is handled for a
                                // pair. Inside a case, the Tglocus side and the Sclocus side are
                                // each decided by their own if chain, so both sides can be changed
                                // for the same pair.
                                if (isfar3)
                                {
                                    // Both ends match crosswise (po near pd1, pd near po1), so the
                                    // whole Tglocus segment is tagged through its start point n.
                                    Tglocus.PosList[m].PosList[n].PosID = FenGeID;
                                    isrepeat = true;
                                }
                                else if ((f5 < MachineParaList.RepeatCutMaxWidth) && isin2)
                                {
                                    // po1 lies close to and within the Sclocus segment, so with
                                    // pd1 already near po the Tglocus segment is covered and is
                                    // tagged.
                                    Tglocus.PosList[m].PosList[n].PosID = FenGeID;
                                    isrepeat = true;
                                }
                                else if ((f6 < MachineParaList.RepeatCutMaxWidth) && isin3)
                                {
                                    // Only pd sits over the Tglocus segment, so the segment is
                                    // split at pdOnTg. The part from Tg[n] to the new point is
                                    // tagged and the rest is left untagged.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = pdOnTg.X;
                                    pos.Pos.Y = pdOnTg.Y;
                                    // The split is skipped when the new point is within 0.1 of
                                    // Tg[n] on both axes. For example, Tg[n] (5,5) and pdOnTg
                                    // (5.05,5.08) insert nothing, while (5.2,5.0) is inserted.
                                    if ((Math.Abs(pos.Pos.X - Tglocus.PosList[m].PosList[n].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Tglocus.PosList[m].PosList[n].Pos.Y) > 0.1))
                                    {
                                        // Points inserted anywhere in this method start unchosen,
                                        // not cut, not a start point, of type Locuspos, with
                                        // IVUCutPos unchosen.
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        // Inserting at n+1 places the new point between the
                                        // segment's two ends, so Tg[n] now starts the shorter
                                        // segment that gets tagged.
                                        Tglocus.PosList[m].PosList.Insert(n + 1, pos);
                                        Tglocus.PosList[m].PosList[n].PosID = FenGeID;

                                        // LineDis of a point is its distance to the next point, so
                                        // both the old start and the new point are recomputed. For
                                        // example, with Tg[n] (0,0), the new point (4,0) and the
                                        // old end (10,0), Tg[n] gets 4 and the new point gets 6.
                                        d_x = Tglocus.PosList[m].PosList[n].Pos.X - Tglocus.PosList[m].PosList[n+1].Pos.X ;
                                        d_y = Tglocus.PosList[m].PosList[n].Pos.Y - Tglocus.PosList[m].PosList[n+1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Tglocus.PosList[m].PosList[n+2].Pos.X - Tglocus.PosList[m].PosList[n+1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n+2].Pos.Y - Tglocus.PosList[m].PosList[n+1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n+1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        // Together with the loop increment, this moves n past the
                                        // new point to the old end point, so the untagged piece
                                        // from the new point onward is not compared with this
                                        // Sclocus segment again.
                                        n++;
                                        isrepeat = true;
                                    }
                                }

                                // The Sclocus side repeats the same three tests independently of
                                // what the Tglocus side did above, so both segments can be tagged
                                // or split for one pair.
                                if (isfar3)
                                {
                                    // With both ends matching crosswise, the Sclocus segment is
                                    // tagged through its start point j.
                                    Sclocus.PosList[i].PosList[j].PosID = FenGeID;
                                    isrepeat = true;
                                }
                                else if ((f5 < MachineParaList.RepeatCutMaxWidth) && isin2)
                                {
                                    // po1 lies over the Sclocus segment, so it is split at po1OnSc
                                    // and the part from Sc[j] to the new point is tagged, unless
                                    // the point is within 0.1 of Sc[j].
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = po1OnSc.X;
                                    pos.Pos.Y = po1OnSc.Y;
                                    if ((Math.Abs(pos.Pos.X - Sclocus.PosList[i].PosList[j].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y- Sclocus.PosList[i].PosList[j].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        // j is not advanced after this insert, so the remaining
                                        // Tglocus pairs for this j compare against the shortened
                                        // segment Sc[j] to the new point.
                                        Sclocus.PosList[i].PosList.Insert(j + 1, pos);
                                        Sclocus.PosList[i].PosList[j].PosID = FenGeID;

                                        // LineDis is recomputed for Sc[j], now ending at the new
                                        // point, and for the new point, which ends at the former
                                        // Sc[j+1].
                                        d_x = Sclocus.PosList[i].PosList[j].Pos.X - Sclocus.PosList[i].PosList[j+1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j].Pos.Y - Sclocus.PosList[i].PosList[j+1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Sclocus.PosList[i].PosList[j+2].Pos.X - Sclocus.PosList[i].PosList[j+1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j+2].Pos.Y - Sclocus.PosList[i].PosList[j+1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j+1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);
                                        isrepeat = true;
                                    }
                                }
                                else if ((f6 < MachineParaList.RepeatCutMaxWidth) && isin3)
                                {
                                    // pd lies over the Tglocus segment while po is already near
                                    // pd1, so the whole Sclocus segment counts as overlapped and
                                    // only its start point is tagged.
                                    Sclocus.PosList[i].PosList[j].PosID = FenGeID;
                                    isrepeat = true;
                                }
                            }
                            //情况2：po和po1很近
                            else if (isfar1)
                            {
                                // Case 2 (po close to po1, start against end). Here pd1 plays the
                                // role po1 had in case 1.
                                if (isfar2)
                                {
                                    // pd near pd1 as well means both ends match, so the Tglocus
                                    // segment is tagged whole.
                                    Tglocus.PosList[m].PosList[n].PosID = FenGeID;
                                    isrepeat = true;
                                }
                                else if ((f3 < MachineParaList.RepeatCutMaxWidth) && isin)
                                {
                                    // pd1 lies over the Sclocus segment while po1 is near po, so
                                    // the Tglocus segment is covered and is tagged.
                                    Tglocus.PosList[m].PosList[n].PosID = FenGeID;
                                    isrepeat = true;
                                }
                                else if ((f6 < MachineParaList.RepeatCutMaxWidth) && isin3)
                                {
                                    // The split point is pdOnTg, but the 0.1 check and the tag
                                    // below use the end at n+1, unlike case 1.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = pdOnTg.X;
                                    pos.Pos.Y = pdOnTg.Y;
                                    if ((Math.Abs(pos.Pos.X - Tglocus.PosList[m].PosList[n+1].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Tglocus.PosList[m].PosList[n+1].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[m].PosList.Insert(n + 1, pos);
                                        // After the insert it is the new point at n+1 that is
                                        // tagged, so the piece from the split to the old Tg[n+1]
                                        // is marked rather than the piece from Tg[n].
                                        Tglocus.PosList[m].PosList[n+1].PosID = FenGeID;

                                        d_x = Tglocus.PosList[m].PosList[n].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Tglocus.PosList[m].PosList[n + 2].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n + 2].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        n++;
                                        isrepeat = true;
                                    }
                                }

                                // The Sclocus side of case 2, decided independently of the Tglocus
                                // side.
                                if (isfar2)
                                {
                                    Sclocus.PosList[i].PosList[j].PosID = FenGeID;
                                    isrepeat = true;
                                }
                                else if ((f3 < MachineParaList.RepeatCutMaxWidth) && isin)
                                {
                                    // pd1 lies over the Sclocus segment, so the segment is split
                                    // at pd1OnSc (unless within 0.1 of Sc[j]) and the piece
                                    // starting at Sc[j] is tagged.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = pd1OnSc.X;
                                    pos.Pos.Y = pd1OnSc.Y;
                                    if ((Math.Abs(pos.Pos.X - Sclocus.PosList[i].PosList[j].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Sclocus.PosList[i].PosList[j].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Sclocus.PosList[i].PosList.Insert(j + 1, pos);
                                        Sclocus.PosList[i].PosList[j].PosID = FenGeID;

                                        d_x = Sclocus.PosList[i].PosList[j].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Sclocus.PosList[i].PosList[j + 2].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j + 2].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);
                                        isrepeat = true;
                                    }
                                }
                                else if ((f6 < MachineParaList.RepeatCutMaxWidth) && isin3)
                                {
                                    // pd sits over the Tglocus segment while po is near po1, so
                                    // the whole Sclocus segment is tagged through Sc[j].
                                    Sclocus.PosList[i].PosList[j].PosID = FenGeID;
                                    isrepeat = true;
                                }
                            }
                            //情况3：pd和pd1很近
                            else if (isfar2)
                            {
                                // Case 3 (pd close to pd1). The crosswise pairing po-po1 is tested
                                // first for full coverage.
                                if (isfar1)
                                {
                                    Tglocus.PosList[m].PosList[n].PosID = FenGeID;
                                    isrepeat = true;
                                }
                                else if ((f5 < MachineParaList.RepeatCutMaxWidth) && isin2)
                                {
                                    // po1 lies over the Sclocus segment while pd1 touches pd, so
                                    // the Tglocus segment is tagged whole.
                                    Tglocus.PosList[m].PosList[n].PosID = FenGeID;
                                    isrepeat = true;
                                }
                                else if ((f4 < MachineParaList.RepeatCutMaxWidth) && isin1)
                                {
                                    // po sits over the Tglocus segment, so the segment is split at
                                    // poOnTg. The 0.1 check is against Tg[n], and the piece from
                                    // Tg[n] to the split is tagged.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = poOnTg.X;
                                    pos.Pos.Y = poOnTg.Y;
                                    if ((Math.Abs(pos.Pos.X - Tglocus.PosList[m].PosList[n].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Tglocus.PosList[m].PosList[n].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[m].PosList.Insert(n + 1, pos);
                                        Tglocus.PosList[m].PosList[n].PosID = FenGeID;

                                        d_x = Tglocus.PosList[m].PosList[n].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Tglocus.PosList[m].PosList[n + 2].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n + 2].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        n++;
                                        isrepeat = true;
                                    }
                                }

                                // The Sclocus side of case 3.
                                if (isfar1)
                                {
                                    Sclocus.PosList[i].PosList[j].PosID = FenGeID;
                                    isrepeat = true;
                                }
                                else if ((f5 < MachineParaList.RepeatCutMaxWidth) && isin2)
                                {
                                    // The split point po1OnSc is compared with Sc[j+1], and the
                                    // inserted point itself is tagged, so the marked piece runs
                                    // from the split to the old end.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = po1OnSc.X;
                                    pos.Pos.Y = po1OnSc.Y;
                                    if ((Math.Abs(pos.Pos.X - Sclocus.PosList[i].PosList[j+1].Pos.X) > 0.1) ||
                                         (Math.Abs(pos.Pos.Y - Sclocus.PosList[i].PosList[j+1].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Sclocus.PosList[i].PosList.Insert(j + 1, pos);
                                        // Only the new point gets FenGeID here; Sc[j] keeps its
                                        // PosID, so the first piece can still be matched by later
                                        // Tglocus pairs.
                                        Sclocus.PosList[i].PosList[j + 1].PosID = FenGeID;

                                        d_x = Sclocus.PosList[i].PosList[j].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Sclocus.PosList[i].PosList[j + 2].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j + 2].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);
                                        isrepeat = true;
                                    }
                                }
                                else if ((f4 < MachineParaList.RepeatCutMaxWidth) && isin1)
                                {
                                    // po sits over the Tglocus segment while pd touches pd1, so
                                    // the whole Sclocus segment is tagged.
                                    Sclocus.PosList[i].PosList[j].PosID = FenGeID;
                                    isrepeat = true;
                                }
                            }
                            //情况4：pd和po1很近
                            else if (isfar3)
                            {
                                // Case 4 (pd close to po1, end against end). po-pd1 is tested
                                // first for full coverage.
                                if (isfar)
                                {
                                    Tglocus.PosList[m].PosList[n].PosID = FenGeID;
                                    isrepeat = true;
                                }
                                else if ((f3 < MachineParaList.RepeatCutMaxWidth) && isin)
                                {
                                    // pd1 lies over the Sclocus segment, so the Tglocus segment is
                                    // tagged whole.
                                    Tglocus.PosList[m].PosList[n].PosID = FenGeID;
                                    isrepeat = true;
                                }
                                else if ((f4 < MachineParaList.RepeatCutMaxWidth) && isin1)
                                {
                                    // po sits over the Tglocus segment. The split at poOnTg is
                                    // checked against Tg[n+1], and the inserted point is tagged,
                                    // marking the piece from the split to the old end.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = poOnTg.X;
                                    pos.Pos.Y = poOnTg.Y;
                                    if ((Math.Abs(pos.Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[m].PosList.Insert(n + 1, pos);
                                        Tglocus.PosList[m].PosList[n + 1].PosID = FenGeID;

                                        d_x = Tglocus.PosList[m].PosList[n].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Tglocus.PosList[m].PosList[n + 2].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n + 2].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        n++;
                                        isrepeat = true;
                                    }
                                }

                                // The Sclocus side of case 4.
                                if (isfar)
                                {
                                    Sclocus.PosList[i].PosList[j].PosID = FenGeID;
                                    isrepeat = true;
                                }
                                else if ((f3 < MachineParaList.RepeatCutMaxWidth) && isin)
                                {
                                    // pd1 lies over the Sclocus segment. The split at pd1OnSc is
                                    // checked against Sc[j+1], and the new point is tagged below.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = pd1OnSc.X;
                                    pos.Pos.Y = pd1OnSc.Y;
                                    if ((Math.Abs(pos.Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X) > 0.1) ||
                                         (Math.Abs(pos.Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Sclocus.PosList[i].PosList.Insert(j + 1, pos);
                                        Sclocus.PosList[i].PosList[j + 1].PosID = FenGeID;

                                        d_x = Sclocus.PosList[i].PosList[j].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Sclocus.PosList[i].PosList[j + 2].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j + 2].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);
                                        isrepeat = true;
                                    }
                                }
                                else if ((f4 < MachineParaList.RepeatCutMaxWidth) && isin1)
                                {
                                    // po sits over the Tglocus segment while pd touches po1, so
                                    // the whole Sclocus segment is tagged.
                                    Sclocus.PosList[i].PosList[j].PosID = FenGeID;
                                    isrepeat = true;
                                }
                            }
                            //情况5：pd1和po1都投影在po - pd线段中间
                            else if (((f3 < MachineParaList.RepeatCutMaxWidth) && isin) && ((f5 < MachineParaList.RepeatCutMaxWidth) && isin2))
                            {
                                // Case 5: neither end pair is close, but both Tglocus ends lie
                                // over the Sclocus segment, so the Tglocus segment is inside it
                                // and is tagged whole. The Sclocus segment is then cut at both
                                // projections.
                                Tglocus.PosList[m].PosList[n].PosID = FenGeID;
                                isrepeat = true;
                                //方向不同
                                if ((f1 * a_x + f2 * a_y) < 0)
                                {
                                    // A negative dot product means the segments run in opposite
                                    // directions. With f1,f2 = (10,0) and a_x,a_y = (-6,0) the
                                    // product is -60, so po1OnSc comes before pd1OnSc along
                                    // Sclocus.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = po1OnSc.X;
                                    pos.Pos.Y = po1OnSc.Y;
                                    pos.PosID = FenGeID;
                                    pos.Choosed = false;
                                    pos.CutDown = false;
                                    pos.StartCutPos = false;
                                    pos.Pointtype = PointType.Locuspos;
                                    pos.IVUCutPos.Choosed = false;
                                    // The first split point is inserted and tagged without the 0.1
                                    // distance test, so the piece from it to the second split
                                    // point is the marked one.
                                    Sclocus.PosList[i].PosList.Insert(j + 1, pos);

                                    // After this insert, j+1 is the new point and j+2 is the
                                    // former segment end.
                                    d_x = Sclocus.PosList[i].PosList[j].Pos.X - Sclocus.PosList[i].PosList[j+1].Pos.X;
                                    d_y = Sclocus.PosList[i].PosList[j].Pos.Y - Sclocus.PosList[i].PosList[j+1].Pos.Y;
                                    Sclocus.PosList[i].PosList[j].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                    d_x = Sclocus.PosList[i].PosList[j+2].Pos.X - Sclocus.PosList[i].PosList[j+1].Pos.X;
                                    d_y = Sclocus.PosList[i].PosList[j+2].Pos.Y - Sclocus.PosList[i].PosList[j+1].Pos.Y;
                                    Sclocus.PosList[i].PosList[j+1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);
                                    pos = new LocusPos();
                                    pos.Pos.X = pd1OnSc.X;
                                    pos.Pos.Y = pd1OnSc.Y;
                                    // The second split is skipped when it is within 0.1 of the
                                    // former end now at j+2, which leaves the tagged piece running
                                    // to that end.
                                    if ((Math.Abs(pos.Pos.X - Sclocus.PosList[i].PosList[j+2].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Sclocus.PosList[i].PosList[j+2].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        // Inserting at j+2 puts the second point between the first
                                        // split and the former end, so the chain becomes Sc[j],
                                        // split 1, split 2, old end.
                                        Sclocus.PosList[i].PosList.Insert(j + 2, pos);

                                        d_x = Sclocus.PosList[i].PosList[j+2].Pos.X - Sclocus.PosList[i].PosList[j+1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j+2].Pos.Y - Sclocus.PosList[i].PosList[j+1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j+1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        // LineDis is recomputed for the tagged first split and for
                                        // the second split. For example, with splits at x 2 and x
                                        // 8 on (0,0)-(10,0), the three LineDis values become 2, 6
                                        // and 2.
                                        d_x = Sclocus.PosList[i].PosList[j+2].Pos.X - Sclocus.PosList[i].PosList[j+3].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j+2].Pos.Y - Sclocus.PosList[i].PosList[j+3].Pos.Y;
                                        Sclocus.PosList[i].PosList[j+2].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        isrepeat = true;
                                    }

                                }
                                else
                                {
                                    // Same direction: pd1 comes first along the Sclocus segment,
                                    // so pd1OnSc is inserted and tagged first, and po1OnSc
                                    // follows.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = pd1OnSc.X;
                                    pos.Pos.Y = pd1OnSc.Y;
                                    pos.PosID = FenGeID;
                                    pos.Choosed = false;
                                    pos.CutDown = false;
                                    pos.StartCutPos = false;
                                    pos.Pointtype = PointType.Locuspos;
                                    pos.IVUCutPos.Choosed = false;

                                    Sclocus.PosList[i].PosList.Insert(j + 1, pos);

                                    d_x = Sclocus.PosList[i].PosList[j].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                    d_y = Sclocus.PosList[i].PosList[j].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                    Sclocus.PosList[i].PosList[j].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                    d_x = Sclocus.PosList[i].PosList[j + 2].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                    d_y = Sclocus.PosList[i].PosList[j + 2].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                    Sclocus.PosList[i].PosList[j + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                    pos = new LocusPos();
                                    pos.Pos.X = po1OnSc.X;
                                    pos.Pos.Y = po1OnSc.Y;

                                    // As in the opposite-direction branch, the second point is
                                    // skipped when within 0.1 of the former end now at j+2.
                                    if ((Math.Abs(pos.Pos.X - Sclocus.PosList[i].PosList[j + 2].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Sclocus.PosList[i].PosList[j + 2].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;

                                        Sclocus.PosList[i].PosList.Insert(j + 2, pos);

                                        d_x = Sclocus.PosList[i].PosList[j + 2].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j + 2].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Sclocus.PosList[i].PosList[j + 2].Pos.X - Sclocus.PosList[i].PosList[j + 3].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j + 2].Pos.Y - Sclocus.PosList[i].PosList[j + 3].Pos.Y;
                                        Sclocus.PosList[i].PosList[j + 2].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        isrepeat = true;
                                    }

                                }
                            }
                            //情况6：pd1投影在po - pd线段中间
                            else if ((f3 < MachineParaList.RepeatCutMaxWidth) && isin)
                            {
                                // Case 6: only pd1 lies over the Sclocus segment. Which Sclocus
                                // end lies over the Tglocus segment decides where each segment is
                                // split.
                                if ((f4 < MachineParaList.RepeatCutMaxWidth) && isin1)
                                {
                                    // po over the Tglocus segment: split it at poOnTg (unless
                                    // within 0.1 of Tg[n]) and tag the piece from Tg[n].
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = poOnTg.X;
                                    pos.Pos.Y = poOnTg.Y;
                                    if ((Math.Abs(pos.Pos.X - Tglocus.PosList[m].PosList[n].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Tglocus.PosList[m].PosList[n].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[m].PosList.Insert(n + 1, pos);
                                        Tglocus.PosList[m].PosList[n].PosID = FenGeID;

                                        d_x = Tglocus.PosList[m].PosList[n].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Tglocus.PosList[m].PosList[n + 2].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n + 2].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        n++;
                                        isrepeat = true;
                                    }
                                }
                                else if ((f6 < MachineParaList.RepeatCutMaxWidth) && isin3)
                                {
                                    // pd over the Tglocus segment: split it at pdOnTg with the
                                    // same 0.1 test against Tg[n], again tagging the piece from
                                    // Tg[n].
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = pdOnTg.X;
                                    pos.Pos.Y = pdOnTg.Y;
                                    if ((Math.Abs(pos.Pos.X - Tglocus.PosList[m].PosList[n].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Tglocus.PosList[m].PosList[n].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[m].PosList.Insert(n + 1, pos);
                                        Tglocus.PosList[m].PosList[n].PosID = FenGeID;

                                        d_x = Tglocus.PosList[m].PosList[n].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Tglocus.PosList[m].PosList[n + 2].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n + 2].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        n++;
                                        isrepeat = true;
                                    }
                                }

                                // On the Sclocus side the split point is always pd1OnSc; the po/pd
                                // test only decides which piece is tagged.
                                if ((f4 < MachineParaList.RepeatCutMaxWidth) && isin1)
                                {
                                    // With po over the Tglocus segment, the piece from Sc[j] to
                                    // pd1OnSc is tagged after the 0.1 test against Sc[j].
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = pd1OnSc.X;
                                    pos.Pos.Y = pd1OnSc.Y;
                                    if ((Math.Abs(pos.Pos.X - Sclocus.PosList[i].PosList[j].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Sclocus.PosList[i].PosList[j].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Sclocus.PosList[i].PosList.Insert(j + 1, pos);
                                        Sclocus.PosList[i].PosList[j].PosID = FenGeID;

                                        d_x = Sclocus.PosList[i].PosList[j].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Sclocus.PosList[i].PosList[j + 2].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j + 2].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);
                                        isrepeat = true;
                                    }
                                }
                                else if ((f6 < MachineParaList.RepeatCutMaxWidth) && isin3)
                                {
                                    // With pd over the Tglocus segment, pd1OnSc is checked against
                                    // Sc[j+1] and the inserted point is tagged, marking the piece
                                    // from the split to the old end.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = pd1OnSc.X;
                                    pos.Pos.Y = pd1OnSc.Y;
                                    if ((Math.Abs(pos.Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Sclocus.PosList[i].PosList.Insert(j + 1, pos);
                                        Sclocus.PosList[i].PosList[j + 1].PosID = FenGeID;

                                        d_x = Sclocus.PosList[i].PosList[j].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Sclocus.PosList[i].PosList[j + 2].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j + 2].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);
                                        isrepeat = true;
                                    }
                                }
                            }
                            //情况7：po1投影在po - pd线段中间
                            else if ((f5 < MachineParaList.RepeatCutMaxWidth) && isin2)
                            {
                                // Case 7: only po1 lies over the Sclocus segment. Its Tglocus-side
                                // branches tag the inserted point instead of Tg[n].
                                if ((f4 < MachineParaList.RepeatCutMaxWidth) && isin1)
                                {
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = poOnTg.X;
                                    pos.Pos.Y = poOnTg.Y;
                                    if ((Math.Abs(pos.Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y) > 0.1))
                                    {
                                        // The inserted point is tagged before insertion, so the
                                        // marked piece runs from the split to the old Tg[n+1].
                                        pos.PosID = FenGeID;
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[m].PosList.Insert(n + 1, pos);

                                        d_x = Tglocus.PosList[m].PosList[n].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Tglocus.PosList[m].PosList[n + 2].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n + 2].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        n++;
                                        isrepeat = true;
                                    }
                                }
                                else if ((f6 < MachineParaList.RepeatCutMaxWidth) && isin3)
                                {
                                    // pdOnTg is checked against Tg[n+1] and tagged the same way.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = pdOnTg.X;
                                    pos.Pos.Y = pdOnTg.Y;
                                    if ((Math.Abs(pos.Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y) > 0.1))
                                    {
                                        pos.PosID = FenGeID;
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[m].PosList.Insert(n + 1, pos);

                                        d_x = Tglocus.PosList[m].PosList[n].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Tglocus.PosList[m].PosList[n + 2].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n + 2].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        n++;
                                        isrepeat = true;
                                    }
                                }

                                // On the Sclocus side the split point is always po1OnSc; the tests
                                // choose which piece is tagged.
                                if ((f4 < MachineParaList.RepeatCutMaxWidth) && isin1)
                                {
                                    // po over the Tglocus segment: split at po1OnSc (unless within
                                    // 0.1 of Sc[j]) and tag Sc[j], marking the first piece.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = po1OnSc.X;
                                    pos.Pos.Y = po1OnSc.Y;
                                    if ((Math.Abs(pos.Pos.X - Sclocus.PosList[i].PosList[j].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Sclocus.PosList[i].PosList[j].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Sclocus.PosList[i].PosList.Insert(j + 1, pos);
                                        Sclocus.PosList[i].PosList[j].PosID = FenGeID;

                                        d_x = Sclocus.PosList[i].PosList[j].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Sclocus.PosList[i].PosList[j + 2].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j + 2].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);
                                        isrepeat = true;
                                    }
                                }
                                else if ((f6 < MachineParaList.RepeatCutMaxWidth) && isin3)
                                {
                                    // pd over the Tglocus segment: split at po1OnSc (unless within
                                    // 0.1 of Sc[j+1]) and tag the inserted point, marking the
                                    // second piece.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = po1OnSc.X;
                                    pos.Pos.Y = po1OnSc.Y;
                                    if ((Math.Abs(pos.Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Sclocus.PosList[i].PosList.Insert(j + 1, pos);
                                        Sclocus.PosList[i].PosList[j + 1].PosID = FenGeID;

                                        d_x = Sclocus.PosList[i].PosList[j].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Sclocus.PosList[i].PosList[j + 2].Pos.X - Sclocus.PosList[i].PosList[j + 1].Pos.X;
                                        d_y = Sclocus.PosList[i].PosList[j + 2].Pos.Y - Sclocus.PosList[i].PosList[j + 1].Pos.Y;
                                        Sclocus.PosList[i].PosList[j + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);
                                        isrepeat = true;
                                    }
                                }
                            }
                            //情况8：po和pd都投影在pd1 - po1线段中间
                            else if (((f4 < MachineParaList.RepeatCutMaxWidth) && isin1) && ((f6 < MachineParaList.RepeatCutMaxWidth) && isin3))
                            {
                                //方向不同
                                if ((f1 * a_x + f2 * a_y) < 0)
                                {
                                    // Case 8: both Sclocus ends lie over the Tglocus segment, so
                                    // it is cut at both projections. With opposite directions,
                                    // pdOnTg comes first along Tglocus and is inserted and tagged
                                    // without a 0.1 test.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = pdOnTg.X;
                                    pos.Pos.Y = pdOnTg.Y;
                                    pos.PosID = FenGeID;
                                    pos.Choosed = false;
                                    pos.CutDown = false;
                                    pos.StartCutPos = false;
                                    pos.Pointtype = PointType.Locuspos;
                                    pos.IVUCutPos.Choosed = false;
                                    // After this insert, n+1 is the tagged pdOnTg and n+2 is the
                                    // former segment end.
                                    Tglocus.PosList[m].PosList.Insert(n + 1, pos);

                                    d_x = Tglocus.PosList[m].PosList[n].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                    d_y = Tglocus.PosList[m].PosList[n].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                    Tglocus.PosList[m].PosList[n].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                    d_x = Tglocus.PosList[m].PosList[n + 2].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                    d_y = Tglocus.PosList[m].PosList[n + 2].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                    Tglocus.PosList[m].PosList[n + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                    // The second cut at poOnTg is inserted at n+2 only when more
                                    // than 0.1 from the former end, so the chain becomes Tg[n],
                                    // pdOnTg, poOnTg, old end.
                                    pos = new LocusPos();
                                    pos.Pos.X = poOnTg.X;
                                    pos.Pos.Y = poOnTg.Y;

                                    //位置不相同
                                    if ((Math.Abs(pos.Pos.X - Tglocus.PosList[m].PosList[n + 2].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Tglocus.PosList[m].PosList[n + 2].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[m].PosList.Insert(n + 2, pos);

                                        d_x = Tglocus.PosList[m].PosList[n + 2].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n + 2].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Tglocus.PosList[m].PosList[n + 2].Pos.X - Tglocus.PosList[m].PosList[n + 3].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n + 2].Pos.Y - Tglocus.PosList[m].PosList[n + 3].Pos.Y;
                                        Tglocus.PosList[m].PosList[n + 2].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        // This single n++ plus the loop increment moves n to n+2,
                                        // past both inserted points. When the second insert is
                                        // skipped, only the loop increment runs and the next pass
                                        // starts at the tagged first point.
                                        n++;
                                        isrepeat = true;
                                    }
                                }
                                else
                                {
                                    // Same direction: poOnTg comes first along Tglocus, so it is
                                    // inserted and tagged first and pdOnTg follows.
                                    LocusPos pos = new LocusPos();
                                    pos.Pos.X = poOnTg.X;
                                    pos.Pos.Y = poOnTg.Y;
                                    pos.PosID = FenGeID;
                                    pos.Choosed = false;
                                    pos.CutDown = false;
                                    pos.StartCutPos = false;
                                    pos.Pointtype = PointType.Locuspos;
                                    pos.IVUCutPos.Choosed = false;

                                    Tglocus.PosList[m].PosList.Insert(n + 1, pos);

                                    d_x = Tglocus.PosList[m].PosList[n].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                    d_y = Tglocus.PosList[m].PosList[n].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                    Tglocus.PosList[m].PosList[n].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                    d_x = Tglocus.PosList[m].PosList[n + 2].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                    d_y = Tglocus.PosList[m].PosList[n + 2].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                    Tglocus.PosList[m].PosList[n + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                    pos = new LocusPos();
                                    pos.Pos.X = pdOnTg.X;
                                    pos.Pos.Y = pdOnTg.Y;

                                    //位置不相同
                                    if ((Math.Abs(pos.Pos.X - Tglocus.PosList[m].PosList[n + 2].Pos.X) > 0.1) ||
                                        (Math.Abs(pos.Pos.Y - Tglocus.PosList[m].PosList[n + 2].Pos.Y) > 0.1))
                                    {
                                        pos.Choosed = false;
                                        pos.CutDown = false;
                                        pos.StartCutPos = false;
                                        pos.Pointtype = PointType.Locuspos;
                                        pos.IVUCutPos.Choosed = false;

                                        Tglocus.PosList[m].PosList.Insert(n + 2, pos);

                                        d_x = Tglocus.PosList[m].PosList[n + 2].Pos.X - Tglocus.PosList[m].PosList[n + 1].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n + 2].Pos.Y - Tglocus.PosList[m].PosList[n + 1].Pos.Y;
                                        Tglocus.PosList[m].PosList[n + 1].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        d_x = Tglocus.PosList[m].PosList[n + 2].Pos.X - Tglocus.PosList[m].PosList[n + 3].Pos.X;
                                        d_y = Tglocus.PosList[m].PosList[n + 2].Pos.Y - Tglocus.PosList[m].PosList[n + 3].Pos.Y;
                                        Tglocus.PosList[m].PosList[n + 2].LineDis = Math.Sqrt(d_x * d_x + d_y * d_y);

                                        n++;
                                        isrepeat = true;
                                    }

                                }
                                // With both of its ends over the Tglocus segment, the Sclocus
                                // segment is inside it and is tagged whole, whichever direction
                                // branch ran.
                                Sclocus.PosList[i].PosList[j].PosID = FenGeID;
                                isrepeat = true;
                            }
                        }

                    }

                }
            }

            // Cleanup runs on Tglocus first, after every pair has been tagged or split. Both calls
            // receive 0 as their second argument.
            DealRepeatCut_RemoveLine_IsDisTooSmall(Tglocus, 0);
            // The result of this call alone decides whether Sclocus is processed and merged, and
            // it becomes the method's return value.
            bool isRepeat = DealRepeatCut_RemoveLine(Tglocus, 0);

            if (isRepeat)
            {
                // Sclocus is cleaned up only after Tglocus gave a positive result, then merged
                // with HeBingTwoLocus, with Tglocus passed first.
                DealRepeatCut_RemoveLine_IsDisTooSmall(Sclocus, 0);
                DealRepeatCut_FenGeLine(Sclocus, 0);
                DealRepeatCut_HeBingTwoLocus(Tglocus, Sclocus);

                return true;
            }

            // Tags and inserted points made during the scan stay in both loci even when this false
            // is returned.
            return false;
        }
    }
}
