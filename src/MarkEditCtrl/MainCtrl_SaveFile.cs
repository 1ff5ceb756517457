/*
 * Turns the marker data held in curFileData into one text command string, writes it to a file, and
 * marks rectangular areas of that data as chosen. Four writers build the same layout. It starts
 * with a 'HMark*G71*' header, then has one 'N' block per non-null piece with stripe, contour, pole
 * and line records, then 'M0', then optional residual cloth lines closed by '*C0'. The writers
 * differ in how coordinates pass through jiamix/jiamiy, whether pen lines are written, whether a
 * lock is taken and whether progress goes to ShowMsg_DealDataClass. The locked writers and
 * RectChoose share FileDataLock, curFileData and the m_PartNum, m_ChoosedPieceNum and
 * m_ChoosedPointNum lists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.Web.Hosting;
using adtoCommon;


namespace MarkEditCtrl
{
    #region 定义选中类型
    public partial class MainCtrl
    {
        #region 变量和定义

        /// <summary>
        /// 存储文件线程
        /// </summary>
        private void saveFile_Jsmg_Thread()
        {
            
                // Reports progress through the shared ShowMsg_DealDataClass flags and writes to
                // SaveFile_JsmgThread_FileName, which must be set before this runs. With no data
                // loaded it clears Dealing and sets DealStop, so a progress display waiting on
                // them can end, and no file is written.
                if (curFileData == null)
                {
                    ShowMsg_DealDataClass.Dealing = false;
                    ShowMsg_DealDataClass.DealStop = true;
                    return;
                }
                else
                {

                    // Dealing true and DealStop false mark the save as running. Both are flipped
                    // back after the write at the end, also when the write reports an error
                    // through errstr.
                    ShowMsg_DealDataClass.Dealing = true;
                    ShowMsg_DealDataClass.DealStop = false;
                    ShowMsg_DealDataClass.DealName = Language.New_CurOpr_Saveing;
                    // The initial progress text shows 1 against the number of entries in
                    // LocusList, null entries included.
                    ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + "1" + "    " + Language.New_Msg_Total + curFileData.LocusList.Count.ToString();

                    // sendmsg is the whole file text and onePiece holds the records not yet moved
                    // into it. Appending onePiece in batches keeps the same order as appending
                    // each record directly.
                    string sendmsg = "";
                    string errstr = "";

                    string onePiece = "";
                    sendmsg += "HMark*G71*";
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        // Progress shows the zero-based index i against the total. DoEvents lets
                        // pending window messages be handled between pieces, so the shown text can
                        // update during a long save.
                        ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + i.ToString() + "    " + Language.New_Msg_Total + curFileData.LocusList.Count.ToString();
                        Application.DoEvents();

                        // Every fifth index from 5 on (5, 10, 15, ...) moves onePiece into sendmsg
                        // and empties it. This runs before the null check, so a null piece at such
                        // an index still triggers the move. The text order is kept because
                        // onePiece only ever holds records that come after what sendmsg already
                        // has.
                        if (i > 4)
                        {
                            if (i % 5 == 0)
                            {
                                sendmsg += onePiece;
                                onePiece = "";
                            }
                        }

                        // Piece numbers are 1-based positions in LocusList. A null entry is
                        // skipped but still uses up its number, so the list [A, null, B] writes N1
                        // and N3.
                        int locnum = i + 1;
                        if (curFileData.LocusList[i] == null)
                        {
                            continue;
                        }
                        onePiece += "N" + locnum.ToString() + "*";

                        // Raises PenMo_NeedFindPenAreaNum to at least 1 on the stored piece
                        // itself, so saving this way changes the data. The other writers leave the
                        // value as it is.
                        if (curFileData.LocusList[i].PenMo_NeedFindPenAreaNum < 1) curFileData.LocusList[i].PenMo_NeedFindPenAreaNum = 1;
                        // Each set flag writes a marker right after the piece number, in this
                        // fixed order. A piece with both flags gets 'OnLocus*MoNiLocus*'.
                        if (curFileData.LocusList[i].IsNonLocus) onePiece += "OnLocus*";
                        if (curFileData.LocusList[i].IsMoNiLocus) onePiece += "MoNiLocus*";
                        // Each stripe point becomes 'M15*X..Y..Q*'. Coordinates are multiplied by
                        // 10 and truncated toward zero before jiamix/jiamiy, so 12.34 gives 123
                        // and -1.25 gives -12.
                        for (int j = 0; j < curFileData.LocusList[i].StripePosList.Count; j++)
                        {
                            onePiece += "M15*" + string.Format("X{0}Y{1}Q*", jiamix((int)(curFileData.LocusList[i].StripePosList[j].Pos.X * 10.0)), jiamiy((int)(curFileData.LocusList[i].StripePosList[j].Pos.Y * 10.0)));
                        }

                        // m_PartNum is shared state read by GetPartOfPartNum. Resetting it to a
                        // single PartNum(-1) entry for each piece stops anything from the previous
                        // piece carrying over.
                        m_PartNum.Clear();
                        m_PartNum.Add(new PartNum(-1));
                        // The loop index j is never passed in. The count of PosList only bounds
                        // how many times a part is fetched, and a null result writes nothing for
                        // that pass.
                        for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                        {
                            OnePosList onepart = GetPartOfPartNum(curFileData.LocusList[i]);
                            if (onepart == null) continue;

                            for (int k = 0; k < onepart.PosList.Count; k++)
                            {
                                if (k > 0)
                                {
                                    // A contour point within 0.01 of the previous point on both
                                    // axes is dropped only when it is a plain Locuspos point;
                                    // ICutpos points are always kept. The comparison is with index
                                    // k-1 even if that point was itself dropped, so (10,10),
                                    // (10.005,10), (10.009,10) drops both later points.
                                    if (System.Math.Abs(onepart.PosList[k].Pos.X - onepart.PosList[k - 1].Pos.X) < 0.01 && System.Math.Abs(onepart.PosList[k].Pos.Y - onepart.PosList[k - 1].Pos.Y) < 0.01 && onepart.PosList[k].Pointtype == PointType.Locuspos)//修改PDF图差
                                    {
                                        continue;
                                    }
                                }

                                // The first point of a part is preceded by 'M15*D2*' and followed
                                // by 'M14*'. Point 0 is never dropped, so every part that has
                                // points gets both markers.
                                if (k == 0) onePiece += "M15*D2*";
                                onePiece += string.Format("X{0}Y{1}", jiamix((int)(onepart.PosList[k].Pos.X * 10.0)), jiamiy((int)(onepart.PosList[k].Pos.Y * 10.0)));
                                // P1 is added when CutDown is set, and P2 or P3 follow from
                                // RaiseCut. A point can carry P1 together with P2 or P3, and a
                                // RaiseCut with any other value adds neither.
                                if (onepart.PosList[k].CutDown) onePiece += "P1";
                                if (onepart.PosList[k].RaiseCut == KnifeRaise.raise) onePiece += "P2";
                                if (onepart.PosList[k].RaiseCut == KnifeRaise.notraise) onePiece += "P3";

                                // The '*' closes the point record after its coordinates and any P
                                // flags, before the optional 'M14*' and 'M19*' records.
                                onePiece += "*";

                                if (k == 0) onePiece += "M14*";

                                // An ICutpos point is followed by 'M19*' and the coordinates of
                                // its IVUCutPos, scaled the same way as every other point.
                                if (onepart.PosList[k].Pointtype == PointType.ICutpos)
                                {
                                    onePiece += "M19*";
                                    onePiece += string.Format("X{0}Y{1}", jiamix((int)(onepart.PosList[k].IVUCutPos.Pos.X * 10.0)), jiamiy((int)(onepart.PosList[k].IVUCutPos.Pos.Y * 10.0))) + "*";
                                }
                            }


                        }
                        // Only this writer saves pen data. Each pen starts with 'LNum*' and each
                        // stroke with 'M15*D2*'. A stroke's first point is written as 'D2X..Y..*'
                        // and each later point as 'D1X..Y..*', so a two-point stroke gives
                        // 'M15*D2*D2X..Y..*D1X..Y..*'.
                        for (int aa = 0; aa < curFileData.LocusList[i].LocusPenList.Count; aa++)
                        {
                            onePiece += "LNum*";
                            for (int bb = 0; bb < curFileData.LocusList[i].LocusPenList[aa].PenPList.Count; bb++)
                            {
                                onePiece += "M15*D2*";
                                for (int cc = 0; cc < curFileData.LocusList[i].LocusPenList[aa].PenPList[bb].PosList.Count; cc++)
                                {
                                    if (cc == 0)
                                    {
                                        onePiece += "D2X" + jiamix((int)(curFileData.LocusList[i].LocusPenList[aa].PenPList[bb].PosList[cc].Pos.X * 10.0)).ToString() + "Y" + jiamiy((int)(curFileData.LocusList[i].LocusPenList[aa].PenPList[bb].PosList[cc].Pos.Y * 10.0)).ToString() + "*";
                                    }
                                    else
                                    {
                                        onePiece += "D1X" + jiamix((int)(curFileData.LocusList[i].LocusPenList[aa].PenPList[bb].PosList[cc].Pos.X * 10.0)).ToString() + "Y" + jiamiy((int)(curFileData.LocusList[i].LocusPenList[aa].PenPList[bb].PosList[cc].Pos.Y * 10.0)).ToString() + "*";
                                    }
                                }
                            }
                        }



                        // Each pole writes its coordinates, then a code chosen by shape and size:
                        // circle M43/M44/M45 and square M46/M47/M48 for Small/Median/Big. Any
                        // other type or size leaves only the coordinates, with no code and no
                        // closing '*'.
                        for (int j = 0; j < curFileData.LocusList[i].PolePosList.Count; j++)
                        {
                            onePiece += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[i].PolePosList[j].Pos.X * 10.0)), jiamiy((int)(curFileData.LocusList[i].PolePosList[j].Pos.Y * 10.0)));
                            switch (curFileData.LocusList[i].PolePosList[j].PoleType)
                            {
                                case PoleType.Circle:
                                    switch (curFileData.LocusList[i].PolePosList[j].PoleSize)
                                    {
                                        case PoleSize.Small:
                                            onePiece += "M43*";
                                            break;
                                        case PoleSize.Median:
                                            onePiece += "M44*";
                                            break;
                                        case PoleSize.Big:
                                            onePiece += "M45*";
                                            break;
                                    }
                                    break;
                                case PoleType.Square:
                                    switch (curFileData.LocusList[i].PolePosList[j].PoleSize)
                                    {
                                        case PoleSize.Small:
                                            onePiece += "M46*";
                                            break;
                                        case PoleSize.Median:
                                            onePiece += "M47*";
                                            break;
                                        case PoleSize.Big:
                                            onePiece += "M48*";
                                            break;
                                    }
                                    break;

                            }
                        }
                        // Each RLine entry writes its start point followed by 'M50*', then its end
                        // point followed by 'M51*'.
                        for (int j = 0; j < curFileData.LocusList[i].RLine.Count; j++)
                        {
                            onePiece += string.Format("X{0}Y{1}",
                                jiamix((int)(curFileData.LocusList[i].RLine[j].StartPos.X * 10.0)),
                                jiamiy((int)(curFileData.LocusList[i].RLine[j].StartPos.Y * 10.0)));
                            onePiece += "M50*";
                            onePiece += string.Format("X{0}Y{1}",
                              jiamix((int)(curFileData.LocusList[i].RLine[j].EndPos.X * 10.0)),
                              jiamiy((int)(curFileData.LocusList[i].RLine[j].EndPos.Y * 10.0)));
                            onePiece += "M51*";
                        }

                    }

                    // 'M0' ends the piece section. It is written even when LocusList is empty,
                    // which gives 'HMark*G71*M0' when there are no residual lines.
                    onePiece += "M0";

                    // Residual cloth lines are written only when ResidualLines exists. Each
                    // segment adds '*OC' for outer or '*C' for any other InnerOrOuter value, then
                    // its group's direction, then '*start,end' coordinates. Segment text starts
                    // with '*', so it follows 'M0' directly.
                    if (ResidualLines != null)
                    {
                        for (int i = 0; i < ResidualLines.AllResidualClothLines.Count; i++)
                        {
                            for (int j = 0; j < ResidualLines.AllResidualClothLines[i].ADirResidualClothLine.Count; j++)
                            {
                                if (ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].InnerOrOuter == ResidualInnerOuter.outer)
                                {
                                    // The direction value belongs to the group at index i, so
                                    // every segment in one group repeats the same direction after
                                    // its marker.
                                    onePiece += "*OC" + ResidualLines.AllResidualClothLines[i].direction;
                                }
                                else
                                {
                                    onePiece += "*C" + ResidualLines.AllResidualClothLines[i].direction;
                                }
                                // The start and end points are joined by a comma, not '*', so one
                                // segment reads like '*C..*X..Y..,X..Y..'.
                                onePiece += "*" + string.Format("X{0}Y{1}",
                                    jiamix((int)(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].StartPoint.X * 10.0)),
                                    jiamiy((int)(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].StartPoint.Y * 10.0)));
                                onePiece += "," + string.Format("X{0}Y{1}",
                                  jiamix((int)(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].EndPoint.X * 10.0)),
                                  jiamiy((int)(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].EndPoint.Y * 10.0)));
                            }
                        }

                        // '*C0' closes the residual block even when no segments were written, so a
                        // present but empty ResidualLines still adds it after 'M0'.
                        onePiece += "*C0";
                    }


                    // The last batch is appended here. Without this step, pieces after the final
                    // five-piece move, along with M0 and the residual lines, would not reach the
                    // file.
                    sendmsg += onePiece;
                    onePiece = "";

                    // SaveStringToFile reports problems through errstr. A non-empty errstr is
                    // shown in a message box, and the progress flags below are reset either way.
                    adtoCommon.FileHelper.SaveStringToFile(sendmsg, SaveFile_JsmgThread_FileName, ref errstr);
                    if (!string.IsNullOrEmpty(errstr)) MessageBox.Show(errstr);
                    ShowMsg_DealDataClass.Dealing = false;
                    ShowMsg_DealDataClass.DealStop = true;
                    
            }
        }
        #endregion
        #region 存储数据
        /// <summary>
        /// 一键式排料机格式保存文件
        /// </summary>
        /// <param name="filepath">保存路径 如果没有则创建，如果已经存在则覆盖</param>
        public void SaveFile_Jsmg(string filepath)
        {
            // Holds FileDataLock for the whole build and write; RectChoose takes the same lock, so
            // a rectangle selection cannot run in the middle of this save. Nothing is written when
            // no data is loaded.
            lock (FileDataLock)
            {
                if (curFileData == null)
                    return;

                // Writes the same layout as the threaded save, but without progress reporting, pen
                // ('LNum') records or the PenMo_NeedFindPenAreaNum adjustment. All pieces collect
                // in onePiece and are appended to sendmsg once, at the end.
                string onePiece = "";
                string sendmsg = "";
                string errstr = "";

                sendmsg += "HMark*G71*";
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    // Same numbering rule: position plus one, with null entries skipped but still
                    // counted.
                    int locnum = i + 1;
                    if (curFileData.LocusList[i] == null)
                    {
                        continue;
                    }
                    onePiece += "N" + locnum.ToString() + "*";


                    if (curFileData.LocusList[i].IsNonLocus) onePiece += "OnLocus*";
                    if (curFileData.LocusList[i].IsMoNiLocus) onePiece += "MoNiLocus*";
                    for (int j = 0; j < curFileData.LocusList[i].StripePosList.Count; j++)
                    {
                        // Coordinates are scaled by 10 and truncated before jiamix/jiamiy, exactly
                        // as in the threaded save, so both write the same coordinate text for the
                        // same point.
                        onePiece += "M15*" + string.Format("X{0}Y{1}Q*", jiamix((int)(curFileData.LocusList[i].StripePosList[j].Pos.X * 10.0)), jiamiy((int)(curFileData.LocusList[i].StripePosList[j].Pos.Y * 10.0)));
                    }



                    // Resets the shared m_PartNum before each piece. GetPartOfPartNum then decides
                    // which part each pass returns, and a null result skips that pass.
                    m_PartNum.Clear();
                    m_PartNum.Add(new PartNum(-1));
                    for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                    {
                        OnePosList onepart = GetPartOfPartNum(curFileData.LocusList[i]);
                        if (onepart == null) continue;

                        for (int k = 0; k < onepart.PosList.Count; k++)
                        {
                            if (k > 0)
                            {
                                // Same near-duplicate rule as the threaded save: a tolerance of
                                // 0.01 on both axes, applied to Locuspos points only.
                                if (System.Math.Abs(onepart.PosList[k].Pos.X - onepart.PosList[k - 1].Pos.X) < 0.01 && System.Math.Abs(onepart.PosList[k].Pos.Y - onepart.PosList[k - 1].Pos.Y) < 0.01 && onepart.PosList[k].Pointtype == PointType.Locuspos)//修改PDF图差
                                {
                                    continue;
                                }
                            }


                            // Part framing matches the threaded save: 'M15*D2*' before the first
                            // point and 'M14*' after its record.
                            if (k == 0) onePiece += "M15*D2*";
                            onePiece += string.Format("X{0}Y{1}", jiamix((int)(onepart.PosList[k].Pos.X * 10.0)), jiamiy((int)(onepart.PosList[k].Pos.Y * 10.0)));
                            if (onepart.PosList[k].CutDown) onePiece += "P1";
                            if (onepart.PosList[k].RaiseCut == KnifeRaise.raise) onePiece += "P2";
                            if (onepart.PosList[k].RaiseCut == KnifeRaise.notraise) onePiece += "P3";

                            onePiece += "*";

                            if (k == 0) onePiece += "M14*";

                            if (onepart.PosList[k].Pointtype == PointType.ICutpos)
                            {
                                onePiece += "M19*";
                                onePiece += string.Format("X{0}Y{1}", jiamix((int)(onepart.PosList[k].IVUCutPos.Pos.X * 10.0)), jiamiy((int)(onepart.PosList[k].IVUCutPos.Pos.Y * 10.0))) + "*";
                            }

                        }
                    }

                    // Pole codes M43 to M48 follow the same shape and size table as the threaded
                    // save.
                    for (int j = 0; j < curFileData.LocusList[i].PolePosList.Count; j++)
                    {
                        onePiece += string.Format("X{0}Y{1}", jiamix((int)(curFileData.LocusList[i].PolePosList[j].Pos.X * 10.0)), jiamiy((int)(curFileData.LocusList[i].PolePosList[j].Pos.Y * 10.0)));
                        switch (curFileData.LocusList[i].PolePosList[j].PoleType)
                        {
                            case PoleType.Circle:
                                switch (curFileData.LocusList[i].PolePosList[j].PoleSize)
                                {
                                    case PoleSize.Small:
                                        onePiece += "M43*";
                                        break;
                                    case PoleSize.Median:
                                        onePiece += "M44*";
                                        break;
                                    case PoleSize.Big:
                                        onePiece += "M45*";
                                        break;
                                }
                                break;
                            case PoleType.Square:
                                switch (curFileData.LocusList[i].PolePosList[j].PoleSize)
                                {
                                    case PoleSize.Small:
                                        onePiece += "M46*";
                                        break;
                                    case PoleSize.Median:
                                        onePiece += "M47*";
                                        break;
                                    case PoleSize.Big:
                                        onePiece += "M48*";
                                        break;
                                }
                                break;
                        }
                    }
                    // Each line writes its start point with 'M50*' and its end point with 'M51*'.
                    for (int j = 0; j < curFileData.LocusList[i].RLine.Count; j++)
                    {
                        onePiece += string.Format("X{0}Y{1}",
                            jiamix((int)(curFileData.LocusList[i].RLine[j].StartPos.X * 10.0)),
                            jiamiy((int)(curFileData.LocusList[i].RLine[j].StartPos.Y * 10.0)));
                        onePiece += "M50*";
                        onePiece += string.Format("X{0}Y{1}",
                          jiamix((int)(curFileData.LocusList[i].RLine[j].EndPos.X * 10.0)),
                          jiamiy((int)(curFileData.LocusList[i].RLine[j].EndPos.Y * 10.0)));
                        onePiece += "M51*";
                    }

                }

                // The piece section ends with 'M0' whether or not any piece was written.
                onePiece += "M0";

                // Residual lines use the same '*OC'/'*C' plus direction markers, comma-joined
                // endpoints and closing '*C0'.
                if (ResidualLines != null)
                {
                    for (int i = 0; i < ResidualLines.AllResidualClothLines.Count; i++)
                    {
                        for (int j = 0; j < ResidualLines.AllResidualClothLines[i].ADirResidualClothLine.Count; j++)
                        {
                            if (ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].InnerOrOuter == ResidualInnerOuter.outer)
                            {
                                onePiece += "*OC" + ResidualLines.AllResidualClothLines[i].direction;
                            }
                            else
                            {
                                onePiece += "*C" + ResidualLines.AllResidualClothLines[i].direction;
                            }
                            onePiece += "*" + string.Format("X{0}Y{1}",
                                jiamix((int)(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].StartPoint.X * 10.0)),
                                jiamiy((int)(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].StartPoint.Y * 10.0)));
                            onePiece += "," + string.Format("X{0}Y{1}",
                              jiamix((int)(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].EndPoint.X * 10.0)),
                              jiamiy((int)(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].EndPoint.Y * 10.0)));
                        }
                    }

                    onePiece += "*C0";
                }



                sendmsg += onePiece;
                onePiece = "";


                // Any error text from SaveStringToFile is shown to the user; this method returns
                // normally either way and throws nothing of its own.
                FileHelper.SaveStringToFile(sendmsg, filepath, ref errstr);
                if (!string.IsNullOrEmpty(errstr)) MessageBox.Show(errstr);
            }
        }

        /// <summary>
        /// 存储文件
        /// </summary>
        /// <param name="filepath">保存路径 如果没有则创建，如果已经存在则覆盖</param>
        public void SaveFile(string filepath)
        {
            // Same lock, null check and record layout as SaveFile_Jsmg; only the coordinate
            // arithmetic differs.
            lock (FileDataLock)
            {
                if (curFileData == null)
                    return;

                string onePiece = "";
                string sendmsg = "";
                string errstr = "";

                sendmsg += "HMark*G71*";
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    int locnum = i + 1;
                    if (curFileData.LocusList[i] == null)
                    {
                        continue;
                    }
                    onePiece += "N" + locnum.ToString() + "*";


                    if (curFileData.LocusList[i].IsNonLocus) onePiece += "OnLocus*";
                    if (curFileData.LocusList[i].IsMoNiLocus) onePiece += "MoNiLocus*";
                    for (int j = 0; j < curFileData.LocusList[i].StripePosList.Count; j++)
                    {
                        // Here the raw coordinate goes through jiamix/jiamiy first, and only the
                        // result is multiplied by 10 and truncated. This is the reverse of
                        // SaveFile_Jsmg, and it applies to every coordinate this method writes,
                        // including pole, line and residual points.
                        onePiece += "M15*" + string.Format("X{0}Y{1}Q*", (int)(jiamix(curFileData.LocusList[i].StripePosList[j].Pos.X) * 10.0), (int)(jiamiy(curFileData.LocusList[i].StripePosList[j].Pos.Y) * 10.0));
                    }



                    m_PartNum.Clear();
                    m_PartNum.Add(new PartNum(-1));
                    for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                    {
                        // Part lookup and the shared m_PartNum reset work exactly as in
                        // SaveFile_Jsmg.
                        OnePosList onepart = GetPartOfPartNum(curFileData.LocusList[i]);
                        if (onepart == null) continue;

                        for (int k = 0; k < onepart.PosList.Count; k++)
                        {
                            if (k > 0)
                            {
                                // Near-duplicate Locuspos points are compared on the unconverted
                                // positions, before any jiamix/jiamiy step.
                                if (System.Math.Abs(onepart.PosList[k].Pos.X - onepart.PosList[k - 1].Pos.X) < 0.01 && System.Math.Abs(onepart.PosList[k].Pos.Y - onepart.PosList[k - 1].Pos.Y) < 0.01 && onepart.PosList[k].Pointtype == PointType.Locuspos)//修改PDF图差
                                {
                                    continue;
                                }
                            }


                            if (k == 0) onePiece += "M15*D2*";
                            // The point text follows the same convert-then-scale order as the
                            // stripe points above.
                            onePiece += string.Format("X{0}Y{1}", (int)(jiamix(onepart.PosList[k].Pos.X) * 10.0), (int)(jiamiy(onepart.PosList[k].Pos.Y) * 10.0));
                            if (onepart.PosList[k].CutDown) onePiece += "P1";
                            if (onepart.PosList[k].RaiseCut == KnifeRaise.raise) onePiece += "P2";
                            if (onepart.PosList[k].RaiseCut == KnifeRaise.notraise) onePiece += "P3";

                            onePiece += "*";

                            if (k == 0) onePiece += "M14*";

                            if (onepart.PosList[k].Pointtype == PointType.ICutpos)
                            {
                                onePiece += "M19*";
                                onePiece += string.Format("X{0}Y{1}", (int)(jiamix(onepart.PosList[k].IVUCutPos.Pos.X) * 10.0), (int)(jiamiy(onepart.PosList[k].IVUCutPos.Pos.Y) * 10.0)) + "*";
                            }

                        }
                    }

                    for (int j = 0; j < curFileData.LocusList[i].PolePosList.Count; j++)
                    {
                        // The pole position is converted first and then scaled; the M43 to M48
                        // code table is unchanged.
                        onePiece += string.Format("X{0}Y{1}", (int)(jiamix(curFileData.LocusList[i].PolePosList[j].Pos.X) * 10.0), (int)(jiamiy(curFileData.LocusList[i].PolePosList[j].Pos.Y) * 10.0));
                        switch (curFileData.LocusList[i].PolePosList[j].PoleType)
                        {
                            case PoleType.Circle:
                                switch (curFileData.LocusList[i].PolePosList[j].PoleSize)
                                {
                                    case PoleSize.Small:
                                        onePiece += "M43*";
                                        break;
                                    case PoleSize.Median:
                                        onePiece += "M44*";
                                        break;
                                    case PoleSize.Big:
                                        onePiece += "M45*";
                                        break;
                                }
                                break;
                            case PoleType.Square:
                                switch (curFileData.LocusList[i].PolePosList[j].PoleSize)
                                {
                                    case PoleSize.Small:
                                        onePiece += "M46*";
                                        break;
                                    case PoleSize.Median:
                                        onePiece += "M47*";
                                        break;
                                    case PoleSize.Big:
                                        onePiece += "M48*";
                                        break;
                                }
                                break;

                        }
                    }
                    for (int j = 0; j < curFileData.LocusList[i].RLine.Count; j++)
                    {
                        // Line endpoints also go through jiamix/jiamiy before the factor of 10 is
                        // applied.
                        onePiece += string.Format("X{0}Y{1}",
                            (int)(jiamix(curFileData.LocusList[i].RLine[j].StartPos.X) * 10.0),
                            (int)(jiamiy(curFileData.LocusList[i].RLine[j].StartPos.Y) * 10.0));
                        onePiece += "M50*";
                        onePiece += string.Format("X{0}Y{1}",
                          (int)(jiamix(curFileData.LocusList[i].RLine[j].EndPos.X) * 10.0),
                          (int)(jiamiy(curFileData.LocusList[i].RLine[j].EndPos.Y) * 10.0));
                        onePiece += "M51*";
                    }

                }

                onePiece += "M0";

                if (ResidualLines != null)
                {
                    for (int i = 0; i < ResidualLines.AllResidualClothLines.Count; i++)
                    {
                        for (int j = 0; j < ResidualLines.AllResidualClothLines[i].ADirResidualClothLine.Count; j++)
                        {
                            if (ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].InnerOrOuter == ResidualInnerOuter.outer)
                            {
                                onePiece += "*OC" + ResidualLines.AllResidualClothLines[i].direction;
                            }
                            else
                            {
                                onePiece += "*C" + ResidualLines.AllResidualClothLines[i].direction;
                            }
                            // Residual segment endpoints are converted and then scaled, in the
                            // same order as every other coordinate here.
                            onePiece += "*" + string.Format("X{0}Y{1}",
                                (int)(jiamix(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].StartPoint.X) * 10.0),
                                (int)(jiamiy(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].StartPoint.Y) * 10.0));
                            onePiece += "," + string.Format("X{0}Y{1}",
                              (int)(jiamix(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].EndPoint.X) * 10.0),
                              (int)(jiamiy(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].EndPoint.Y) * 10.0));
                        }
                    }

                    onePiece += "*C0";
                }



                sendmsg += onePiece;
                onePiece = "";


                // Errors arrive in errstr and are shown in a message box.
                FileHelper.SaveStringToFile(sendmsg, filepath, ref errstr);
                if (!string.IsNullOrEmpty(errstr)) MessageBox.Show(errstr);
            }
        }


        /// <summary>
        /// 存储文件
        /// </summary>
        /// <param name="filepath">保存路径 如果没有则创建，如果已经存在则覆盖</param>
        public void SaveFile_Old(string filepath)
        {
            // Same lock and layout as SaveFile, but every coordinate is written as its plain value
            // times 10, truncated toward zero, with no jiamix/jiamiy step.
            lock (FileDataLock)
            {
                if (curFileData == null)
                    return;

                string onePiece = "";
                string sendmsg = "";
                string errstr = "";

                sendmsg += "HMark*G71*";
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    int locnum = i + 1;
                    if (curFileData.LocusList[i] == null)
                    {
                        continue;
                    }
                    onePiece += "N" + locnum.ToString() + "*";


                    if (curFileData.LocusList[i].IsNonLocus) onePiece += "OnLocus*";
                    if (curFileData.LocusList[i].IsMoNiLocus) onePiece += "MoNiLocus*";
                    for (int j = 0; j < curFileData.LocusList[i].StripePosList.Count; j++)
                    {
                        // Stripe points are written as 'M15*X..Y..Q*' with plain scaled values: a
                        // stripe at (3.5, 0.04) gives 'M15*X35Y0Q*'.
                        onePiece += "M15*" + string.Format("X{0}Y{1}Q*", (int)(curFileData.LocusList[i].StripePosList[j].Pos.X * 10.0), (int)(curFileData.LocusList[i].StripePosList[j].Pos.Y * 10.0));
                    }



                    m_PartNum.Clear();
                    m_PartNum.Add(new PartNum(-1));
                    for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                    {
                        OnePosList onepart = GetPartOfPartNum(curFileData.LocusList[i]);
                        if (onepart == null) continue;

                        for (int k = 0; k < onepart.PosList.Count; k++)
                        {
                            if (k > 0)
                            {
                                if (System.Math.Abs(onepart.PosList[k].Pos.X - onepart.PosList[k - 1].Pos.X) < 0.01 && System.Math.Abs(onepart.PosList[k].Pos.Y - onepart.PosList[k - 1].Pos.Y) < 0.01 && onepart.PosList[k].Pointtype == PointType.Locuspos)//修改PDF图差
                                {
                                    continue;
                                }
                            }


                            if (k == 0) onePiece += "M15*D2*";
                            // Worked trace with no ResidualLines: one piece with a single part of
                            // points (1.0,2.0) with CutDown and (3.0,2.0), no flags, and RaiseCut
                            // neither raise nor notraise. It writes
                            // 'HMark*G71*N1*M15*D2*X10Y20P1*M14*X30Y20*M0'.
                            onePiece += string.Format("X{0}Y{1}", (int)(onepart.PosList[k].Pos.X * 10.0), (int)(onepart.PosList[k].Pos.Y * 10.0));
                            if (onepart.PosList[k].CutDown) onePiece += "P1";
                            if (onepart.PosList[k].RaiseCut == KnifeRaise.raise) onePiece += "P2";
                            if (onepart.PosList[k].RaiseCut == KnifeRaise.notraise) onePiece += "P3";

                            onePiece += "*";

                            if (k == 0) onePiece += "M14*";

                            if (onepart.PosList[k].Pointtype == PointType.ICutpos)
                            {
                                onePiece += "M19*";
                                // The ICutpos companion point is written with plain scaled values
                                // after 'M19*'.
                                onePiece += string.Format("X{0}Y{1}", (int)(onepart.PosList[k].IVUCutPos.Pos.X * 10.0), (int)(onepart.PosList[k].IVUCutPos.Pos.Y * 10.0)) + "*";
                            }

                        }
                    }

                    for (int j = 0; j < curFileData.LocusList[i].PolePosList.Count; j++)
                    {
                        // A circle pole of Median size at (5.5, 7.25) writes 'X55Y72M44*', because
                        // 72.5 is truncated to 72.
                        onePiece += string.Format("X{0}Y{1}", (int)(curFileData.LocusList[i].PolePosList[j].Pos.X * 10.0), (int)(curFileData.LocusList[i].PolePosList[j].Pos.Y * 10.0));
                        switch (curFileData.LocusList[i].PolePosList[j].PoleType)
                        {
                            case PoleType.Circle:
                                switch (curFileData.LocusList[i].PolePosList[j].PoleSize)
                                {
                                    case PoleSize.Small:
                                        onePiece += "M43*";
                                        break;
                                    case PoleSize.Median:
                                        onePiece += "M44*";
                                        break;
                                    case PoleSize.Big:
                                        onePiece += "M45*";
                                        break;
                                }
                                break;
                            case PoleType.Square:
                                switch (curFileData.LocusList[i].PolePosList[j].PoleSize)
                                {
                                    case PoleSize.Small:
                                        onePiece += "M46*";
                                        break;
                                    case PoleSize.Median:
                                        onePiece += "M47*";
                                        break;
                                    case PoleSize.Big:
                                        onePiece += "M48*";
                                        break;
                                }
                                break;

                        }
                    }
                    for (int j = 0; j < curFileData.LocusList[i].RLine.Count; j++)
                    {
                        // Line endpoints are plain values times 10, framed by 'M50*' and 'M51*'.
                        onePiece += string.Format("X{0}Y{1}",
                            (int)(curFileData.LocusList[i].RLine[j].StartPos.X * 10.0),
                            (int)(curFileData.LocusList[i].RLine[j].StartPos.Y * 10.0));
                        onePiece += "M50*";
                        onePiece += string.Format("X{0}Y{1}",
                          (int)(curFileData.LocusList[i].RLine[j].EndPos.X * 10.0),
                          (int)(curFileData.LocusList[i].RLine[j].EndPos.Y * 10.0));
                        onePiece += "M51*";
                    }

                }

                onePiece += "M0";

                if (ResidualLines != null)
                {
                    for (int i = 0; i < ResidualLines.AllResidualClothLines.Count; i++)
                    {
                        for (int j = 0; j < ResidualLines.AllResidualClothLines[i].ADirResidualClothLine.Count; j++)
                        {
                            if (ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].InnerOrOuter == ResidualInnerOuter.outer)
                            {
                                onePiece += "*OC" + ResidualLines.AllResidualClothLines[i].direction;
                            }
                            else
                            {
                                onePiece += "*C" + ResidualLines.AllResidualClothLines[i].direction;
                            }
                            // Residual endpoints are written as plain scaled values, joined by a
                            // comma.
                            onePiece += "*" + string.Format("X{0}Y{1}",
                                (int)(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].StartPoint.X * 10.0),
                                (int)(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].StartPoint.Y * 10.0));
                            onePiece += "," + string.Format("X{0}Y{1}",
                              (int)(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].EndPoint.X * 10.0),
                              (int)(ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].EndPoint.Y * 10.0));
                        }
                    }

                    onePiece += "*C0";
                }



                sendmsg += onePiece;
                onePiece = "";


                // Error text from the write is shown in a message box.
                FileHelper.SaveStringToFile(sendmsg, filepath, ref errstr);
                if (!string.IsNullOrEmpty(errstr)) MessageBox.Show(errstr);
            }
        }
        #endregion
        #region 片选择操作

        /// <summary>
        /// 在矩形中选中点
        /// </summary>
        /// <param name="startx"></param>
        /// <param name="starty"></param>
        /// <param name="endx"></param>
        /// <param name="endy"></param>
        public void RectChoose(double startx, double starty, double endx, double endy)
        {
            // Orders the two corners so the rectangle works for a drag in any direction: start
            // (50,10) and end (20,30) give x from 20 to 50 and y from 10 to 30. The tests below
            // are strict, so a point exactly on an edge is not chosen and a zero-width rectangle
            // chooses nothing.
            double minx, miny, maxx, maxy;
            minx = startx < endx ? startx : endx;
            maxx = startx > endx ? startx : endx;
            miny = starty < endy ? starty : endy;
            maxy = starty > endy ? starty : endy;


            // Works under FileDataLock and only ever sets Choosed flags or adds to the selection
            // lists. Nothing outside the rectangle is unchosen, so repeated calls extend the
            // current selection.
            lock (FileDataLock)
            {

                // The current CurChooseType decides what the rectangle acts on: whole pieces,
                // contour points, pole positions or knife points.
                switch (CurChooseType)
                {
                    case ChooseType.Piece:
                        for (int i = 0; i < curFileData.LocusList.Count; i++)
                        {
                            // A piece is chosen by its CenterPos alone, not by its outline. A
                            // piece whose outline crosses the rectangle while its centre lies
                            // outside is not chosen.
                            if (curFileData.LocusList[i].CenterPos.X > minx &&
                                curFileData.LocusList[i].CenterPos.X < maxx &&
                                curFileData.LocusList[i].CenterPos.Y > miny &&
                                curFileData.LocusList[i].CenterPos.Y < maxy)
                            {
                                curFileData.LocusList[i].Choosed = true;

                                // A piece index is added to m_ChoosedPieceNum only if it is not
                                // already listed, found by a linear scan. The list therefore holds
                                // each index at most once through this path.
                                if (m_ChoosedPieceNum.Count == 0)
                                {
                                    m_ChoosedPieceNum.Add(new ChoosedPieceNum(i));
                                }
                                else
                                {
                                    bool isin = false;
                                    for (int j = 0; j < m_ChoosedPieceNum.Count; j++)
                                    {
                                        if (i == m_ChoosedPieceNum[j].LocusIndex)
                                        {
                                            isin = true;
                                            break;
                                        }
                                    }
                                    if (isin == false)
                                    {
                                        m_ChoosedPieceNum.Add(new ChoosedPieceNum(i));
                                    }
                                }
                            }
                        }
                        break;
                    case ChooseType.Point:
                        // Point selection only looks inside pieces that are already chosen, so
                        // pieces must be picked first.
                        for (int i = 0; i < curFileData.LocusList.Count; i++)
                        {
                            if (curFileData.LocusList[i].Choosed == false) continue;
                            for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                            {
                                for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                {
                                    // While splitting a part (Part_ChaiFen) and choosing its start
                                    // or end point, only points of parts already marked Choosed
                                    // can be chosen.
                                    if (CurOperMode == CurrentOperMode.Part_ChaiFen
                                    && (curPart_Part_ChaiFen_Task == Part_ChaiFen_Task.ChoosePosS ||
                                        curPart_Part_ChaiFen_Task == Part_ChaiFen_Task.ChoosePosE) &&
                                        curFileData.LocusList[i].PosList[j].Choosed == false)
                                    {
                                        continue;
                                    }
                                    else if (k == curFileData.LocusList[i].PosList[j].PosList.Count - 1)
                                    {

                                        // For the last point of a part, the unbraced if makes the
                                        // rectangle test run only when that point differs from the
                                        // first point. On a closed outline whose last point
                                        // repeats the first, the closing copy is never chosen, so
                                        // the same spot is not picked twice.
                                        Point firstp = curFileData.LocusList[i].PosList[j].PosList[0].Pos;
                                        Point lastP = curFileData.LocusList[i].PosList[j].PosList[k].Pos;
                                        if (firstp.X != lastP.X || firstp.Y != lastP.Y)

                                        if (curFileData.LocusList[i].PosList[j].PosList[k].Pos.X > minx &&
                                                curFileData.LocusList[i].PosList[j].PosList[k].Pos.X < maxx &&
                                                curFileData.LocusList[i].PosList[j].PosList[k].Pos.Y > miny &&
                                                curFileData.LocusList[i].PosList[j].PosList[k].Pos.Y < maxy)
                                        {
                                            curFileData.LocusList[i].PosList[j].PosList[k].Choosed = true;

                                            // Each hit appends a (piece, part, point) index
                                            // triple. Unlike the Piece case, there is no check for
                                            // an existing entry, so choosing the same point again
                                            // adds it again.
                                            m_ChoosedPointNum.Add(new ChoosedPointNum(i, j, k));
                                            

                                        }
                                        continue;
                                    }
                                    else
                                    {
                                        // Points other than the last are tested directly against
                                        // the rectangle.
                                        if (curFileData.LocusList[i].PosList[j].PosList[k].Pos.X > minx &&
                                            curFileData.LocusList[i].PosList[j].PosList[k].Pos.X < maxx &&
                                            curFileData.LocusList[i].PosList[j].PosList[k].Pos.Y > miny &&
                                            curFileData.LocusList[i].PosList[j].PosList[k].Pos.Y < maxy)
                                        {
                                            curFileData.LocusList[i].PosList[j].PosList[k].Choosed = true;

                                            m_ChoosedPointNum.Add(new ChoosedPointNum(i, j, k));
                                           
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // PartLine has no rectangle behaviour, so the call does nothing in this mode.
                    case ChooseType.PartLine:
                        break;
                    case ChooseType.Pole_Knife:
                        for (int i = 0; i < curFileData.LocusList.Count; i++)
                        {
                            // Pole positions are flagged only within chosen pieces, and no index
                            // list is kept for them.
                            if (curFileData.LocusList[i].Choosed == false) continue;
                            for (int j = 0; j < curFileData.LocusList[i].PolePosList.Count; j++)
                            {
                                if (curFileData.LocusList[i].PolePosList[j].Pos.X > minx &&
                                    curFileData.LocusList[i].PolePosList[j].Pos.X < maxx &&
                                    curFileData.LocusList[i].PolePosList[j].Pos.Y > miny &&
                                    curFileData.LocusList[i].PolePosList[j].Pos.Y < maxy)
                                {
                                    curFileData.LocusList[i].PolePosList[j].Choosed = true;
                                }
                            }
                        }
                        break;
                    case ChooseType.I_Knife:
                        // Only non-Locuspos contour points of chosen pieces can be chosen here;
                        // plain outline points are skipped. No index list is updated, only the
                        // Choosed flag.
                        for (int i = 0; i < curFileData.LocusList.Count; i++)
                        {
                            if (curFileData.LocusList[i].Choosed == false) continue;
                            for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                            {
                                for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                {
                                    if (curFileData.LocusList[i].PosList[j].PosList[k].Pointtype == PointType.Locuspos) continue;
                                    if (curFileData.LocusList[i].PosList[j].PosList[k].Pos.X > minx &&
                                        curFileData.LocusList[i].PosList[j].PosList[k].Pos.X < maxx &&
                                        curFileData.LocusList[i].PosList[j].PosList[k].Pos.Y > miny &&
                                        curFileData.LocusList[i].PosList[j].PosList[k].Pos.Y < maxy)
                                    {
                                        curFileData.LocusList[i].PosList[j].PosList[k].Choosed = true;
                                       
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }
        #endregion
    }
    #endregion
}
