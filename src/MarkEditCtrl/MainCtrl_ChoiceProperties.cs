/*
 * Exposes selection-state queries and the shared state that the editing modes read: whether
 * leftover cloth outlines remain, and how many part lines are selected on the one selected piece.
 * Most fields are static, so operating mode, current file, mouse position, selection type, task
 * states and lock are shared by every MainCtrl instance, while m_ChoosedPieceNum belongs to each
 * instance. Both count properties find the selected piece in LocusList, or in the first piece of
 * an otherpieces entry when FileOtherPieceNo is not -1.
 */
using System.Collections.Generic;

namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
        public bool IsResidualClothEmpty
        {
            get
            {
                // This reads curFileData without a null check, and the PartMode entry points test
                // curFileData first. The result is empty only when there is no unclosed first
                // outline and no second outline with more than four points.
                if (curFileData.ResidualLocus.m_NewLocus != null)
                {
                    if (curFileData.ResidualLocus.m_NewLocus.isClose == false)
                    {
                        return false;
                    }
                }
                if (curFileData.ResidualLocus.m_NewLocus2 != null)
                {
                    if (curFileData.ResidualLocus.m_NewLocus2.points.Count > 4)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public int PartLineChoosedNum
        {
            get
            {
                // Returns 0 unless exactly one piece is selected, so an empty or multi-piece
                // selection never counts lines.
                if (m_ChoosedPieceNum.Count != 1 || curFileData == null) return 0;

                Piece p = null;
                if (m_ChoosedPieceNum[0].FileOtherPieceNo == -1)//在小块中选择
                {
                    p = curFileData.LocusList[m_ChoosedPieceNum[0].PieceNo];
                }
                else
                {
                    p = (curFileData.MakerPointsList.otherpieces[m_ChoosedPieceNum[0].FileOtherPieceNo]).pieces[0];
                }


                int n = 0;
                // Adds up the selected indices over all entries: entries holding 1 and 2 indices
                // give 3.
                foreach (LocusPTNumber LPT in p.m_ChoosedLineNum)
                {
                    n += LPT.LPTIntList.Count;
                }
                return n;
            }
        }

        public int PointChoosedOnChoosedPieceAndLineNum
        {
            get
            {
                if (m_ChoosedPieceNum.Count != 1 || curFileData == null) return 0;

                Piece p = null;

                if (m_ChoosedPieceNum[0].FileOtherPieceNo == -1)//在小块中选择
                {
                    p = curFileData.LocusList[m_ChoosedPieceNum[0].PieceNo];
                }
                else
                {
                    p = (curFileData.MakerPointsList.otherpieces[m_ChoosedPieceNum[0].FileOtherPieceNo]).pieces[0];
                }




                int n = 0;
                foreach (LocusPTNumber LPT in p.m_ChoosedLineNum)
                {
                    n += LPT.LPTIntList.Count;
                }
                return n;
            }
        }

        public static CurrentOperMode curOperMode;
        public static OneFileData curFileData;

        public static int MouseNowPosX;
        public static int MouseNowPosY;
        public List<ChoosedPieceNum> m_ChoosedPieceNum;

        public static Part_ChaiFen_Task curPart_Part_ChaiFen_Task;//记录当前执行的状态
        public static Part_TarChaiFen_Task curPart_Part_TarChaiFen_Task;//记录当前执行的状态

        public static object FileDataLock;

        public static ChooseType CurChooseType;
        public static Info curInfo;

        private static double regionScale;
    }
}
