/*
 * Holds the pieces on one bed as indices into curFileData.LocusList, the bed's window bounds in
 * mm, and a saved copy of those bounds. A new instance starts with an empty index list.
 */
using System.Collections.Generic;

namespace MarkEditCtrl
{
    /// <summary>
    /// 一个床（工作窗口）的块
    /// </summary>
    public class OneBedLocus
    {
        public List<int> LocusList;                          //curFileData.LocusList 的索引
        public double MinXOfScreen;                          //床的窗口，mm
        public double MinYOfScreen;
        public double MaxXOfScreen;
        public double MaxYOfScreen;
        public double MinXOfScreen_OldX;                     //上面的保存值
        public double MinYOfScreen_OldY;
        public double MaxXOfScreen_OldX;
        public double MaxYOfScreen_OldY;

        public OneBedLocus()
        {
            LocusList = new List<int>();
        }
    }
}
