/*
 * Holds one opened file: its pieces in cutting order, the whole-file bounding box and three name
 * strings. AddLocus appends a piece, and Reset empties everything in place.
 */
using System.Collections.Generic;

namespace MarkEditCtrl
{
    /// <summary>
    /// 一个打开的文件的数据
    /// </summary>
    public class OneFileData
    {
        public List<OneLocus> LocusList;                     //全部块，按切割顺序
        public bound_Rect B_Rect;                            //整个文件的包围盒，mm
        public string FileName = "";                         //完整路径
        public string SaveFileName = "";                     //保存路径
        public string FileNameOnly = "";                     //文件名（不含目录）

        public OneFileData()
        {
            LocusList = new List<OneLocus>();
            B_Rect = new bound_Rect();
        }

        /// <summary>
        /// 添加一个块
        /// </summary>
        public void AddLocus(OneLocus locus)
        {
            // The piece is appended at the end, so it comes last in cutting order.
            LocusList.Add(locus);
        }

        /// <summary>
        /// 回到空文件（LocusList、B_Rect 保留对象）
        /// </summary>
        public void Reset()
        {
            // Clearing in place, rather than assigning new objects, keeps any outside reference to
            // LocusList or B_Rect pointing at the emptied data.
            LocusList.Clear();
            B_Rect.MinX = 0;
            B_Rect.MinY = 0;
            B_Rect.MaxX = 0;
            B_Rect.MaxY = 0;
            B_Rect.Width = 0;
            B_Rect.Height = 0;
            B_Rect.Circumference = 0;
            FileName = "";
            SaveFileName = "";
            FileNameOnly = "";
        }
    }
}
