/*
 * Parses a plotter text file into a OneFileData. The text is read as ASCII, joined into one string
 * and split on semicolons into command tokens. The PU, PA and PD patterns among those tokens
 * decide where a new locus starts, where a new point list inside it starts and which tokens add
 * points. ReadPLTFile runs GetPosData, which builds the outlines and then makes a second pass that
 * snaps short cut strokes onto them through GetKnife; afterwards it runs the bounding, area,
 * direction and corner helpers. ReadOrigionPLTFile runs only GetPltData and returns the points
 * without those later steps.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace MarkEditCtrl
{
    class PLTReader
    {
        #region 读取PLT文件
        /// <summary>
        /// Returns null when GetPosData rejects the tokens. FileNameOnly takes the separate
        /// filename argument, while FileName and SaveFileName both hold the full path.
        /// </summary>
        public static OneFileData ReadPLTFile(string filepath,string filename)
        {
            OneFileData fData = new OneFileData();
            fData.FileName = filepath;
            fData.SaveFileName = filepath;
            fData.FileNameOnly = filename;
            string Readstr = "";
            try
            {
                FileStream fs = new FileStream(filepath, FileMode.Open);
                StreamReader sr = new StreamReader(fs, Encoding.ASCII);
                // Only "\r\n" pairs are removed before splitting. The exact comparisons with "PU"
                // in the parsers depend on tokens carrying no line breaks.
                Readstr = sr.ReadToEnd().Replace("\r\n", "");
                sr.Close();
                fs.Close();
            }
            catch (Exception e)
            {
                // A read failure is only reported here; the method then still goes on to split and
                // parse Readstr.
                adtoCommon.Helper.ShowError(e.Message);
            }
            string[] ReadLines = adtoCommon.StringHelper.SplitString(Readstr, ';');
            if (!GetPosData(fData, ReadLines))
                return null;
           
            // These helpers run in this order on the filled LocusList, and none of them runs when
            // parsing fails.
            CaculateHelper.GetBoundRect(fData);//计算外包矩形
            CaculateHelper.CaculateOneLocus_B_Rect(fData);//计算外包矩形的尺寸
            CaculateHelper.CaculateOneLocus_Area(fData);//计算幅内面积
            CaculateHelper.CaculateOneLocus_Dir(fData);//计算纸样的方向
            Helper.GetCorner(fData);//计算纸样的四个角
            return fData;
        }
        /// <summary>
        /// 读取原始的PLT数据，不做修改处理
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static OneFileData ReadOrigionPLTFile(string filepath)
        {
            OneFileData fData = new OneFileData();
            fData.FileName = filepath;
            fData.SaveFileName = filepath;
            // Here FileNameOnly gets the full path, since no separate name is passed.
            fData.FileNameOnly = filepath;
            string Readstr = "";
            try
            {
                FileStream fs = new FileStream(filepath, FileMode.Open);
                StreamReader sr = new StreamReader(fs, Encoding.ASCII);
                Readstr = sr.ReadToEnd().Replace("\r\n", "");
                sr.Close();
                fs.Close();
            }
            catch (Exception e)
            {
                adtoCommon.Helper.ShowError(e.Message);
            }
            string[] ReadLines = adtoCommon.StringHelper.SplitString(Readstr, ';');
            // A file that parses but yields no locus is handled like a malformed one: a format
            // error dialog is shown and null is returned. No bounding, area, direction or corner
            // data is computed on this path.
            if (!GetPltData(fData, ReadLines) || fData.LocusList.Count==0)
            {
                MessageBoxMy Box = new MessageBoxMy();
                Box.ShowText = Language.FileFormatError;
                Box.ReCalFormSize(true, false, false);
                Box.ShowDialog();
                return null;
            }
            return fData;
        }

        /// <summary>
        /// 获取原始PLT坐标数据。不做修改处理
        /// </summary>
        /// <param name="datasave"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        static bool GetPltData(OneFileData datasave, string[] data)
        {
            // Walks the tokens from index 1, so the first token is never examined. Points go into
            // whichever locus and point list were opened last, so tokens are handled strictly in
            // file order.
            LocusPos posBef = null;
            OneLocus onelocus = null;
            OnePosList onePosList = null;
            for ( int j=1;j<data.Length;j++)
            {
                // Each exact "PU" directly followed by a PA token and a PD token opens a new
                // OneLocus. Its SerialNum is the list count plus one, so loci are numbered 1, 2, 3
                // in file order. PA and PD are matched with Contains because those tokens carry
                // coordinates after the letters.
                if(j < data.Length - 2 && data[j]=="PU" && data[j+1].Contains("PA") && data[j+2].Contains("PD"))
                {
                    OneLocus oneloc= new OneLocus();
                    oneloc.SerialNum = datasave.LocusList.Count + 1;
                    datasave.LocusList.Add(oneloc);
                    onelocus = oneloc;
                }
                else
                {
                    // A PA token followed by a PD starts a new OnePosList in the current locus.
                    // False is returned if no locus has been opened yet or if the token has fewer
                    // than two comma fields.
                    if(data[j].Contains("PA") && data[j+1].Contains("PD"))
                    {
                        OnePosList opl = new OnePosList();
                        if (onelocus == null)
                            return false;
                        onelocus.PosList.Add(opl);
                        onePosList = opl;
                        LocusPos lpos = new LocusPos();
                        string[] ss = adtoCommon.StringHelper.SplitString(data[j], ',');
                        if (ss.Length < 2)
                            return false;
                        for (int i = 0; i < ss.Length; i++)
                        {
                            // Every coordinate is divided by 40 and shifted by 2, so "PA400,800"
                            // gives X = 400/40+2 = 12 and Y = 800/40+2 = 22. Substring(2) drops
                            // the two command letters from the field.
                            lpos.Pos.X = Convert.ToDouble(ss[i].Substring(2)) / 40+2;
                            i++;
                            lpos.Pos.Y = Convert.ToDouble(ss[i]) / 40+2;
                            lpos.PosID = j;
                            posBef = lpos;
                            if (onePosList == null)
                                return false;
                            if (onePosList.PosList.Count > 0)
                            {
                                double XB = onePosList.PosList[onePosList.PosList.Count - 1].Pos.X;
                                double YB = onePosList.PosList[onePosList.PosList.Count - 1].Pos.Y;
                                double XA = Math.Abs(lpos.Pos.X - XB);
                                double YA = Math.Abs(lpos.Pos.Y - YB);
                                // A point is added only if it differs from the previous stored
                                // point by at least 0.099 in X or in Y. With a last point of
                                // (10,10), a new point (10.05,10.05) has both differences below
                                // that and is dropped, while (10.2,10) is kept.
                                if (!(XA - 0.1 < -0.001) || !(YA - 0.1 < -0.001))
                                    onePosList.PosList.Add(lpos);
                                else
                                {
                                    if (onePosList.PosList.Count > 0)
                                        posBef = onePosList.PosList[onePosList.PosList.Count - 1];
                                }

                            }
                            else
                                onePosList.PosList.Add(lpos);
                        }
                    }
                    // A PD token is read as point data when it follows a PA or PD and comes before
                    // another PD or a PU, so it belongs to the list opened above. The range check
                    // on j keeps data[j + 1] inside the array.
                    if (j < data.Length - 1 && ((data[j - 1].Contains("PA") && data[j].Contains("PD") && data[j + 1].Contains("PD")) || (data[j - 1].Contains("PD") && data[j].Contains("PD") && data[j + 1].Contains("PD")) || (data[j - 1].Contains("PD") && data[j].Contains("PD") && data[j + 1].Contains("PU")) || (data[j - 1].Contains("PA") && data[j].Contains("PD") && data[j + 1].Contains("PU"))))
                    {
                        string[] ss = adtoCommon.StringHelper.SplitString(data[j], ',');
                        for (int jj = 0; jj < ss.Length; jj++)
                        {
                            LocusPos lpos = new LocusPos();
                            // Only the first field carries the PD prefix, so only it is cut with
                            // Substring(2). Later fields are plain numbers, taken in X,Y pairs.
                            if (jj == 0)
                            {
                                lpos.Pos.X = Convert.ToDouble(ss[jj].Substring(2)) / 40 + 2;
                            }
                            else
                            {
                                lpos.Pos.X = Convert.ToDouble(ss[jj]) / 40 + 2;
                            }
                            jj++;
                            lpos.Pos.Y = Convert.ToDouble(ss[jj]) / 40 + 2;
                            lpos.PosID = j;
                            posBef = lpos;
                            if (onePosList == null)
                                return false;
                            if (onePosList.PosList.Count > 0)
                            {
                                double XB = onePosList.PosList[onePosList.PosList.Count - 1].Pos.X;
                                double YB = onePosList.PosList[onePosList.PosList.Count - 1].Pos.Y;
                                double XA = Math.Abs(lpos.Pos.X - XB);
                                double YA = Math.Abs(lpos.Pos.Y - YB);
                                // The same 0.099 filter as for the PA point applies, so repeated
                                // PD vertices collapse into one.
                                if (!(XA - 0.1 < -0.001) || !(YA - 0.1 < -0.001))
                                    onePosList.PosList.Add(lpos);
                                else
                                {
                                    if (onePosList.PosList.Count > 0)
                                        posBef = onePosList.PosList[onePosList.PosList.Count - 1];
                                }
                            }
                            else
                                onePosList.PosList.Add(lpos);
                        }
                    }
                }
            }
            return true;
        }
        #endregion

        #region
        /// <summary>
        /// Builds the outlines from the tokens without the +2 shift used by GetPltData, so
        /// coordinates are only divided by 40, and then attaches cut marks. It records the token
        /// index where each locus begins, so the second pass can tell which locus a later cut
        /// stroke belongs to.
        /// </summary>
        static bool GetPosData(OneFileData datasave, string[] data)
        {
            LocusPos posBef = null;
            OneLocus onelocus = null;
            OnePosList onePosList = null;
            // Indexed like data. True marks a PU token that opened a locus, and these flags are
            // set in the same order as loci are added to LocusList.
            bool[] locusStart = new bool[data.Length];
            if (data.Length != 0)
            {
                // The tokens must include an exact "IN". If the scan reaches the last token
                // without finding one, a format error dialog is shown and false is returned. An
                // "IN" as the very last token still passes, because the break is tested first.
                for (int i = 0; i < data.Length; i++)
                {
                    if (data[i] == "IN")
                        break;
                    if (i == data.Length - 1)
                    {
                        MessageBoxMy Box = new MessageBoxMy();
                        Box.ShowText = Language.FileFormatError;
                        Box.ReCalFormSize(true, false, false);
                        Box.ShowDialog();
                        return false;
                    }
                }
            }
            for (int j = 1; j < data.Length; j++)
            {
                char[] splits = { ',' };
                // A locus start needs PU, a PA and two PDs in a row. The token before the PU must
                // also be a PD with more than three comma fields, that is, one listing more than
                // one point pair.
                if (j < data.Length - 3 && data[j] == "PU" && data[j + 1].Contains("PA") && data[j + 2].Contains("PD") && data[j + 3].Contains("PD"))
                {
                    if (data[j - 1].Contains("PD"))
                    {
                        string[] PosID = adtoCommon.StringHelper.SplitString(data[j - 1], ',');
                        if (PosID.Length > 3)
                        {
                            PosID = adtoCommon.StringHelper.SplitString(data[j + 2], ',');
                            // When a fourth drawing token follows, the locus opens only if the
                            // first PD after the PA holds a single point of at most two fields.
                            if (j < data.Length - 4 && data[j + 4].Contains("PD"))
                            {
                                if (PosID.Length <= 2)
                                {
                                    OneLocus oneloc = new OneLocus();
                                    oneloc.SerialNum = datasave.LocusList.Count + 1;
                                    datasave.LocusList.Add(oneloc);
                                    onelocus = oneloc;
                                    locusStart[j] = true;
                                }
                            }
                            //是不是有少线段并且一个点的
                            else
                            {
                                // Otherwise the locus opens only if that first PD repeats the PA
                                // position exactly. The coordinate text is compared with the
                                // command letters removed, so PA100,200 and PD100,200 match.
                                string[] ss2 = data[j + 1].Split(splits, StringSplitOptions.RemoveEmptyEntries);
                                string[] ss3 = data[j + 2].Split(splits, StringSplitOptions.RemoveEmptyEntries);
                                if (ss2[0].Substring(2) == ss3[0].Substring(2) && ss2[1] == ss3[1])
                                {
                                    if (PosID.Length <= 2)
                                    {
                                        OneLocus oneloc = new OneLocus();
                                        oneloc.SerialNum = datasave.LocusList.Count + 1;
                                        datasave.LocusList.Add(oneloc);
                                        onelocus = oneloc;
                                        locusStart[j] = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A PA followed by three PDs, whose first PD is a single point, opens a new
                    // point list. False is returned if no locus is open yet.
                    if ((j < data.Length - 3 && data[j].Contains("PA") && data[j + 1].Contains("PD") && data[j + 2].Contains("PD") && data[j + 3].Contains("PD")))
                    {
                        string[] PostID1 = adtoCommon.StringHelper.SplitString(data[j + 1], ',');
                        if (PostID1.Length <= 2)
                        {
                            OnePosList opl = new OnePosList();
                            if (onelocus != null)
                                onelocus.PosList.Add(opl);
                            else
                                return false;
                            onePosList = opl;
                            LocusPos lpos = new LocusPos();
                            string[] ss = adtoCommon.StringHelper.SplitString(data[j], ',');
                            if (ss.Length < 2)
                                return false;
                            for (int i = 0; i < ss.Length; i++)
                            {
                                // Coordinates are only divided by 40 here, so "PA400,800" gives
                                // (10, 20).
                                lpos.Pos.X = Convert.ToDouble(ss[i].Substring(2)) / 40;
                                i++;
                                lpos.Pos.Y = Convert.ToDouble(ss[i]) / 40;
                                lpos.PosID = j;
                                posBef = lpos;
                                if (onePosList == null)
                                    return false;
                                if (onePosList.PosList.Count > 0)
                                {
                                    double XB = onePosList.PosList[onePosList.PosList.Count - 1].Pos.X;
                                    double YB = onePosList.PosList[onePosList.PosList.Count - 1].Pos.Y;
                                    double XA = Math.Abs(lpos.Pos.X - XB);
                                    double YA = Math.Abs(lpos.Pos.Y - YB);
                                    if (!(XA - 0.1 < -0.001) || !(YA - 0.1 < -0.001))
                                        onePosList.PosList.Add(lpos);
                                    else
                                    {
                                        if (onePosList.PosList.Count > 0)
                                            posBef = onePosList.PosList[onePosList.PosList.Count - 1];
                                    }
                                }
                                else
                                    onePosList.PosList.Add(lpos);
                            }
                        }
                    }
                    // Single-point PD tokens inside a PD run are appended: after a PA with two
                    // more PDs ahead, between two PDs, or as the third of three PDs just before a
                    // PU. The continue skips PD tokens with more than two fields, so multi-point
                    // PDs never enter an outline.
                    if ((j < data.Length - 2 && data[j - 1].Contains("PA") && data[j].Contains("PD") && data[j + 1].Contains("PD") && data[j + 2].Contains("PD")) || (j < data.Length - 1 && data[j - 1].Contains("PD") && data[j].Contains("PD") && data[j + 1].Contains("PD")) || (j > 1 && j < data.Length - 1 && data[j - 2].Contains("PD") && data[j - 1].Contains("PD") && data[j].Contains("PD") && data[j + 1].Contains("PU")))
                    {
                        string[] ss = adtoCommon.StringHelper.SplitString(data[j], ',');
                        if (ss.Length > 2)
                            continue;
                        LocusPos lpos = new LocusPos();
                        for (int i = 0; i < ss.Length; i++)
                        {
                            lpos.Pos.X = Convert.ToDouble(ss[i].Substring(2)) / 40;
                            i++;
                            lpos.Pos.Y = Convert.ToDouble(ss[i]) / 40;
                            lpos.PosID = j;
                            posBef = lpos;
                            if (onePosList == null)
                                return false;
                            if (onePosList.PosList.Count > 0)
                            {
                                double XB = onePosList.PosList[onePosList.PosList.Count - 1].Pos.X;
                                double YB = onePosList.PosList[onePosList.PosList.Count - 1].Pos.Y;
                                double XA = Math.Abs(lpos.Pos.X - XB);
                                double YA = Math.Abs(lpos.Pos.Y - YB);
                                // The filter compares against the last stored point, so a dropped
                                // point never becomes the reference for the next one.
                                if (!(XA - 0.1 < -0.001) || !(YA - 0.1 < -0.001))
                                    onePosList.PosList.Add(lpos);
                                else
                                {
                                    if (onePosList.PosList.Count > 0)
                                        posBef = onePosList.PosList[onePosList.PosList.Count - 1];
                                }
                            }
                            else
                                onePosList.PosList.Add(lpos);
                        }
                    }
                }
            }

            // startid indexes LocusList for the most recently opened locus and is -1 before any
            // opens. It advances after the checks at each index, so a cut stroke at token j is
            // matched to the last locus that started before j.
            int startid=-1;
            bool hasInsert = false;
            for (int j = 0;j < data.Length; j++)
            {
                char[] splits = { ',' };

                // PU, PA, then a single PD with no PD after it cannot also be a locus start, which
                // needs a further PD. This keeps the two passes from claiming the same PU.
                if (j < data.Length - 3 && data[j] == "PU" && data[j + 1].Contains("PA") && data[j + 2].Contains("PD") && !data[j + 3].Contains("PD"))//裁刀点
                {
                    string[] ssinsert1 = data[j+2].Split(splits, StringSplitOptions.RemoveEmptyEntries);
                    if (ssinsert1.Length <= 2)
                    {
                        // Cut strokes that come before the first locus are ignored.
                        if (startid!=-1)
                        {
                            LocusPos lpos1 = new LocusPos();

                            lpos1 = new LocusPos();
                            string[] ssinsert = data[j+1].Split(splits, StringSplitOptions.RemoveEmptyEntries);
                            string[] ssinsert2 = data[j+2].Split(splits, StringSplitOptions.RemoveEmptyEntries);
                            // First the PA end is tried as the point to snap onto the outline,
                            // with the PD end as the other end of the stroke.
                            lpos1.Pos.X = Convert.ToDouble(ssinsert[0].Substring(2)) / 40;
                            lpos1.Pos.Y = Convert.ToDouble(ssinsert[1]) / 40;
                            lpos1.IVUCutPos.Pos.X = Convert.ToDouble(ssinsert2[0].Substring(2)) / 40;
                            lpos1.IVUCutPos.Pos.Y = Convert.ToDouble(ssinsert2[1]) / 40;
                            if (GetKnife(lpos1, datasave.LocusList[startid]))
                            {
                                if (!hasInsert)
                                    hasInsert = true;
                            }
                            else
                            {
                                // If the PA end touches no segment, the ends are swapped and the
                                // PD end is tried. If that also fails, the stroke is left unused.
                                lpos1.Pos.X = Convert.ToDouble(ssinsert2[0].Substring(2)) / 40;
                                lpos1.Pos.Y = Convert.ToDouble(ssinsert2[1]) / 40;
                                lpos1.IVUCutPos.Pos.X = Convert.ToDouble(ssinsert[0].Substring(2)) / 40;
                                lpos1.IVUCutPos.Pos.Y = Convert.ToDouble(ssinsert[1]) / 40;
                                GetKnife(lpos1, datasave.LocusList[startid]);
                
                            }
                        }

                    }
                }



                if (locusStart[j])
                    startid++;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Inserts InsertPos into the first outline segment of onelocus that it lies on, and
        /// reports whether it did. Segments are scanned list by list, one vertex pair at a time.
        /// </summary>
        static bool GetKnife(LocusPos InsertPos, OneLocus onelocus)
        {
            double Xasd = 0;
            double Yasd = 0;
            double dis2 = 1000000;
            for (int i = 0; i < onelocus.PosList.Count; i++)
            {
                for (int j = 0; j < onelocus.PosList[i].PosList.Count - 1; j++)
                {
                    // PointToSegDist gives a distance and, through its out values, a point (Xasd,
                    // Yasd). A segment is accepted only when the distance is under 1 and that
                    // point lies inside the segment's bounding box.
                    dis2 = CaculateHelper.PointToSegDist(InsertPos.Pos.X, InsertPos.Pos.Y, onelocus.PosList[i].PosList[j].Pos.X, onelocus.PosList[i].PosList[j].Pos.Y,
                        onelocus.PosList[i].PosList[j + 1].Pos.X, onelocus.PosList[i].PosList[j + 1].Pos.Y, out Xasd, out Yasd);
                    if (dis2 < 1 && Xasd >= Math.Min(onelocus.PosList[i].PosList[j].Pos.X, onelocus.PosList[i].PosList[j + 1].Pos.X) &&
                        Xasd <= Math.Max(onelocus.PosList[i].PosList[j].Pos.X, onelocus.PosList[i].PosList[j + 1].Pos.X) &&
                        Yasd >= Math.Min(onelocus.PosList[i].PosList[j].Pos.Y, onelocus.PosList[i].PosList[j + 1].Pos.Y) &&
                        Yasd <= Math.Max(onelocus.PosList[i].PosList[j].Pos.Y, onelocus.PosList[i].PosList[j + 1].Pos.Y))
                    {
                        // The stroke length, measured from Pos to IVUCutPos before any snapping,
                        // must be strictly between 2 and 5. Ends (10,10) and (13,13) give about
                        // 4.24 and pass, while (10,10) and (13,14) give exactly 5 and fail. This
                        // test does not depend on the segment, so a stroke outside that range is
                        // never inserted.
                        double dis = Math.Sqrt((InsertPos.Pos.X - InsertPos.IVUCutPos.Pos.X) * (InsertPos.Pos.X - InsertPos.IVUCutPos.Pos.X) +
                                    (InsertPos.Pos.Y - InsertPos.IVUCutPos.Pos.Y) * (InsertPos.Pos.Y - InsertPos.IVUCutPos.Pos.Y));
                        if (dis < 5 && dis > 2)
                        {
                            // The point is moved to the returned position and marked ICutpos, then
                            // inserted between vertices j and j+1.
                            InsertPos.Pos.X = Xasd;
                            InsertPos.Pos.Y = Yasd;
                            InsertPos.Pointtype = MarkEditCtrl.PointType.ICutpos;
                            onelocus.PosList[i].PosList.Insert(j + 1, InsertPos);
                            // If the point lands exactly on vertex j, that vertex is removed, so
                            // the list holds no duplicate and the cut point takes its place.
                            if (InsertPos.Pos.X == onelocus.PosList[i].PosList[j].Pos.X && InsertPos.Pos.Y == onelocus.PosList[i].PosList[j].Pos.Y) {
                                onelocus.PosList[i].PosList.RemoveAt(j);
                                j--;
 
                            }
                            // Only the first matching segment receives the point.
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
