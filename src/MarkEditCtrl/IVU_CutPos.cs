/*
 * Notch data for a single contour point: the far-end position, selection flag, length and width.
 * The constructor sets Pos to a new Point.
 */
namespace MarkEditCtrl
{
    /// <summary>
    /// I/V/U 刀口数据（LocusPos.IVUCutPos）
    /// </summary>
    public class IVU_CutPos
    {
        public Point Pos;                                    //刀口远端坐标，mm
        public bool Choosed = false;                         //刀口是否选中
        public double CutLen;                                //刀口长度
        public double CutWidth;                              //刀口宽度

        public IVU_CutPos()
        {
            Pos = new Point();
        }
    }
}
