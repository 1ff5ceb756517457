/*
 * Finds where segments of one path (Sclocus) run alongside segments of another path (Tglocus)
 * within MachineParaList.RepeatCutMaxWidth, and writes the result into Tglocus. Each segment of
 * each sub-list of Sclocus is paired with each segment of each sub-list of Tglocus, after a
 * bounding-rectangle prefilter. For each pair it measures four endpoint-to-endpoint distances and
 * four endpoint-to-segment projections, then walks a fixed priority of cases. A matched case
 * either tags the point that starts the overlapping stretch with FenGeID, or inserts one or two
 * projection points into the Tglocus segment while keeping each point's LineDis equal to the
 * distance to the next point. When all pairs are done, two removal helpers run on Tglocus and the
 * method returns whether any pair matched.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Web;
using System.Management;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        //处理重复切割
        #region//处理重复切割
        private bool DealRepeatCut(OneFileData filedata, int index, OneLocus Sclocus, OneLocus Tglocus)
        {
            // Once any pair is tagged or split, ret becomes true and is never reset, so the result
            // says whether at least one overlap was found anywhere; it stays false when no pair
            // matched any case.
            bool ret = false;
            // A null path returns false at once, before the two cleanup calls at the end run.
            if (Sclocus == null || Tglocus == null) return false;


            // J1 to J2 is the current Tglocus segment (point m to m+1) of sub-list n; it is the
            // segment that may be tagged or split.
            Point Tg_J1, Tg_J2;
            // I1 to I2 is the current Sclocus segment (point j to j+1) of sub-list i; it serves
            // only as the reference the Tglocus segment is measured against.
            Point Sc_I1, Sc_I2;

            // D is reused across three projections; after the last one it holds the projection of
            // I2 onto the Tglocus segment. D2 holds the projection of I1 onto the Tglocus segment.
            // Insertions happen only after all four projections, so every inserted point takes one
            // of these two final values and lies on the Tglocus segment.
            Point D, D2;
            // Direction vectors of the two segments (end minus start). Their only use is the
            // dot-product sign that picks the insertion order in the last case.
            double delta_x1 = 0, delta_y1 = 0, delta_x2 = 0, delta_y2 = 0;
            // Each flag says whether its projection point lies inside the x/y bounding box of the
            // segment it was projected onto: 1 for J1 onto the Sclocus segment, 2 for I1 onto the
            // Tglocus segment, 3 for J2 onto the Sclocus segment, 4 for I2 onto the Tglocus
            // segment.
            bool D_Project1 = false, D_Project2 = false, D_Project3 = false, D_Project4 = false;
            // Endpoint distances: dis1 is I1–J1, dis2 is I1–J2, dis3 is I2–J1, dis4 is I2–J2; each
            // flag is true when its distance is strictly below RepeatCutMaxWidth.
            double dis1, dis2, dis3, dis4;
            bool flag1, flag2, flag3, flag4;
            // Distances from an endpoint to its projection point, in the same order as the
            // D_Project flags: J1, I1, J2, I2.
            double dis5, dis6, dis7, dis8;

            // Inner bounds stop one short of Count because index j (or m) names the segment from
            // point j to j+1; a sub-list with fewer than two points yields no segment and is
            // skipped.
            for (int i = 0; i < Sclocus.PosList.Count; i++)
            {
                // Within one Sclocus segment the whole Tglocus loop reruns, so points inserted
                // while handling an earlier Sclocus segment are measured again against later ones.
                for (int j = 0; j < Sclocus.PosList[i].PosList.Count - 1; j++)
                {
                    for (int n = 0; n < Tglocus.PosList.Count; n++)
                    {
                        // Count is read again on every pass, so points inserted into this sub-list
                        // inside the loop are included in the bound. After an insertion the branch
                        // advances m once more, so together with the loop increment the next pass
                        // skips past the inserted point.
                        for (int m = 0; m < Tglocus.PosList[n].PosList.Count - 1; m++)
                        {
                            //Ic2和Jc2
                            Sc_I2 = Sclocus.PosList[i].PosList[j + 1].Pos;
                            //Ic1和Jc1
                            Sc_I1 = Sclocus.PosList[i].PosList[j].Pos;
                            //Jt2
                            Tg_J2 = Tglocus.PosList[n].PosList[m + 1].Pos;
                            //Jt1
                            Tg_J1 = Tglocus.PosList[n].PosList[m].Pos;

                            // The pair is skipped only when all four endpoints lie outside the
                            // other whole path's B_Rect grown by twice RepeatCutMaxWidth on every
                            // side; one endpoint inside is enough to run the full test. Example:
                            // with a width of 0.5 and Tglocus MinX of 10, an Sclocus endpoint is
                            // outside on that side only if its X is below 9.
                            if ((Sc_I1.X < Tglocus.B_Rect.MinX - MachineParaList.RepeatCutMaxWidth * 2
                                || Sc_I1.X > Tglocus.B_Rect.MaxX + MachineParaList.RepeatCutMaxWidth * 2
                                || Sc_I1.Y < Tglocus.B_Rect.MinY - MachineParaList.RepeatCutMaxWidth * 2
                                || Sc_I1.Y > Tglocus.B_Rect.MaxY + MachineParaList.RepeatCutMaxWidth * 2)
                                && (Sc_I2.X < Tglocus.B_Rect.MinX - MachineParaList.RepeatCutMaxWidth * 2
                                || Sc_I2.X > Tglocus.B_Rect.MaxX + MachineParaList.RepeatCutMaxWidth * 2
                                || Sc_I2.Y < Tglocus.B_Rect.MinY - MachineParaList.RepeatCutMaxWidth * 2
                                || Sc_I2.Y > Tglocus.B_Rect.MaxY + MachineParaList.RepeatCutMaxWidth * 2)
                                && (Tg_J1.X < Sclocus.B_Rect.MinX - MachineParaList.RepeatCutMaxWidth * 2
                                || Tg_J1.X > Sclocus.B_Rect.MaxX + MachineParaList.RepeatCutMaxWidth * 2
                                || Tg_J1.Y < Sclocus.B_Rect.MinY - MachineParaList.RepeatCutMaxWidth * 2
                                || Tg_J1.Y > Sclocus.B_Rect.MaxY + MachineParaList.RepeatCutMaxWidth * 2)
                                && (Tg_J2.X < Sclocus.B_Rect.MinX - MachineParaList.RepeatCutMaxWidth * 2
                                || Tg_J2.X > Sclocus.B_Rect.MaxX + MachineParaList.RepeatCutMaxWidth * 2
                                || Tg_J2.Y < Sclocus.B_Rect.MinY - MachineParaList.RepeatCutMaxWidth * 2
                                || Tg_J2.Y > Sclocus.B_Rect.MaxY + MachineParaList.RepeatCutMaxWidth * 2))
                            {
                            }
                            else
                            {
                                //线1端点和线2端点距离
                                dis1 = caldis(Sc_I1, Tg_J1);
                                // Strict comparison: with a width of 0.5, endpoints exactly 0.5
                                // apart are not treated as close.
                                if (dis1 < MachineParaList.RepeatCutMaxWidth) flag1 = true;
                                else flag1 = false;

                                // Start of the Sclocus segment against the end of the Tglocus
                                // segment, the pairing for segments that run in opposite
                                // directions.
                                dis2 = caldis(Sc_I1, Tg_J2);
                                if (dis2 < MachineParaList.RepeatCutMaxWidth) flag2 = true;
                                else flag2 = false;

                                // End of the Sclocus segment against the start of the Tglocus
                                // segment, the other opposite-direction pairing.
                                dis3 = caldis(Sc_I2, Tg_J1);
                                if (dis3 < MachineParaList.RepeatCutMaxWidth) flag3 = true;
                                else flag3 = false;

                                // End against end; with flag1 this means the two segments run the
                                // same way over nearly the same span.
                                dis4 = caldis(Sc_I2, Tg_J2);
                                if (dis4 < MachineParaList.RepeatCutMaxWidth) flag4 = true;
                                else flag4 = false;

                                Sc_I2 = Sclocus.PosList[i].PosList[j + 1].Pos;
                                Sc_I1 = Sclocus.PosList[i].PosList[j].Pos;
                                Tg_J1 = Tglocus.PosList[n].PosList[m].Pos;

                                // D is zeroed before each ProjectionPoint call, which fills it
                                // through ref.
                                D.X = 0;
                                D.Y = 0;
                                //垂直投影相交判断
                                ProjectionPoint(Sc_I1, Sc_I2, Tg_J1, ref D);

                                // Direction of the Sclocus segment, read straight from the list;
                                // used later with delta_x2/delta_y2.
                                delta_x1 = Sclocus.PosList[i].PosList[j + 1].Pos.X - Sclocus.PosList[i].PosList[j].Pos.X;
                                delta_y1 = Sclocus.PosList[i].PosList[j + 1].Pos.Y - Sclocus.PosList[i].PosList[j].Pos.Y;

                                // How far J1 lies from the Sclocus segment's line, measured to its
                                // projection D.
                                dis5 = Math.Sqrt((Tg_J1.X - D.X) * (Tg_J1.X - D.X) + (Tg_J1.Y - D.Y) * (Tg_J1.Y - D.Y));
                                // The projection counts as on the segment when it falls inside the
                                // segment's bounding box. Only the box bounds are rounded to 6
                                // decimals, D is not: endpoint X values 1.0000004 and 3 give
                                // bounds 1.0 and 3.0, so a D.X of 1.0000002 still passes the lower
                                // check.
                                if (D.X <= Math.Round(Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X), 6)
                                    && D.X >= Math.Round(Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X), 6)
                                    && D.Y <= Math.Round(Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y), 6)
                                    && D.Y >= Math.Round(Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y), 6))
                                {
                                    D_Project1 = true;
                                }
                                else D_Project1 = false;

                                Tg_J2 = Tglocus.PosList[n].PosList[m + 1].Pos;
                                Tg_J1 = Tglocus.PosList[n].PosList[m].Pos;

                                // D2 gets its own variable because its value, the projection of I1
                                // onto the Tglocus segment, is needed by the insert branches after
                                // D is overwritten.
                                D2.X = 0;
                                D2.Y = 0;
                                //垂直投影相交判断
                                ProjectionPoint(Tg_J1, Tg_J2, Sc_I1, ref D2);

                                // How far I1 lies from the Tglocus segment's line.
                                dis6 = Math.Sqrt((Sc_I1.X - D2.X) * (Sc_I1.X - D2.X) + (Sc_I1.Y - D2.Y) * (Sc_I1.Y - D2.Y));
                                // Same bounding-box test as above, but against the Tglocus
                                // segment's endpoints.
                                if (D2.X <= Math.Round(Math.Max(Tglocus.PosList[n].PosList[m + 1].Pos.X, Tglocus.PosList[n].PosList[m].Pos.X), 6)
                                    && D2.X >= Math.Round(Math.Min(Tglocus.PosList[n].PosList[m + 1].Pos.X, Tglocus.PosList[n].PosList[m].Pos.X), 6)
                                    && D2.Y <= Math.Round(Math.Max(Tglocus.PosList[n].PosList[m + 1].Pos.Y, Tglocus.PosList[n].PosList[m].Pos.Y), 6)
                                    && D2.Y >= Math.Round(Math.Min(Tglocus.PosList[n].PosList[m + 1].Pos.Y, Tglocus.PosList[n].PosList[m].Pos.Y), 6))
                                {
                                    D_Project2 = true;
                                }
                                else D_Project2 = false;


                                Sc_I1 = Sclocus.PosList[i].PosList[j].Pos;
                                Tg_J1 = Tglocus.PosList[n].PosList[m].Pos;
                                Sc_I2 = Sclocus.PosList[i].PosList[j + 1].Pos;
                                Tg_J2 = Tglocus.PosList[n].PosList[m + 1].Pos;

                                // D is overwritten here; the projection of J1 is no longer needed
                                // once dis5 and D_Project1 are stored.
                                D.X = 0;
                                D.Y = 0;
                                //垂直投影相交判断
                                ProjectionPoint(Sc_I1, Sc_I2, Tg_J2, ref D);

                                // How far J2 lies from the Sclocus segment's line.
                                dis7 = Math.Sqrt((Tg_J2.X - D.X) * (Tg_J2.X - D.X) + (Tg_J2.Y - D.Y) * (Tg_J2.Y - D.Y));
                                if (D.X <= Math.Round(Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X), 6)
                                    && D.X >= Math.Round(Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X), 6)
                                    && D.Y <= Math.Round(Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y), 6)
                                    && D.Y >= Math.Round(Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y), 6))
                                {
                                    D_Project3 = true;
                                }
                                else D_Project3 = false;

                                Tg_J2 = Tglocus.PosList[n].PosList[m + 1].Pos;
                                Tg_J1 = Tglocus.PosList[n].PosList[m].Pos;
                                // This last reuse of D leaves it holding the projection of I2 onto
                                // the Tglocus segment, the value every later insertion of D uses.
                                D.X = 0;
                                D.Y = 0;
                                //垂直投影相交判断
                                ProjectionPoint(Tg_J1, Tg_J2, Sc_I2, ref D);

                                // Direction of the Tglocus segment; a negative dot product with
                                // delta_x1/delta_y1 means the segments point opposite ways.
                                delta_x2 = Tglocus.PosList[n].PosList[m + 1].Pos.X - Tglocus.PosList[n].PosList[m].Pos.X;
                                delta_y2 = Tglocus.PosList[n].PosList[m + 1].Pos.Y - Tglocus.PosList[n].PosList[m].Pos.Y;

                                // How far I2 lies from the Tglocus segment's line.
                                dis8 = Math.Sqrt((Sc_I2.X - D.X) * (Sc_I2.X - D.X) + (Sc_I2.Y - D.Y) * (Sc_I2.Y - D.Y));
                                // Bounding-box test of I2's projection against the Tglocus
                                // segment.
                                if (D.X <= Math.Round(Math.Max(Tglocus.PosList[n].PosList[m + 1].Pos.X, Tglocus.PosList[n].PosList[m].Pos.X), 6)
                                    && D.X >= Math.Round(Math.Min(Tglocus.PosList[n].PosList[m + 1].Pos.X, Tglocus.PosList[n].PosList[m].Pos.X), 6)
                                    && D.Y <= Math.Round(Math.Max(Tglocus.PosList[n].PosList[m + 1].Pos.Y, Tglocus.PosList[n].PosList[m].Pos.Y), 6)
                                    && D.Y >= Math.Round(Math.Min(Tglocus.PosList[n].PosList[m + 1].Pos.Y, Tglocus.PosList[n].PosList[m].Pos.Y), 6))
                                {
                                    D_Project4 = true;
                                }
                                else D_Project4 = false;



                                //flag1=true 表示线1左端点邻近线2左端点，
                                if (flag1)
                                {
                                    //重复切割判断标志
                                    if (flag4)
                                    {
                                        // The first-tier branches are tried in order flag1, flag2,
                                        // flag3, flag4, so once one endpoint pair is close only
                                        // that branch's inner checks run and the segment-proximity
                                        // cases further down are not tried. Here I1≈J1 and I2≈J2,
                                        // so the whole Tglocus segment is covered and its start
                                        // point m is tagged.
                                        Tglocus.PosList[n].PosList[m].PosID = FenGeID;
                                        ret = true;
                                    }
                                    else if (dis7 < MachineParaList.RepeatCutMaxWidth & D_Project3)
                                    {
                                        // I1≈J1 and J2 sits beside the Sclocus segment within its
                                        // extent, so the whole Tglocus segment from J1 to J2 is
                                        // covered; point m is tagged.
                                        Tglocus.PosList[n].PosList[m].PosID = FenGeID;
                                        ret = true;
                                    }
                                    else if (dis8 < MachineParaList.RepeatCutMaxWidth & D_Project4)     //变种
                                    {
                                        // I1≈J1 and I2 projects onto the Tglocus segment, so only
                                        // the stretch from J1 to D is covered. D is inserted to
                                        // split the segment, and point m, which now starts the
                                        // covered piece J1–D, gets the tag while the new point
                                        // does not.
                                        LocusPos locuspos = new LocusPos();
                                        locuspos.Pos.X = D.X;
                                        locuspos.Pos.Y = D.Y;
                                        // New points start unchosen, not cut, not a start point,
                                        // with Pointtype Locuspos; only their coordinates come
                                        // from the projection.
                                        locuspos.Choosed = false;
                                        locuspos.CutDown = false;
                                        locuspos.StartCutPos = false;
                                        locuspos.Pointtype = PointType.Locuspos;
                                        locuspos.IVUCutPos.Choosed = false;
                                        // The insertion shifts old J2 from m+1 to m+2, which is
                                        // why the lengths below read m+2.
                                        Tglocus.PosList[n].PosList.Insert(m + 1, locuspos);

                                        Tglocus.PosList[n].PosList[m].PosID = FenGeID;

                                        // LineDis of a point is the distance to the next point, so
                                        // both halves of the split segment are recomputed.
                                        // Example: J1 (0,0), D (3,0), J2 (10,0) give LineDis 3 at
                                        // m and 7 at m+1.
                                        double deltax = Tglocus.PosList[n].PosList[m].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        double deltay = Tglocus.PosList[n].PosList[m].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);

                                        deltax = Tglocus.PosList[n].PosList[m + 2].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        deltay = Tglocus.PosList[n].PosList[m + 2].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m + 1].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);
                                        // With the loop's own increment the next pass starts at J2
                                        // (now m+2), so the piece D–J2 is not compared with this
                                        // Sclocus segment again in this pass.
                                        m++;
                                        ret = true;
                                    }
                                }
                                //线1左端点邻近线2右端点
                                else if (flag2)
                                {
                                    //重复切割判断标志
                                    if (flag3)
                                    {
                                        // I1≈J2 and I2≈J1: the segments cover the same span in
                                        // opposite directions, so point m is tagged.
                                        Tglocus.PosList[n].PosList[m].PosID = FenGeID;
                                        ret = true;
                                    }
                                    else if (dis5 < MachineParaList.RepeatCutMaxWidth & D_Project1)
                                    {
                                        // I1≈J2 and J1 sits beside the Sclocus segment, so the
                                        // whole Tglocus segment is covered.
                                        Tglocus.PosList[n].PosList[m].PosID = FenGeID;
                                        ret = true;
                                    }
                                    else if (dis8 < MachineParaList.RepeatCutMaxWidth & D_Project4)
                                    {
                                        // I1≈J2 and I2 projects onto the Tglocus segment, so the
                                        // covered stretch runs from D to J2; after the split, the
                                        // tag goes on the new point at m+1 rather than on m.
                                        LocusPos locuspos = new LocusPos();
                                        locuspos.Pos.X = D.X;
                                        locuspos.Pos.Y = D.Y;
                                        locuspos.Choosed = false;
                                        locuspos.CutDown = false;
                                        locuspos.StartCutPos = false;
                                        locuspos.Pointtype = PointType.Locuspos;
                                        locuspos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[n].PosList.Insert(m + 1, locuspos);


                                        // Tagging m+1 marks the second half D–J2, matching the
                                        // covered stretch.
                                        Tglocus.PosList[n].PosList[m + 1].PosID = FenGeID;

                                        double deltax = Tglocus.PosList[n].PosList[m].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        double deltay = Tglocus.PosList[n].PosList[m].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);

                                        deltax = Tglocus.PosList[n].PosList[m + 2].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        deltay = Tglocus.PosList[n].PosList[m + 2].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m + 1].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);
                                        m++;
                                        ret = true;
                                    }
                                }
                                //线1右端点邻近线2左端点
                                else if (flag3)
                                {
                                    if (flag2)
                                    {
                                        Tglocus.PosList[n].PosList[m].PosID = FenGeID;
                                        ret = true;
                                    }
                                    else if (dis7 < MachineParaList.RepeatCutMaxWidth & D_Project3)
                                    {
                                        // I2≈J1 and J2 sits beside the Sclocus segment, so the
                                        // whole Tglocus segment is covered.
                                        Tglocus.PosList[n].PosList[m].PosID = FenGeID;
                                        ret = true;
                                    }
                                    else if (dis6 < MachineParaList.RepeatCutMaxWidth & D_Project2)
                                    {
                                        // I2≈J1 and I1 projects onto the Tglocus segment at D2, so
                                        // the covered stretch is J1–D2; D2 is inserted and m keeps
                                        // the tag.
                                        LocusPos locuspos = new LocusPos();
                                        locuspos.Pos.X = D2.X;
                                        locuspos.Pos.Y = D2.Y;
                                        locuspos.Choosed = false;
                                        locuspos.CutDown = false;
                                        locuspos.StartCutPos = false;
                                        locuspos.Pointtype = PointType.Locuspos;
                                        locuspos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[n].PosList.Insert(m + 1, locuspos);

                                        Tglocus.PosList[n].PosList[m].PosID = FenGeID;

                                        double deltax = Tglocus.PosList[n].PosList[m].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        double deltay = Tglocus.PosList[n].PosList[m].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);

                                        deltax = Tglocus.PosList[n].PosList[m + 2].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        deltay = Tglocus.PosList[n].PosList[m + 2].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m + 1].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);
                                        m++;
                                        ret = true;
                                    }
                                }
                                //线1右端点邻近线2右端点
                                else if (flag4)
                                {
                                    if (flag1)
                                    {
                                        Tglocus.PosList[n].PosList[m].PosID = FenGeID;
                                        ret = true;
                                    }
                                    else if (dis5 < MachineParaList.RepeatCutMaxWidth & D_Project1)
                                    {
                                        // I2≈J2 and J1 sits beside the Sclocus segment, so the
                                        // whole Tglocus segment is covered.
                                        Tglocus.PosList[n].PosList[m].PosID = FenGeID;
                                        ret = true;
                                    }
                                    else if (dis6 < MachineParaList.RepeatCutMaxWidth & D_Project2)
                                    {
                                        // I2≈J2 and I1 projects at D2, so the covered stretch is
                                        // D2–J2; the new point at m+1 gets the tag on the next
                                        // statement.
                                        LocusPos locuspos = new LocusPos();
                                        locuspos.Pos.X = D2.X;
                                        locuspos.Pos.Y = D2.Y;
                                        locuspos.Choosed = false;
                                        locuspos.CutDown = false;
                                        locuspos.StartCutPos = false;
                                        locuspos.Pointtype = PointType.Locuspos;
                                        locuspos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[n].PosList.Insert(m + 1, locuspos);


                                        Tglocus.PosList[n].PosList[m + 1].PosID = FenGeID;

                                        double deltax = Tglocus.PosList[n].PosList[m].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        double deltay = Tglocus.PosList[n].PosList[m].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);

                                        deltax = Tglocus.PosList[n].PosList[m + 2].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        deltay = Tglocus.PosList[n].PosList[m + 2].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m + 1].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);
                                        m++;
                                        ret = true;
                                    }
                                }
                                //线2两端点均邻近线1线段
                                else if (dis5 < MachineParaList.RepeatCutMaxWidth & D_Project1 && dis7 < MachineParaList.RepeatCutMaxWidth & D_Project3)
                                {
                                    // No endpoints are close, but both Tglocus endpoints lie
                                    // beside the Sclocus segment. & binds tighter than &&, so this
                                    // reads (dis5 test & D_Project1) && (dis7 test & D_Project3).
                                    Tglocus.PosList[n].PosList[m].PosID = FenGeID;
                                    ret = true;
                                }
                                //线2左端点邻近线1线段
                                else if (dis5 < MachineParaList.RepeatCutMaxWidth & D_Project1)
                                {
                                    // Only J1 lies beside the Sclocus segment. If I1 projects onto
                                    // the Tglocus segment, the covered stretch is J1–D2: D2 is
                                    // inserted and m is tagged.
                                    if (dis6 < MachineParaList.RepeatCutMaxWidth & D_Project2)
                                    {
                                        LocusPos locuspos = new LocusPos();
                                        locuspos.Pos.X = D2.X;
                                        locuspos.Pos.Y = D2.Y;
                                        locuspos.Choosed = false;
                                        locuspos.CutDown = false;
                                        locuspos.StartCutPos = false;
                                        locuspos.Pointtype = PointType.Locuspos;
                                        locuspos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[n].PosList.Insert(m + 1, locuspos);

                                        Tglocus.PosList[n].PosList[m].PosID = FenGeID;

                                        double deltax = Tglocus.PosList[n].PosList[m].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        double deltay = Tglocus.PosList[n].PosList[m].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);

                                        deltax = Tglocus.PosList[n].PosList[m + 2].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        deltay = Tglocus.PosList[n].PosList[m + 2].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m + 1].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);
                                        m++;
                                        ret = true;
                                    }
                                    else if (dis8 < MachineParaList.RepeatCutMaxWidth & D_Project4)
                                    {
                                        // Otherwise, if I2 projects onto the Tglocus segment, the
                                        // covered stretch is J1–D: D is inserted and m is tagged.
                                        // If neither projects, the pair changes nothing.
                                        LocusPos locuspos = new LocusPos();
                                        locuspos.Pos.X = D.X;
                                        locuspos.Pos.Y = D.Y;
                                        locuspos.Choosed = false;
                                        locuspos.CutDown = false;
                                        locuspos.StartCutPos = false;
                                        locuspos.Pointtype = PointType.Locuspos;
                                        locuspos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[n].PosList.Insert(m + 1, locuspos);

                                        Tglocus.PosList[n].PosList[m].PosID = FenGeID;

                                        double deltax = Tglocus.PosList[n].PosList[m].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        double deltay = Tglocus.PosList[n].PosList[m].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);

                                        deltax = Tglocus.PosList[n].PosList[m + 2].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        deltay = Tglocus.PosList[n].PosList[m + 2].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m + 1].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);
                                        m++;
                                        ret = true;
                                    }
                                }
                                //线2右端点邻近线1线段
                                else if (dis7 < MachineParaList.RepeatCutMaxWidth & D_Project3)
                                {
                                    // Only J2 lies beside the Sclocus segment, so the covered
                                    // stretch runs from the inserted point to J2. The new point is
                                    // therefore given FenGeID before insertion, and m is left
                                    // untagged.
                                    if (dis6 < MachineParaList.RepeatCutMaxWidth & D_Project2)
                                    {
                                        LocusPos locuspos = new LocusPos();
                                        locuspos.Pos.X = D2.X;
                                        locuspos.Pos.Y = D2.Y;
                                        locuspos.PosID = FenGeID;
                                        locuspos.Choosed = false;
                                        locuspos.CutDown = false;
                                        locuspos.StartCutPos = false;
                                        locuspos.Pointtype = PointType.Locuspos;
                                        locuspos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[n].PosList.Insert(m + 1, locuspos);

                                        double deltax = Tglocus.PosList[n].PosList[m].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        double deltay = Tglocus.PosList[n].PosList[m].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);

                                        deltax = Tglocus.PosList[n].PosList[m + 2].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        deltay = Tglocus.PosList[n].PosList[m + 2].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m + 1].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);
                                        m++;
                                        ret = true;
                                    }
                                    else if (dis8 < MachineParaList.RepeatCutMaxWidth & D_Project4)
                                    {
                                        // Same as above, using I2's projection D when I1's
                                        // projection is not on the Tglocus segment.
                                        LocusPos locuspos = new LocusPos();
                                        locuspos.Pos.X = D.X;
                                        locuspos.Pos.Y = D.Y;
                                        locuspos.PosID = FenGeID;
                                        locuspos.Choosed = false;
                                        locuspos.CutDown = false;
                                        locuspos.StartCutPos = false;
                                        locuspos.Pointtype = PointType.Locuspos;
                                        locuspos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[n].PosList.Insert(m + 1, locuspos);

                                        double deltax = Tglocus.PosList[n].PosList[m].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        double deltay = Tglocus.PosList[n].PosList[m].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);

                                        deltax = Tglocus.PosList[n].PosList[m + 2].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        deltay = Tglocus.PosList[n].PosList[m + 2].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m + 1].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);
                                        m++;
                                        ret = true;
                                    }
                                }
                                //线段与线段相交，且此两线段不相邻
                                else if (dis6 < MachineParaList.RepeatCutMaxWidth & D_Project2 && dis8 < MachineParaList.RepeatCutMaxWidth & D_Project4)
                                {
                                    // Both Sclocus endpoints project onto the Tglocus segment, so
                                    // the Sclocus segment lies along the inside of it and both
                                    // projections are inserted. The dot-product sign sets their
                                    // order along the Tglocus direction. Example: Tglocus
                                    // (0,0)→(10,0) and Sclocus (7,0)→(3,0) give a dot product of
                                    // -40, D=(3,0) and D2=(7,0), so the list becomes J1, (3,0),
                                    // (7,0), J2 and (3,0) is tagged.
                                    if (delta_x1 * delta_x2 + delta_y1 * delta_y2 < 0)
                                    {
                                        LocusPos locuspos = new LocusPos();
                                        locuspos.Pos.X = D.X;
                                        locuspos.Pos.Y = D.Y;
                                        locuspos.PosID = FenGeID;
                                        locuspos.Choosed = false;
                                        locuspos.CutDown = false;
                                        locuspos.StartCutPos = false;
                                        locuspos.Pointtype = PointType.Locuspos;
                                        locuspos.IVUCutPos.Choosed = false;
                                        // D is inserted at m+1 and D2 at m+2 so the points stay
                                        // ordered along the segment from J1 to J2.
                                        Tglocus.PosList[n].PosList.Insert(m + 1, locuspos);

                                        double deltax = Tglocus.PosList[n].PosList[m].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        double deltay = Tglocus.PosList[n].PosList[m].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);

                                        deltax = Tglocus.PosList[n].PosList[m + 2].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        deltay = Tglocus.PosList[n].PosList[m + 2].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m + 1].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);
                                        locuspos = new LocusPos();
                                        locuspos.Pos.X = D2.X;
                                        locuspos.Pos.Y = D2.Y;
                                        locuspos.Choosed = false;
                                        locuspos.CutDown = false;
                                        locuspos.StartCutPos = false;
                                        locuspos.Pointtype = PointType.Locuspos;
                                        locuspos.IVUCutPos.Choosed = false;
                                        // The second insertion pushes J2 to m+3, so the lengths at
                                        // m+1 (D to D2) and m+2 (D2 to J2) are recomputed; the one
                                        // set for m+1 just above is replaced.
                                        Tglocus.PosList[n].PosList.Insert(m + 2, locuspos);

                                        deltax = Tglocus.PosList[n].PosList[m + 2].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        deltay = Tglocus.PosList[n].PosList[m + 2].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m + 1].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);
                                        deltax = Tglocus.PosList[n].PosList[m + 2].Pos.X - Tglocus.PosList[n].PosList[m + 3].Pos.X;
                                        deltay = Tglocus.PosList[n].PosList[m + 2].Pos.Y - Tglocus.PosList[n].PosList[m + 3].Pos.Y;
                                        Tglocus.PosList[n].PosList[m + 2].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);
                                        // After two insertions m advances only once, so the next
                                        // pass starts at the second inserted point, and its piece
                                        // up to J2 is the next segment tested against this Sclocus
                                        // segment.
                                        m++;
                                        ret = true;
                                    }
                                    else//共5个点
                                    {
                                        // Same direction (dot product zero or positive), so I1's
                                        // projection D2 comes first along the Tglocus segment.
                                        // Example: Sclocus (3,0)→(7,0) on Tglocus (0,0)→(10,0)
                                        // inserts (3,0) with the tag, then (7,0).
                                        LocusPos locuspos = new LocusPos();
                                        locuspos.Pos.X = D2.X;
                                        locuspos.Pos.Y = D2.Y;
                                        locuspos.PosID = FenGeID;
                                        locuspos.Choosed = false;
                                        locuspos.CutDown = false;
                                        locuspos.StartCutPos = false;
                                        locuspos.Pointtype = PointType.Locuspos;
                                        locuspos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[n].PosList.Insert(m + 1, locuspos);

                                        double deltax = Tglocus.PosList[n].PosList[m].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        double deltay = Tglocus.PosList[n].PosList[m].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);

                                        deltax = Tglocus.PosList[n].PosList[m + 2].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        deltay = Tglocus.PosList[n].PosList[m + 2].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m + 1].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);

                                        locuspos = new LocusPos();
                                        locuspos.Pos.X = D.X;
                                        locuspos.Pos.Y = D.Y;
                                        locuspos.Choosed = false;
                                        locuspos.CutDown = false;
                                        locuspos.StartCutPos = false;
                                        locuspos.Pointtype = PointType.Locuspos;
                                        locuspos.IVUCutPos.Choosed = false;
                                        Tglocus.PosList[n].PosList.Insert(m + 2, locuspos);

                                        deltax = Tglocus.PosList[n].PosList[m + 2].Pos.X - Tglocus.PosList[n].PosList[m + 1].Pos.X;
                                        deltay = Tglocus.PosList[n].PosList[m + 2].Pos.Y - Tglocus.PosList[n].PosList[m + 1].Pos.Y;
                                        Tglocus.PosList[n].PosList[m + 1].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);
                                        deltax = Tglocus.PosList[n].PosList[m + 2].Pos.X - Tglocus.PosList[n].PosList[m + 3].Pos.X;
                                        deltay = Tglocus.PosList[n].PosList[m + 2].Pos.Y - Tglocus.PosList[n].PosList[m + 3].Pos.Y;
                                        Tglocus.PosList[n].PosList[m + 2].LineDis = Math.Sqrt(deltax * deltax + deltay * deltay);
                                        m++;
                                        ret = true;

                                    }
                                }
                            }
                        }
                    }
                }

            }

            //删除多余线段
            DealRepeatCut_RemoveLine_IsDisTooSmall(Tglocus, 0);
            // Both helpers run only after every pair has been tagged or split, so they see all
            // inserted points. The call above runs first, and both run on Tglocus even when ret is
            // false.
            DealRepeatCut_RemoveLine(Tglocus, 0);
            // True when at least one segment pair was tagged or split; the cleanup calls do not
            // change this value.
            return ret;
        }

        #endregion
    }


}
