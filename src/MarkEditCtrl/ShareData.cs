/*
 * Static fields shared across the control that track a running operation's name, progress and
 * completion.
 */
using adtoCommon;

namespace MarkEditCtrl
{
    public class ShowMsg_DealDataClass
    {
        public static string DealName = "";//正在进行的操作的名称
        public static string DealJinDu = "";//操作的进度
        public static bool DealStop = true;//已经操作完成

        public static bool Dealing = false;//是不是正在全部处理
    }
}
