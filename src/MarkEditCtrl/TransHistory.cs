using System.Collections.Generic;

namespace MarkEditCtrl
{
    /// <summary>
    /// 撤销/重做历史
    /// </summary>
    public class TransHistory
    {
        private List<ITransAction> list;
        private int pos;                                     //当前已执行的最后一步，-1 表示无

        public TransHistory()
        {
            list = new List<ITransAction>();
            pos = -1;
        }

        /// <summary>
        /// 提交一步（文档已是“之后”状态，不调用 Do）
        /// </summary>
        public void Submit(ITransAction act)
        {
            for (int i = list.Count - 1; i > pos; i--)
            {
                list[i].Release();
                list.RemoveAt(i);
            }
            list.Add(act);
            pos = list.Count - 1;
        }

        public bool CanUndo
        {
            get { return pos >= 0; }
        }

        public bool CanRedo
        {
            get { return pos < list.Count - 1; }
        }

        public void Undo()
        {
            if (CanUndo)
            {
                list[pos].Undo();
                pos--;
            }
        }

        public void Redo()
        {
            if (CanRedo)
            {
                pos++;
                list[pos].Do();
            }
        }

        public void Reset()
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Release();
            }
            list.Clear();
            pos = -1;
        }
    }
}
