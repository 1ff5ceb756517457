// Stand-in for the maker's adtoCommon library (not available): shows an error message.
using System.Windows.Forms;

namespace adtoCommon
{
    public static class Helper
    {
        public static void ShowError(string message)
        {
            MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
