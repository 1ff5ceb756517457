/*
 * Parses a DXF file as plain text, building one locus per POLYLINE entity from the X and Y values
 * of its VERTEX entries. ReadDxfFile reads the whole file as ASCII, splits it into lines and
 * passes them to GetPosData. When that succeeds, it runs the CaculateHelper and Helper passes for
 * bounds, per-locus bounds, area, direction and corners, and returns the filled OneFileData;
 * otherwise it returns null.
 */
using System;
using System.Windows.Forms;
using adtoCommon;
using MarkEditCtrl;

namespace MarkEditCtrl
{
	internal class DxfFileReader
	{
		#region dxf文件处理
		/// <summary>
		/// 读取dxf文件
		/// </summary>
		/// <param name="filepath"></param>
		/// <returns></returns>
		public static OneFileData ReadDxfFile(string filepath)
		{
			OneFileData filedataSave = new OneFileData();
			filedataSave.FileName = filepath;
			filedataSave.SaveFileName = filepath;
			string data = "";
			try
			{
				// If opening or reading fails, the error is shown and parsing goes on with an
				// empty string instead of returning.
				System.IO.FileStream fs = new System.IO.FileStream(filepath, System.IO.FileMode.Open);
				System.IO.StreamReader sr = new System.IO.StreamReader(fs, System.Text.Encoding.ASCII);
				// Removing carriage returns lets the split on newline work for both CRLF and LF
				// files, so values such as POLYLINE compare exactly.
				data = sr.ReadToEnd().Replace("\r", "");
				sr.Close();
				fs.Close();
			}
			catch (Exception ex)
			{
				adtoCommon.Helper.ShowError(ex.Message);
			}
			string[] strs = StringHelper.SplitString(data, '\n');
			//check filetype
            if (!DxfFileReader.GetPosData(filedataSave, strs))
            {
                return null;
            }
            else
            {
                //计算框大小
                CaculateHelper.GetBoundRect(filedataSave);
                //计算轨迹外接框大小
                CaculateHelper.CaculateOneLocus_B_Rect(filedataSave);
                //计算轨迹面积
                CaculateHelper.CaculateOneLocus_Area(filedataSave);
                //calc locus dir
                CaculateHelper.CaculateOneLocus_Dir(filedataSave);
                //get four corner coordinate
                Helper.GetCorner(filedataSave);
                return filedataSave;
            }
		}

        /// <summary>
        /// Lines are DXF group-code and value pairs. The method tracks the current locus and path
        /// list as it scans, and returns false only when the file-type check fails.
        /// </summary>
        private static bool GetPosData(OneFileData datasave, string[] data)
        {
            LocusPos lastpos = null;
            OneLocus onelocus = null;
            OnePosList onepathlist = null;
            bool LineNeedNew = false;

            if (data.Length > 0)
            {
                // The second line must contain SECTION, as in a DXF file that opens with code 0
                // followed by SECTION; otherwise a file-type error dialog is shown. An empty array
                // skips this check.
                if (data.Length < 2 || !data[1].Contains("SECTION"))
                {
                    MessageBoxMy msg = new MessageBoxMy();
                    msg.ShowText = Language.New_FileTypeError;
                    msg.ReCalFormSize(true, false, false);
                    msg.ShowDialog();
                    return false;
                }
            }

            for (int i = 0; i < data.Length; i++)
            {
                // Leading spaces are trimmed in place, so right-aligned group codes such as "  10"
                // compare equal to "10".
                if (data[i].StartsWith(" "))
                {
                    data[i] = data[i].TrimStart(' ');
                }
                if (data[i] == "POLYLINE")
                {
                    OneLocus newlocus = new OneLocus();
                    // IDs here are one-based, taken from the locus count before the add.
                    newlocus.LocusID = datasave.LocusList.Count + 1;
                    newlocus.SerialNum = datasave.LocusList.Count + 1;
                    datasave.LocusList.Add(newlocus);
                    onelocus = newlocus;
                    LineNeedNew = true;
                    continue;
                }
                else
                {
                    // The line right after POLYLINE is consumed to open the locus's path list. All
                    // following vertices go into that list until the next POLYLINE.
                    if (LineNeedNew == true)
                    {
                        OnePosList newlist = new OnePosList();
                        onelocus.PosList.Add(newlist);
                        onepathlist = newlist;
                        LineNeedNew = false;
                        continue;
                    }
                }

                if (data[i] == "VERTEX")
                {
                    LocusPos pos = new LocusPos();
                    for (int j = i; j < data.Length; j++)
                    {
                        if (data[j].StartsWith(" "))
                        {
                            data[j] = data[j].TrimStart(' ');
                        }
                        if (data[j] == "10")
                        {
                            j++;
                            pos.Pos.X = Convert.ToDouble(data[j]);
                        }
                        if (data[j] == "20")
                        {
                            j++;
                            pos.Pos.Y = Convert.ToDouble(data[j]);
                            i = j;
                            break;
                        }
                    }

                    // PosID is the index of the Y value line: VERTEX at 40 with code 20 at 45
                    // gives 46. If no 20 follows, i stays at the VERTEX line and the point keeps
                    // default coordinates apart from any X found.
                    pos.PosID = i;
                    lastpos = pos;
                    onepathlist.PosList.Add(pos);
                }
            }


            return true;
        }
		


		#endregion
	}

}
