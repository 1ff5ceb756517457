/*
 * An undo step that keeps snapshots of the file data before and after an edit. Do copies the after
 * snapshot, and Undo the before snapshot, into both MainCtrl.curFileData and
 * MainCtrl.curFileData_Buf. Neither does anything while curFileData is null.
 */
namespace MarkEditCtrl
{
    class TransActionDo : ITransAction
    {
        public OneFileData BefFileData = new OneFileData();
        public OneFileData AftFileData = new OneFileData();

        public bool Do()
        {
            if (MainCtrl.curFileData != null)
            {
                MainCtrl.CopyFileData(AftFileData, ref MainCtrl.curFileData);
                MainCtrl.CopyFileData(AftFileData, ref MainCtrl.curFileData_Buf);
            }
            return true;
        }

        public bool Undo()
        {
            if (MainCtrl.curFileData != null)
            {
                MainCtrl.CopyFileData(BefFileData, ref MainCtrl.curFileData);
                MainCtrl.CopyFileData(BefFileData, ref MainCtrl.curFileData_Buf);
            }
            return true;
        }

        /// <summary>
        /// Resets and drops both snapshots. Do and Undo read them, so this should be the last call
        /// on the object.
        /// </summary>
        public void Release()
        {
            this.BefFileData.Reset();
            this.BefFileData = null;
            this.AftFileData.Reset();
            this.AftFileData = null;
        }
    }
}
