namespace MarkEditCtrl
{
    /// <summary>
    /// 界面语言
    /// </summary>
    public enum LanguageType { Chinese, English, Other, Lang3, Lang4, Lang5 };
}
