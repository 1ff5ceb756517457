/*
 * Runs the editing commands that work on the chosen loci of the loaded drawing (curFileData):
 * pairwise cut and repeat-line passes, reordering of sub-lists, toggling of per-locus flags by
 * mouse click, reversing cut direction, redrawing and loading a DXF file. Most edits follow one
 * order under FileDataLock: CopyFileData is called on the unmodified data, the loci are changed,
 * Helper.GetCorner is run for every locus, and then ChangeNote and TransHisSubmit are used only if
 * something changed. The pairwise passes visit each pair of chosen loci once and skip pairs whose
 * bounding rectangles are too far apart. Long runs share progress and cancel state through
 * ShowMsg_DealDataClass: DealStop is cleared at the start, polled during the loops and set again
 * at the end, which is also what lets RefreshShow draw again.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        #region 删除选中轨迹间的内边线
        /// <summary>
        /// 删除选中轨迹间的内边线
        /// </summary>
        public void CalJianJiao(bool isNote)
        {
            // Every edit runs under FileDataLock, the same object RefreshShow and GetDxfData lock,
            // so drawing or loading cannot interleave with the list changes below.
            lock (FileDataLock)
            {
                // The pass works on pairs of loci, so fewer than two chosen loci leaves nothing to
                // do.
                if (LocusChoosedNum < 2) return;
                // DealStop works as the cancel flag. It is cleared here, checked once per outer
                // iteration and set back to true at the end of the method.
                ShowMsg_DealDataClass.DealStop = false;
                bool flag_liuchenggaibian = false;
                bool flag_cancel = false;
                #region 提交本次修改
                // CopyFileData is called only when isNote is set, and before any change, so it
                // sees the unmodified data. It pairs with the TransHisSubmit call at the end.
                if (isNote) CopyFileData(curFileData, ref curFileData_Buf);
                #endregion
                // The outer index m runs over all loci and the inner index n stays below m, so
                // each unordered pair of chosen loci is visited exactly once, with the later locus
                // as m.
                for (int m = 0; m < curFileData.LocusList.Count; m++)
                {
                    #region 进度显示
                    ShowMsg_DealDataClass.DealName = Language.New_CurOpr_youHuaPath;
                    ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + (m + 1).ToString() + "    " + Language.New_Msg_Total + curFileData.LocusList.Count.ToString();
                    #endregion
                    if (ShowMsg_DealDataClass.DealStop) return;
                    // Progress goes from 50 up to just under 100 across the loci. For example,
                    // with 4 loci and m = 2 the bar shows 50 + 50 * 2 / 4 = 75.
                    AutoYouHuaJinDuTiao = (int)(50 + 50 * ((double)m / (double)curFileData.LocusList.Count));
                    if (jindutiao != null) jindutiao(AutoYouHuaJinDuTiao);
                    if (flag_cancel) break;
                    //选中了该轨迹
                    if (curFileData.LocusList[m].Choosed)
                    {
                        // Two filters run before any work on a pair. First, the pair is skipped if
                        // either horizontal gap between the rectangles exceeds MacBedHeigth_X.
                        // Second, it is skipped unless the rectangles overlap once each is widened
                        // by 2 * JianJiaoCutMaxWidth. For example, with JianJiaoCutMaxWidth = 3
                        // the margin is 6: m.MaxX = 10 and n.MinX = 17 gives 10 < 11, so the pair
                        // is skipped; with n.MinX = 15 that side gives 10 < 9, which is false.
                        for (int n = 0; n < m; n++)
                        {
                            //选中了该轨迹
                            if (curFileData.LocusList[n].Choosed && n != m)
                            {
                                //判断左右位置
                                if (Math.Abs(curFileData.LocusList[m].B_Rect.MaxX - curFileData.LocusList[n].B_Rect.MinX) > MachineParaList.MacBedHeigth_X ||
                                    Math.Abs(curFileData.LocusList[m].B_Rect.MinX - curFileData.LocusList[n].B_Rect.MaxX) > MachineParaList.MacBedHeigth_X) continue;
                                //判断上下位置
                                if (
                                    curFileData.LocusList[m].B_Rect.MaxX < curFileData.LocusList[n].B_Rect.MinX - 2 * MachineParaList.JianJiaoCutMaxWidth ||
                                    curFileData.LocusList[m].B_Rect.MaxY < curFileData.LocusList[n].B_Rect.MinY - 2 * MachineParaList.JianJiaoCutMaxWidth ||
                                    curFileData.LocusList[m].B_Rect.MinX > curFileData.LocusList[n].B_Rect.MaxX + 2 * MachineParaList.JianJiaoCutMaxWidth ||
                                    curFileData.LocusList[m].B_Rect.MinY > curFileData.LocusList[n].B_Rect.MaxY + 2 * MachineParaList.JianJiaoCutMaxWidth) continue;
                                
                                //曲线按两点距离切分
                                for (int i = 0; i < curFileData.LocusList[m].PosList.Count; i++)
                                {
                                    // The j loop below stops one point short of the end, so the
                                    // last point's isMinDisPoint flag has to be cleared here
                                    // instead.
                                    if (curFileData.LocusList[m].PosList[i].PosList.Count > 0)
                                        curFileData.LocusList[m].PosList[i].PosList[curFileData.LocusList[m].PosList[i].PosList.Count - 1].isMinDisPoint = false;
                                    // The bound PosList.Count - 1 is read again on every pass,
                                    // because the list grows as subdivision points are inserted.
                                    for (int j = 0; j < curFileData.LocusList[m].PosList[i].PosList.Count - 1; j++)
                                    {

                                        // PosID is the 1-based position of the point in the list
                                        // as it stands at this moment, so it counts any points
                                        // already inserted before it.
                                        curFileData.LocusList[m].PosList[i].PosList[j].PosID = (j + 1);
                                        curFileData.LocusList[m].PosList[i].PosList[j].isMinDisPoint = false;
                                        // Existing points are tagged OldPos so that the clean-up
                                        // after a successful cut can tell them apart from the
                                        // XiFenPos points added below.
                                        curFileData.LocusList[m].PosList[i].PosList[j].DisToOtherLocus_postype = DisToOtherLocus_PosType.OldPos;
                                        // A point's LineDis is used as the length of the segment
                                        // from it to the next point. Only segments longer than 0.5
                                        // are split.
                                        if (curFileData.LocusList[m].PosList[i].PosList[j].LineDis > 0.5)
                                        {
                                            double xifendis = 0.4;
                                            LocusPos p1 = curFileData.LocusList[m].PosList[i].PosList[j];
                                            LocusPos p2 = curFileData.LocusList[m].PosList[i].PosList[j + 1];
                                            double l = p1.LineDis;
                                            // Points are placed every xifendis (0.4) along the
                                            // segment, stopping more than 0.5 short of p2. For
                                            // example, with l = 2.0 the loop runs while k * 0.4 <
                                            // 1.5, so k = 1, 2 and 3 insert points at 0.4, 0.8 and
                                            // 1.2, and k = 4 (1.6) stops.
                                            for (int k = 1; k * xifendis < l - 0.5; k++)
                                            {
                                                double x1 = p1.Pos.X;
                                                double y1 = p1.Pos.Y;
                                                double x2 = p2.Pos.X;
                                                double y2 = p2.Pos.Y;
                                                // Each new point lies at the fraction xifendis * k /
                                                // l along the vector from p1 to p2. The new point
                                                // copies p1's AbsCorner and has RelCorner set to 0.
                                                double tmp_x = x1 + (x2 - x1) * xifendis * k / l;
                                                double tmp_y = y1 + (y2 - y1) * xifendis * k / l;
                                                LocusPos tpos = new LocusPos();
                                                tpos.AbsCorner = p1.AbsCorner;
                                                tpos.RelCorner = 0;
                                                tpos.Pos.X = tmp_x;
                                                tpos.Pos.Y = tmp_y;
                                                tpos.DisToOtherLocus_postype = DisToOtherLocus_PosType.XiFenPos;
                                                // p1.LineDis is overwritten with the distance to the
                                                // newest point, while l keeps the original length
                                                // that bounds the loop. After the example above,
                                                // p1.LineDis ends at 1.2.
                                                p1.LineDis = Dis(p1.Pos, tpos.Pos);
                                                curFileData.LocusList[m].PosList[i].PosList.Insert(j + 1, tpos);
                                                // Moving j onto the inserted point means the next
                                                // insert goes after it. After the k loop, the outer
                                                // j++ lands on p2, so the new points are not split
                                                // again.
                                                j++;
                                            }
                                        }
                                    }


                                }
                                // Locus n gets the same reset and subdivision, so both loci of the
                                // pair have dense points before DealJianJiaoCut runs.
                                for (int i = 0; i < curFileData.LocusList[n].PosList.Count; i++)
                                {
                                    if (curFileData.LocusList[n].PosList[i].PosList.Count > 0)
                                        curFileData.LocusList[n].PosList[i].PosList[curFileData.LocusList[n].PosList[i].PosList.Count - 1].isMinDisPoint = false;
                                    for (int j = 0; j < curFileData.LocusList[n].PosList[i].PosList.Count - 1; j++)
                                    {
                                        curFileData.LocusList[n].PosList[i].PosList[j].PosID = (j + 1);
                                        curFileData.LocusList[n].PosList[i].PosList[j].isMinDisPoint = false;
                                        curFileData.LocusList[n].PosList[i].PosList[j].DisToOtherLocus_postype = DisToOtherLocus_PosType.OldPos;
                                        if (curFileData.LocusList[n].PosList[i].PosList[j].LineDis > 0.5)
                                        {
                                            double xifendis = 0.4;
                                            LocusPos p1 = curFileData.LocusList[n].PosList[i].PosList[j];
                                            LocusPos p2 = curFileData.LocusList[n].PosList[i].PosList[j + 1];
                                            double l = p1.LineDis;
                                            for (int k = 1; k * xifendis < l - 0.5; k++)
                                            {
                                                double x1 = p1.Pos.X;
                                                double y1 = p1.Pos.Y;
                                                double x2 = p2.Pos.X;
                                                double y2 = p2.Pos.Y;
                                                double tmp_x = x1 + (x2 - x1) * xifendis * k / l;
                                                double tmp_y = y1 + (y2 - y1) * xifendis * k / l;
                                                LocusPos tpos = new LocusPos();
                                                tpos.AbsCorner = p1.AbsCorner;
                                                tpos.RelCorner = 0;
                                                tpos.Pos.X = tmp_x;
                                                tpos.Pos.Y = tmp_y;
                                                tpos.DisToOtherLocus_postype = DisToOtherLocus_PosType.XiFenPos;
                                                p1.LineDis = Dis(p1.Pos, tpos.Pos);
                                                curFileData.LocusList[n].PosList[i].PosList.Insert(j + 1, tpos);
                                                j++;
                                            }
                                        }
                                    }


                                }
                                #region 判断切开位置
                                // DealJianJiaoCut receives the file, the earlier locus n, the
                                // later locus m and the index m. A true result marks the run as
                                // changed and starts removal of the temporary subdivision points
                                // from both loci.
                                if (DealJianJiaoCut(curFileData, curFileData.LocusList[n], curFileData.LocusList[m], m))
                                {
                                    flag_liuchenggaibian = true;
                                    for (int i = 0; i < curFileData.LocusList[m].PosList.Count; i++)
                                    {

                                        for (int j = 0; j < curFileData.LocusList[m].PosList[i].PosList.Count; j++)
                                        {
                                            // Only interior XiFenPos points are removed; the first
                                            // and last points of each sub-list stay whatever their
                                            // type. Stepping j back after RemoveAt keeps the
                                            // element that slid into slot j from being skipped.
                                            if (j != 0 && j != curFileData.LocusList[m].PosList[i].PosList.Count - 1 && curFileData.LocusList[m].PosList[i].PosList[j].DisToOtherLocus_postype == DisToOtherLocus_PosType.XiFenPos)
                                            {
                                                curFileData.LocusList[m].PosList[i].PosList.RemoveAt(j);
                                                j--;
                                            }
                                        }


                                    }
                                    for (int i = 0; i < curFileData.LocusList[n].PosList.Count; i++)
                                    {

                                        for (int j = 0; j < curFileData.LocusList[n].PosList[i].PosList.Count; j++)
                                        {
                                            if (j != 0 && j != curFileData.LocusList[n].PosList[i].PosList.Count - 1 && curFileData.LocusList[n].PosList[i].PosList[j].DisToOtherLocus_postype == DisToOtherLocus_PosType.XiFenPos)
                                            {
                                                curFileData.LocusList[n].PosList[i].PosList.RemoveAt(j);
                                                j--;
                                            }
                                        }


                                    }
                                }
                                #endregion

                            }
                        }
                    }
                }

                //边界变化
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    // Corners are recomputed for every locus in the file, not only the chosen
                    // ones.
                    Helper.GetCorner(curFileData, i);
                }
                // A changed run sets ChangeNote and, when isNote is set, calls TransHisSubmit to
                // close the step opened by the earlier CopyFileData.
                if (flag_liuchenggaibian && !flag_cancel)
                {
                    ChangeNote = true;
                    if (isNote) TransHisSubmit();
                }
                else if (!flag_liuchenggaibian && !flag_cancel)
                {
                    // When no pair was cut, a modal MessageBoxMy shows Language.DeleteRepeatLine,
                    // and the method waits until it is closed.
                    MessageBoxMy msgBox = new MessageBoxMy();
                    msgBox.ShowText = Language.DeleteRepeatLine;
                    msgBox.ReCalFormSize(true, false, false);
                    msgBox.ShowDialog();
                }
                // Setting DealStop back to true marks the run as finished, which lets RefreshShow
                // draw again.
                ShowMsg_DealDataClass.DealStop = true;
            }
        }
        #endregion

        #region 识别轨迹间内部线
        /// <summary>
        /// 识别轨迹间内部线
        /// </summary>
        public void ShiBieNeiBuXian(bool isNote)
        {
            lock (FileDataLock)
            {
                // This pass works on each locus alone, so a single chosen locus is enough.
                if (LocusChoosedNum < 1) return;
                ShowMsg_DealDataClass.DealStop = false;
                bool flag_liuchenggaibian = false;
                #region 提交本次修改
                if (isNote) CopyFileData(curFileData, ref curFileData_Buf);
                #endregion
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    #region 进度显示
                    ShowMsg_DealDataClass.DealName = Language.New_CurOpr_ShiBieNeiBuXian;
                    ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + (i + 1).ToString() + "    " + Language.New_Msg_Total + curFileData.LocusList.Count.ToString();
                    #endregion
                    // Cancelling returns at once. Swaps already made stay in curFileData, and no
                    // corner refresh or history step is done.
                    if (ShowMsg_DealDataClass.DealStop) return;
                    //选中了该轨迹
                    if (curFileData.LocusList[i].Choosed)
                    {
                        // ReCalBRect runs before the comparison, which reads the B_Rect of each
                        // sub-list.
                        ReCalBRect(curFileData.LocusList[i]);
                        // With fewer than two sub-lists there is nothing to reorder.
                        if (curFileData.LocusList[i].PosList.Count < 2) continue;
                        // maxindex moves to sub-list j only if j is at least as tall and at least
                        // as wide as the current pick, and ties go to the later index. For
                        // example, with sizes 10x10, 20x5 and 5x20, neither later entry wins on
                        // both measures, so index 0 stays.
                        int maxindex = 0;
                        for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                        {
                            if (j == 0) maxindex = 0;
                            else
                            {
                                if (curFileData.LocusList[i].PosList[j].B_Rect.Height >= curFileData.LocusList[i].PosList[maxindex].B_Rect.Height && curFileData.LocusList[i].PosList[j].B_Rect.Width >= curFileData.LocusList[i].PosList[maxindex].B_Rect.Width)
                                {
                                    maxindex = j;
                                }
                            }
                        }
                        // The picked sub-list is moved to the end by swapping it with the last
                        // one, and no other entries move. For example, with three sub-lists and
                        // maxindex 0, the order [0,1,2] becomes [2,1,0].
                        if (maxindex != curFileData.LocusList[i].PosList.Count - 1)
                        {
                            OnePosList t = new OnePosList();
                            t = curFileData.LocusList[i].PosList[curFileData.LocusList[i].PosList.Count - 1];
                            curFileData.LocusList[i].PosList[curFileData.LocusList[i].PosList.Count - 1] = curFileData.LocusList[i].PosList[maxindex];
                            curFileData.LocusList[i].PosList[maxindex] = t;
                            // Only a real swap counts as a change, so a locus whose largest
                            // sub-list is already last leaves the flag unchanged.
                            flag_liuchenggaibian = true;

                        }


                    }
                }
                //边界变化
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    Helper.GetCorner(curFileData, i);
                }
                // Unlike the cut passes, this method shows no message when nothing was reordered.
                if (flag_liuchenggaibian)
                {
                    ChangeNote = true;
                    if (isNote) TransHisSubmit();
                }
                ShowMsg_DealDataClass.DealStop = true;

            }
        }
        #endregion

        #region 曲线之间避内圈滤套线
        /// <summary>
        /// When thread is true, quchongthread is started on a new Thread and this call returns at
        /// once. isNote is not passed on, and the thread version calls CopyFileData and
        /// TransHisSubmit unconditionally.
        /// </summary>
        public void CalAvoidRepeatCut(bool isNote, bool thread)
        {

            if (thread)
            {
                Thread qcthread = new Thread(quchongthread);
                qcthread.Start();
            }
            else
            {
                // The synchronous path does all its work under FileDataLock.
                lock (FileDataLock)
                {
                    #region 说明
                    //这个方法会把被切除的线从路径中移除，若一条线被切后，还要和其他线进行避让，默认都是把属性线（几线模式）放在重线模式的前面，
                    //否则后一次的切法会把路径切断，先切重线，再切几线模式，结果没问题，只是可能会出现布局错误
                    #endregion
                    if (LocusChoosedNum < 2) return;
                    // The chosen count is taken once at the start, for the "n of Choosedcount"
                    // progress text.
                    int Choosedcount = LocusChoosedNum;
                    int n = 0;
                    #region 进度显示
                    // Dealing stays true for the whole run and is cleared together with DealStop
                    // at the end of the method.
                    ShowMsg_DealDataClass.Dealing = true;
                    ShowMsg_DealDataClass.DealStop = false;
                    ShowMsg_DealDataClass.DealName = Language.New_CurOpr_QuChong;
                    ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + n.ToString() + "    " + Language.New_Msg_Total + Choosedcount.ToString();
                    #endregion
                    bool isShakeoff = false;
                    bool flag_cancel = false;
                    #region 提交本次修改
                    if (isNote) CopyFileData(curFileData, ref curFileData_Buf);
                    #endregion
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        #region 进度显示
                        ShowMsg_DealDataClass.DealName = Language.New_CurOpr_QuChong;
                        // For chosen loci this text is replaced a few lines later by the
                        // chosen-locus counter. The display shows i + 1 of all loci while unchosen
                        // loci are passed over.
                        ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + (i + 1).ToString() + "    " + Language.New_Msg_Total + curFileData.LocusList.Count.ToString();
                        #endregion
                        // Cancelling returns straight away. Loci already processed keep their
                        // edits, and no corner refresh or history step follows.
                        if (ShowMsg_DealDataClass.DealStop) return;
                        // Progress goes from 10 up to just under 50. For example, with 5 loci and
                        // i = 2 the bar shows 10 + 40 * 2 / 5 = 26.
                        AutoYouHuaJinDuTiao = (int)(10 + 40 * ((double)i / (double)curFileData.LocusList.Count));
                        if (jindutiao != null) jindutiao(AutoYouHuaJinDuTiao);
                        if (flag_cancel)
                        {
                            break;
                        }
                        //选中了该轨迹
                        if (curFileData.LocusList[i].Choosed)
                        {
                            n++;
                            ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + n.ToString() + "    " + Language.New_Msg_Total + Choosedcount.ToString();
                            // Only earlier loci are paired with locus i, so each chosen pair meets
                            // once. Pairs whose horizontal gap on either side exceeds
                            // MacBedHeigth_X are skipped before any renumbering.
                            for (int j = 0; j < i; j++)
                            {
                                //选中了该轨迹
                                if (curFileData.LocusList[j].Choosed && j != i)
                                {
                                    //判断左右位置
                                    if (Math.Abs(curFileData.LocusList[i].B_Rect.MaxX - curFileData.LocusList[j].B_Rect.MinX) > MachineParaList.MacBedHeigth_X
                                        || Math.Abs(curFileData.LocusList[i].B_Rect.MinX - curFileData.LocusList[j].B_Rect.MaxX) > MachineParaList.MacBedHeigth_X) continue;

                                    // Both loci are renumbered with a 1-based PosID per sub-list
                                    // for every pair. This way each DealRepeatCut call sees
                                    // numbering that matches the lists as they stand after earlier
                                    // pairs.
                                    for (int thej = 0; thej < curFileData.LocusList[i].PosList.Count; thej++)
                                    {
                                        for (int lk = 0; lk < curFileData.LocusList[i].PosList[thej].PosList.Count; lk++)
                                        {
                                            curFileData.LocusList[i].PosList[thej].PosList[lk].PosID = lk + 1;
                                        }
                                    }
                                    for (int thej = 0; thej < curFileData.LocusList[j].PosList.Count; thej++)
                                    {
                                        for (int lk = 0; lk < curFileData.LocusList[j].PosList[thej].PosList.Count; lk++)
                                        {
                                            curFileData.LocusList[j].PosList[thej].PosList[lk].PosID = lk + 1;
                                        }
                                    }
                                    #region 曲线避让曲线
                                    // DealRepeatCut receives the file, the index i, the earlier
                                    // locus j and the later locus i. Any true result marks the run
                                    // as changed; this loop itself does not alter LocusList.
                                    if (DealRepeatCut(curFileData, i, curFileData.LocusList[j], curFileData.LocusList[i]))
                                    {
                                        isShakeoff = true;
                                    }
                                    #endregion
                                }
                            }
                        }
                    }

                    //边界变化
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        // Corners are refreshed for every locus, chosen or not, before the history
                        // step.
                        Helper.GetCorner(curFileData, i);
                    }
                    // A changed run records history only if isNote is set. An unchanged run shows
                    // the DeleteRepeatLine message instead.
                    if (isShakeoff && !flag_cancel)
                    {
                        ChangeNote = true;
                        if (isNote) TransHisSubmit();
                    }
                    else if (!isShakeoff && !flag_cancel)
                    {
                        MessageBoxMy msgBox = new MessageBoxMy();
                        msgBox.ShowText = Language.DeleteRepeatLine;
                        msgBox.ReCalFormSize(true, false, false);
                        msgBox.ShowDialog();
                    }

                }
                // These resets run after the lock is released and mark the run as finished for the
                // progress display and for RefreshShow.
                ShowMsg_DealDataClass.Dealing = false;
                ShowMsg_DealDataClass.DealStop = true;
            }

        }
        #endregion


        #region 曲线之间避内圈滤套线---合并
        /// <summary>
        /// Follows the same flow as CalAvoidRepeatCut, but calls DealRepeatCut_HeYingMode, and each
        /// true result deletes the later locus of the pair. The threaded form runs
        /// quchongthread_HeYingMode.
        /// </summary>
        public void CalAvoidRepeatCut_HeBing(bool isNote, bool thread)
        {

            if (thread)
            {
                Thread qcthread = new Thread(quchongthread_HeYingMode);
                qcthread.Start();
            }
            else
            {
                lock (FileDataLock)
                {
                    #region 说明
                    //这个方法会把被切除的线从路径中移除，若一条线被切后，还要和其他线进行避让，默认都是把属性线（几线模式）放在重线模式的前面，
                    //否则后一次的切法会把路径切断，先切重线，再切几线模式，结果没问题，只是可能会出现布局错误
                    #endregion
                    if (LocusChoosedNum < 2) return;
                    // The chosen count is fixed here and is not lowered when loci are deleted
                    // below, so the counter may not reach it.
                    int Choosedcount = LocusChoosedNum;
                    int n = 0;
                    #region 进度显示
                    ShowMsg_DealDataClass.Dealing = true;
                    ShowMsg_DealDataClass.DealStop = false;
                    ShowMsg_DealDataClass.DealName = Language.New_CurOpr_QuChong;
                    ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + n.ToString() + "    " + Language.New_Msg_Total + Choosedcount.ToString();
                    #endregion
                    bool isShakeoff = false;
                    bool flag_cancel = false;
                    #region 提交本次修改
                    if (isNote) CopyFileData(curFileData, ref curFileData_Buf);
                    #endregion
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        #region 进度显示
                        ShowMsg_DealDataClass.DealName = Language.New_CurOpr_QuChong;
                        ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + (i + 1).ToString() + "    " + Language.New_Msg_Total + curFileData.LocusList.Count.ToString();
                        #endregion
                        if (ShowMsg_DealDataClass.DealStop) return;
                        // Uses the same 10 to 50 progress scale as CalAvoidRepeatCut.
                        AutoYouHuaJinDuTiao = (int)(10 + 40 * ((double)i / (double)curFileData.LocusList.Count));
                        if (jindutiao != null) jindutiao(AutoYouHuaJinDuTiao);
                        if (flag_cancel)
                        {
                            break;
                        }
                        //选中了该轨迹
                        if (curFileData.LocusList[i].Choosed)
                        {
                            n++;
                            ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + n.ToString() + "    " + Language.New_Msg_Total + Choosedcount.ToString();
                            for (int j = 0; j < i; j++)
                            {
                                //选中了该轨迹
                                if (curFileData.LocusList[j].Choosed && j != i)
                                {
                                    //判断左右位置
                                    if (Math.Abs(curFileData.LocusList[i].B_Rect.MaxX - curFileData.LocusList[j].B_Rect.MinX) > MachineParaList.MacBedHeigth_X
                                        || Math.Abs(curFileData.LocusList[i].B_Rect.MinX - curFileData.LocusList[j].B_Rect.MaxX) > MachineParaList.MacBedHeigth_X) continue;

                                    for (int thej = 0; thej < curFileData.LocusList[i].PosList.Count; thej++)
                                    {
                                        for (int lk = 0; lk < curFileData.LocusList[i].PosList[thej].PosList.Count; lk++)
                                        {
                                            curFileData.LocusList[i].PosList[thej].PosList[lk].PosID = lk + 1;
                                        }
                                    }
                                    for (int thej = 0; thej < curFileData.LocusList[j].PosList.Count; thej++)
                                    {
                                        for (int lk = 0; lk < curFileData.LocusList[j].PosList[thej].PosList.Count; lk++)
                                        {
                                            curFileData.LocusList[j].PosList[thej].PosList[lk].PosID = lk + 1;
                                        }
                                    }
                                    #region 曲线避让曲线
                                    // The arguments match DealRepeatCut: the file, the index i,
                                    // the earlier locus j and the later locus i.
                                    if (DealRepeatCut_HeYingMode(curFileData, i, curFileData.LocusList[j], curFileData.LocusList[i]))
                                    {
                                        // On a true result the later locus is removed. Stepping i
                                        // back makes the outer i++ land on the locus that moved
                                        // into its slot; for example, removing index 4 leaves i =
                                        // 3, and the next outer pass checks the new index 4.
                                        curFileData.LocusList.RemoveAt(i);
                                        i--;
                                        // The file's overall bounding rectangle is recomputed
                                        // right after the removal, since it may have depended on
                                        // the removed locus.
                                        CaculateHelper.GetBoundRect(curFileData);
                                        isShakeoff = true;
                                    }
                                    #endregion
                                }
                            }
                        }
                    }

                    //边界变化
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        // Corners are refreshed for the loci that remain after any removals.
                        Helper.GetCorner(curFileData, i);
                    }
                    if (isShakeoff && !flag_cancel)
                    {
                        ChangeNote = true;
                        if (isNote) TransHisSubmit();
                    }
                    else if (!isShakeoff && !flag_cancel)
                    {
                        MessageBoxMy msgBox = new MessageBoxMy();
                        msgBox.ShowText = Language.DeleteRepeatLine;
                        msgBox.ReCalFormSize(true, false, false);
                        msgBox.ShowDialog();
                    }

                }
                ShowMsg_DealDataClass.Dealing = false;
                ShowMsg_DealDataClass.DealStop = true;
            }

        }
        #endregion

        #region 曲线之间避内圈滤套线--- 线程模式
        /// <summary>
        /// Runs on the worker thread started by CalAvoidRepeatCut. It repeats the synchronous pass
        /// but always calls CopyFileData and TransHisSubmit, and it updates only the progress text,
        /// not the progress bar.
        /// </summary>
        private void quchongthread()
        {
            // The same two-locus minimum is checked again, since this runs apart from the caller's
            // check.
            if (LocusChoosedNum < 2) return;
            int Choosedcount = LocusChoosedNum;
            int n = 0;
            #region 进度显示
            ShowMsg_DealDataClass.Dealing = true;
            ShowMsg_DealDataClass.DealStop = false;
            ShowMsg_DealDataClass.DealName = Language.New_CurOpr_QuChong;
            ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + n.ToString() + "    " + Language.New_Msg_Total + Choosedcount.ToString();
            #endregion
            bool isShakeoff = false;
            bool flag_cancel = false;
            #region 提交本次修改
            CopyFileData(curFileData, ref curFileData_Buf);
            #endregion
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                //选中了该轨迹
                if (curFileData.LocusList[i].Choosed)
                {
                    n++;
                    ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + n.ToString() + "    " + Language.New_Msg_Total + Choosedcount.ToString();
                    // Application.DoEvents is called once per chosen locus, just before the cancel
                    // check.
                    Application.DoEvents();
                    if (ShowMsg_DealDataClass.DealStop) return;
                    for (int j = 0; j < i; j++)
                    {
                        // Cancel is also checked for every earlier locus j, so a stop request
                        // takes effect between pairs as well as between loci.
                        if (ShowMsg_DealDataClass.DealStop) return;
                        //选中了该轨迹
                        if (curFileData.LocusList[j].Choosed && j != i)
                        {
                            //判断左右位置
                            if (Math.Abs(curFileData.LocusList[i].B_Rect.MaxX - curFileData.LocusList[j].B_Rect.MinX) > MachineParaList.MacBedHeigth_X
                                || Math.Abs(curFileData.LocusList[i].B_Rect.MinX - curFileData.LocusList[j].B_Rect.MaxX) > MachineParaList.MacBedHeigth_X) continue;
                            for (int thej = 0; thej < curFileData.LocusList[i].PosList.Count; thej++)
                            {
                                for (int lk = 0; lk < curFileData.LocusList[i].PosList[thej].PosList.Count; lk++)
                                {
                                    curFileData.LocusList[i].PosList[thej].PosList[lk].PosID = lk + 1;
                                }
                            }
                            for (int thej = 0; thej < curFileData.LocusList[j].PosList.Count; thej++)
                            {
                                for (int lk = 0; lk < curFileData.LocusList[j].PosList[thej].PosList.Count; lk++)
                                {
                                    curFileData.LocusList[j].PosList[thej].PosList[lk].PosID = lk + 1;
                                }
                            }
                            #region 曲线避让曲线
                            if (DealRepeatCut(curFileData, i, curFileData.LocusList[j], curFileData.LocusList[i]))
                            {
                                isShakeoff = true;
                            }
                            #endregion
                        }
                    }
                }
            }
            // A cancel that arrives after the pair loop still skips the corner refresh and the
            // history step.
            if (ShowMsg_DealDataClass.DealStop) return;
            //边界变化
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                // The corner loop checks the cancel flag per locus as well.
                if (ShowMsg_DealDataClass.DealStop) return;
                Helper.GetCorner(curFileData, i);
            }
            // When nothing was cut, the DeleteRepeatLine message is shown; otherwise ChangeNote is
            // set and the history step follows.
            if (isShakeoff && !flag_cancel)
            {
                ChangeNote = true;
                TransHisSubmit();
            }
            else if (!isShakeoff && !flag_cancel)
            {
                MessageBoxMy msgBox = new MessageBoxMy();
                msgBox.ShowText = Language.DeleteRepeatLine;
                msgBox.ReCalFormSize(true, false, false);
                msgBox.ShowDialog();
            }
            ShowMsg_DealDataClass.Dealing = false;
            ShowMsg_DealDataClass.DealStop = true;
        }
        #endregion

        #region 曲线之间避内圈滤套线--- 线程模式---合并
        /// <summary>
        /// The threaded counterpart of CalAvoidRepeatCut_HeBing: a true result from
        /// DealRepeatCut_HeYingMode removes locus i, and history is always recorded when something
        /// changed.
        /// </summary>
        private void quchongthread_HeYingMode()
        {
            if (LocusChoosedNum < 2) return;
            int Choosedcount = LocusChoosedNum;
            int n = 0;
            #region 进度显示
            ShowMsg_DealDataClass.Dealing = true;
            ShowMsg_DealDataClass.DealStop = false;
            ShowMsg_DealDataClass.DealName = Language.New_CurOpr_QuChong;
            ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + n.ToString() + "    " + Language.New_Msg_Total + Choosedcount.ToString();
            #endregion
            bool isShakeoff = false;
            bool flag_cancel = false;
            #region 提交本次修改
            CopyFileData(curFileData, ref curFileData_Buf);
            #endregion
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                //选中了该轨迹
                if (curFileData.LocusList[i].Choosed)
                {
                    n++;
                    ShowMsg_DealDataClass.DealJinDu = Language.New_Msg_Opring + n.ToString() + "    " + Language.New_Msg_Total + Choosedcount.ToString();
                    // DoEvents and the cancel check run once per chosen locus, as in
                    // quchongthread.
                    Application.DoEvents();
                    if (ShowMsg_DealDataClass.DealStop) return;
                    for (int j = 0; j < i; j++)
                    {
                        if (ShowMsg_DealDataClass.DealStop) return;
                        //选中了该轨迹
                        if (curFileData.LocusList[j].Choosed && j != i)
                        {
                            //判断左右位置
                            if (Math.Abs(curFileData.LocusList[i].B_Rect.MaxX - curFileData.LocusList[j].B_Rect.MinX) > MachineParaList.MacBedHeigth_X
                                || Math.Abs(curFileData.LocusList[i].B_Rect.MinX - curFileData.LocusList[j].B_Rect.MaxX) > MachineParaList.MacBedHeigth_X) continue;
                            for (int thej = 0; thej < curFileData.LocusList[i].PosList.Count; thej++)
                            {
                                for (int lk = 0; lk < curFileData.LocusList[i].PosList[thej].PosList.Count; lk++)
                                {
                                    curFileData.LocusList[i].PosList[thej].PosList[lk].PosID = lk + 1;
                                }
                            }
                            for (int thej = 0; thej < curFileData.LocusList[j].PosList.Count; thej++)
                            {
                                for (int lk = 0; lk < curFileData.LocusList[j].PosList[thej].PosList.Count; lk++)
                                {
                                    curFileData.LocusList[j].PosList[thej].PosList[lk].PosID = lk + 1;
                                }
                            }
                            #region 曲线避让曲线
                            if (DealRepeatCut_HeYingMode(curFileData, i, curFileData.LocusList[j], curFileData.LocusList[i]))
                            {
                                // The removal and the i-- step work as in
                                // CalAvoidRepeatCut_HeBing, so the outer i++ reaches the locus
                                // that moved into the freed slot.
                                curFileData.LocusList.RemoveAt(i);
                                i--;
                                CaculateHelper.GetBoundRect(curFileData);
                                isShakeoff = true;
                            }
                            #endregion
                        }
                    }
                }
            }
            if (ShowMsg_DealDataClass.DealStop) return;
            //边界变化
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (ShowMsg_DealDataClass.DealStop) return;
                Helper.GetCorner(curFileData, i);
            }
            // The bounding rectangle is computed once more after the corner refresh. Unlike
            // quchongthread, no message is shown when nothing was removed.
            CaculateHelper.GetBoundRect(curFileData);
            if (isShakeoff && !flag_cancel)
            {
                ChangeNote = true;
                TransHisSubmit();
            }
            ShowMsg_DealDataClass.Dealing = false;
            ShowMsg_DealDataClass.DealStop = true;
        }
        #endregion

        #region 曲线之间避弓田线
        /// <summary>
        /// 曲线之间避弓田线
        /// </summary>
        public void CalAvoidRepeatCut_All()
        {
            // This pass always calls CopyFileData and TransHisSubmit, and reports neither progress
            // nor cancel state.
            lock (FileDataLock)
            {
                // Needs at least two chosen loci, since it works on pairs.
                if (LocusChoosedNum < 2) return;
                bool isShakeoff = false;
                bool flag_cancel = false;
                #region 提交本次修改
                CopyFileData(curFileData, ref curFileData_Buf);
                #endregion
                // With the bound Count - 1, the last locus in the list is not taken as i. For
                // example, with 4 loci, i runs over 0, 1 and 2.
                for (int i = 0; i < curFileData.LocusList.Count - 1; i++)
                {
                    #region overlap
                    if (flag_cancel)
                    {
                        break;
                    }
                    #endregion
                    //选中了该轨迹
                    if (curFileData.LocusList[i].Choosed)
                    {
                        // Unlike the other passes, j covers all loci, so each pair is tried in
                        // both orders. The extra i < Count test keeps i inside the list.
                        for (int j = 0; j < curFileData.LocusList.Count && i < curFileData.LocusList.Count; j++)
                        {
                            //选中了该轨迹
                            if (curFileData.LocusList[j].Choosed && j != i)
                            {
                                //判断左右位置
                                if (Math.Abs(curFileData.LocusList[i].B_Rect.MaxX - curFileData.LocusList[j].B_Rect.MinX) > MachineParaList.MacBedHeigth_X
                                    || Math.Abs(curFileData.LocusList[i].B_Rect.MinX - curFileData.LocusList[j].B_Rect.MaxX) > MachineParaList.MacBedHeigth_X)
                                {
                                    // Pairs whose horizontal gap on either side exceeds
                                    // MacBedHeigth_X are skipped, as in the other passes.
                                    continue;
                                }

                                // Both loci get a fresh 1-based PosID per sub-list before every
                                // DealRepeatCut_All call.
                                for (int thej = 0; thej < curFileData.LocusList[i].PosList.Count; thej++)
                                {
                                    for (int lk = 0; lk < curFileData.LocusList[i].PosList[thej].PosList.Count; lk++)
                                    {
                                        curFileData.LocusList[i].PosList[thej].PosList[lk].PosID = lk + 1;
                                    }
                                }
                                for (int thej = 0; thej < curFileData.LocusList[j].PosList.Count; thej++)
                                {
                                    for (int lk = 0; lk < curFileData.LocusList[j].PosList[thej].PosList.Count; lk++)
                                    {
                                        curFileData.LocusList[j].PosList[thej].PosList[lk].PosID = lk + 1;
                                    }
                                }
                                // DealRepeatCut_All takes the other locus j first and locus i
                                // second.
                                if (DealRepeatCut_All(curFileData.LocusList[j], curFileData.LocusList[i]))
                                {
                                    isShakeoff = true;
                                    // After a true result, i-- and break restart the same i
                                    // against every j from 0. For example, a hit at i = 2 sets i
                                    // to 1, the outer i++ brings it back to 2, and j starts over;
                                    // i moves on only when no j returns true.
                                    i--;
                                    break;
                                }
                            }
                        }
                    }
                }

                //边界变化
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    Helper.GetCorner(curFileData, i);
                }
                if (isShakeoff && !flag_cancel)
                {
                    ChangeNote = true;
                    TransHisSubmit();
                }
                else if (!isShakeoff && !flag_cancel)
                {
                    // Here a plain MessageBox.Show is used for the unchanged case instead of
                    // MessageBoxMy.
                    MessageBox.Show(Language.DeleteRepeatLine);
                }
            }

        }

        #endregion


        /// <summary>
        /// Sets the measure mode and clears curMeatureDisTask before calling MeasureDisTask_Run(0,
        /// 0), so the run starts from the Non task.
        /// </summary>
        public void MeasureDis()
        {
            curOperMode = CurrentOperMode.Mode_MeasureDis;
            curMeatureDisTask = MeatureDisTask.Non;
            MeasureDisTask_Run(0, 0);
        }

        #region 设置无效线段
        public void NonLocus_Start()
        {
            //清空之前选择的任务
            curOperMode = CurrentOperMode.Mode_NonLocus;
            // The mode is switched first, then all choices are cleared, so this mode starts with
            // nothing chosen.
            CancelChoose_All();//取消选择
        }

        /// <summary>
        /// Toggles IsNonLocus on every locus whose outline contains the clicked point. Each hit
        /// gets its own CopyFileData and TransHisSubmit, so overlapping loci each change and each
        /// create a separate history step.
        /// </summary>
        public void NonLocus(int clickX_screen, int clickY_screen)
        {
            if (curFileData != null)
            {
                // Negative screen coordinates are ignored.
                if (clickX_screen < 0 || clickY_screen < 0) return;
                //判断有无与这个线段相交
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    // The click is converted to user coordinates with ScreenToUser_XPos and
                    // ScreenToUser_YPos before ClickInPolygon tests it against locus i.
                    bool flag_break = ClickInPolygon(curFileData.LocusList[i], ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                    //判断是否与多边形相交
                    if (flag_break)
                    {
                        // CopyFileData is called for each hit, just before that locus's flag is
                        // toggled.
                        CopyFileData(curFileData, ref curFileData_Buf);
                        if (curFileData.LocusList[i].IsNonLocus) curFileData.LocusList[i].IsNonLocus = false;
                        else curFileData.LocusList[i].IsNonLocus = true;
                        ChangeNote = true;
                        TransHisSubmit();
                    }
                }
            }
        }
        #endregion

        #region 设置模拟线段
        /// <summary>
        /// 设置模拟线段
        /// </summary>
        public void MoNiLocus(int clickX_screen, int clickY_screen)
        {
            // Toggles IsMoNiLocus on the clicked locus. Turning it on clears the flag on every
            // other locus, so afterwards only that one locus carries it.
            if (curFileData != null)
            {
                // Negative screen coordinates are ignored, as in NonLocus.
                if (clickX_screen < 0 || clickY_screen < 0) return;
                //判断有无与这个线段相交
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    bool flag_break = ClickInPolygon(curFileData.LocusList[i], ScreenToUser_XPos(clickX_screen), ScreenToUser_YPos(clickY_screen));
                    //判断是否与多边形相交
                    if (flag_break)
                    {
                        // The scan stops at the first point whose Pointtype is not Locuspos. Both
                        // loops break, so only one such point is needed.
                        bool thisLocusIsNotAllNormalType = false;
                        for (int a = 0; a < curFileData.LocusList[i].PosList.Count; a++)
                        {
                            for (int b = 0; b < curFileData.LocusList[i].PosList[a].PosList.Count; b++)
                            {
                                if (curFileData.LocusList[i].PosList[a].PosList[b].Pointtype != PointType.Locuspos)
                                {
                                    thisLocusIsNotAllNormalType = true;
                                    break;
                                }
                            }
                            if (thisLocusIsNotAllNormalType)
                            {
                                break;
                            }
                        }
                        // A locus made only of Locuspos points is refused. The return leaves the
                        // whole method, so loci later in the list are not tested for this click.
                        if (!thisLocusIsNotAllNormalType)
                        {
                            CurShowMsg = ShowMsgEnum.CannotMoNi;
                            return;
                        }
                        CopyFileData(curFileData, ref curFileData_Buf);
                        if (curFileData.LocusList[i].IsMoNiLocus) curFileData.LocusList[i].IsMoNiLocus = false;
                        else
                        {
                            // Only turning the flag on clears it elsewhere; turning it off leaves
                            // the other loci as they are.
                            curFileData.LocusList[i].IsMoNiLocus = true;
                            for (int k = 0; k < curFileData.LocusList.Count; k++)
                            {
                                if (k == i) continue;
                                curFileData.LocusList[k].IsMoNiLocus = false;
                            }
                        }
                        ChangeNote = true;
                        TransHisSubmit();
                    }
                }
            }
        }
        #endregion

        #region 对图形背景刷新显示
        public void RefreshShow()
        {
            #region 进度显示
            // While a processing run is active (DealStop false), RefreshShow returns without
            // drawing and does not wait for the lock.
            if (!ShowMsg_DealDataClass.DealStop) return;
            #endregion
            lock (FileDataLock)
            {
                if (Canvas != null)
                {
                    // The rectangle is cast to int, which truncates toward zero, and then the
                    // minimum corner is moved by 1. For example, MinX = 12.7 gives 11, and MinX =
                    // -3.2 gives -4.
                    if (curFileData != null)
                        DrawShow.DrawMachineLine((int)curFileData.B_Rect.MinX - 1, (int)curFileData.B_Rect.MinY - 1, (int)curFileData.B_Rect.MaxX, (int)curFileData.B_Rect.MaxY);
                    if (curFileData != null)
                    {
                        DrawShow.Draw();//画xy坐标
                        DrawShow.DrawBuf(curFileData.LocusList);
                        DrawShow.DrawBedLine(Canvas, curFileData);
                    }
                    // The selection rectangle is drawn only while m_drawRect is set, whether or
                    // not a file is loaded.
                    if (m_drawRect) DrawShow.DrawRect(m_rectStartX, m_rectStartY, m_rectEndX, m_rectEndY);//画矩形
                    DrawShow.DrawMode();
                    DrawShow.DrawTaskMsg();
                    DrawShow.DrawFileInfo();
                    DrawShow.DrawTask_OperExplain();
                }
            }
        }
        #endregion

        #region 镜像切割方向
        /// <summary>
        /// Reverses the point order of chosen loci and flips the CutDir of each reversed sub-list.
        /// CopyFileData is called up front, but history is recorded only if something was reversed.
        /// </summary>
        private void AntiCutDir()
        {
            lock (FileDataLock)
            {
                if (curFileData == null) return;
                OneLocus tpdl;

                bool flag = false;
                //提交本次修改
                CopyFileData(curFileData, ref curFileData_Buf);
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    //选中了該軌跡，則裡邊的線條反向
                    if (curFileData.LocusList[i].Choosed)
                    {
                        tpdl = curFileData.LocusList[i];
                        // Loci with more than one sub-list ask the user first. Loci with one
                        // sub-list are reversed without a prompt, and loci with none do not change
                        // the flag.
                        if (tpdl.PosList.Count > 1)
                        {
                            // The prompt is shown once for each chosen locus that has several
                            // sub-lists. Yes reverses one sub-list, No reverses all of them, and
                            // any other result leaves the locus alone.
                            DialogResult result;
                            MessageBoxMy msgBox = new MessageBoxMy();
                            msgBox.ShowText = Language.ChangeDerectionSelectedPart;
                            msgBox.ReCalFormSize(true, true, true);
                            result = msgBox.ShowDialog();
                            if (result == DialogResult.Yes)
                            {

                                for (int n = 0; n < tpdl.PosList.Count; n++)
                                {


                                    // The sub-list chosen for Yes is the one whose index equals
                                    // m_ChoosedPointNum[0].PartIndex. This same index is used for
                                    // every chosen locus that is prompted.
                                    if (n == m_ChoosedPointNum[0].PartIndex)
                                    {
                                        tpdl.PosList[n].PosList.Reverse();
                                        // Any CutDir other than CCW becomes CCW, and CCW becomes
                                        // CW.
                                        if (tpdl.PosList[n].CutDir == Direction.CCW) tpdl.PosList[n].CutDir = Direction.CW;
                                        else tpdl.PosList[n].CutDir = Direction.CCW;
                                    }
                                }
                                flag = true;
                            }
                            else if (result == DialogResult.No)
                            {

                                for (int n = 0; n < tpdl.PosList.Count; n++)
                                {
                                    tpdl.PosList[n].PosList.Reverse();
                                    if (tpdl.PosList[n].CutDir == Direction.CCW) tpdl.PosList[n].CutDir = Direction.CW;
                                    else tpdl.PosList[n].CutDir = Direction.CCW;
                                }
                                flag = true;
                            }
                        }
                        else
                        {
                            // With a single sub-list, the loop runs once and reverses it without a
                            // prompt.
                            for (int n = 0; n < tpdl.PosList.Count; n++)
                            {
                                tpdl.PosList[n].PosList.Reverse();
                                if (tpdl.PosList[n].CutDir == Direction.CCW) tpdl.PosList[n].CutDir = Direction.CW;
                                else tpdl.PosList[n].CutDir = Direction.CCW;
                                flag = true;
                            }
                        }
                    }
                }
                // ChangeNote and TransHisSubmit follow only if at least one sub-list was reversed,
                // for example not when every prompt was cancelled.
                if (flag)
                {
                    ChangeNote = true;
                    TransHisSubmit();
                }

            }
        }
        #endregion
        /// <summary>
        /// Public access to the control's screen-to-user X conversion.
        /// </summary>
        public double ScreenToUserX(int x)
        {
            return ScreenToUser_XPos(x);
        }
        /// <summary>
        /// Public access to the control's screen-to-user Y conversion.
        /// </summary>
        public double ScreenToUserY(int y)
        {
            return ScreenToUser_YPos(y);
        }

        #region 导入图形一个文件数据,dxf
        /// <summary>
        /// Loads a DXF file into curFileData under FileDataLock and returns whether the reader
        /// produced data.
        /// </summary>
        public bool GetDxfData(String FilePath)
        {
            lock (FileDataLock)
            {
                // Both the current data and the buffer are created if missing and then reset
                // before loading.
                if (curFileData == null) curFileData = new OneFileData();
                curFileData.Reset();
                if (curFileData_Buf == null) curFileData_Buf = new OneFileData();
                curFileData_Buf.Reset();


                // The reset object is replaced by the reader's result. If the reader returns null,
                // curFileData stays null and the method returns false, with the buffer left in its
                // reset state.
                curFileData = DxfFileReader.ReadDxfFile(FilePath);
                if (curFileData == null) return false;
                // IsInnerOuterline runs before CopyFileData, so the buffer is filled from data
                // that has already been through that step.
                IsInnerOuterline();//计算是否是外轮廓线（转动任务）
                CopyFileData(curFileData, ref curFileData_Buf);

                // SelfOverlap and WholeShow run after the buffer is filled, so changes made by
                // SelfOverlap are not in curFileData_Buf.
                SelfOverlap();
                WholeShow();
            }
            // True is returned after the lock is released, once loading and the display update
            // have finished.
            return true;
        }
        #endregion

    }
}
