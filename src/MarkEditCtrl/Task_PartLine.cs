namespace MarkEditCtrl
{
    /// <summary>
    /// 线任务（无成员）
    /// </summary>
    public class Task_PartLine
    {
        public Task_PartLine()
        {
        }
    }
}
