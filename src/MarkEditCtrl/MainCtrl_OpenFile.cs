/*
 * Loads a cutting file in one of four formats into the shared curFileData while holding
 * FileDataLock, then runs the same post-load steps: inner/outer classification, a backup copy,
 * checks and a display refresh. The save region turns the loaded loci back into a text command
 * stream of asterisk-terminated tokens. Five builder methods each cover their own inclusive locus
 * range, set in SaveFile_StartN and SaveFile_EndN, write the text into SaveFile_contentN and then
 * raise SaveFile_isOkN. Within each locus, GetPartOfPartNum hands out contour parts one at a time
 * and uses m_PartNum to track which parts are already written. Every coordinate is scaled by ten,
 * truncated to an integer and digit-transformed by jiamix or jiamiy before it is written.
 */
using System;
using System.Text;
using System.Windows.Forms;

using System.Drawing.Imaging;
using System.Threading;

using adtoCommon;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        /// <summary>
        /// Loads a cut file and returns false when the reader yields null. Unlike the mark and
        /// Gerber loaders, it runs no V-knife recognition and no CancelChoose.
        /// </summary>
        public bool GetTacData(string FilePath)
        {
            lock (FileDataLock)
            {
                // The live data, its backup and the transform history are all cleared first, so
                // nothing from the previously opened file survives, even when the read below
                // fails.
                if (curFileData == null) curFileData = new OneFileData();
                curFileData.Reset();
                if (curFileData_Buf == null) curFileData_Buf = new OneFileData();
                curFileData_Buf.Reset();
                transHis.Reset();
                StringBuilder sb = new StringBuilder(FilePath);

                // The reader's result replaces the object that was just reset. On a failed read
                // the field becomes null, and each save builder tests for that before writing
                // anything.
                curFileData = CutReader.ReadCutFile(FilePath);
                if (curFileData == null)
                {
                    // Returning here leaves curFileData null and the backup in its reset state;
                    // the lock is released on the way out.
                    return false;
                }
                // Classification runs before the backup copy, so the backup already carries the
                // inner/outer marks. The length check, overlap check and WholeShow run only after
                // the copy is taken.
                IsInnerOuterline();
                CopyFileData(curFileData, ref curFileData_Buf); //备份
                CheckPieceLength();
                SelfOverlap(); //检查自交重叠
                WholeShow();
                CurChooseType = ChooseType.Piece; //当前选择类型

            }            
            return true;
        }
        /// <summary>
        /// Loads a mark file with the same steps as GetTacData, plus V-knife recognition and
        /// clearing of any selection. ResidualLines is passed by reference, so the reader may
        /// reassign it along with returning the file data.
        /// </summary>
        public bool GetMarkData(string FilePath, string FileName)
        {
            lock (FileDataLock)
            {
                if (curFileData == null) curFileData = new OneFileData();
                curFileData.Reset();
                if (curFileData_Buf == null) curFileData_Buf = new OneFileData();
                curFileData_Buf.Reset();
                transHis.Reset();
                StringBuilder sb = new StringBuilder(FilePath);

                // A null result means failure and leaves curFileData null for the check below.
                curFileData = MarkReader.ReadMarkFile(FilePath, FileName, ref ResidualLines);
                if (curFileData == null)
                {
                    return false;
                }
                IsInnerOuterline();
                // V-knife recognition runs before the backup so that the backup holds its result.
                // The limits come from MachineParaList as max/min pairs, width first and then
                // depth.
                RecognizeVKnife(MachineParaList.VWidthMax, MachineParaList.VWidthMin,
                    MachineParaList.VDepthMax, MachineParaList.VDepthMin);
                CopyFileData(curFileData, ref curFileData_Buf); //备份
                CheckPieceLength();
                SelfOverlap(); //检查自交重叠
                WholeShow();
                // The previous selection is dropped after WholeShow has refreshed the view for the
                // new data.
                CancelChoose();
                CurChooseType = ChooseType.Piece; //当前选择类型

            }
            return true;
        }

        /// <summary>
        /// Gerber load; CadType is passed straight to the reader. This loader also resets
        /// curPltData but does not refill it, so after a Gerber load curPltData stays in its reset
        /// state.
        /// </summary>
        public bool GetGBRData(string FilePath, string FileName,int CadType)
        {
            lock (FileDataLock)
            {
                if (curFileData == null) curFileData = new OneFileData();
                curFileData.Reset();
                if (curPltData == null) curPltData = new OneFileData();
                curPltData.Reset();
                if (curFileData_Buf == null) curFileData_Buf = new OneFileData();
                curFileData_Buf.Reset();
                transHis.Reset();
                StringBuilder sb = new StringBuilder(FilePath);

                // A null result from the Gerber reader makes the method return false below, with
                // curFileData left null.
                curFileData = GBRReader.ReadGBRFile(FilePath, FileName, CadType);
                if (curFileData == null)
                {
                    return false;
                }
                IsInnerOuterline();
                RecognizeVKnife(MachineParaList.VWidthMax, MachineParaList.VWidthMin,
                    MachineParaList.VDepthMax, MachineParaList.VDepthMin);
                CopyFileData(curFileData, ref curFileData_Buf); //备份
                CheckPieceLength();
                SelfOverlap(); //检查自交重叠
                WholeShow();
                CancelChoose();
                CurChooseType = ChooseType.Piece; //当前选择类型

            }
            return true;
        }

        /// <summary>
        /// PLT load. It skips V-knife recognition, the length check, CancelChoose and the
        /// selection-type assignment that the other loaders perform.
        /// </summary>
        public bool GetPLTData(string FilePath, string FileName)
        {
            lock (FileDataLock)
            {
                if (curFileData == null) curFileData = new OneFileData();
                curFileData.Reset();
                if (curPltData == null) curPltData = new OneFileData();
                curPltData.Reset();
                if (curFileData_Buf == null) curFileData_Buf = new OneFileData();
                curFileData_Buf.Reset();
                transHis.Reset();
                StringBuilder sb = new StringBuilder(FilePath);

                curFileData = PLTReader.ReadPLTFile(FilePath, FileName);
                //自动返回plt格式数据
                //由于在修改原点或修改Plt文件的时候。要用Plt返回原始Gerber数据
                curPltData = PLTReader.ReadOrigionPLTFile(FilePath);

                // The null check comes after both reads, so curPltData is refilled from the file
                // even when curFileData comes back null.
                if (curFileData == null)
                {
                    return false;
                }               
                IsInnerOuterline();

                CopyFileData(curFileData, ref curFileData_Buf); //备份
                // The backup is taken before the overlap check and the display refresh, matching
                // the order used by the other loaders.
                SelfOverlap(); //检查自交重叠
                WholeShow();

            }
            return true;
        }
        #region SaveFile_Jsmg
        /// <summary>
        /// Returns the next contour part of a locus that has not been handed out since m_PartNum
        /// was last reset. The priority order is manual inner lines, then manual outer lines, then
        /// automatic inner lines, then automatic outer lines, each scanned by list index. The
        /// chosen index is added to m_PartNum so that repeat calls move on. A part that matches
        /// none of the four kinds is never returned. Example: kinds [AutoOuter, ManualInner,
        /// AutoInner] give indices 1, 2 and 0 on three calls, then null.
        /// </summary>
        private OnePosList GetPartOfPartNum(OneLocus locus)
        {
            bool findPartNum;
            //加工的内外线先做
            for (int i = 0; i < locus.PosList.Count; i++)
            {
                findPartNum = false;
                for (int j = 0; j < locus.PosList.Count; j++)
                {
                    findPartNum = false;
                    // An index already in m_PartNum is skipped. A part that has both a manual mark
                    // and an automatic mark is therefore still returned only once.
                    if (locus.PosList[j].ManualIOLine == ManualInnerOuterLine.ManualInnerLine)
                    {
                        for (int k = 0; k < m_PartNum.Count; k++)
                        {
                            if (j == m_PartNum[k].LocusIndex)
                            {
                                findPartNum = true;
                                break;
                            }
                        }
                        if (findPartNum)
                        {
                            continue;
                        }
                        m_PartNum.Add(new PartNum(j));
                        // The builders seed m_PartNum with a -1 placeholder. It sits at position 0
                        // until the first real index is added and is removed right then, so
                        // afterwards the list holds only real indices.
                        if (m_PartNum[0].LocusIndex == -1)
                        {
                            m_PartNum.RemoveAt(0);
                        }
                        return locus.PosList[j];
                    }
                }

                // Manual outer lines are considered only when no unrecorded manual inner line is
                // left.
                for (int j2 = 0; j2 < locus.PosList.Count; j2++)
                {
                    findPartNum = false;
                    if (locus.PosList[j2].ManualIOLine == ManualInnerOuterLine.ManualOuterLine)
                    {
                        for (int k2 = 0; k2 < m_PartNum.Count; k2++)
                        {
                            if (j2 == m_PartNum[k2].LocusIndex)
                            {
                                findPartNum = true;
                                break;
                            }
                        }
                        if (findPartNum)
                        {
                            continue;
                        }
                        m_PartNum.Add(new PartNum(j2));
                        if (m_PartNum[0].LocusIndex == -1)
                        {
                            m_PartNum.RemoveAt(0);
                        }
                        return locus.PosList[j2];
                    }
                }

                //后自动线
                for (int j3 = 0; j3 < locus.PosList.Count; j3++)
                {
                    findPartNum = false;
                    if (locus.PosList[j3].AutoIOLine == AutoInnerOuterLine.AutoInnerLine)
                    {
                        for (int k3 = 0; k3 < m_PartNum.Count; k3++)
                        {
                            if (j3 == m_PartNum[k3].LocusIndex)
                            {
                                findPartNum = true;
                                break;
                            }
                        }
                        if (findPartNum)
                        {
                            continue;
                        }
                        m_PartNum.Add(new PartNum(j3));
                        if (m_PartNum[0].LocusIndex == -1)
                        {
                            m_PartNum.RemoveAt(0);
                        }
                        return locus.PosList[j3];
                    }
                }

                // Automatic outer lines come last. If none is unrecorded either, this pass ends
                // without a return.
                for (int j4 = 0; j4 < locus.PosList.Count; j4++)
                {
                    findPartNum = false;
                    if (locus.PosList[j4].AutoIOLine == AutoInnerOuterLine.AutoOuterLine)
                    {
                        for (int k4 = 0; k4 < m_PartNum.Count; k4++)
                        {
                            if (j4 == m_PartNum[k4].LocusIndex)
                            {
                                findPartNum = true;
                                break;
                            }
                        }
                        if (findPartNum)
                        {
                            continue;
                        }
                        m_PartNum.Add(new PartNum(j4));
                        if (m_PartNum[0].LocusIndex == -1)
                        {
                            m_PartNum.RemoveAt(0);
                        }
                        return locus.PosList[j4];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 加密算法
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private int jiamix(int x)
        {
            // Shifts x by 1265, replaces each nonzero decimal digit d of |x| with 10 - d, leaves
            // zero digits at zero and restores the sign. Example: 0 becomes 1265, whose digits
            // from the right are 5, 6, 2, 1, giving 5 + 40 + 800 + 9000 = 9845. For -2000: -735,
            // then 375, then -375. The digit count comes from repeated division, which truncates
            // toward zero and so also works for negatives. An input of -1265 yields 0.
            x += 1265;
            int n = 0;
            int xx = x;
            while (xx != 0)
            {
                n++;
                xx /= 10;
            }
            // After the shift, zero leaves n at 0, so n is forced to 1; that single digit is 0 and
            // adds nothing.
            if (x == 0) n = 1;
            int sum = 0;
            int xxx = Math.Abs(x);
            for (int i = 0; i < n; i++)
            {
                // a is the digit at position i from the right. For xxx = 1265 and i = 1: 1265 %
                // 100 = 65, and 65 / 10 = 6.
                int a = (xxx % (int)Math.Pow(10, i + 1)) / ((int)Math.Pow(10, i));
                if (a != 0)
                {
                    sum += (10 - a) * (int)Math.Pow(10, i);
                }
            }
            if (x < 0) sum = -sum;
            return sum;
        }
        private int jiamiy(int x)
        {
            // Same digit transform as the integer jiamix, but with a shift of 2131. Example: 100
            // becomes 2231, whose digits from the right are 1, 3, 2, 2, giving 9 + 70 + 800 + 8000
            // = 8879.
            x += 2131;
            int n = 0;
            int xx = x;
            while (xx != 0)
            {
                n++;
                xx /= 10;
            }
            if (x == 0) n = 1;
            int sum = 0;
            int xxx = Math.Abs(x);
            for (int i = 0; i < n; i++)
            {
                int a = (xxx % (int)Math.Pow(10, i + 1)) / ((int)Math.Pow(10, i));
                if (a != 0)
                {
                    sum += (10 - a) * (int)Math.Pow(10, i);
                }
            }
            if (x < 0) sum = -sum;
            return sum;
        }
        private double jiamix(double x)
        {
            // The double overload returns x unchanged and applies no digit transform.
            return x;
        }
        private double jiamiy(double y)
        {
            // Returns y unchanged, like the double overload of jiamix.
            return y;
        }

        /// <summary>
        /// 以线程方式保存裁片文件
        /// </summary>
        public void SaveFile_JsmgThread(string filepath)
        {
            // ThreadStart takes no arguments, so the target path is passed through
            // SaveFile_Jsmg_Thread_FileName. The method returns as soon as the thread starts and
            // does not wait for the save.
            SaveFile_JsmgThread_FileName = filepath;
            Thread th = new Thread(new ThreadStart(saveFile_Jsmg_Thread));
            th.Start();
        }

        /// <summary>
        /// Builds the command text for loci SaveFile_Start1 through SaveFile_End1 inclusive into
        /// SaveFile_content1, then sets SaveFile_isOk1. For each locus it writes, in order, the N
        /// header and flags, stripe points, contour parts, poles and R lines.
        /// </summary>
        private void saveFile_Jsmg_Thread1()
        {
            //生成文件内容
            if (curFileData == null)
            {
                // With no loaded data the builder only raises the stop flags on
                // ShowMsg_DealDataClass. SaveFile_content1 and SaveFile_isOk1 are left untouched.
                ShowMsg_DealDataClass.Dealing = false;
                ShowMsg_DealDataClass.DealStop = true;
                return;
            }
            string result = "";
            string result2 = "";
            //生成文件内容
            for (int j = SaveFile_Start1; j <= SaveFile_End1; j++)
            {
                // Pumps the Windows message queue of the running thread once per locus.
                Application.DoEvents();

                int j_add = j + 1;
                //加工顺序
                if (curFileData.LocusList[j] == null)
                {
                    // A null locus writes nothing, not even its N header, so its number is missing
                    // from the output.
                    continue;
                }
                // The header is one-based: index 0 is written as N1*.
                result += "N" + (j_add).ToString() + "*";
                if (curFileData.LocusList[j].IsNonLocus)
                {
                    result += "OnLocus*";
                }
                if (curFileData.LocusList[j].IsMoNiLocus)
                {
                    result += "MoNiLocus*";
                }
                for (int k4 = 0; k4 < curFileData.LocusList[j].StripePosList.Count; k4++)
                {
                    // Each stripe point is a self-contained M15 token ending in Q*. Coordinates
                    // are multiplied by 10 and truncated by the int cast before the transform: X =
                    // 12.34 gives 123.4, then 123, then jiamix gives 9722. Negative values
                    // truncate toward zero, so -0.57 becomes -5.
                    result += "M15*" + string.Format("X{0}Y{1}Q*", jiamix((int)(curFileData.LocusList[j].StripePosList[k4].Pos.X * 10)), jiamiy((int)(curFileData.LocusList[j].StripePosList[k4].Pos.Y * 10)));
                }
                // m_PartNum is reset per locus with the -1 placeholder, so GetPartOfPartNum starts
                // afresh for each locus.
                m_PartNum.Clear();
                m_PartNum.Add(new PartNum(-1));
                // There is one call per PosList entry, so each part can be handed out at most
                // once. Calls made after the qualifying parts run out return null and are skipped.
                for (int k5 = 0; k5 < curFileData.LocusList[j].PosList.Count; k5++)
                {
                    OnePosList part2 = GetPartOfPartNum(curFileData.LocusList[j]);
                    if (part2 == null)
                    {
                        continue;
                    }
                    for (int k6 = 0; k6 < part2.PosList.Count; k6++)
                    {
                        // A point after the first is dropped when it is a plain locus point lying
                        // within 0.01 of the previous list entry on both axes. The comparison is
                        // against the previous entry even if that entry was itself dropped.
                        if (k6 > 0 && Math.Abs(part2.PosList[k6].Pos.X - part2.PosList[k6 - 1].Pos.X) < 0.01 && Math.Abs(part2.PosList[k6].Pos.Y - part2.PosList[k6 - 1].Pos.Y) < 0.01 && part2.PosList[k6].Pointtype == PointType.Locuspos)
                        {
                            continue;
                        }
                        // The first point of a part is never dropped. It is preceded by M15*D2*
                        // and followed by M14* after its own asterisk, so a part reads
                        // M15*D2*X..Y..*M14* and then its remaining points.
                        if (k6 == 0)
                        {
                            result += "M15*D2*";
                        }
                        result += string.Format("X{0}Y{1}", jiamix((int)(part2.PosList[k6].Pos.X * 10)), jiamiy((int)(part2.PosList[k6].Pos.Y * 10)));
                        // Flags sit between the coordinates and the asterisk: P1 for CutDown, then
                        // P2 or P3 from RaiseCut. Any other RaiseCut value adds nothing. For
                        // example, a cut-down raised point gives X..Y..P1P2*.
                        if (part2.PosList[k6].CutDown)
                        {
                            result += "P1";
                        }
                        if (part2.PosList[k6].RaiseCut == KnifeRaise.raise)
                        {
                            result += "P2";
                        }
                        if (part2.PosList[k6].RaiseCut == KnifeRaise.notraise)
                        {
                            result += "P3";
                        }
                        result += "*";
                        if (k6 == 0)
                        {
                            result += "M14*";
                        }
                        // An ICutpos point is followed by M19* and the transformed IVUCutPos
                        // coordinate, which ends with its own asterisk.
                        if (part2.PosList[k6].Pointtype == PointType.ICutpos)
                        {
                            result += "M19*";
                            result += string.Format("X{0}Y{1}", jiamix((int)(part2.PosList[k6].IVUCutPos.Pos.X * 10)), jiamiy((int)(part2.PosList[k6].IVUCutPos.Pos.Y * 10))) + "*";
                        }
                    }


                }


                // Each pole writes its coordinate, then one code chosen by shape and size. Circles
                // use M43, M44 and M45 and squares use M46, M47 and M48, for small, median and
                // big. A shape or size outside these cases leaves the coordinate with no code or
                // asterisk after it.
                for (int k7 = 0; k7 < curFileData.LocusList[j].PolePosList.Count; k7++)
                {
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].PolePosList[k7].Pos.X * 10)), jiamiy((int)(curFileData.LocusList[j].PolePosList[k7].Pos.Y * 10)));
                    switch (curFileData.LocusList[j].PolePosList[k7].PoleType)
                    {
                        case PoleType.Circle:
                            switch (curFileData.LocusList[j].PolePosList[k7].PoleSize)
                            {
                                case PoleSize.Small:
                                    result += "M43*";
                                    break;
                                case PoleSize.Median:
                                    result += "M44*";
                                    break;
                                case PoleSize.Big:
                                    result += "M45*";
                                    break;
                            }
                            break;
                        case PoleType.Square:
                            switch (curFileData.LocusList[j].PolePosList[k7].PoleSize)
                            {
                                case PoleSize.Small:
                                    result += "M46*";
                                    break;
                                case PoleSize.Median:
                                    result += "M47*";
                                    break;
                                case PoleSize.Big:
                                    result += "M48*";
                                    break;
                            }
                            break;
                    }


                }
                // Each R line is written as two tokens: the start coordinate ending in M50* and
                // the end coordinate ending in M51*.
                for (int k8 = 0; k8 < curFileData.LocusList[j].RLine.Count; k8++)
                {
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].RLine[k8].StartPos.X * 10)), jiamiy((int)(curFileData.LocusList[j].RLine[k8].StartPos.Y * 10))) + "M50*";
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].RLine[k8].EndPos.X * 10)), jiamiy((int)(curFileData.LocusList[j].RLine[k8].EndPos.Y * 10))) + "M51*";
                }
            }

            SaveFile_content1 = result;
            // SaveFile_isOk1 is set only on this path; the null-data exit above never sets it.
            SaveFile_isOk1 = true;
        }
        /// <summary>
        /// Same builder as saveFile_Jsmg_Thread1, over SaveFile_Start2 to SaveFile_End2, writing
        /// SaveFile_content2 and SaveFile_isOk2. The token format is identical in all five
        /// builders, so a format change must be made in each of them.
        /// </summary>
        private void saveFile_Jsmg_Thread2()
        {
            //生成文件内容
            if (curFileData == null)
            {
                // With no data, only the stop flags are raised; SaveFile_isOk2 stays unset.
                ShowMsg_DealDataClass.Dealing = false;
                ShowMsg_DealDataClass.DealStop = true;
                return;
            }
            string result = "";
            string result2 = "";
            //生成文件内容
            for (int j = SaveFile_Start2; j <= SaveFile_End2; j++)
            {
                Application.DoEvents();

                int j_add = j + 1;
                //加工顺序                
                if (curFileData.LocusList[j] == null)
                {
                    continue;
                }
                result += "N" + (j_add).ToString() + "*";
                if (curFileData.LocusList[j].IsNonLocus)
                {
                    result += "OnLocus*";
                }
                if (curFileData.LocusList[j].IsMoNiLocus)
                {
                    result += "MoNiLocus*";
                }
                for (int k4 = 0; k4 < curFileData.LocusList[j].StripePosList.Count; k4++)
                {
                    result += "M15*" + string.Format("X{0}Y{1}Q*", jiamix((int)(curFileData.LocusList[j].StripePosList[k4].Pos.X * 10)), jiamiy((int)(curFileData.LocusList[j].StripePosList[k4].Pos.Y * 10)));
                }
                // Reset per locus, so part tracking never carries over from the previous locus.
                m_PartNum.Clear();
                m_PartNum.Add(new PartNum(-1));
                for (int k5 = 0; k5 < curFileData.LocusList[j].PosList.Count; k5++)
                {
                    OnePosList part2 = GetPartOfPartNum(curFileData.LocusList[j]);
                    if (part2 == null)
                    {
                        continue;
                    }
                    for (int k6 = 0; k6 < part2.PosList.Count; k6++)
                    {
                        // Near-duplicate plain locus points after the first are dropped, using the
                        // same 0.01 tolerance as the other builders.
                        if (k6 > 0 && Math.Abs(part2.PosList[k6].Pos.X - part2.PosList[k6 - 1].Pos.X) < 0.01 && Math.Abs(part2.PosList[k6].Pos.Y - part2.PosList[k6 - 1].Pos.Y) < 0.01 && part2.PosList[k6].Pointtype == PointType.Locuspos)
                        {
                            continue;
                        }
                        if (k6 == 0)
                        {
                            result += "M15*D2*";
                        }
                        result += string.Format("X{0}Y{1}", jiamix((int)(part2.PosList[k6].Pos.X * 10)), jiamiy((int)(part2.PosList[k6].Pos.Y * 10)));
                        if (part2.PosList[k6].CutDown)
                        {
                            result += "P1";
                        }
                        if (part2.PosList[k6].RaiseCut == KnifeRaise.raise)
                        {
                            result += "P2";
                        }
                        if (part2.PosList[k6].RaiseCut == KnifeRaise.notraise)
                        {
                            result += "P3";
                        }
                        result += "*";
                        if (k6 == 0)
                        {
                            result += "M14*";
                        }
                        if (part2.PosList[k6].Pointtype == PointType.ICutpos)
                        {
                            result += "M19*";
                            result += string.Format("X{0}Y{1}", jiamix((int)(part2.PosList[k6].IVUCutPos.Pos.X * 10)), jiamiy((int)(part2.PosList[k6].IVUCutPos.Pos.Y * 10))) + "*";
                        }
                    }


                }


                for (int k7 = 0; k7 < curFileData.LocusList[j].PolePosList.Count; k7++)
                {
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].PolePosList[k7].Pos.X * 10)), jiamiy((int)(curFileData.LocusList[j].PolePosList[k7].Pos.Y * 10)));
                    switch (curFileData.LocusList[j].PolePosList[k7].PoleType)
                    {
                        case PoleType.Circle:
                            switch (curFileData.LocusList[j].PolePosList[k7].PoleSize)
                            {
                                case PoleSize.Small:
                                    result += "M43*";
                                    break;
                                case PoleSize.Median:
                                    result += "M44*";
                                    break;
                                case PoleSize.Big:
                                    result += "M45*";
                                    break;
                            }
                            break;
                        case PoleType.Square:
                            switch (curFileData.LocusList[j].PolePosList[k7].PoleSize)
                            {
                                case PoleSize.Small:
                                    result += "M46*";
                                    break;
                                case PoleSize.Median:
                                    result += "M47*";
                                    break;
                                case PoleSize.Big:
                                    result += "M48*";
                                    break;
                            }
                            break;
                    }
                }

                for (int k8 = 0; k8 < curFileData.LocusList[j].RLine.Count; k8++)
                {
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].RLine[k8].StartPos.X * 10)), jiamiy((int)(curFileData.LocusList[j].RLine[k8].StartPos.Y * 10))) + "M50*";
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].RLine[k8].EndPos.X * 10)), jiamiy((int)(curFileData.LocusList[j].RLine[k8].EndPos.Y * 10))) + "M51*";
                }
            } 
            // The ready flag is raised only after the whole range has been written.
            SaveFile_content2 = result;
            SaveFile_isOk2 = true;
        }
        /// <summary>
        /// Builds SaveFile_content3 for SaveFile_Start3 through SaveFile_End3 inclusive, with the
        /// same token layout as the other builders, then sets SaveFile_isOk3.
        /// </summary>
        private void saveFile_Jsmg_Thread3()
        {
            //生成文件内容
            if (curFileData == null)
            {
                // With no data, only the stop flags are raised; SaveFile_isOk3 stays unset.
                ShowMsg_DealDataClass.Dealing = false;
                ShowMsg_DealDataClass.DealStop = true;
                return;
            }
            string result = "";
            string result2 = "";
            //生成文件内容
            for (int j = SaveFile_Start3; j <= SaveFile_End3; j++)
            {
                Application.DoEvents();

                int j_add = j + 1;
                //加工顺序                
                if (curFileData.LocusList[j] == null)
                {
                    continue;
                }
                result += "N" + (j_add).ToString() + "*";
                if (curFileData.LocusList[j].IsNonLocus)
                {
                    result += "OnLocus*";
                }
                if (curFileData.LocusList[j].IsMoNiLocus)
                {
                    result += "MoNiLocus*";
                }
                for (int k4 = 0; k4 < curFileData.LocusList[j].StripePosList.Count; k4++)
                {
                    result += "M15*" + string.Format("X{0}Y{1}Q*", jiamix((int)(curFileData.LocusList[j].StripePosList[k4].Pos.X * 10)), jiamiy((int)(curFileData.LocusList[j].StripePosList[k4].Pos.Y * 10)));
                }
                // The -1 placeholder is dropped on the first part that GetPartOfPartNum records.
                m_PartNum.Clear();
                m_PartNum.Add(new PartNum(-1));
                for (int k5 = 0; k5 < curFileData.LocusList[j].PosList.Count; k5++)
                {
                    OnePosList part2 = GetPartOfPartNum(curFileData.LocusList[j]);
                    if (part2 == null)
                    {
                        continue;
                    }
                    for (int k6 = 0; k6 < part2.PosList.Count; k6++)
                    {
                        if (k6 > 0 && Math.Abs(part2.PosList[k6].Pos.X - part2.PosList[k6 - 1].Pos.X) < 0.01 && Math.Abs(part2.PosList[k6].Pos.Y - part2.PosList[k6 - 1].Pos.Y) < 0.01 && part2.PosList[k6].Pointtype == PointType.Locuspos)
                        {
                            continue;
                        }
                        if (k6 == 0)
                        {
                            result += "M15*D2*";
                        }
                        result += string.Format("X{0}Y{1}", jiamix((int)(part2.PosList[k6].Pos.X * 10)), jiamiy((int)(part2.PosList[k6].Pos.Y * 10)));
                        if (part2.PosList[k6].CutDown)
                        {
                            result += "P1";
                        }
                        if (part2.PosList[k6].RaiseCut == KnifeRaise.raise)
                        {
                            result += "P2";
                        }
                        if (part2.PosList[k6].RaiseCut == KnifeRaise.notraise)
                        {
                            result += "P3";
                        }
                        result += "*";
                        if (k6 == 0)
                        {
                            result += "M14*";
                        }
                        if (part2.PosList[k6].Pointtype == PointType.ICutpos)
                        {
                            result += "M19*";
                            result += string.Format("X{0}Y{1}", jiamix((int)(part2.PosList[k6].IVUCutPos.Pos.X * 10)), jiamiy((int)(part2.PosList[k6].IVUCutPos.Pos.Y * 10))) + "*";
                        }
                    }


                }


                for (int k7 = 0; k7 < curFileData.LocusList[j].PolePosList.Count; k7++)
                {
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].PolePosList[k7].Pos.X * 10)), jiamiy((int)(curFileData.LocusList[j].PolePosList[k7].Pos.Y * 10)));
                    switch (curFileData.LocusList[j].PolePosList[k7].PoleType)
                    {
                        case PoleType.Circle:
                            switch (curFileData.LocusList[j].PolePosList[k7].PoleSize)
                            {
                                case PoleSize.Small:
                                    result += "M43*";
                                    break;
                                case PoleSize.Median:
                                    result += "M44*";
                                    break;
                                case PoleSize.Big:
                                    result += "M45*";
                                    break;
                            }
                            break;
                        case PoleType.Square:
                            switch (curFileData.LocusList[j].PolePosList[k7].PoleSize)
                            {
                                case PoleSize.Small:
                                    result += "M46*";
                                    break;
                                case PoleSize.Median:
                                    result += "M47*";
                                    break;
                                case PoleSize.Big:
                                    result += "M48*";
                                    break;
                            }
                            break;
                    }
                }
                for (int k8 = 0; k8 < curFileData.LocusList[j].RLine.Count; k8++)
                {
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].RLine[k8].StartPos.X * 10)), jiamiy((int)(curFileData.LocusList[j].RLine[k8].StartPos.Y * 10))) + "M50*";
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].RLine[k8].EndPos.X * 10)), jiamiy((int)(curFileData.LocusList[j].RLine[k8].EndPos.Y * 10))) + "M51*";
                }
            }      
            // SaveFile_isOk3 is reached only when curFileData was present.
            SaveFile_content3 = result;
            SaveFile_isOk3 = true;
        }
        /// <summary>
        /// Builds SaveFile_content4 for SaveFile_Start4 through SaveFile_End4 inclusive, with the
        /// same token layout as the other builders, then sets SaveFile_isOk4.
        /// </summary>
        private void saveFile_Jsmg_Thread4()
        {
            //生成文件内容
            if (curFileData == null)
            {
                ShowMsg_DealDataClass.Dealing = false;
                ShowMsg_DealDataClass.DealStop = true;
                return;
            }
            string result = "";
            string result2 = "";
            //生成文件内容
            for (int j = SaveFile_Start4; j <= SaveFile_End4; j++)
            {
                Application.DoEvents();

                int j_add = j + 1;
                //加工顺序               
                if (curFileData.LocusList[j] == null)
                {
                    continue;
                }
                result += "N" + (j_add).ToString() + "*";
                if (curFileData.LocusList[j].IsNonLocus)
                {
                    result += "OnLocus*";
                }
                if (curFileData.LocusList[j].IsMoNiLocus)
                {
                    result += "MoNiLocus*";
                }
                for (int k4 = 0; k4 < curFileData.LocusList[j].StripePosList.Count; k4++)
                {
                    result += "M15*" + string.Format("X{0}Y{1}Q*", jiamix((int)(curFileData.LocusList[j].StripePosList[k4].Pos.X * 10)), jiamiy((int)(curFileData.LocusList[j].StripePosList[k4].Pos.Y * 10)));
                }
                // Per-locus reset of the part tracking, as in the other builders.
                m_PartNum.Clear();
                m_PartNum.Add(new PartNum(-1));
                for (int k5 = 0; k5 < curFileData.LocusList[j].PosList.Count; k5++)
                {
                    OnePosList part2 = GetPartOfPartNum(curFileData.LocusList[j]);
                    if (part2 == null)
                    {
                        continue;
                    }
                    for (int k6 = 0; k6 < part2.PosList.Count; k6++)
                    {
                        if (k6 > 0 && Math.Abs(part2.PosList[k6].Pos.X - part2.PosList[k6 - 1].Pos.X) < 0.01 && Math.Abs(part2.PosList[k6].Pos.Y - part2.PosList[k6 - 1].Pos.Y) < 0.01 && part2.PosList[k6].Pointtype == PointType.Locuspos)
                        {
                            continue;
                        }
                        if (k6 == 0)
                        {
                            result += "M15*D2*";
                        }
                        result += string.Format("X{0}Y{1}", jiamix((int)(part2.PosList[k6].Pos.X * 10)), jiamiy((int)(part2.PosList[k6].Pos.Y * 10)));
                        if (part2.PosList[k6].CutDown)
                        {
                            result += "P1";
                        }
                        if (part2.PosList[k6].RaiseCut == KnifeRaise.raise)
                        {
                            result += "P2";
                        }
                        if (part2.PosList[k6].RaiseCut == KnifeRaise.notraise)
                        {
                            result += "P3";
                        }
                        result += "*";
                        if (k6 == 0)
                        {
                            result += "M14*";
                        }
                        if (part2.PosList[k6].Pointtype == PointType.ICutpos)
                        {
                            result += "M19*";
                            result += string.Format("X{0}Y{1}", jiamix((int)(part2.PosList[k6].IVUCutPos.Pos.X * 10)), jiamiy((int)(part2.PosList[k6].IVUCutPos.Pos.Y * 10))) + "*";
                        }
                    }


                }


                for (int k7 = 0; k7 < curFileData.LocusList[j].PolePosList.Count; k7++)
                {
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].PolePosList[k7].Pos.X * 10)), jiamiy((int)(curFileData.LocusList[j].PolePosList[k7].Pos.Y * 10)));
                    switch (curFileData.LocusList[j].PolePosList[k7].PoleType)
                    {
                        case PoleType.Circle:
                            switch (curFileData.LocusList[j].PolePosList[k7].PoleSize)
                            {
                                case PoleSize.Small:
                                    result += "M43*";
                                    break;
                                case PoleSize.Median:
                                    result += "M44*";
                                    break;
                                case PoleSize.Big:
                                    result += "M45*";
                                    break;
                            }
                            break;
                        case PoleType.Square:
                            switch (curFileData.LocusList[j].PolePosList[k7].PoleSize)
                            {
                                case PoleSize.Small:
                                    result += "M46*";
                                    break;
                                case PoleSize.Median:
                                    result += "M47*";
                                    break;
                                case PoleSize.Big:
                                    result += "M48*";
                                    break;
                            }
                            break;
                    }


                }
                for (int k8 = 0; k8 < curFileData.LocusList[j].RLine.Count; k8++)
                {
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].RLine[k8].StartPos.X * 10)), jiamiy((int)(curFileData.LocusList[j].RLine[k8].StartPos.Y * 10))) + "M50*";
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].RLine[k8].EndPos.X * 10)), jiamiy((int)(curFileData.LocusList[j].RLine[k8].EndPos.Y * 10))) + "M51*";
                }
            }            
            // The content is stored before SaveFile_isOk4 is raised.
            SaveFile_content4 = result;
            SaveFile_isOk4 = true;        
        }
        /// <summary>
        /// Builds SaveFile_content5 for SaveFile_Start5 through SaveFile_End5 inclusive, with the
        /// same token layout as the other builders, then sets SaveFile_isOk5.
        /// </summary>
        private void saveFile_Jsmg_Thread5()
        {
            //生成文件内容
            if (curFileData == null)
            {
                ShowMsg_DealDataClass.Dealing = false;
                ShowMsg_DealDataClass.DealStop = true;
                return;
            }
            string result = "";
            string result2 = "";
            //生成文件内容
            for (int j = SaveFile_Start5; j <= SaveFile_End5; j++)
            {
                Application.DoEvents();

                int j_add = j + 1;                
                //加工顺序
                if (curFileData.LocusList[j] == null)
                {
                    continue;
                }
                result += "N" + (j_add).ToString() + "*";
                if (curFileData.LocusList[j].IsNonLocus)
                {
                    result += "OnLocus*";
                }
                if (curFileData.LocusList[j].IsMoNiLocus)
                {
                    result += "MoNiLocus*";
                }
                for (int k4 = 0; k4 < curFileData.LocusList[j].StripePosList.Count; k4++)
                {
                    result += "M15*" + string.Format("X{0}Y{1}Q*", jiamix((int)(curFileData.LocusList[j].StripePosList[k4].Pos.X * 10)), jiamiy((int)(curFileData.LocusList[j].StripePosList[k4].Pos.Y * 10)));
                }
                m_PartNum.Clear();
                m_PartNum.Add(new PartNum(-1));
                // Each part is emitted at most once in the priority order of GetPartOfPartNum:
                // manual inner, manual outer, automatic inner, automatic outer.
                for (int k5 = 0; k5 < curFileData.LocusList[j].PosList.Count; k5++)
                {
                    OnePosList part2 = GetPartOfPartNum(curFileData.LocusList[j]);
                    if (part2 == null)
                    {
                        continue;
                    }
                    for (int k6 = 0; k6 < part2.PosList.Count; k6++)
                    {
                        if (k6 > 0 && Math.Abs(part2.PosList[k6].Pos.X - part2.PosList[k6 - 1].Pos.X) < 0.01 && Math.Abs(part2.PosList[k6].Pos.Y - part2.PosList[k6 - 1].Pos.Y) < 0.01 && part2.PosList[k6].Pointtype == PointType.Locuspos)
                        {
                            continue;
                        }
                        if (k6 == 0)
                        {
                            result += "M15*D2*";
                        }
                        result += string.Format("X{0}Y{1}", jiamix((int)(part2.PosList[k6].Pos.X * 10)), jiamiy((int)(part2.PosList[k6].Pos.Y * 10)));
                        if (part2.PosList[k6].CutDown)
                        {
                            result += "P1";
                        }
                        if (part2.PosList[k6].RaiseCut == KnifeRaise.raise)
                        {
                            result += "P2";
                        }
                        if (part2.PosList[k6].RaiseCut == KnifeRaise.notraise)
                        {
                            result += "P3";
                        }
                        result += "*";
                        if (k6 == 0)
                        {
                            result += "M14*";
                        }
                        if (part2.PosList[k6].Pointtype == PointType.ICutpos)
                        {
                            result += "M19*";
                            result += string.Format("X{0}Y{1}", jiamix((int)(part2.PosList[k6].IVUCutPos.Pos.X * 10)), jiamiy((int)(part2.PosList[k6].IVUCutPos.Pos.Y * 10))) + "*";
                        }
                    }


                }


                for (int k7 = 0; k7 < curFileData.LocusList[j].PolePosList.Count; k7++)
                {
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].PolePosList[k7].Pos.X * 10)), jiamiy((int)(curFileData.LocusList[j].PolePosList[k7].Pos.Y * 10)));
                    switch (curFileData.LocusList[j].PolePosList[k7].PoleType)
                    {
                        case PoleType.Circle:
                            switch (curFileData.LocusList[j].PolePosList[k7].PoleSize)
                            {
                                case PoleSize.Small:
                                    result += "M43*";
                                    break;
                                case PoleSize.Median:
                                    result += "M44*";
                                    break;
                                case PoleSize.Big:
                                    result += "M45*";
                                    break;
                            }
                            break;
                        case PoleType.Square:
                            switch (curFileData.LocusList[j].PolePosList[k7].PoleSize)
                            {
                                case PoleSize.Small:
                                    result += "M46*";
                                    break;
                                case PoleSize.Median:
                                    result += "M47*";
                                    break;
                                case PoleSize.Big:
                                    result += "M48*";
                                    break;
                            }
                            break;
                    }


                }
                for (int k8 = 0; k8 < curFileData.LocusList[j].RLine.Count; k8++)
                {
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].RLine[k8].StartPos.X * 10)), jiamiy((int)(curFileData.LocusList[j].RLine[k8].StartPos.Y * 10))) + "M50*";
                    result += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[j].RLine[k8].EndPos.X * 10)), jiamiy((int)(curFileData.LocusList[j].RLine[k8].EndPos.Y * 10))) + "M51*";
                }
            }            
            // SaveFile_isOk5 is set only on this path; the null-data exit never sets it.
            SaveFile_content5 = result;
            SaveFile_isOk5 = true;
        }
        #endregion SaveFile_Jsmg
    }
}
