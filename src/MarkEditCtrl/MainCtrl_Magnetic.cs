/*
 * Picks a start point for each sub-path of every cut outline, and drives piece splitting through a
 * step-by-step selection flow. GetStartPos_New scans each sub-path for a sharp corner whose two
 * short extensions past the corner stay outside every outline's region. If none is found it
 * retries with a shorter extension, and then falls back to the last corner it tried.
 * isDearOtherLocus_New supplies the region test, scaled by the static regionScale. The PartMode
 * entry points lock FileDataLock, refuse to run while residual cloth remains, and start a task
 * state machine that advances once the piece, part-line and point selections each reach exactly
 * one.
 */
#define MagneticCalTime_PrintInTxt
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Management;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        /// <summary>
        /// Works on data in place: for each outline and each of its sub-paths, every IsNewStartPos
        /// flag is cleared and then one point is flagged. An open sub-path gets point 0. A closed
        /// one with more than three points gets the first sharp corner whose extensions clear all
        /// regions, searched with a 10-unit and then a 3-unit extension; failing that, the last
        /// interior corner that passed the RelCorner threshold; failing that, point 0. Sub-paths of
        /// three or fewer points get point 0.
        /// </summary>
        public static void GetStartPos_New(OneFileData data)
        {
            // Fallback index: set to each interior corner that passes the RelCorner test, even one
            // rejected later, and kept across both passes. It stays 0 when no interior corner
            // qualifies.
            int positionFlag = 0;
            // Extension lengths: jindu is used for the first pass and jindu1 for the retry; jindu2
            // carries whichever is in use into the factor (LineDis + jindu2) / LineDis.
            double jindu = 10;
            double jindu1 = 3;
            double jindu2 = 3;
            #region
            if (data != null)
            {
                for (int i = 0; i < data.LocusList.Count; i++)
                {
                    ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring
                                                      + (i + 1).ToString()
                                                     + "    " + Language.New_Msg_Total
                                                     + curFileData.LocusList.Count.ToString();

                    // The stop flag is checked once per outline, after the progress text is set,
                    // so a stop request leaves earlier outlines flagged and this and later
                    // outlines untouched.
                    if (ShowMsg_DealDataClass.DealStop) return;
                    // Each sub-path of the outline is handled on its own, and positionFlag
                    // restarts at 0 for each.
                    for (int ugi = 0; ugi < data.LocusList[i].PosList.Count; ugi++)
                    {
                        positionFlag = 0;
                        // Clearing first means only the point chosen below carries the flag,
                        // whatever an earlier run set.
                        for (int j = 0; j < data.LocusList[i].PosList[ugi].PosList.Count; j++)
                            data.LocusList[i].PosList[ugi].PosList[j].IsNewStartPos = false;

                        bool isFind = false;
                        LocusPos T = new LocusPos();
                        jindu2 = jindu;

                        // The bound Count - 1 keeps j + 1 in range, and it means neither pass ever
                        // flags the last point.
                        for (int j = 0; j < data.LocusList[i].PosList[ugi].PosList.Count - 1; j++)
                        {

                            // Point 0 has no previous point in the list, so its corner is formed
                            // from the tail segment (Count - 2 to Count - 1) and the head segment
                            // (0 to 1).
                            if (j == 0)
                            {
                                if (data.LocusList[i].PosList[ugi].PosList.Count > 3)
                                {
                                    // If the end and start points are more than Global.jingduCal
                                    // apart on either axis, the sub-path is open and point 0 is
                                    // taken at once. isFind stays false here, so the retry pass
                                    // meets the same test and the fallback flags point 0 again,
                                    // giving the same result.
                                    if (Math.Abs(data.LocusList[i].PosList[ugi].PosList[0].Pos.X - data.LocusList[i].PosList[ugi].PosList[data.LocusList[i].PosList[ugi].PosList.Count - 1].Pos.X) > Global.jingduCal ||
                                        Math.Abs(data.LocusList[i].PosList[ugi].PosList[0].Pos.Y - data.LocusList[i].PosList[ugi].PosList[data.LocusList[i].PosList[ugi].PosList.Count - 1].Pos.Y) > Global.jingduCal)
                                    {
                                        data.LocusList[i].PosList[ugi].PosList[j].IsNewStartPos = true;
                                        break;
                                    }
                                    // Only points typed Locuspos are candidates; any other point
                                    // type at index 0 lets the scan move on to j = 1.
                                    if (data.LocusList[i].PosList[ugi].PosList[j].Pointtype == PointType.Locuspos)
                                    {
                                        // startNo is the last index. Because the open-path test
                                        // passed, that point lies within Global.jingduCal of point
                                        // 0, so the segment from Count - 2 to Count - 1 is the one
                                        // entering point 0.
                                        int startNo = data.LocusList[i].PosList[ugi].PosList.Count - 1;
                                        double xS1 = 0;
                                        double xS2 = 0;
                                        double yS1 = 0;
                                        double yS2 = 0;

                                        double xS = 0;
                                        double yS = 0;
                                        double xE = 0;
                                        double yE = 0;

                                        xE = data.LocusList[i].PosList[ugi].PosList[startNo - 1].Pos.X;
                                        yE = data.LocusList[i].PosList[ugi].PosList[startNo - 1].Pos.Y;

                                        xS1 = data.LocusList[i].PosList[ugi].PosList[startNo].Pos.X;
                                        yS1 = data.LocusList[i].PosList[ugi].PosList[startNo].Pos.Y;

                                        xS2 = data.LocusList[i].PosList[ugi].PosList[0].Pos.X;
                                        yS2 = data.LocusList[i].PosList[ugi].PosList[0].Pos.Y;

                                        xS = data.LocusList[i].PosList[ugi].PosList[1].Pos.X;
                                        yS = data.LocusList[i].PosList[ugi].PosList[1].Pos.Y;


                                        // Helper.CalAngle scores the tail-to-head turn from the
                                        // four points, and the result is rounded to 14 decimals. A
                                        // magnitude below 20 is not treated as a corner, and the
                                        // scan moves on.
                                        double ang = Math.Round(Helper.CalAngle(xE, yE, xS1, yS1, xS2, yS2, xS, yS), 14);
                                        if (Math.Abs(ang) >= 20)
                                        {
                                            double xS1_xS2 = Math.Abs(xE - xS1);
                                            double yS1_yS2 = Math.Abs(yE - yS1);
                                            double LeftStXE_X = Math.Abs(xS2 - xS);
                                            double LeftStYE_Y = Math.Abs(yS2 - yS);
                                            // If either the tail segment or the head segment spans
                                            // less than 0.1 on both axes, this point is skipped;
                                            // the extension below divides by a LineDis.
                                            if ((xS1_xS2 < 0.1 && yS1_yS2 < 0.1)
                                                || LeftStXE_X < 0.1 && LeftStYE_Y < 0.1)
                                            {
                                                continue;
                                            }
                                            {
                                                double E_S1_X, E_S1_Y;
                                                double E_S2_X, E_S2_Y;
                                                double E_S1_linedis = data.LocusList[i].PosList[ugi].PosList[0].LineDis;
                                                double E_S2_linedis = data.LocusList[i].PosList[ugi].PosList[data.LocusList[i].PosList[ugi].PosList.Count - 2].LineDis;

                                                // Each factor lengthens a segment by jindu2 relative
                                                // to its LineDis. For example, LineDis 20 with
                                                // jindu2 10 gives 30 / 20 = 1.5, and LineDis 2 with
                                                // the retry value 3 gives 2.5.
                                                double jinduS1_S1 = (E_S1_linedis + jindu2) / E_S1_linedis;
                                                double jinduS2_S2 = (E_S2_linedis + jindu2) / E_S2_linedis;

                                                // E_S2 lies on the line from point 1 through point
                                                // 0, past point 0, scaled by the factor from point
                                                // 0's LineDis. For example, point 1 at (0,0), point
                                                // 0 at (20,0) and factor 1.5 give (30,0). E_S1 is
                                                // built the same way past the last point along the
                                                // tail segment, using the factor from point Count -
                                                // 2.
                                                E_S2_X = jinduS1_S1 * (xS2 - xS) + xS;
                                                E_S2_Y = jinduS1_S1 * (yS2 - yS) + yS;

                                                E_S1_X = jinduS2_S2 * (xS1 - xE) + xE;
                                                E_S1_Y = jinduS2_S2 * (yS1 - yE) + yE;

                                                //MelneTraBUG_1331  转角的问题，精度问题3
                                                Line line1 = new Line();
                                                Line line2 = new Line();
                                                // Each probe line runs from an extension point back
                                                // to the corner, and only the StartPos ends are
                                                // tested for overlap.
                                                line1.StartPos.X = E_S2_X;
                                                line1.StartPos.Y = E_S2_Y;
                                                line1.EndPos.X = data.LocusList[i].PosList[ugi].PosList[0].Pos.X;
                                                line1.EndPos.Y = data.LocusList[i].PosList[ugi].PosList[0].Pos.Y;

                                                line2.StartPos.X = E_S1_X;
                                                line2.StartPos.Y = E_S1_Y;
                                                line2.EndPos.X = data.LocusList[i].PosList[ugi].PosList[startNo].Pos.X;
                                                line2.EndPos.Y = data.LocusList[i].PosList[ugi].PosList[startNo].Pos.Y;

                                                // If a probe lies inside any outline's region, this
                                                // corner is rejected and the scan continues at the
                                                // next j.
                                                if (isDearOtherLocus_New(data, line1, line2, i))
                                                {
                                                    continue;
                                                }

                                                // Accepting sets isFind, which skips both the retry
                                                // pass and the fallback for this sub-path.
                                                data.LocusList[i].PosList[ugi].PosList[j].IsNewStartPos = true;
                                                isFind = true;
                                                break;
                                            }


                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (data.LocusList[i].PosList[ugi].PosList.Count > 3)
                                {
                                    if (data.LocusList[i].PosList[ugi].PosList[j].Pointtype == PointType.Locuspos)
                                    {
                                        // Interior points use the precomputed RelCorner instead of
                                        // calling Helper.CalAngle, and its magnitude must reach 20
                                        // as it must at point 0.
                                        double relCorner = data.LocusList[i].PosList[ugi].PosList[j].RelCorner;

                                        if (Math.Abs(relCorner) < 20)
                                        {
                                            continue;
                                        }

                                        {

                                            // This is recorded before the segment and overlap
                                            // checks, so a corner rejected below can still become
                                            // the fallback start.
                                            positionFlag = j;

                                            double xS1, xS2, yS1, yS2;

                                            double xE, xS, yE, yS;
                                            // For an interior corner, E is the previous point, S1
                                            // and S2 are both the corner itself, and S is the next
                                            // point.
                                            xE = data.LocusList[i].PosList[ugi].PosList[j - 1].Pos.X;
                                            yE = data.LocusList[i].PosList[ugi].PosList[j - 1].Pos.Y;

                                            xS1 = data.LocusList[i].PosList[ugi].PosList[j].Pos.X;
                                            yS1 = data.LocusList[i].PosList[ugi].PosList[j].Pos.Y;

                                            xS2 = data.LocusList[i].PosList[ugi].PosList[j].Pos.X;
                                            yS2 = data.LocusList[i].PosList[ugi].PosList[j].Pos.Y;

                                            xS = data.LocusList[i].PosList[ugi].PosList[j + 1].Pos.X;
                                            yS = data.LocusList[i].PosList[ugi].PosList[j + 1].Pos.Y;

                                            // A near-zero incoming or outgoing segment, under 0.1
                                            // on both axes, skips this corner, just as at point 0.
                                            double xS1_xS2 = Math.Abs(xE - xS1);
                                            double yS1_yS2 = Math.Abs(yE - yS1);
                                            double LeftStXE_X = Math.Abs(xS2 - xS);
                                            double LeftStYE_Y = Math.Abs(yS2 - yS);
                                            if ((xS1_xS2 < 0.1 && yS1_yS2 < 0.1)
                                                || LeftStXE_X < 0.1 && LeftStYE_Y < 0.1)
                                            {
                                                continue;
                                            }

                                            double E_S1_X, E_S1_Y;
                                            double E_S2_X, E_S2_Y;
                                            double E_S1_linedis = data.LocusList[i].PosList[ugi].PosList[j - 1].LineDis;
                                            double E_S2_linedis = data.LocusList[i].PosList[ugi].PosList[j].LineDis;

                                            // The incoming segment uses the LineDis stored on j -
                                            // 1, and the outgoing segment uses the LineDis stored
                                            // on j.
                                            double jinduS1_S1 = (E_S1_linedis + jindu2) / E_S1_linedis;
                                            double jinduS2_S2 = (E_S2_linedis + jindu2) / E_S2_linedis;

                                            // E_S2 extends from point j + 1 through the corner,
                                            // and E_S1 extends from point j - 1 through it. For
                                            // example, with j - 1 at (0,0), the corner at (10,0)
                                            // and factor 2, E_S1 is (20,0).
                                            E_S2_X = jinduS2_S2 * (xS2 - xS) + xS;
                                            E_S2_Y = jinduS2_S2 * (yS2 - yS) + yS;
                                            E_S1_X = jinduS1_S1 * (xS1 - xE) + xE;
                                            E_S1_Y = jinduS1_S1 * (yS1 - yE) + yE;


                                            //MelneTraBUG_1331  转角的问题，精度问题3
                                            Line line1 = new Line();
                                            Line line2 = new Line();
                                            line1.StartPos.X = E_S1_X;
                                            line1.StartPos.Y = E_S1_Y;
                                            line1.EndPos.X = data.LocusList[i].PosList[ugi].PosList[j].Pos.X;
                                            line1.EndPos.Y = data.LocusList[i].PosList[ugi].PosList[j].Pos.Y;

                                            line2.StartPos.X = E_S2_X;
                                            line2.StartPos.Y = E_S2_Y;
                                            line2.EndPos.X = data.LocusList[i].PosList[ugi].PosList[j].Pos.X;
                                            line2.EndPos.Y = data.LocusList[i].PosList[ugi].PosList[j].Pos.Y;

                                            // Both probes must fall outside every region,
                                            // including this sub-path's own outline, for the
                                            // corner to be accepted.
                                            if (isDearOtherLocus_New(data, line1, line2, i))
                                            {
                                                continue;
                                            }

                                            data.LocusList[i].PosList[ugi].PosList[j].IsNewStartPos = true;
                                            isFind = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // Runs only when the first pass accepted nothing, and repeats the same
                        // checks in the same order.
                        if (!isFind)
                        {
                            // The retry uses the 3-unit extension, so its probes sit closer to the
                            // corner than in the 10-unit pass.
                            jindu2 = jindu1;
                            for (int j = 0; j < data.LocusList[i].PosList[ugi].PosList.Count - 1; j++)
                            {

                                if (j == 0)
                                {
                                    if (data.LocusList[i].PosList[ugi].PosList.Count > 3)
                                    {
                                        // The open-path test is repeated here; for an open
                                        // sub-path it flags point 0 again and breaks without
                                        // setting isFind.
                                        if (Math.Abs(data.LocusList[i].PosList[ugi].PosList[0].Pos.X - data.LocusList[i].PosList[ugi].PosList[data.LocusList[i].PosList[ugi].PosList.Count - 1].Pos.X) > Global.jingduCal ||
                                            Math.Abs(data.LocusList[i].PosList[ugi].PosList[0].Pos.Y - data.LocusList[i].PosList[ugi].PosList[data.LocusList[i].PosList[ugi].PosList.Count - 1].Pos.Y) > Global.jingduCal)
                                        {
                                            data.LocusList[i].PosList[ugi].PosList[j].IsNewStartPos = true;
                                            break;
                                        }
                                        if (data.LocusList[i].PosList[ugi].PosList[j].Pointtype == PointType.Locuspos)
                                        {
                                            int startNo = data.LocusList[i].PosList[ugi].PosList.Count - 1;
                                            double xS1 = 0;
                                            double xS2 = 0;
                                            double yS1 = 0;
                                            double yS2 = 0;

                                            double xS = 0;
                                            double yS = 0;
                                            double xE = 0;
                                            double yE = 0;

                                            xE = data.LocusList[i].PosList[ugi].PosList[startNo - 1].Pos.X;
                                            yE = data.LocusList[i].PosList[ugi].PosList[startNo - 1].Pos.Y;

                                            xS1 = data.LocusList[i].PosList[ugi].PosList[startNo].Pos.X;
                                            yS1 = data.LocusList[i].PosList[ugi].PosList[startNo].Pos.Y;

                                            xS2 = data.LocusList[i].PosList[ugi].PosList[0].Pos.X;
                                            yS2 = data.LocusList[i].PosList[ugi].PosList[0].Pos.Y;

                                            xS = data.LocusList[i].PosList[ugi].PosList[1].Pos.X;
                                            yS = data.LocusList[i].PosList[ugi].PosList[1].Pos.Y;


                                            // Scores the tail-to-head corner the same way as the
                                            // first pass, but the shorter extension now goes into
                                            // the probes.
                                            double ang = Math.Round(Helper.CalAngle(xE, yE, xS1, yS1, xS2, yS2, xS, yS), 14);
                                            if (Math.Abs(ang) >= 20)
                                            {
                                                double xS1_xS2 = Math.Abs(xE - xS1);
                                                double yS1_yS2 = Math.Abs(yE - yS1);
                                                double LeftStXE_X = Math.Abs(xS2 - xS);
                                                double LeftStYE_Y = Math.Abs(yS2 - yS);
                                                if ((xS1_xS2 < 0.1 && yS1_yS2 < 0.1)
                                                    || LeftStXE_X < 0.1 && LeftStYE_Y < 0.1)
                                                {
                                                    continue;
                                                }
                                                {
                                                    double E_S1_X, E_S1_Y;
                                                    double E_S2_X, E_S2_Y;
                                                    double E_S1_linedis = data.LocusList[i].PosList[ugi].PosList[0].LineDis;
                                                    double E_S2_linedis = data.LocusList[i].PosList[ugi].PosList[data.LocusList[i].PosList[ugi].PosList.Count - 2].LineDis;

                                                    // With jindu2 = 3, a LineDis of 20 gives a factor of
                                                    // 23 / 20 = 1.15.
                                                    double jinduS1_S1 = (E_S1_linedis + jindu2) / E_S1_linedis;
                                                    double jinduS2_S2 = (E_S2_linedis + jindu2) / E_S2_linedis;

                                                    E_S2_X = jinduS1_S1 * (xS2 - xS) + xS;
                                                    E_S2_Y = jinduS1_S1 * (yS2 - yS) + yS;

                                                    E_S1_X = jinduS2_S2 * (xS1 - xE) + xE;
                                                    E_S1_Y = jinduS2_S2 * (yS1 - yE) + yE;

                                                    //MelneTraBUG_1331  转角的问题，精度问题3
                                                    Line line1 = new Line();
                                                    Line line2 = new Line();
                                                    line1.StartPos.X = E_S2_X;
                                                    line1.StartPos.Y = E_S2_Y;
                                                    line1.EndPos.X = data.LocusList[i].PosList[ugi].PosList[0].Pos.X;
                                                    line1.EndPos.Y = data.LocusList[i].PosList[ugi].PosList[0].Pos.Y;

                                                    line2.StartPos.X = E_S1_X;
                                                    line2.StartPos.Y = E_S1_Y;
                                                    line2.EndPos.X = data.LocusList[i].PosList[ugi].PosList[startNo].Pos.X;
                                                    line2.EndPos.Y = data.LocusList[i].PosList[ugi].PosList[startNo].Pos.Y;

                                                    // A probe inside a region rejects this corner in the
                                                    // retry as well.
                                                    if (isDearOtherLocus_New(data, line1, line2, i))
                                                    {
                                                        continue;
                                                    }

                                                    data.LocusList[i].PosList[ugi].PosList[j].IsNewStartPos = true;
                                                    isFind = true;
                                                    break;
                                                }


                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (data.LocusList[i].PosList[ugi].PosList.Count > 3)
                                    {
                                        if (data.LocusList[i].PosList[ugi].PosList[j].Pointtype == PointType.Locuspos)
                                        {
                                            double relCorner = data.LocusList[i].PosList[ugi].PosList[j].RelCorner;

                                            if (Math.Abs(relCorner) < 20)
                                            {
                                                continue;
                                            }

                                            {

                                                // positionFlag is overwritten again in this pass;
                                                // both passes visit the same corners, so unless a
                                                // corner is accepted it ends on the same index as
                                                // after the first pass.
                                                positionFlag = j;

                                                double xS1, xS2, yS1, yS2;

                                                double xE, xS, yE, yS;
                                                xE = data.LocusList[i].PosList[ugi].PosList[j - 1].Pos.X;
                                                yE = data.LocusList[i].PosList[ugi].PosList[j - 1].Pos.Y;

                                                xS1 = data.LocusList[i].PosList[ugi].PosList[j].Pos.X;
                                                yS1 = data.LocusList[i].PosList[ugi].PosList[j].Pos.Y;

                                                xS2 = data.LocusList[i].PosList[ugi].PosList[j].Pos.X;
                                                yS2 = data.LocusList[i].PosList[ugi].PosList[j].Pos.Y;

                                                xS = data.LocusList[i].PosList[ugi].PosList[j + 1].Pos.X;
                                                yS = data.LocusList[i].PosList[ugi].PosList[j + 1].Pos.Y;

                                                double xS1_xS2 = Math.Abs(xE - xS1);
                                                double yS1_yS2 = Math.Abs(yE - yS1);
                                                double LeftStXE_X = Math.Abs(xS2 - xS);
                                                double LeftStYE_Y = Math.Abs(yS2 - yS);
                                                if ((xS1_xS2 < 0.1 && yS1_yS2 < 0.1)
                                                    || LeftStXE_X < 0.1 && LeftStYE_Y < 0.1)
                                                {
                                                    continue;
                                                }

                                                double E_S1_X, E_S1_Y;
                                                double E_S2_X, E_S2_Y;
                                                double E_S1_linedis = data.LocusList[i].PosList[ugi].PosList[j - 1].LineDis;
                                                double E_S2_linedis = data.LocusList[i].PosList[ugi].PosList[j].LineDis;

                                                double jinduS1_S1 = (E_S1_linedis + jindu2) / E_S1_linedis;
                                                double jinduS2_S2 = (E_S2_linedis + jindu2) / E_S2_linedis;

                                                E_S2_X = jinduS2_S2 * (xS2 - xS) + xS;
                                                E_S2_Y = jinduS2_S2 * (yS2 - yS) + yS;
                                                E_S1_X = jinduS1_S1 * (xS1 - xE) + xE;
                                                E_S1_Y = jinduS1_S1 * (yS1 - yE) + yE;


                                                //MelneTraBUG_1331  转角的问题，精度问题3
                                                Line line1 = new Line();
                                                Line line2 = new Line();
                                                line1.StartPos.X = E_S1_X;
                                                line1.StartPos.Y = E_S1_Y;
                                                line1.EndPos.X = data.LocusList[i].PosList[ugi].PosList[j].Pos.X;
                                                line1.EndPos.Y = data.LocusList[i].PosList[ugi].PosList[j].Pos.Y;

                                                line2.StartPos.X = E_S2_X;
                                                line2.StartPos.Y = E_S2_Y;
                                                line2.EndPos.X = data.LocusList[i].PosList[ugi].PosList[j].Pos.X;
                                                line2.EndPos.Y = data.LocusList[i].PosList[ugi].PosList[j].Pos.Y;

                                                // Accepting here sets isFind, and positionFlag is
                                                // then not used.
                                                if (isDearOtherLocus_New(data, line1, line2, i))
                                                {
                                                    continue;
                                                }

                                                data.LocusList[i].PosList[ugi].PosList[j].IsNewStartPos = true;
                                                isFind = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Reached when neither pass accepted a point, which includes every open
                        // sub-path and every sub-path of three or fewer points.
                        if (!isFind)
                        {
                            // Flags the last interior corner that passed the RelCorner test. For
                            // example, if corners at 2 and 5 qualified but both were rejected,
                            // point 5 is flagged; if none qualified, point 0 is flagged.
                            data.LocusList[i].PosList[ugi].PosList[positionFlag].IsNewStartPos = true;
                        }

                    }

                }
            }
            #endregion
        }

        #region
        /// <summary>
        /// Ray-casting test of whether a point lies inside an outline, using its sub-paths and
        /// adjusted by its RLine segments; it returns true only for an odd positive crossing total.
        /// </summary>
        private static bool IsPosInPolygon(OneLocus locus, double x, double y)
        {
            if (locus == null)
                return false;
            else if (locus.CloseLocus == false || locus.PosList.Count < 2 && locus.PosList.Count != 0 && locus.PosList[0].PosList.Count < 4)
            {
                return false;
            }
            else
            {
                // 交点个数
                bool t = ClickInRect(locus, x, y);//先判断是否在外接矩阵里    
                if (t)
                {
                    int _up = 0;
                    #region bb
                    // Adds Isintersect's result over every edge of every sub-path, each edge being
                    // a pair of consecutive points; the inline comment names this the rightward
                    // ray.
                    for (int k = 0; k < locus.PosList.Count; k++)
                    {
                        for (int i = 0; i < locus.PosList[k].PosList.Count - 1; i++)
                        {
                            int q = Isintersect(locus.PosList[k].PosList[i].Pos, locus.PosList[k].PosList[i + 1].Pos, x, y); //右射线
                            if (q != 0)
                                _up += q;
                        }
                    }
                    #endregion
                    // If the rightward total is even, the downward-ray counts are added into the
                    // same sum: 2 rightward plus 1 downward gives 3.
                    if ((_up % 2) == 0)
                    {
                        for (int k = 0; k < locus.PosList.Count; k++)
                        {
                            for (int i = 0; i < locus.PosList[k].PosList.Count - 1; i++)
                            {
                                int _down = IsintersectDown(locus.PosList[k].PosList[i].Pos, locus.PosList[k].PosList[i + 1].Pos, x, y);
                                if (_down != 0)
                                    _up += _down;
                            }
                        }
                    }
                    // Crossings with RLine segments are subtracted; the inline comment describes
                    // these as return lines that count in the opposite direction.
                    for (int i = 0; i < locus.RLine.Count; i++)
                    {
                        int __up = Isintersect(locus.RLine[i].StartPos, locus.RLine[i].EndPos, x, y); //回头线
                        if (__up != 0)
                            _up -= __up;//回头线是反向加，如果在一笔图形中
                    }
                    // Only a positive odd total means inside. A total of 3 gives true, 2 gives
                    // false, and zero or a negative total after the RLine subtraction also gives
                    // false.
                    if (_up > 0)//一定大于0，应为每一笔肯定是闭合的。
                    {
                        if ((_up % 2) == 0)//如果是偶数，则线与射线没有相交,不是单数，都是内部点
                            return false;//在外部
                        else
                            return true;//在内部
                    }
                    else
                        return false;

                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns true when the StartPos of line1 or line2 lies inside the Region of any outline
        /// in data, including the outline at curindex. EndPos values are used only in the B_Rect
        /// screen, and null data returns false.
        /// </summary>
        private static bool isDearOtherLocus_New(OneFileData data, Line line1, Line line2, int curindex)
        {
            if (data != null)
            {
                for (int i = 0; i < data.LocusList.Count; i++)
                {
                    if (curindex == i)
                    {
                        // Coordinates are multiplied by regionScale and narrowed to float before
                        // Region.IsVisible, so the region test works in scaled coordinates. For
                        // example, with regionScale 10, (1.25, 3) is tested as (12.5, 30).
                        if (data.LocusList[i].region.IsVisible((float)(line1.StartPos.X * regionScale), (float)(line1.StartPos.Y * regionScale)))
                        {
                            return true;
                        }
                        if (data.LocusList[i].region.IsVisible((float)(line2.StartPos.X * regionScale), (float)(line2.StartPos.Y * regionScale)))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        //精度和速度优化1
                        if (!((line1.StartPos.X < data.LocusList[i].B_Rect.MinX && line1.StartPos.X > data.LocusList[i].B_Rect.MaxX && line1.StartPos.Y < data.LocusList[i].B_Rect.MinY && line1.StartPos.Y > data.LocusList[i].B_Rect.MaxY)
                            ||  //精度和速度优化1
                            (line1.EndPos.X < data.LocusList[i].B_Rect.MinX && line1.EndPos.X > data.LocusList[i].B_Rect.MaxX && line1.EndPos.Y < data.LocusList[i].B_Rect.MinY && line1.EndPos.Y > data.LocusList[i].B_Rect.MaxY)
                            ||  //精度和速度优化1
                            (line2.StartPos.X < data.LocusList[i].B_Rect.MinX && line2.StartPos.X > data.LocusList[i].B_Rect.MaxX && line2.StartPos.Y < data.LocusList[i].B_Rect.MinY && line2.StartPos.Y > data.LocusList[i].B_Rect.MaxY)
                            ||  //精度和速度优化1
                            (line2.EndPos.X < data.LocusList[i].B_Rect.MinX && line2.EndPos.X > data.LocusList[i].B_Rect.MaxX && line2.EndPos.Y < data.LocusList[i].B_Rect.MinY && line2.EndPos.Y > data.LocusList[i].B_Rect.MaxY)))
                        {
                            if (data.LocusList[i].region.IsVisible((float)(line1.StartPos.X * regionScale), (float)(line1.StartPos.Y * regionScale)))
                            {
                                return true;
                            }
                            if (data.LocusList[i].region.IsVisible((float)(line2.StartPos.X * regionScale), (float)(line2.StartPos.Y * regionScale)))
                            {
                                return true;
                            }
                        }
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// A variant of the overlap check that uses IsPosInPolygon instead of Region. For the other
        /// outlines it also returns true when either probe line crosses one of their edges.
        /// </summary>
        private static bool isDearOtherLocus(OneFileData data, Line line1, Line line2, int curindex)
        {
            if (data != null)
            {
                for (int i = 0; i < data.LocusList.Count; i++)
                {
                    if (curindex == i)
                    {
                        // The outline at curindex gets containment tests only; no edge-crossing
                        // test is run against it.
                        if (IsPosInPolygon(data.LocusList[i], line1.StartPos.X, line1.StartPos.Y))
                            return true;
                        if (IsPosInPolygon(data.LocusList[i], line2.StartPos.X, line2.StartPos.Y))
                            return true;
                    }
                    else
                    {
                        //精度和速度优化1
                        if (!((line1.StartPos.X < data.LocusList[i].B_Rect.MinX && line1.StartPos.X > data.LocusList[i].B_Rect.MaxX && line1.StartPos.Y < data.LocusList[i].B_Rect.MinY && line1.StartPos.Y > data.LocusList[i].B_Rect.MaxY)
                            ||  //精度和速度优化1
                            (line1.EndPos.X < data.LocusList[i].B_Rect.MinX && line1.EndPos.X > data.LocusList[i].B_Rect.MaxX && line1.EndPos.Y < data.LocusList[i].B_Rect.MinY && line1.EndPos.Y > data.LocusList[i].B_Rect.MaxY)
                            ||  //精度和速度优化1
                            (line2.StartPos.X < data.LocusList[i].B_Rect.MinX && line2.StartPos.X > data.LocusList[i].B_Rect.MaxX && line2.StartPos.Y < data.LocusList[i].B_Rect.MinY && line2.StartPos.Y > data.LocusList[i].B_Rect.MaxY)
                            ||  //精度和速度优化1
                            (line2.EndPos.X < data.LocusList[i].B_Rect.MinX && line2.EndPos.X > data.LocusList[i].B_Rect.MaxX && line2.EndPos.Y < data.LocusList[i].B_Rect.MinY && line2.EndPos.Y > data.LocusList[i].B_Rect.MaxY)))
                        {
                            if (IsPosInPolygon(data.LocusList[i], line1.StartPos.X, line1.StartPos.Y))
                                return true;
                            if (IsPosInPolygon(data.LocusList[i], line2.StartPos.X, line2.StartPos.Y))
                                return true;
                            // One Line instance is reused for every edge, and its coordinates are
                            // overwritten before each pair of intersection tests.
                            Line line;
                            line = new Line();
                            for (int j = 0; j < data.LocusList[i].PosList.Count; j++)
                            {
                                for (int k = 0; k < data.LocusList[i].PosList[j].PosList.Count - 1; k++)
                                {
                                    line.StartPos.X = data.LocusList[i].PosList[j].PosList[k].Pos.X;
                                    line.StartPos.Y = data.LocusList[i].PosList[j].PosList[k].Pos.Y;

                                    line.EndPos.X = data.LocusList[i].PosList[j].PosList[k + 1].Pos.X;
                                    line.EndPos.Y = data.LocusList[i].PosList[j].PosList[k + 1].Pos.Y;
                                    // Edges are pairs of consecutive points within each sub-path,
                                    // so no closing edge from the last point back to the first is
                                    // built here.
                                    if (TwoLine_IsIntersection(line1, line))
                                        return true;
                                    if (TwoLine_IsIntersection(line2, line))
                                        return true;
                                }
                            }
                        }
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// 两线段是否相交
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <returns></returns>
        private static bool TwoLine_IsIntersection(Line line1, Line line2)
        {
            // Bounding-box rejection: if the two segments' x or y extents do not overlap, they
            // cannot meet. For example, x spans of 0..1 and 2..3 return false.
            if (Math.Max(line1.StartPos.X, line1.EndPos.X) < Math.Min(line2.StartPos.X, line2.EndPos.X) ||
                Math.Max(line2.StartPos.X, line2.EndPos.X) < Math.Min(line1.StartPos.X, line1.EndPos.X) ||
                Math.Max(line1.StartPos.Y, line1.EndPos.Y) < Math.Min(line2.StartPos.Y, line2.EndPos.Y) ||
                Math.Max(line2.StartPos.Y, line2.EndPos.Y) < Math.Min(line1.StartPos.Y, line1.EndPos.Y))
            {
                return false;
            }
            else if ((((line1.StartPos.X - line2.StartPos.X) * (line2.EndPos.Y - line2.StartPos.Y) -
                (line1.StartPos.Y - line2.StartPos.Y) * (line2.EndPos.X - line2.StartPos.X))
                * ((line1.EndPos.X - line2.StartPos.X) * (line2.EndPos.Y - line2.StartPos.Y) -
                (line1.EndPos.Y - line2.StartPos.Y) * (line2.EndPos.X - line2.StartPos.X)) > 0)
                ||
                (((line2.StartPos.X - line1.StartPos.X) * (line1.EndPos.Y - line1.StartPos.Y) -
                (line2.StartPos.Y - line1.StartPos.Y) * (line1.EndPos.X - line1.StartPos.X))
                * ((line2.EndPos.X - line1.StartPos.X) * (line1.EndPos.Y - line1.StartPos.Y) -
                (line2.EndPos.Y - line1.StartPos.Y) * (line1.EndPos.X - line1.StartPos.X)) > 0))
            {
                return false;
            }

            // Zero cross products are not rejected, so segments that only touch at an endpoint, or
            // lie collinear with overlapping extents, count as intersecting.
            return true;
        }

        #endregion

        /// <summary>
        /// Enters the target-split mode. Under FileDataLock it refuses while residual cloth
        /// remains, clears selections, sets curOperMode, picks the first task from how many pieces
        /// are selected, and at once runs the state machine at the current mouse position.
        /// </summary>
        public void PartMode_TarChaiFen()
        {
            lock (FileDataLock)
            {
                if (curFileData == null) return;

                // Any residual cloth blocks the mode with a modal prompt, and curOperMode and the
                // task state stay as they were.
                if (IsResidualClothEmpty == false)
                {
                    MessageBoxMy MBmy = new MessageBoxMy();
                    MBmy.ShowText = Language.ClearResidualCloth;
                    MBmy.ReCalFormSize(true, false, false);
                    MBmy.ShowDialog();
                    return;
                }

                // CancelChoose_All runs before m_ChoosedPieceNum is read below, so the task chosen
                // reflects whatever selection that call leaves.
                CancelChoose_All();

                curOperMode = CurrentOperMode.Part_TarChaiFen;

                // If more than one piece is selected, neither branch runs and
                // curPart_Part_TarChaiFen_Task keeps its previous value.
                if (m_ChoosedPieceNum.Count == 0)
                {
                    curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.ChoosePiece;

                    curInfo = Info.PartMode_TarChaiFen_ChoosePiece;
                    CurChooseType = ChooseType.Piece;
                }
                else if (m_ChoosedPieceNum.Count == 1)
                {
                    curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.ChoosePart;

                    curInfo = Info.PartMode_TarChaiFen_ChoosePart;
                    CurChooseType = ChooseType.PartLine;
                }

                // The stored screen mouse position is converted to user coordinates and passed on
                // while FileDataLock is still held.
                PartMode_TarChaiFenTask_Run(ScreenToUser_XPos( MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));


            }
        }

        /// <summary>
        /// State machine for the target split: each call reads the current selection counts, moves
        /// curPart_Part_TarChaiFen_Task forward or back, and sets curInfo and CurChooseType to
        /// match. A recursive call is made only after the state has moved to a stage whose count is
        /// already 1, so recursion stops after one level.
        /// </summary>
        public void PartMode_TarChaiFenTask_Run(double x, double y)
        {
            switch (curPart_Part_TarChaiFen_Task)
            {
                // Non only resets the flow to piece selection and does no other work.
                case Part_TarChaiFen_Task.Non:
                    curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.ChoosePiece;
                    curInfo = Info.PartMode_TarChaiFen_ChoosePiece;

                    CurChooseType = ChooseType.Piece;
                    break;
                case Part_TarChaiFen_Task.ChoosePiece:
                    // Exactly one selected piece moves the flow to part-line selection and redraws
                    // through LocusShow; zero or several pieces keep it at piece selection.
                    if (m_ChoosedPieceNum.Count == 1)
                    {
                        curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.ChoosePart;

                        curInfo = Info.PartMode_TarChaiFen_ChoosePart;
                        CurChooseType = ChooseType.PartLine;

                        this.LocusShow();

                        // If a part line is already selected, the recursive call handles the
                        // ChoosePart stage straight away.
                        if (PartLineChoosedNum == 1)
                        {
                            PartMode_TarChaiFenTask_Run(x, y);
                        }
                    }
                    else
                    {
                        curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.ChoosePiece;

                        curInfo = Info.PartMode_TarChaiFen_ChoosePiece;
                        CurChooseType = ChooseType.Piece;
                    }
                    break;
                case Part_TarChaiFen_Task.ChoosePart:
                    // With one part line selected, its chosen points are cleared, the flow moves
                    // to choosing the split point, and the view is redrawn before the point count
                    // is read.
                    if (PartLineChoosedNum == 1)
                    {
                        PartLineCancleChoosedAllPoint();

                        curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.ChoosePosS;
                        curInfo = Info.PartMode_TarChaiFen_ChoosePosS;

                        CurChooseType = ChooseType.Point;

                        this.LocusShow();

                        if (PointChoosedOnChoosedPieceAndLineNum == 1)
                        {
                            // Part_TarChaiFen performs the split; all selections are then
                            // cancelled and the flow restarts at piece selection for the next
                            // piece.
                            Part_TarChaiFen();
                            CancelChoose_All();
                            curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.ChoosePiece;

                            curInfo = Info.PartMode_TarChaiFen_ChoosePiece;
                            CurChooseType = ChooseType.Piece;
                        }
                    }
                    else
                    {
                        // Without exactly one part line, the flow re-enters ChoosePart and
                        // redraws. If one part line is selected after the redraw, it moves to
                        // ChoosePosS and recurses into that stage.
                        curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.ChoosePart;
                        curInfo = Info.PartMode_TarChaiFen_ChoosePart;

                        CurChooseType = ChooseType.PartLine;

                        LocusShow();

                        if (PartLineChoosedNum == 1)
                        {
                            PartLineCancleChoosedAllPoint();

                            curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.ChoosePosS;
                            curInfo = Info.PartMode_TarChaiFen_ChoosePosS;

                            CurChooseType = ChooseType.Point;
                            LocusShow();
                            PartMode_TarChaiFenTask_Run(x, y);
                        }
                    }
                    break;
                case Part_TarChaiFen_Task.ChoosePosS:
                    if (PartLineChoosedNum == 1)
                    {
                        // While the line is still selected, one chosen point triggers the split
                        // and a restart, zero points clears point selection and keeps waiting, and
                        // any other count leaves the state unchanged.
                        if (PointChoosedOnChoosedPieceAndLineNum == 1)
                        {
                            Part_TarChaiFen();
                            CancelChoose_All();
                            curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.ChoosePiece;

                            curInfo = Info.PartMode_TarChaiFen_ChoosePiece;
                            CurChooseType = ChooseType.Piece;
                        }
                        else if (PointChoosedOnChoosedPieceAndLineNum == 0)
                        {
                            PartLineCancleChoosedAllPoint();

                            curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.ChoosePosS;
                            curInfo = Info.PartMode_TarChaiFen_ChoosePosS;

                            CurChooseType = ChooseType.Point;

                            LocusShow();
                        }
                    }
                    else
                    {
                        // If the single part line is lost, the flow drops back to ChoosePart and
                        // takes the same forward step as the ChoosePart fallback.
                        curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.ChoosePart;
                        curInfo = Info.PartMode_TarChaiFen_ChoosePart;

                        CurChooseType = ChooseType.PartLine;

                        LocusShow();

                        if (PartLineChoosedNum == 1)
                        {
                            PartLineCancleChoosedAllPoint();

                            curPart_Part_TarChaiFen_Task = Part_TarChaiFen_Task.ChoosePosS;
                            curInfo = Info.PartMode_TarChaiFen_ChoosePosS;

                            CurChooseType = ChooseType.Point;
                            LocusShow();
                            PartMode_TarChaiFenTask_Run(x, y);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Entry to the split mode, parallel to PartMode_TarChaiFen: the same lock, residual-cloth
        /// check and selection reset, but it sets the Part_ChaiFen state and hands off to
        /// PartMode_ChaiFenTask_Run.
        /// </summary>
        public void PartMode_ChaiFen()
        {
            lock (FileDataLock)
            {
                if (curFileData == null) return;

                if (IsResidualClothEmpty == false)
                {
                    MessageBoxMy MBmy = new MessageBoxMy();
                    MBmy.ShowText = Language.ClearResidualCloth;
                    MBmy.ReCalFormSize(true, false, false);
                    MBmy.ShowDialog();
                    return;
                }

                CancelChoose_All();

                curOperMode = CurrentOperMode.Part_ChaiFen;

                // As in the target mode, several selected pieces leave curPart_Part_ChaiFen_Task
                // unchanged.
                if (m_ChoosedPieceNum.Count == 0)
                {
                    curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePiece;

                    curInfo = Info.PartMode_ChaiFen_ChoosePiece;
                    CurChooseType = ChooseType.Piece;
                }
                else if (m_ChoosedPieceNum.Count == 1)
                {
                    curPart_Part_ChaiFen_Task = Part_ChaiFen_Task.ChoosePart;

                    curInfo = Info.PartMode_ChaiFen_ChoosePart;
                    CurChooseType = ChooseType.PartLine;
                }
                // The converted mouse position is handed to the split-mode state machine while
                // FileDataLock is still held.
                PartMode_ChaiFenTask_Run(ScreenToUser_XPos( MouseNowPosX), ScreenToUser_YPos(MouseNowPosY));
            }
        }
    }
}
