/*
 * Keeps the shared state of the mark-editing control in static fields, chiefly curFileData, whose
 * LocusList holds loci (OneLocus), each locus holding parts (OnePosList) and each part holding
 * points (LocusPos), all with their own Choosed flags. Most public members are read-only queries
 * that walk this three-level tree and count or test the chosen loci, parts, points and poles,
 * returning -1, 0 or false when no file is loaded. ReCalBRect and ReReckonBrect rebuild cached
 * bounding rectangles from point coordinates, and ReMarkSerialNum closes the gap in serial numbers
 * left by a removed locus. The DealRepeatCut methods rewrite a locus's parts at points whose PosID
 * equals FenGeID, trimming them or copying points into new parts that are appended to the end of
 * the locus's PosList and then processed recursively. The view scale sits in a clamped property
 * from which the user-to-screen and screen-to-user factors are derived.
 */
using System;
using System.Linq;
using System.Drawing;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        //进度条改变的事件
        public DIChangeEventHander jindutiao;
        /// <summary>
        /// Besides zoom steps, DealRepeatCut_RemoveLine uses this value as the X or Y gap that a
        /// split point and the following non-contour point must exceed before a pulled-back point
        /// is placed between them.
        /// </summary>
        private const double ZOOMSCALE = 1.5;//每次缩放的比例
        private const double ZOOMSCALE_1 = 1.01;//每次缩放的比例缩小
        private const double ZOOMINRANGE = 4000000;//放大后达到的极限值
        private const double ZOOMOUTRANGE = 0.2;//缩小后达到的极限值
        public const int POINTCLICKDIS = 20;//点击点的半径范围
        private const int LINECLICKDIS = 20;//点击线的半径范围
        public const int ROTATELEASTKDIS = 15;//旋转的两次位置要相差的点的个数
 
        /// <summary>
        /// These three are static, so every MainCtrl instance reads and writes the same mode,
        /// progress and move type; CurOperMode and CurOperProgress expose the first two read-only.
        /// </summary>
        public static CurrentOperMode curOperMode;//当前机器处于的操作模式
        public static CurrentOperProgress curOperProgress;//当前的操作进度状态
        public static PieceMoveType curMoveType;//当前轮廓的移动方式

        //记录当前鼠标左键按下后再移动时生成矩形的起始点和结束点
        int m_rectStartX;
        int m_rectStartY;
        int m_rectEndX;
        int m_rectEndY;

        /// <summary>
        /// Static and shared by all instances; null means no file is open, which IsOpenFile reports
        /// and which makes most queries below return -1, 0 or false instead of walking LocusList.
        /// </summary>
        public static OneFileData curFileData;//当前的轮廓段的点数据
        public static OneFileData SplineFileData;//当前的样条线
        public static OneFileData curPltData;//当前副插-画图ＰＬＴ数据
        public static OneFileData curFileData_Buf;//当前缓存的点数据
        public static AllResidualCloth ResidualLines;//余料

        //原点在画布中的位置
        private static double m_transX=0;
        private static double m_transY=0;

        //放大a+倍后转为像素的比例转变因子
        private static double UserToScreen
        {
            // The inverse of the scale: at a scale of 2 this gives 0.5, and for scales stored
            // through the m_zoomInScale setter (0.001 to 500) the factor lies between 0.002 and
            // 1000.
            get
            {
                return 1.0 / m_zoomInScale;
            }
        }
        //像素转为放大ａ倍时的转变因子
        private static double ScreenToUser
        {
            get
            {
                // Returns the scale itself, so this factor is always the reciprocal of
                // UserToScreen.
                return m_zoomInScale;
            }
        }
        /// <summary>
        /// Reads and writes the zoomInScale field; the setter clamps the stored value, so assigning
        /// 0 or a negative value stores 0.001 and assigning 1000 stores 500, which keeps
        /// UserToScreen finite.
        /// </summary>
        private static double m_zoomInScale
        {
            get
            {
                return zoomInScale;
            }
            set
            {
                double tmp = value;
                if (tmp <= 0.001) tmp = 0.001;
                if (tmp >= 500.0) tmp = 500.0;
                zoomInScale = tmp;
            }
        }

        public static int FoldLastPosX;//折叠时上次记录到的鼠标的Ｘ坐标
        public static int FoldLastPosY;//折叠时上次记录到的鼠标的Y坐标

        public static int RotateLastPosX;//旋转时上次记录到的鼠标的Ｘ坐标
        public static int RotateLastPosY;//旋转时上次记录到的鼠标的Y坐标

     
        //多语言时的显示文字
        public static string Lang_Len = "长度：{DATA}";
        public static string Lang_LenX = "横宽：{DATA}";
        public static string Lang_LenY = "纵宽：{DATA}";
  

        //用于画图的形参
        public static Graphics Canvas;
        public static int PicBoxWidth;
        public static int PicBoxHeight;
        public static int MidX;
        public static int MidY;

        public static int MouseNowPosX;
        public static int MouseNowPosY;

        public int CutOrder;//第二，三，四轮廓的命令编号
        public int languagetype;//当前软件显示的语言类型
        //是否保存成功的标志
        string SaveFile_content1;
        string SaveFile_content2;
        string SaveFile_content3;
        string SaveFile_content4;
        string SaveFile_content5;
        bool SaveFile_isOk1;
        bool SaveFile_isOk2;
        bool SaveFile_isOk3;
        bool SaveFile_isOk4;
        bool SaveFile_isOk5;
        #region CMachine界面相关数据

        /// <summary>
        /// CanUndo and CanRedo pass straight through to the transHis history object and do not
        /// check whether a file is open.
        /// </summary>
        public bool CanUndo
        {
            get
            {
                return transHis.CanUndo;
            }
        }

        public bool CanRedo
        {
            get
            {
                return transHis.CanRedo;
            }
        }

        #endregion

        #region//界面模式1相关
        /// <summary>
        /// Fills the ref outputs from the first locus whose Choosed flag is set; it returns false
        /// only when no file is loaded, so a loaded file with no chosen locus still returns true.
        /// </summary>
        public bool Mode_Show_Piece_Info(ref int num, ref double chang, ref double kuan, ref int knifenum, ref int pointnum,
            ref int polenum)
        {
            if (curFileData == null) return false; 
            // When LocusList is empty the loop never runs, so the ref arguments keep whatever
            // values the caller passed in.
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (curFileData.LocusList[i].Choosed)
                {
                    num = curFileData.LocusList[i].SerialNum;
                    // Length and width are read from the locus's cached B_Rect, not from its
                    // points, so they reflect the last recomputation such as ReCalBRect; MinX 10
                    // and MaxX 60 give a length of 50.
                    chang = curFileData.LocusList[i].B_Rect.MaxX - curFileData.LocusList[i].B_Rect.MinX;
                    kuan = curFileData.LocusList[i].B_Rect.MaxY - curFileData.LocusList[i].B_Rect.MinY;
                    polenum = curFileData.LocusList[i].PolePosList.Count;
                    knifenum = 0;
                    pointnum = 0;
                    // pointnum counts every point of every part, and knifenum counts those that
                    // are not plain contour points, so parts of 3 and 2 points containing one
                    // ICutpos give 5 and 1.
                    for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                    {
                        for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                        {
                            pointnum++;
                            if (curFileData.LocusList[i].PosList[j].PosList[k].Pointtype != PointType.Locuspos)
                                knifenum++;
                        }
                    }
                    // Stops at the first chosen locus, so with several chosen only the first in
                    // list order is reported.
                    break;
                }
                else
                {
                    // Zeroing for each unchosen locus met before a chosen one leaves every output
                    // at 0 when nothing is chosen; a later chosen locus overwrites them.
                    num = 0;
                    chang = 0;
                    kuan = 0;
                    polenum = 0;
                    knifenum = 0;
                    pointnum = 0;
                }
            }
            return true;
        }

 
        //是否已经打开了文件
        public bool IsOpenFile
        {
            get
            {
                if (curFileData == null)
                    return false;
                else return true;
            }
        }

        //是否能保存文件
        public bool CanSave
        {
            get
            {
                // Saving needs both a loaded file and a SaveFileName other than the empty string.
                if (curFileData == null)
                    return false;
                else
                {
                    if (curFileData.SaveFileName == "") return false;
                    else
                        return true;

                }
            }
        }
        //是否余料为空
        public bool IsResidualClothEmpty
        {
            get
            {
                // A null ResidualLines and an empty AllResidualClothLines both count as empty.
                if (ResidualLines == null)
                    return true;
                else 
                {
                    if (ResidualLines.AllResidualClothLines.Count>0 )
                        return false;
                    else 
                        return true;
                
                }
            }
        }
        //显示轮廓数据时已选中轮廓个数
        public int LocusChoosedNum
        {
            get
            {
                // Returns -1 rather than 0 without a file, so callers can tell no file apart from
                // a file with nothing chosen.
                if (curFileData != null)
                {
                    int num = 0;
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        if (curFileData.LocusList[i].Choosed) num++;
                    }
                    return num;
                }
                return -1;
            }
        }
        //显示轮廓数据时被选中的轮廓中所包含的所有轮中编号最大的编号该位置是 一个编号
        public int LocusChosenPartNum
        {
            get
            {
                if (curFileData != null)
                {
                    int num = 0;
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        if (curFileData.LocusList[i].Choosed)
                        {
                            // Only the first chosen locus is read before the break, so this is
                            // that locus's part count; LocusChosenMaxPartNum takes the largest
                            // count over all chosen loci. Without a file this returns 0, not -1.
                            num = curFileData.LocusList[i].PosList.Count;
                            break;
                        }
                    }
                    return num;
                }
                return 0;
            }
        }
        //显示轮廓数据时被选中的轮廓中所包含的所有轮的总个数
        public int LocusChosenMaxPartNum
        {
            get
            {
                int num = 0;
                if (curFileData != null)
                {
                    // Keeps the largest PosList.Count among chosen loci: chosen loci with 2 and 5
                    // parts give 5, and unchosen loci are ignored even if they have more parts.
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        if (curFileData.LocusList[i].Choosed)
                        {
                            if (curFileData.LocusList[i].PosList.Count > num)
                                num = curFileData.LocusList[i].PosList.Count;
                        }
                    }
                    return num;
                }
                return 0;
            }
        }
        //对选中一个轮中的点之后全不选中
        public void PartLineCancleChoosedAllPoint()
        {
            // Clears m_ChoosedPointNum and the Choosed flag of every point in every chosen locus;
            // the Choosed flags of the loci and of their parts stay as they were. Without a file
            // nothing happens, not even the clear.
            if (curFileData != null)
            {
                int num = 0;
                m_ChoosedPointNum.Clear();
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    if (curFileData.LocusList[i].Choosed)
                    {
                        for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                        {
                            for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                            {
                                curFileData.LocusList[i].PosList[j].PosList[k].Choosed = false;
                            }
                        }
                    }
                }
            }
        }
        //显示轮廓数据时被选中的轮的个数
        public int PartLineChoosedNum
        {
            get
            {
                if (curFileData != null)
                {
                    int num = 0;
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        // Counts chosen parts only inside chosen loci; a chosen part in an
                        // unchosen locus is not counted.
                        if (curFileData.LocusList[i].Choosed)
                        {
                            for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                            {
                                if (curFileData.LocusList[i].PosList[j].Choosed)
                                    num++;
                            }
                        }
                    }
                    return num;
                }
                return -1;
            }
        }
        //显示轮廓数据时被选中的轮中包含的被选中的点的个数
        public int PointChoosedOnChoosedPieceAndLineNum
        {
            get
            {
                if (curFileData != null)
                {
                    int num = 0;
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        // Only the first chosen locus and, inside it, only the first chosen part
                        // are examined; the two breaks below end both searches.
                        if (curFileData.LocusList[i].Choosed)
                        {
                            for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                            {
                                if (curFileData.LocusList[i].PosList[j].Choosed)
                                {
                                    for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                    {
                                        if (curFileData.LocusList[i].PosList[j].PosList[k].Choosed)
                                            num++;
                                    }
                                    // Leaves after counting the first chosen part, so chosen
                                    // points in later chosen parts are not added.
                                    break;
                                }
                            }
                            // Also reached when the first chosen locus has no chosen part, so the
                            // result is then 0 even if a later chosen locus has chosen points.
                            break;
                        }
                    }
                    return num;
                }
                return -1;
            }
        }
        //显示轮廓数据时被选中的轮廓中包含的所有点的总个数
        public int PointChoosedNum
        {
            get
            {
                if (curFileData != null)
                {
                    int num = 0;
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        // Unlike the property above, this counts chosen points in every part of
                        // every chosen locus, whether or not the part itself is chosen.
                        if (curFileData.LocusList[i].Choosed)
                        {
                            for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                            {
                                for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                {
                                    if (curFileData.LocusList[i].PosList[j].PosList[k].Choosed)
                                        num++;
                                }
                            }
                        }
                    }
                    return num;
                }
                return -1;
            }
        }

        /// <summary>
        /// The largest number of chosen points found in any single part of the chosen loci: parts
        /// with 3 and 1 chosen points give 3. Returns -1 without a file.
        /// </summary>
        int OneLocusChosenNum
        {
            get
            {
                if (curFileData != null)
                {
                    int num = 0;
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        if (curFileData.LocusList[i].Choosed)
                        {
                            for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                            {
                                int num1 = 0;
                                for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                {
                                    if (curFileData.LocusList[i].PosList[j].PosList[k].Choosed)
                                        num1++;
                                }
                                num = num >= num1 ? num : num1;
                            }
                        }
                    }
                    return num;
                }
                return -1;
            }
        }

        //显示轮廓数据时被选中的轮中包含的被选中的点是工艺走刀点的个数
        public int KnifeChoosedNum
        {
            get
            {
                if (curFileData != null)
                {
                    int num = 0;
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        if (curFileData.LocusList[i].Choosed)
                        {
                            for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                            {
                                for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                {
                                    // A point counts only when it is chosen and its type is
                                    // anything other than Locuspos.
                                    if (curFileData.LocusList[i].PosList[j].PosList[k].Choosed &&
                                        curFileData.LocusList[i].PosList[j].PosList[k].Pointtype != PointType.Locuspos)
                                        num++;
                                }
                            }
                        }
                    }
                    return num;
                }
                return -1;
            }
        }
        public bool ContainIKnife
        {
            get
            {
                if (curFileData != null)
                {
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        if (curFileData.LocusList[i].Choosed)
                        {
                            for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                            {
                                for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                                {
                                    // Tests the type only, not the point's Choosed flag: any
                                    // ICutpos point in a chosen locus makes this true.
                                    if (  curFileData.LocusList[i].PosList[j].PosList[k].Pointtype == PointType.ICutpos)
                                        return true ;
                                }
                            }
                        }
                    }
                }
                return false;
            }
        }

        public int PoleChoosedNum
        {
            get
            {
                if (curFileData != null)
                {
                    int num = 0;
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        if (curFileData.LocusList[i].Choosed)
                        {
                            // Poles live in PolePosList, apart from the point parts; only chosen
                            // poles of chosen loci are counted.
                            for (int j = 0; j < curFileData.LocusList[i].PolePosList.Count; j++)
                            {
                                if (curFileData.LocusList[i].PolePosList[j].Choosed)
                                    num++;
                            }
                        }
                    }
                    return num;
                }
                return -1;
            }
        }

        public bool ContainPole
        {
            get
            {
                if (curFileData != null)
                {
                    for (int i = 0; i < curFileData.LocusList.Count; i++)
                    {
                        if (curFileData.LocusList[i].Choosed)
                        {
                            // True as soon as one chosen locus has at least one pole, chosen or
                            // not.
                            if (curFileData.LocusList[i].PolePosList.Count > 0)
                                return true ;
                        }
                    }
                }
                    return false;
            }
        }
        #endregion
        #region//界面模式2相关
        //当前机器所处的操作模式
        public CurrentOperMode CurOperMode
        {
            get
            {
                // Read-only view of the static field, so every instance returns the same mode.
                return curOperMode;
            }
        }

        //当前所处的操作进度状态
        public CurrentOperProgress CurOperProgress
        {
            get
            {
                return curOperProgress;
            }
        }
        #endregion
        #region ////界面模式1相关
        //当前界面显示数据的轮廓个数
        public int LocucNum
        {
            get
            {
                // -1 without a file; an open file with no loci gives 0.
                if (curFileData != null)
                {
                    return curFileData.LocusList.Count;
                }
                return -1;
            }
        }
        //选中某个序列值的轮廓
        void ChooseLosus(int serialnum)
        {
            // Takes a serial number, not a list index, and forwards it unchanged to
            // Locus_ClickOneLocus.
            Locus_ClickOneLocus(serialnum);
        }

        //获取某个序列化标号的轮廓
        OneLocus GetLocusOfSerialNum(int serialNum)
        {
            // Matches on SerialNum, not on position, since serial numbers and list positions can
            // differ; returns the first match or null. curFileData must be set before calling, as
            // it is read here without a null check.
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (curFileData.LocusList[i].SerialNum == serialNum)
                {
                    return curFileData.LocusList[i];
                }
            }
            return null;
        }
        //获取已选中的一个刀口位置,因为可能一个工艺段落中有除了自己还有别的位置也可以移动
        LocusPos ChoosedOneICut()
        {
            if (curFileData == null) return null;
            // The search for a chosen knife point is limited to the single locus
            // GetOneChoosedLocus returns.
            OneLocus onefile = MainCtrl.GetOneChoosedLocus(curFileData);//因为都不能旋转轮廓，所以就只单选轮廓了
            if (onefile == null) return null;
            // Scans parts, then points, in order and returns the first point that is both an
            // ICutpos and chosen, or null if there is none.
            for (int i = 0; i < onefile.PosList.Count; i++)
            {
                for (int j = 0; j < onefile.PosList[i].PosList.Count; j++)
                {
                    if (onefile.PosList[i].PosList[j].Pointtype == PointType.ICutpos
                        && onefile.PosList[i].PosList[j].Choosed)
                    {
                        return onefile.PosList[i].PosList[j];
                    }
                }
            }
            return null;
        }




        ///因为现在删除了轮廓后的序列化标号不是跟随删除后的轮中的个数变化而变化了，所以序列化标号和轮廓的个数不等了
        ///同时轮廓的个数增加了，所以要在这个删除轮廓的函数里面重新对轮廓编序列化标号
        void ReMarkSerialNum(int index)
        {
            for (int i = 0; i < curFileData.LocusList.Count; i++)
            {
                if (curFileData.LocusList[i].SerialNum > index)
                    curFileData.LocusList[i].SerialNum = curFileData.LocusList[i].SerialNum - 1;
            }
        }

        //重新计算最小矩形坐标
        public static void ReCalBRect(OneLocus locus)
        {
            // Computes, in one pass, a box for each part plus a box and centre for the whole
            // locus; nothing changes when the locus has no parts.
            if (locus.PosList.Count > 0)
            {
                // The overall box is seeded from the first point of part 0, and each part's box
                // from its own first point; the starting values 100000 and 0 only survive when
                // part 0 has no points.
                double xmin = 100000, xmax = 0, ymin = 100000, ymax = 0;
                double xmin1 = 100000, xmax1 = 0, ymin1 = 100000, ymax1 = 0;

                for (int i = 0; i < locus.PosList.Count; i++)
                {
                    for (int j = 0; j < locus.PosList[i].PosList.Count; j++)
                    {
                        if (i == 0 && j == 0)
                        {
                            xmin = locus.PosList[i].PosList[j].Pos.X; xmax = xmin;
                            ymin = locus.PosList[i].PosList[j].Pos.Y; ymax = ymin;
                        }
                        else
                        {
                            xmin = xmin < locus.PosList[i].PosList[j].Pos.X ? xmin : locus.PosList[i].PosList[j].Pos.X;
                            xmax = xmax > locus.PosList[i].PosList[j].Pos.X ? xmax : locus.PosList[i].PosList[j].Pos.X;
                            ymin = ymin < locus.PosList[i].PosList[j].Pos.Y ? ymin : locus.PosList[i].PosList[j].Pos.Y;
                            ymax = ymax > locus.PosList[i].PosList[j].Pos.Y ? ymax : locus.PosList[i].PosList[j].Pos.Y;
                        }
                        if (j == 0)
                        {
                            xmin1 = locus.PosList[i].PosList[j].Pos.X; xmax1 = xmin1;
                            ymin1 = locus.PosList[i].PosList[j].Pos.Y; ymax1 = ymin1;
                        }
                        else
                        {
                            xmin1 = xmin1 < locus.PosList[i].PosList[j].Pos.X ? xmin1 : locus.PosList[i].PosList[j].Pos.X;
                            xmax1 = xmax1 > locus.PosList[i].PosList[j].Pos.X ? xmax1 : locus.PosList[i].PosList[j].Pos.X;
                            ymin1 = ymin1 < locus.PosList[i].PosList[j].Pos.Y ? ymin1 : locus.PosList[i].PosList[j].Pos.Y;
                            ymax1 = ymax1 > locus.PosList[i].PosList[j].Pos.Y ? ymax1 : locus.PosList[i].PosList[j].Pos.Y;
                        }
                    }
                    // The per-part values are not reset between parts, so a part with no points
                    // receives the box of the part before it. Example: part 0 with (0,0) and
                    // (10,5) and part 1 with (-2,8) give part boxes X 0..10, Y 0..5 and X -2..-2,
                    // Y 8..8.
                    locus.PosList[i].B_Rect.MinX = xmin1;
                    locus.PosList[i].B_Rect.MaxX = xmax1;
                    locus.PosList[i].B_Rect.MinY = ymin1;
                    locus.PosList[i].B_Rect.MaxY = ymax1;
                    locus.PosList[i].B_Rect.Width = xmax1 - xmin1;
                    locus.PosList[i].B_Rect.Height = ymax1 - ymin1;

                }

                // Continuing the example, the locus box is X -2..10 and Y 0..8, with width 12,
                // height 8 and centre (4,4).
                locus.B_Rect.MinX = xmin;
                locus.B_Rect.MaxX = xmax;
                locus.B_Rect.MinY = ymin;
                locus.B_Rect.MaxY = ymax;
                locus.B_Rect.Width = xmax - xmin;
                locus.B_Rect.Height = ymax - ymin;
                locus.CenterPos.X = (xmin + xmax) / 2d;
                locus.CenterPos.Y = (ymin + ymax) / 2d;
            }
        }

        //计算两点的距离
        double caldis(Point pos1, Point pos2)
        {
            // Euclidean distance between two integer points; (0,0) and (3,4) give 5.
            return System.Math.Sqrt((pos1.X - pos2.X) * (pos1.X - pos2.X) + (pos1.Y - pos2.Y) * (pos1.Y - pos2.Y));
        }

        //处理当工艺点段落中的两个相邻的点是起割点时，且中间不是轮廓点时，把之间的点修改成和其中一个起割点相同优先级的点
        //总使得线段长度大于等于最小横向刀长，主要对插割工艺有用，使得插割时可以插进去
        void DealRepeatCut_RemoveLine_IsDisTooSmall(OneLocus Tglocus, int partindex)//暂时不来这个方法，因为和原来不一致
        {
            int i = partindex;
            while (i < Tglocus.PosList.Count)
            {
                // A part made of a single ICutpos point is passed over, here and in both other
                // DealRepeatCut methods.
                if (Tglocus.PosList[i].PosList.Count == 1 && Tglocus.PosList[i].PosList[0].Pointtype == PointType.ICutpos)
                {

                }
                else
                {
                    for (int j = 0; j < Tglocus.PosList[i].PosList.Count - 1; j++)//找到第一优先级的点
                    {
                        double dis = 0;
                        int ind = j;
                        // k stops at the first point that is not FenGeID or at the second-to-last
                        // point, and ind keeps that k; a start point that is not FenGeID leaves
                        // ind equal to j, so nothing is relabelled.
                        for (int k = j; k < Tglocus.PosList[i].PosList.Count - 1; k++)
                        {
                            ind = k;
                            if (Tglocus.PosList[i].PosList[k].PosID == FenGeID)
                            {
                                dis += Dis(Tglocus.PosList[i].PosList[k].Pos, Tglocus.PosList[i].PosList[k + 1].Pos);
                            }
                            else
                            {
                                break;
                            }
                        }
                        // Example: PosIDs F, F, X, Y with segment lengths 2 and 3 and a minimum of
                        // 10 give a sum of 5, so the first three points become FenGeID - 1.
                        if (dis < MachineParaList.RepeatCutMinLen && j != ind)
                        {
                            for (int k = j; k <= ind; k++)
                            {
                                Tglocus.PosList[i].PosList[k].PosID = FenGeID - 1;
                            }
                        }
                        // Jumps past the run; with the loop's j++ the scan resumes at the point
                        // after ind.
                        j = ind;

                    }
                }
                i++;
            }

        }

        //处理当工艺点段落中的两个相邻的点是起割点时，且中间不是轮廓点时，移除之间的点，使他们分成不同的工艺点段落
        private bool DealRepeatCut_RemoveLine(OneLocus Tglocus, int partindex)
        {
            // Set whenever any branch below handles a FenGeID point, and returned so callers know
            // whether anything was rewritten.
            bool FoundICut = false;
            int i = partindex;
            while (i < Tglocus.PosList.Count)
            {
                if (Tglocus.PosList[i].PosList.Count == 1 && Tglocus.PosList[i].PosList[0].Pointtype == PointType.ICutpos)
                {

                }
                else
                {
                    // The bound is re-read on each pass, so it follows the removals and
                    // truncations below; j-- after a removal makes the same index be examined
                    // again.
                    for (int j = 0; j < Tglocus.PosList[i].PosList.Count - 1; j++)
                    {
                        if (j == 0)
                        {
                            // A FenGeID contour point at the start of a part: if a non-contour
                            // point follows, it is replaced or relabelled; if another contour
                            // point follows, it is removed.
                            if (Tglocus.PosList[i].PosList[j].PosID == FenGeID && Tglocus.PosList[i].PosList[j].Pointtype == PointType.Locuspos)
                            {
                                if (Tglocus.PosList[i].PosList[j + 1].Pointtype != PointType.Locuspos)
                                {
                                    // When the gap to the next point exceeds ZOOMSCALE in X or Y,
                                    // t = (LineDis - 1) / LineDis places a new contour point along
                                    // the segment; with (0,0), (10,0) and LineDis 10, t is 0.9 and
                                    // the new point is (9,0) with LineDis 1.
                                    if ((System.Math.Abs(Tglocus.PosList[i].PosList[j + 1].Pos.X - Tglocus.PosList[i].PosList[j].Pos.X) > ZOOMSCALE ||
                                         System.Math.Abs(Tglocus.PosList[i].PosList[j + 1].Pos.Y - Tglocus.PosList[i].PosList[j].Pos.Y) > ZOOMSCALE) &&
                                         Tglocus.PosList[i].PosList[j].LineDis != 0)
                                    {
                                        double t = (Tglocus.PosList[i].PosList[j].LineDis - 1) / Tglocus.PosList[i].PosList[j].LineDis;
                                        double NewX = (Tglocus.PosList[i].PosList[j + 1].Pos.X - Tglocus.PosList[i].PosList[j].Pos.X) * t + Tglocus.PosList[i].PosList[j].Pos.X;
                                        double NewY = (Tglocus.PosList[i].PosList[j + 1].Pos.Y - Tglocus.PosList[i].PosList[j].Pos.Y) * t + Tglocus.PosList[i].PosList[j].Pos.Y;
                                        LocusPos NewPos = new LocusPos();
                                        NewPos.Pointtype = PointType.Locuspos;
                                        NewPos.AbsCorner = Tglocus.PosList[i].PosList[j].AbsCorner;
                                        NewPos.RelCorner = Tglocus.PosList[i].PosList[j].RelCorner;
                                        double dx = Tglocus.PosList[i].PosList[j + 1].Pos.X - NewX;
                                        double dy = Tglocus.PosList[i].PosList[j + 1].Pos.Y - NewY;
                                        NewPos.LineDis = System.Math.Sqrt(dx * dx + dy * dy);
                                        NewPos.Pos.X = NewX;
                                        NewPos.Pos.Y = NewY;
                                        // Inserting at j + 1 and then removing j puts the new
                                        // point in place of the old first point, and j-- makes the
                                        // loop re-examine index 0.
                                        Tglocus.PosList[i].PosList.Insert(j + 1, NewPos);
                                        Tglocus.PosList[i].PosList.RemoveAt(j);
                                        j--;
                                    }
                                    else
                                    {
                                        // Gap too small or LineDis zero: the point stays, but its
                                        // PosID drops to FenGeID - 1 so it is not split again.
                                        Tglocus.PosList[i].PosList[j].PosID = FenGeID - 1;
                                    }

                                }
                                else//遇到
                                {
                                    Tglocus.PosList[i].PosList.RemoveAt(j);
                                    j--; ;
                                }
                                FoundICut = true;
                            }
                            else if (Tglocus.PosList[i].PosList[j].PosID == FenGeID && Tglocus.PosList[i].PosList[j].Pointtype != PointType.Locuspos)
                            {
                                // A FenGeID point that is not a contour point is moved into a new
                                // one-point part flagged isChongDieBian and appended at the end of
                                // the locus, where the outer while loop reaches it later.
                                OnePosList TmpList = new OnePosList();
                                LocusPos TmpPos = new LocusPos();
                                CopyPosData(Tglocus.PosList[i].PosList[j], TmpPos);
                                TmpList.isChongDieBian = true;
                                TmpList.PosList.Add(TmpPos);
                                Tglocus.PosList.Add(TmpList);
                                Tglocus.PosList[i].PosList.RemoveAt(j);
                                j--;
                                FoundICut = true;
                            }
                        }
                        else
                        {
                            // A FenGeID point further along splits the part: the point stays as
                            // the last point here, and a new part starting after it gets the rest.
                            if (Tglocus.PosList[i].PosList[j].PosID == FenGeID)
                            {
                                OnePosList TmpList = new OnePosList();
                                // When the next point is not a contour point, the new part begins
                                // with a contour point, either pulled back as above or a copy of
                                // the split point relabelled FenGeID - 1.
                                if (Tglocus.PosList[i].PosList[j + 1].Pointtype != PointType.Locuspos)
                                {
                                    if ((System.Math.Abs(Tglocus.PosList[i].PosList[j + 1].Pos.X - Tglocus.PosList[i].PosList[j].Pos.X) > ZOOMSCALE ||
                                        System.Math.Abs(Tglocus.PosList[i].PosList[j + 1].Pos.Y - Tglocus.PosList[i].PosList[j].Pos.Y) > ZOOMSCALE) &&
                                        Tglocus.PosList[i].PosList[j].LineDis != 0)
                                    {
                                        double t = (Tglocus.PosList[i].PosList[j].LineDis - 1) / Tglocus.PosList[i].PosList[j].LineDis;
                                        double NewX = (Tglocus.PosList[i].PosList[j + 1].Pos.X - Tglocus.PosList[i].PosList[j].Pos.X) * t + Tglocus.PosList[i].PosList[j].Pos.X;
                                        double NewY = (Tglocus.PosList[i].PosList[j + 1].Pos.Y - Tglocus.PosList[i].PosList[j].Pos.Y) * t + Tglocus.PosList[i].PosList[j].Pos.Y;
                                        LocusPos NewPos = new LocusPos();
                                        NewPos.Pointtype = PointType.Locuspos;
                                        NewPos.AbsCorner = Tglocus.PosList[i].PosList[j].AbsCorner;
                                        NewPos.RelCorner = Tglocus.PosList[i].PosList[j].RelCorner;
                                        double dx = Tglocus.PosList[i].PosList[j + 1].Pos.X - NewX;
                                        double dy = Tglocus.PosList[i].PosList[j + 1].Pos.Y - NewY;
                                        NewPos.LineDis = System.Math.Sqrt(dx * dx + dy * dy);
                                        NewPos.Pos.X = NewX;
                                        NewPos.Pos.Y = NewY;
                                        TmpList.PosList.Add(NewPos);
                                    }
                                    else
                                    {
                                        LocusPos NewPos = new LocusPos();
                                        NewPos.Pointtype = PointType.Locuspos;
                                        NewPos.AbsCorner = Tglocus.PosList[i].PosList[j].AbsCorner;
                                        NewPos.RelCorner = Tglocus.PosList[i].PosList[j].RelCorner;
                                        double NewX = Tglocus.PosList[i].PosList[j].Pos.X;
                                        double NewY = Tglocus.PosList[i].PosList[j].Pos.Y;
                                        NewPos.LineDis = Tglocus.PosList[i].PosList[j].LineDis;
                                        NewPos.Pos.X = Tglocus.PosList[i].PosList[j].Pos.X;
                                        NewPos.Pos.Y = Tglocus.PosList[i].PosList[j].Pos.Y;
                                        NewPos.PosID = FenGeID - 1;
                                        TmpList.PosList.Add(NewPos);
                                    }
                                }
                                // Copies every point after j into the new part in order.
                                for (int k = j + 1; k < Tglocus.PosList[i].PosList.Count; k++)
                                {
                                    LocusPos NewPos = new LocusPos();
                                    CopyPosData(Tglocus.PosList[i].PosList[k], NewPos);
                                    TmpList.PosList.Add(NewPos);
                                }
                                // The new part is kept only if it has more than one point or its
                                // single point is not a contour point. Either way the current part
                                // is cut after j, which also ends this inner loop because its
                                // bound becomes j.
                                if (TmpList.PosList.Count > 1 || (TmpList.PosList.Count == 1 && TmpList.PosList[0].Pointtype != PointType.Locuspos))//如果最后的末尾不是轮廓点或者轮廓点前面不是工艺点
                                {
                                    Tglocus.PosList.Add(TmpList);
                                    Tglocus.PosList[i].PosList.RemoveRange(j + 1, Tglocus.PosList[i].PosList.Count - (j + 1));
                                    // Recursion starts at the new last part, so FenGeID points
                                    // inside it are handled, including in any parts it appends.
                                    DealRepeatCut_RemoveLine(Tglocus, Tglocus.PosList.Count - 1);//处理产生的新的线要递归
                                }
                                else
                                {
                                    Tglocus.PosList[i].PosList.RemoveRange(j + 1, Tglocus.PosList[i].PosList.Count - (j + 1));
                                }
                                FoundICut = true;
                            }

                        }
                    }
                }
                i++;
            }
            return FoundICut;
        }

        //把一个工艺点分成几个
        private void DealRepeatCut_FenGeLine(OneLocus Tglocus, int partindex)
        {
            // Splits parts at FenGeID points without deleting them. Leading FenGeID points move
            // into a new part flagged isChongDieBian together with a copy of the first other
            // point, and a FenGeID point further in starts a new part holding copies of it and
            // everything after it.
            int i = partindex;
            while (i < Tglocus.PosList.Count)
            {
                if (Tglocus.PosList[i].PosList.Count == 1 && Tglocus.PosList[i].PosList[0].Pointtype == PointType.ICutpos)
                {

                }
                else
                {
                    // TmpList gathers the leading FenGeID points of part i, each copied with its
                    // PosID set to FenGeID - 1.
                    OnePosList TmpList = new OnePosList();
                    for (int j = 0; j < Tglocus.PosList[i].PosList.Count; j++)
                    {
                        if (j == 0)
                        {
                            if (Tglocus.PosList[i].PosList[j].PosID == FenGeID)
                            {
                                LocusPos TmpPos = new LocusPos();
                                CopyPosData(Tglocus.PosList[i].PosList[j], TmpPos);
                                TmpPos.PosID = FenGeID - 1;
                                TmpList.PosList.Add(TmpPos);
                                TmpList.isChongDieBian = true;
                                // The original is removed and j-- re-examines the new first point;
                                // if the part is now empty, TmpList takes its place and the part
                                // is finished.
                                Tglocus.PosList[i].PosList.RemoveAt(j);
                                if (Tglocus.PosList[i].PosList.Count == 0)
                                {
                                    Tglocus.PosList[i] = TmpList;
                                    break;
                                }
                                j--; ;
                            }
                            else
                            {
                                // At index 0 this only acts after at least one leading FenGeID
                                // point was peeled off; the first other point is copied into
                                // TmpList so the new part joins onto it, while the original stays
                                // in part i.
                                if (TmpList.PosList.Count > 0)
                                {
                                    LocusPos TmpPos = new LocusPos();
                                    CopyPosData(Tglocus.PosList[i].PosList[j], TmpPos);
                                    TmpPos.PosID = FenGeID - 1;
                                    TmpList.PosList.Add(TmpPos);
                                    TmpList.isChongDieBian = true;

                                    // If that point is all that is left, part i is dropped and
                                    // TmpList appended instead; i-- offsets the outer i++, so the
                                    // part that shifted into index i is not skipped.
                                    if (Tglocus.PosList[i].PosList.Count == 1)
                                    {
                                        Tglocus.PosList.RemoveAt(i);
                                        Tglocus.PosList.Add(TmpList);
                                        i--;
                                        break;
                                    }

                                    // Otherwise TmpList is appended and the scan goes on from j =
                                    // 1 in the shortened part.
                                    Tglocus.PosList.Add(TmpList);


                                }
                            }
                        }
                        else
                        {
                            // Example: [A(F), B, C, D(F), E] becomes [B, C, D], with copies [A, B]
                            // relabelled FenGeID - 1 appended, and a part starting with copies of
                            // D and E appended and then processed recursively.
                            if (Tglocus.PosList[i].PosList[j].PosID == FenGeID)
                            {
                                OnePosList TmpList1 = new OnePosList();
                                for (int k = j; k < Tglocus.PosList[i].PosList.Count; k++)
                                {
                                    LocusPos TmpPos = new LocusPos();
                                    CopyPosData(Tglocus.PosList[i].PosList[k], TmpPos);
                                    TmpList1.PosList.Add(TmpPos);
                                }
                                Tglocus.PosList.Add(TmpList1);
                                // The split point stays as the last point of part i and is also
                                // the first point of the new part; after this cut the loop bound
                                // ends the inner loop.
                                Tglocus.PosList[i].PosList.RemoveRange(j + 1, Tglocus.PosList[i].PosList.Count - (j + 1));
                                DealRepeatCut_FenGeLine(Tglocus, Tglocus.PosList.Count - 1);//递归
                            }
                        }
                    }
                }
                i++;
            }

        }
       
        #endregion

        #region////界面模式2相关



        #region ExecOneCommand相关
      

        #endregion

        #region CutBeforeExecOneCommand相关
   
        #endregion

       



        ///重新计算轮廓小矩形
        void ReReckonBrect()
        {
            // Rebuilds the file-level B_Rect from the points of chosen loci only; unchosen loci
            // are skipped.
            if (curFileData != null)
            {
                // Starts from 100000 and 0 so the first point replaces them; with no chosen loci
                // the box stays at MinX 100000 and MaxX 0, giving Width -100000, and likewise for
                // Y.
                curFileData.B_Rect.MinX = 100000;//设一个很大的数
                curFileData.B_Rect.MaxX = 0;
                curFileData.B_Rect.MinY = 100000;
                curFileData.B_Rect.MaxY = 0;
                for (int i = 0; i < curFileData.LocusList.Count; i++)
                {
                    if (curFileData.LocusList[i].Choosed == false) continue;
                    for (int j = 0; j < curFileData.LocusList[i].PosList.Count; j++)
                    {
                        for (int k = 0; k < curFileData.LocusList[i].PosList[j].PosList.Count; k++)
                        {
                            double tempx, tempy;
                            tempx = curFileData.LocusList[i].PosList[j].PosList[k].Pos.X;
                            tempy = curFileData.LocusList[i].PosList[j].PosList[k].Pos.Y;
                            curFileData.B_Rect.MinX = tempx < curFileData.B_Rect.MinX ? tempx : curFileData.B_Rect.MinX;
                            curFileData.B_Rect.MaxX = tempx > curFileData.B_Rect.MaxX ? tempx : curFileData.B_Rect.MaxX;
                            curFileData.B_Rect.MinY = tempy < curFileData.B_Rect.MinY ? tempy : curFileData.B_Rect.MinY;
                            curFileData.B_Rect.MaxY = tempy > curFileData.B_Rect.MaxY ? tempy : curFileData.B_Rect.MaxY;

                        }
                    }
                }
                // Width and height come from the final extremes, e.g. X from 5 to 25 gives Width
                // 20.
                curFileData.B_Rect.Width = curFileData.B_Rect.MaxX - curFileData.B_Rect.MinX;
                curFileData.B_Rect.Height = curFileData.B_Rect.MaxY - curFileData.B_Rect.MinY;
            }
        }
        #endregion


    }
}
