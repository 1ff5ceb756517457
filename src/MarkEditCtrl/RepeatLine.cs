namespace MarkEditCtrl
{
    /// <summary>
    /// 回头线（重复切割线段）：M50 起点，M51 终点
    /// </summary>
    public class RepeatLine
    {
        public Point StartPos;
        public Point EndPos;

        public RepeatLine()
        {
            StartPos = new Point();
            EndPos = new Point();
        }
    }
}
