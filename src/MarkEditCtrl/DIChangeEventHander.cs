namespace MarkEditCtrl
{
    /// <summary>
    /// 进度条变化事件（value：0-100）
    /// </summary>
    public delegate void DIChangeEventHander(int value);
}
