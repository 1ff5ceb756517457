/*
 * Holds one list of OnePartPen entries; the constructor starts it empty rather than null.
 */
using System.Collections.Generic;

namespace MarkEditCtrl
{
    /// <summary>
    /// 每条线的画笔列表（注意：内外部线列表以块为单位，顾名思义就是以线为单位）
    /// </summary>
    public class OneLocusPenList
    {
        public List<OnePartPen> PenPList;
        public OneLocusPenList()
        {
            PenPList = new List<OnePartPen>();
        }
    }
}
