/*
 * Loads a mark text file into a OneFileData. The whole file is read as ASCII, split into
 * '*'-separated tokens and walked once by GetPosData, which builds loci, point runs, pole marks,
 * repeat lines and stripe points. At the M0 token it switches to collecting residual cloth
 * segments into a fresh AllResidualCloth that replaces the caller's. ReadMarkFile then drops empty
 * loci and empty point runs, warning the user about each, and on the cleaned data computes bounds,
 * per-locus rectangles, area, direction and corners in that order. A format failure shows a
 * message and returns null instead of partial data.
 */
using System;
using System.Text;
using System.IO;
using adtoCommon;

namespace MarkEditCtrl
{
    class MarkReader
    {
        /// <summary>
        /// 读取mark文件获得一个文件里的所有点位置信息
        /// </summary>
        /// <param name="filepath">文件完整路径带后缀</param>
        /// <param name="filename">文件名带后缀不带路径</param>
        /// <returns>得到的位置信息</returns>
        public static OneFileData ReadMarkFile(string filepath, string filename,ref AllResidualCloth residualLines)
        {
            // The load path and the save path both start as the full input path; FileNameOnly
            // keeps the bare name passed in.
            OneFileData RawDatas = new OneFileData();
            RawDatas.FileName = filepath;
            RawDatas.SaveFileName = filepath;
            RawDatas.FileNameOnly = filename;
            // Starts empty so that, if opening or reading fails, parsing still runs on an empty
            // string after the error has been shown.
            string ss = "";
            try
            {
                FileStream fs = new FileStream(filepath, FileMode.Open);
                StreamReader sr = new StreamReader(fs, Encoding.ASCII);
                // Every \r\r\n sequence is deleted outright rather than turned into a newline, so
                // a token broken by such a sequence is rejoined before the split on '*'.
                ss = sr.ReadToEnd().Replace("\r\r\n", "");
                sr.Close();
                fs.Close();
            }
            catch (Exception e)
            {
                adtoCommon.Helper.ShowError(e.Message);
            }
            string[] str = StringHelper.SplitString(ss, '*');

            // GetPosData returns false only for hard format failures; in that case the partly
            // filled RawDatas is discarded and the caller receives null.
            if (!GetPosData(RawDatas, str, ref residualLines))
            {
                MessageBoxMy msg = new MessageBoxMy();
                msg.ShowText = Language.FileFormatError;
                msg.ReCalFormSize(true, false, false);
                msg.ShowDialog();
                return null;
            }

            //释放用不到的内存
            for (int i = 0; i < RawDatas.LocusList.Count; i++)
            {
                // A locus with no point runs is removed with a warning; i-- makes the loop revisit
                // the index the next locus has just moved into, e.g. removing index 2 of 5 shifts
                // the old index 3 down to 2.
                if (RawDatas.LocusList[i].PosList.Count == 0)
                {
                    MessageBoxMy msg = new MessageBoxMy();
                    msg.ShowText = Language.LostPiece;
                    msg.ReCalFormSize(true, false, false);
                    msg.ShowDialog();
                    RawDatas.LocusList.RemoveAt(i);
                    i--;
                }
                else
                {
                    // Within a kept locus each empty run is removed the same way, with j-- keeping
                    // the scan in step.
                    for (int j = 0; j < RawDatas.LocusList[i].PosList.Count; j++)
                    {
                        if (RawDatas.LocusList[i].PosList[j].PosList.Count == 0)
                        {
                            MessageBoxMy msg = new MessageBoxMy();
                            msg.ShowText = Language.LostPieceData;
                            msg.ReCalFormSize(true, false, false);
                            msg.ShowDialog();
                            RawDatas.LocusList[i].PosList.RemoveAt(j);
                            j--;
                        }
                    }
                }
            }

            // These derived values are computed only after the cleanup, so removed loci and runs
            // never reach the calculations.
            CaculateHelper.GetBoundRect(RawDatas);
            CaculateHelper.CaculateOneLocus_B_Rect(RawDatas);
            CaculateHelper.CaculateOneLocus_Area(RawDatas);
            CaculateHelper.CaculateOneLocus_Dir(RawDatas);
            Helper.GetCorner(RawDatas);
            return RawDatas;
        }

        /// <summary>
        /// 正式读取mark文件获得一个文件里的所有点位置信息
        /// </summary>
        /// <param name="datasave">存到工作对象</param>
        /// <param name="data">数据</param>
        /// <returns>得到的位置信息</returns>
        private static bool GetPosData(OneFileData datasave, string[] data, ref AllResidualCloth residualLines)
        {
            /*  格式：  D1*M47Y5640.0*N3:*/

            LocusPos CurPos = null;
            // Cursor variables: each token appends to whichever locus, run, repeat line or point
            // was opened last. Tokens must therefore come in order: an N before any D2 or point, a
            // D2 before plain points, an M50 before its M51, and a point before M19.
            OneLocus CurLocus = null;
            RepeatLine curRLine = null;
            OnePosList CurPosList = null;
            PolePos curPolePos = null;
            StripePoint curStripPoint = null;
            // The first token must be exactly HMark, which also guarantees that every later token
            // has a previous token for the duplicate check below; an empty token array skips this
            // check and the loop and returns true with nothing parsed.
            if (data.Length != 0)
            {
                if (data[0] != "HMark")
                {
                    return false;
                }
            }
            //读table部分的内容 
            bool bStartRead = false;
            // Residual lines are built into a new object and assigned to the ref argument only at
            // the end, so an early false leaves the caller's object untouched.
            AllResidualCloth allLines = new AllResidualCloth();
            OneResidualClothLine curLine = null;
            // Before M0 the tokens describe the pieces; from the token after M0 on, they describe
            // residual cloth segments.
            for (int i = 0; i < data.Length; i++)
            {
                if (!bStartRead)
                {
                    // N followed by a number opens a new locus, and that number becomes both
                    // LocusID and SerialNum, e.g. N3 gives 3 for both; Convert.ToInt32 throws on a
                    // non-numeric suffix and nothing here catches it.
                    if (data[i].StartsWith("N"))
                    {
                        OneLocus oneAdd = new OneLocus();
                        oneAdd.LocusID = Convert.ToInt32(data[i].Substring(1));
                        oneAdd.SerialNum = Convert.ToInt32(data[i].Substring(1));
                        datasave.LocusList.Add(oneAdd);
                        CurLocus = oneAdd;
                    }
                    else if (data[i] == "D2")
                    {
                        OnePosList oneAdd = new OnePosList();
                        CurLocus.PosList.Add(oneAdd);
                        CurPosList = oneAdd;
                    }
                    else if (data[i] == "OnLocus")
                    {
                        CurLocus.IsNonLocus = true;
                    }
                    else if (data[i] == "MoNiLocus")
                    {
                        CurLocus.IsMoNiLocus = true;
                    }
                    else if (data[i] == "M0")
                    {
                        // The switch applies from the next token on; M0 itself still passes
                        // through the checks below but matches none of them.
                        bStartRead = true;
                    }

                    // Coordinate tokens start with X and carry raw values ten times the stored
                    // ones, so X1234Y5678 becomes (123.4, 567.8). The suffix decides the kind, and
                    // M50 and M51 are tested before the general M case so that repeat lines are
                    // not taken for pole marks.
                    if (data[i].StartsWith("X"))
                    {
                        #region 创建点
                        if (data[i].Contains("M50"))
                        {
                            // M50 opens a repeat line at this position; the line is added to the
                            // locus only when its M51 end arrives.
                            RepeatLine oneAdd = new RepeatLine();
                            string[] s = StringHelper.SplitString(data[i], 'M');
                            string[] ss = StringHelper.SplitString(s[0], 'Y');
                            oneAdd.StartPos.X = Convert.ToDouble(ss[0].Substring(1)) / 10;
                            oneAdd.StartPos.Y = Convert.ToDouble(ss[1]) / 10;
                            curRLine = oneAdd;

                        }
                        else if (data[i].Contains("M51"))
                        {
                            string[] s = StringHelper.SplitString(data[i], 'M');
                            string[] ss = StringHelper.SplitString(s[0], 'Y');
                            curRLine.EndPos.X = Convert.ToDouble(ss[0].Substring(1)) / 10;
                            curRLine.EndPos.Y = Convert.ToDouble(ss[1]) / 10;
                            CurLocus.RLine.Add(curRLine);

                        }
                        else if (data[i].Contains("M"))
                        {                            
                            // Any other M code is a pole mark: 43 to 45 give small, median and big
                            // circles, 46 to 48 the same sizes of squares, and other codes leave
                            // type and size as the PolePos constructor set them.
                            curPolePos = new PolePos();
                            string[] s = StringHelper.SplitString(data[i], 'M');
                            string[] ss = StringHelper.SplitString(s[0], 'Y');
                            curPolePos.Pos.X = Convert.ToDouble(ss[0].Substring(1)) / 10;
                            curPolePos.Pos.Y = Convert.ToDouble(ss[1]) / 10;


                            switch (s[1])
                            {
                                case "43":
                                    curPolePos.PoleType = PoleType.Circle;
                                    curPolePos.PoleSize = PoleSize.Small;
                                    break;
                                case "44":
                                    curPolePos.PoleType = PoleType.Circle;
                                    curPolePos.PoleSize = PoleSize.Median;
                                    break;
                                case "45":
                                    curPolePos.PoleType = PoleType.Circle;
                                    curPolePos.PoleSize = PoleSize.Big;
                                    break;
                                case "46":
                                    curPolePos.PoleType = PoleType.Square;
                                    curPolePos.PoleSize = PoleSize.Small;
                                    break;
                                case "47":
                                    curPolePos.PoleType = PoleType.Square;
                                    curPolePos.PoleSize = PoleSize.Median;
                                    break;
                                case "48":
                                    curPolePos.PoleType = PoleType.Square;
                                    curPolePos.PoleSize = PoleSize.Big;
                                    break;
                            }

                            CurLocus.PolePosList.Add(curPolePos);
                        }
                        else if (data[i].Contains("Q"))
                        {
                            // Stripe tokens split on X, Y and Q, so X100Y200Q gives an empty first
                            // piece and coordinates 10.0 and 20.0 from pieces 1 and 2; a stripe
                            // point before any N fails the whole parse.
                            string[] allInfo = data[i].Split(new char[] { 'X', 'Y', 'Q' });
                            curStripPoint = new StripePoint();
                            curStripPoint.Pos.X = Convert.ToDouble(allInfo[1]) / 10;
                            curStripPoint.Pos.Y = Convert.ToDouble(allInfo[2]) / 10;
                            if (CurLocus == null) return false;
                            CurLocus.StripePosList.Add(curStripPoint);
                            
                        }
                        else
                        {
                            // A token identical to the one before it is skipped entirely, so a
                            // repeated coordinate in the file yields one point.
                            if (data[i] == data[i - 1]) continue;
                            LocusPos oneAdd = new LocusPos();
                            string[] s;
                            // Any P flags after the coordinates are cut off before splitting at Y,
                            // and anything other than exactly two pieces fails the parse.
                            if (data[i].Contains("P"))
                            {
                                s = StringHelper.SplitString(data[i], 'P');
                                s = StringHelper.SplitString(s[0], 'Y');
                            }
                            else
                            {
                                s = StringHelper.SplitString(data[i], 'Y');
                            }
                            if (s.Length != 2) return false;
                            oneAdd.Pos.X = Convert.ToDouble(s[0].Substring(1)) / 10;
                            oneAdd.Pos.Y = Convert.ToDouble(s[1]) / 10;
                            // PosID is the token index, so IDs are unique within one loaded file;
                            // OneLocus.DelPos finds points by this value.
                            oneAdd.PosID = i;
                            
                            // P1 marks a cut-down point while P2 and P3 set the raise mode; if
                            // both P2 and P3 appear, P3 wins because it is applied last.
                            if (data[i].Contains("P1"))
                            {
                                oneAdd.CutDown = true;
                            }
                            if (data[i].Contains("P2"))
                            {
                                oneAdd.RaiseCut = KnifeRaise.raise;
                            }
                            if (data[i].Contains("P3"))
                            {
                                oneAdd.RaiseCut = KnifeRaise.notraise;
                            }

                            CurPos = oneAdd;
                            // A point is kept only if it moves at least 0.1 from the last kept
                            // point on X or Y, with 0.001 slack. From (10.0, 20.0), the point
                            // (10.05, 20.0) is dropped and (10.0999, 20.0) is kept. When a point
                            // is dropped, CurPos falls back to the last kept point, so a following
                            // M19 still attaches to a point in the list.
                            if (CurPosList.PosList.Count > 0)
                            {
                                double oldX = CurPosList.PosList[CurPosList.PosList.Count - 1].Pos.X;
                                double oldY = CurPosList.PosList[CurPosList.PosList.Count - 1].Pos.Y;
                                double disX = Math.Abs(oneAdd.Pos.X - oldX);
                                double disY = Math.Abs(oneAdd.Pos.Y - oldY);
                                if ((disX - 0.1 >= -0.001) || (disY - 0.1 >= -0.001))
                                    CurPosList.PosList.Add(oneAdd);
                                else
                                {
                                    if (CurPosList.PosList.Count > 0)
                                        CurPos = CurPosList.PosList[CurPosList.PosList.Count - 1];
                                }
                            }
                            else
                                CurPosList.PosList.Add(oneAdd);
                        }
                        #endregion
                    }
                    else if (data[i] == "M19")                             //19在文件底部表示裁刀位置信息（稀有）
                    {
                        // M19 reads its cut position from the next token and consumes it. The cut
                        // length is the distance from the current point: current (10, 20) and next
                        // token X130Y240 give (13, 24) and length 5, with width 0.
                        i++;
                        string[] s = StringHelper.SplitString(data[i], 'Y');
                        if (s.Length != 2) return false;
                        CurPos.IVUCutPos.Pos.X = Convert.ToDouble(s[0].Substring(1)) / 10;
                        CurPos.IVUCutPos.Pos.Y = Convert.ToDouble(s[1]) / 10;
                        CurPos.IVUCutPos.CutWidth = 0;
                        CurPos.IVUCutPos.CutLen = Math.Sqrt((CurPos.IVUCutPos.Pos.X - CurPos.Pos.X) * (CurPos.IVUCutPos.Pos.X - CurPos.Pos.X) + (CurPos.IVUCutPos.Pos.Y - CurPos.Pos.Y) * (CurPos.IVUCutPos.Pos.Y - CurPos.Pos.Y));
                        CurPos.Pointtype = PointType.ICutpos;
                    }

                }
                else
                {
                    // In the second phase a CX or CY token is followed by a token holding two
                    // comma-separated points, which become one segment; OCX and OCY mark outer
                    // segments, anything else inner, and the trailing i++ consumes the coordinate
                    // token.
                    if (data[i].Contains("CX"))
                    {
                        Point PointA = new Point();
                        Point PointB = new Point();
                        string[] p = StringHelper.SplitString(data[i + 1], ',');
                        string pointa = p[0];
                        string pointb = p[1];
                        string[] strArrayA = StringHelper.SplitString(pointa, 'Y');
                        string[] strArrayB = StringHelper.SplitString(pointb, 'Y');
                        PointA.X = Convert.ToDouble(strArrayA[0].Substring(1)) / 10;
                        PointA.Y = Convert.ToDouble(strArrayA[1]) / 10;
                        PointB.X = Convert.ToDouble(strArrayB[0].Substring(1)) / 10;
                        PointB.Y = Convert.ToDouble(strArrayB[1]) / 10;
                        OnePartResidualLine rawline = new OnePartResidualLine();
                        rawline.StartPoint = PointA;
                        rawline.EndPoint = PointB;
                        if (data[i].StartsWith("OCX"))
                            rawline.InnerOrOuter = ResidualInnerOuter.outer;
                        else
                            rawline.InnerOrOuter = ResidualInnerOuter.inner;
                        // A segment joins the current group when its start X exactly equals that
                        // of the group's last segment; otherwise, or when no group exists yet, it
                        // opens a new group tagged X. CX and CY tokens share one curLine, so the
                        // comparison is made against whichever group was opened last.
                        if (curLine != null && (curLine.ADirResidualClothLine.Count >= 1))
                        {
                            if (curLine.ADirResidualClothLine[curLine.ADirResidualClothLine.Count - 1].StartPoint.X == PointA.X)
                            {
                                curLine.ADirResidualClothLine.Add(rawline);
                            }
                            else
                            {
                                OneResidualClothLine newLine = new OneResidualClothLine();
                                allLines.AllResidualClothLines.Add(newLine);
                                newLine.direction = "X";
                                newLine.ADirResidualClothLine.Add(rawline);
                                curLine = newLine;
                            }
                        }
                        else
                        {
                            OneResidualClothLine newLine = new OneResidualClothLine();
                            allLines.AllResidualClothLines.Add(newLine);
                            newLine.ADirResidualClothLine.Add(rawline);
                            newLine.direction = "X";
                            curLine = newLine;
                        }
                        i++;
                    }
                    else if (data[i].Contains("CY"))
                    {
                        Point PointA = new Point();
                        Point PointB = new Point();
                        string[] p = StringHelper.SplitString(data[i + 1], ',');
                        string pointa = p[0];
                        string pointb = p[1];
                        string[] strArrayA = StringHelper.SplitString(pointa, 'Y');
                        string[] strArrayB = StringHelper.SplitString(pointb, 'Y');
                        PointA.X = Convert.ToDouble(strArrayA[0].Substring(1)) / 10;
                        PointA.Y = Convert.ToDouble(strArrayA[1]) / 10;
                        PointB.X = Convert.ToDouble(strArrayB[0].Substring(1)) / 10;
                        PointB.Y = Convert.ToDouble(strArrayB[1]) / 10;
                        OnePartResidualLine rawline = new OnePartResidualLine();
                        rawline.StartPoint = PointA;
                        rawline.EndPoint = PointB;
                        if (data[i].StartsWith("OCY"))
                            rawline.InnerOrOuter = ResidualInnerOuter.outer;
                        else
                            rawline.InnerOrOuter = ResidualInnerOuter.inner;
                        // Same grouping for CY segments, compared on start Y and tagged Y.
                        if (curLine != null && (curLine.ADirResidualClothLine.Count >= 1))
                        {
                            if (curLine.ADirResidualClothLine[curLine.ADirResidualClothLine.Count - 1].StartPoint.Y == PointA.Y)
                            {
                                curLine.ADirResidualClothLine.Add(rawline);
                            }
                            else
                            {
                                OneResidualClothLine newLine = new OneResidualClothLine();
                                allLines.AllResidualClothLines.Add(newLine);
                                newLine.direction = "Y";
                                newLine.ADirResidualClothLine.Add(rawline);
                                curLine = newLine;
                            }
                        }
                        else
                        {
                            OneResidualClothLine newLine = new OneResidualClothLine();
                            allLines.AllResidualClothLines.Add(newLine);
                            newLine.ADirResidualClothLine.Add(rawline);
                            newLine.direction = "Y";
                            curLine = newLine;
                        }
                        i++;
                    }
                }
            }
            // The caller's residual object is replaced rather than merged, and only when the parse
            // gets this far.
            residualLines = allLines;
            return true;
        }
    }
}
