namespace MarkEditCtrl
{
    /// <summary>
    /// 旋转任务的点
    /// </summary>
    public class RotateTaskPos
    {
        public double CenPosX;                               //旋转中心
        public double CenPosY;
        public double FirPosX;                               //参考点
        public double FirPosY;
        public double SecPosX;                               //目标点
        public double SecPosY;

        public RotateTaskPos()
        {
        }
    }
}
