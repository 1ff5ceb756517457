namespace MarkEditCtrl
{
    /// <summary>
    /// 交互任务的鼠标点（用户坐标，mm）
    /// </summary>
    public class TaskPos
    {
        public double SPosX;                                 //起点
        public double SPosY;
        public double MPosX;                                 //中间点
        public double MPosY;
        public double EPosX;                                 //终点
        public double EPosY;

        public TaskPos()
        {
        }
    }
}
