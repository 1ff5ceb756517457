using System.IO;

namespace MarkEditCtrl
{
    /// <summary>Cut (Tac) files: the cutter's Gerber data, read by the Gerber reader.</summary>
    public static class CutReader
    {
        public static OneFileData ReadCutFile(string filePath)
        {
            // The reader gets the full path to open and the bare file name as a separate argument.
            return GBRReader.ReadGBRFile(filePath, Path.GetFileName(filePath), 0);
        }
    }
}
