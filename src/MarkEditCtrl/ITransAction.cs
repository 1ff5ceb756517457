/*
 * Declares one undoable step: Do and Undo, each returning bool, and Release.
 */
namespace MarkEditCtrl
{
    /// <summary>
    /// 一步可撤销的操作
    /// </summary>
    public interface ITransAction
    {
        bool Do();
        bool Undo();
        void Release();
    }
}
