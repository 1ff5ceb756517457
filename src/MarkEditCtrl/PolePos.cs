namespace MarkEditCtrl
{
    /// <summary>
    /// 点孔和钻孔
    /// </summary>
    public class PolePos
    {
        public Point Pos;                                    //孔中心，mm
        public int PosID;                                    //孔ID
        public bool Choosed = false;                         //是否选中
        public PoleType PoleType = PoleType.Circle;          //孔形状
        public PoleSize PoleSize = PoleSize.Small;           //孔大小（默认 M43）

        public PolePos()
        {
            Pos = new Point();
        }
    }
}
