/*
 * Parses a cutting-data text file of Gerber-style statements into a OneFileData made of loci, each
 * holding point paths, pole positions and stripe points, with coordinates scaled to the machine
 * data unit. ReadGBRFile reads the whole file, splits it into statement tokens on CR, LF and '*',
 * and hands the tokens to one of two parsers chosen by CadType. GetPosData recognises tokens with
 * plain string tests and lookahead at neighbouring tokens; GetPosData_Gerber matches each token
 * against the anchored regex fields and carries the current X/Y and pen state from token to token,
 * then merges nearly touching paths in RecognizeIKnife. Both parsers open a new locus at each N
 * token, stop at M0 or M00 and report malformed numbers by returning false. ReadGBRFile then
 * removes pieces and paths that came out empty, showing a dialog for each, and runs the
 * CaculateHelper passes and Helper.GetCorner on what is left.
 */
using adtoCommon;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;

namespace MarkEditCtrl
{
    /// <summary>
    /// Every member is static, so the class keeps no state between calls; all parsing state lives
    /// in locals of the parse methods, and the pattern fields are read-only in practice.
    /// </summary>
    class GBRReader
    {
        /// <summary>
        /// Bare X word with a positive or a negative value; ^ and $ anchor the whole token, the
        /// digit run must be 1 to 50 long, and matching is case sensitive, so "x12", "X" or "X+5"
        /// match none of these.
        /// </summary>
        private static string Code_X_1 = @"^X\d{1,50}$";
        private static string Code_X_2 = @"^X-\d{1,50}$";
        private static string Code_Y_1 = @"^Y\d{1,50}$";
        private static string Code_Y_2 = @"^Y-\d{1,50}$";

        /// <summary>
        /// One token carrying both X and Y, with one pattern for each of the four sign
        /// combinations; a token such as "X10Y-20" matches Code_XY_3 only.
        /// </summary>
        private static string Code_XY_1 = @"^X\d{1,50}Y\d{1,50}$";
        private static string Code_XY_2 = @"^X-\d{1,50}Y\d{1,50}$";
        private static string Code_XY_3 = @"^X\d{1,50}Y-\d{1,50}$";
        private static string Code_XY_4 = @"^X-\d{1,50}Y-\d{1,50}$";

        /// <summary>
        /// Modal codes that must stand alone as a whole token; "M15" matches Code_M15, but "X1M15"
        /// does not and is handled by the combined patterns below.
        /// </summary>
        private static string Code_M15 = @"^M15$";
        private static string Code_M14 = @"^M14$";
        private static string Code_D1 = @"^D1$";
        private static string Code_D2 = @"^D2$";

        /// <summary>
        /// Pen-up code M15 joined to an X/Y pair, either in front ("M15X1Y2") or behind
        /// ("X1Y2M15"), times four sign combinations, giving eight patterns that GetPosData_Gerber
        /// treats identically.
        /// </summary>
        private static string Code_M15XY_1 = @"^M15X\d{1,50}Y\d{1,50}$";
        private static string Code_M15XY_2 = @"^M15X-\d{1,50}Y\d{1,50}$";
        private static string Code_M15XY_3 = @"^M15X\d{1,50}Y-\d{1,50}$";
        private static string Code_M15XY_4 = @"^M15X-\d{1,50}Y-\d{1,50}$";
        private static string Code_M15XY_5 = @"^X\d{1,50}Y\d{1,50}M15$";
        private static string Code_M15XY_6 = @"^X-\d{1,50}Y\d{1,50}M15$";
        private static string Code_M15XY_7 = @"^X\d{1,50}Y-\d{1,50}M15$";
        private static string Code_M15XY_8 = @"^X-\d{1,50}Y-\d{1,50}M15$";

        /// <summary>
        /// M15 joined to an X value only, in front or behind, positive or negative.
        /// </summary>
        private static string Code_M15X_1 = @"^M15X\d{1,50}$";
        private static string Code_M15X_2 = @"^M15X-\d{1,50}$";
        private static string Code_M15X_3 = @"^X\d{1,50}M15$";
        private static string Code_M15X_4 = @"^X-\d{1,50}M15$";

        /// <summary>
        /// M15 joined to a Y value only, in front or behind, positive or negative.
        /// </summary>
        private static string Code_M15Y_1 = @"^M15Y\d{1,50}$";
        private static string Code_M15Y_2 = @"^M15Y-\d{1,50}$";
        private static string Code_M15Y_3 = @"^Y\d{1,50}M15$";
        private static string Code_M15Y_4 = @"^Y-\d{1,50}M15$";

        /// <summary>
        /// Pen-down code M14 joined to an X/Y pair, prefix or suffix form, with the same eight sign
        /// and position variants as the M15 group.
        /// </summary>
        private static string Code_M14XY_1 = @"^M14X\d{1,50}Y\d{1,50}$";
        private static string Code_M14XY_2 = @"^M14X-\d{1,50}Y\d{1,50}$";
        private static string Code_M14XY_3 = @"^M14X\d{1,50}Y-\d{1,50}$";
        private static string Code_M14XY_4 = @"^M14X-\d{1,50}Y-\d{1,50}$";
        private static string Code_M14XY_5 = @"^X\d{1,50}Y\d{1,50}M14$";
        private static string Code_M14XY_6 = @"^X-\d{1,50}Y\d{1,50}M14$";
        private static string Code_M14XY_7 = @"^X\d{1,50}Y-\d{1,50}M14$";
        private static string Code_M14XY_8 = @"^X-\d{1,50}Y-\d{1,50}M14$";

        /// <summary>
        /// M14 joined to an X value only.
        /// </summary>
        private static string Code_M14X_1 = @"^M14X\d{1,50}$";
        private static string Code_M14X_2 = @"^M14X-\d{1,50}$";
        private static string Code_M14X_3 = @"^X\d{1,50}M14$";
        private static string Code_M14X_4 = @"^X-\d{1,50}M14$";

        /// <summary>
        /// M14 joined to a Y value only.
        /// </summary>
        private static string Code_M14Y_1 = @"^M14Y\d{1,50}$";
        private static string Code_M14Y_2 = @"^M14Y-\d{1,50}$";
        private static string Code_M14Y_3 = @"^Y\d{1,50}M14$";
        private static string Code_M14Y_4 = @"^Y-\d{1,50}M14$";

        /// <summary>
        /// M43 joined to coordinates; GetPosData_Gerber turns any match of this group or the M44
        /// groups into a pole position rather than a path point.
        /// </summary>
        private static string Code_M43XY_1 = @"^M43X\d{1,50}Y\d{1,50}$";
        private static string Code_M43XY_2 = @"^M43X-\d{1,50}Y\d{1,50}$";
        private static string Code_M43XY_3 = @"^M43X\d{1,50}Y-\d{1,50}$";
        private static string Code_M43XY_4 = @"^M43X-\d{1,50}Y-\d{1,50}$";
        private static string Code_M43XY_5 = @"^X\d{1,50}Y\d{1,50}M43$";
        private static string Code_M43XY_6 = @"^X-\d{1,50}Y\d{1,50}M43$";
        private static string Code_M43XY_7 = @"^X\d{1,50}Y-\d{1,50}M43$";
        private static string Code_M43XY_8 = @"^X-\d{1,50}Y-\d{1,50}M43$";

        /// <summary>
        /// M43 joined to an X value only; the missing Y comes from the last known Y.
        /// </summary>
        private static string Code_M43X_1 = @"^M43X\d{1,50}$";
        private static string Code_M43X_2 = @"^M43X-\d{1,50}$";
        private static string Code_M43X_3 = @"^X\d{1,50}M43$";
        private static string Code_M43X_4 = @"^X-\d{1,50}M43$";

        /// <summary>
        /// M43 joined to a Y value only; the missing X comes from the last known X.
        /// </summary>
        private static string Code_M43Y_1 = @"^M43Y\d{1,50}$";
        private static string Code_M43Y_2 = @"^M43Y-\d{1,50}$";
        private static string Code_M43Y_3 = @"^Y\d{1,50}M43$";
        private static string Code_M43Y_4 = @"^Y-\d{1,50}M43$";

        /// <summary>
        /// M44 counterparts of the M43 patterns, handled in the same branches as M43.
        /// </summary>
        private static string Code_M44XY_1 = @"^M44X\d{1,50}Y\d{1,50}$";
        private static string Code_M44XY_2 = @"^M44X-\d{1,50}Y\d{1,50}$";
        private static string Code_M44XY_3 = @"^M44X\d{1,50}Y-\d{1,50}$";
        private static string Code_M44XY_4 = @"^M44X-\d{1,50}Y-\d{1,50}$";
        private static string Code_M44XY_5 = @"^X\d{1,50}Y\d{1,50}M44$";
        private static string Code_M44XY_6 = @"^X-\d{1,50}Y\d{1,50}M44$";
        private static string Code_M44XY_7 = @"^X\d{1,50}Y-\d{1,50}M44$";
        private static string Code_M44XY_8 = @"^X-\d{1,50}Y-\d{1,50}M44$";

        /// <summary>
        /// M44 joined to an X value only.
        /// </summary>
        private static string Code_M44X_1 = @"^M44X\d{1,50}$";
        private static string Code_M44X_2 = @"^M44X-\d{1,50}$";
        private static string Code_M44X_3 = @"^X\d{1,50}M44$";
        private static string Code_M44X_4 = @"^X-\d{1,50}M44$";

        /// <summary>
        /// M44 joined to a Y value only.
        /// </summary>
        private static string Code_M44Y_1 = @"^M44Y\d{1,50}$";
        private static string Code_M44Y_2 = @"^M44Y-\d{1,50}$";
        private static string Code_M44Y_3 = @"^Y\d{1,50}M44$";
        private static string Code_M44Y_4 = @"^Y-\d{1,50}M44$";


        /// <summary>
        /// Code_H must match the first token of a file read by GetPosData_Gerber, otherwise that
        /// parser rejects the file at once; Code_N marks the start of each new locus.
        /// </summary>
        private static string Code_H = @"^H\d{1,50}$";
        private static string Code_N = @"^N\d{1,50}$";

        /// <summary>
        /// Q-prefixed coordinate words; GetPosData_Gerber only updates the current position from
        /// them and adds no point.
        /// </summary>
        private static string Code_QXY_1 = @"^QX\d{1,50}Y\d{1,50}$";
        private static string Code_QXY_2 = @"^QX-\d{1,50}Y\d{1,50}$";
        private static string Code_QXY_3 = @"^QX\d{1,50}Y-\d{1,50}$";
        private static string Code_QXY_4 = @"^QX-\d{1,50}Y-\d{1,50}$";

        /// <summary>
        /// Q with an X value only.
        /// </summary>
        private static string Code_QX_1 = @"^QX\d{1,50}$";
        private static string Code_QX_2 = @"^QX-\d{1,50}$";

        /// <summary>
        /// Q with a Y value only.
        /// </summary>
        private static string Code_QY_1 = @"^QY\d{1,50}$";
        private static string Code_QY_2 = @"^QY-\d{1,50}$";

        /// <summary>
        /// D1 joined to an X/Y pair in prefix or suffix form; like the D2 groups, a match only
        /// moves the current position.
        /// </summary>
        private static string Code_D1XY_1 = @"^D1X\d{1,50}Y\d{1,50}$";
        private static string Code_D1XY_2 = @"^D1X-\d{1,50}Y\d{1,50}$";
        private static string Code_D1XY_3 = @"^D1X\d{1,50}Y-\d{1,50}$";
        private static string Code_D1XY_4 = @"^D1X-\d{1,50}Y-\d{1,50}$";
        private static string Code_D1XY_5 = @"^X\d{1,50}Y\d{1,50}D1$";
        private static string Code_D1XY_6 = @"^X-\d{1,50}Y\d{1,50}D1$";
        private static string Code_D1XY_7 = @"^X\d{1,50}Y-\d{1,50}D1$";
        private static string Code_D1XY_8 = @"^X-\d{1,50}Y-\d{1,50}D1$";

        /// <summary>
        /// D1 joined to an X value only.
        /// </summary>
        private static string Code_D1X_1 = @"^D1X\d{1,50}$";
        private static string Code_D1X_2 = @"^D1X-\d{1,50}$";
        private static string Code_D1X_3 = @"^X\d{1,50}D1$";
        private static string Code_D1X_4 = @"^X-\d{1,50}D1$";

        /// <summary>
        /// D1 joined to a Y value only.
        /// </summary>
        private static string Code_D1Y_1 = @"^D1Y\d{1,50}$";
        private static string Code_D1Y_2 = @"^D1Y-\d{1,50}$";
        private static string Code_D1Y_3 = @"^Y\d{1,50}D1$";
        private static string Code_D1Y_4 = @"^Y-\d{1,50}D1$";

        /// <summary>
        /// D2 joined to an X/Y pair, handled in the same branch as the D1 pair patterns.
        /// </summary>
        private static string Code_D2XY_1 = @"^D2X\d{1,50}Y\d{1,50}$";
        private static string Code_D2XY_2 = @"^D2X-\d{1,50}Y\d{1,50}$";
        private static string Code_D2XY_3 = @"^D2X\d{1,50}Y-\d{1,50}$";
        private static string Code_D2XY_4 = @"^D2X-\d{1,50}Y-\d{1,50}$";
        private static string Code_D2XY_5 = @"^X\d{1,50}Y\d{1,50}D2$";
        private static string Code_D2XY_6 = @"^X-\d{1,50}Y\d{1,50}D2$";
        private static string Code_D2XY_7 = @"^X\d{1,50}Y-\d{1,50}D2$";
        private static string Code_D2XY_8 = @"^X-\d{1,50}Y-\d{1,50}D2$";

        /// <summary>
        /// D2 joined to an X value only.
        /// </summary>
        private static string Code_D2X_1 = @"^D2X\d{1,50}$";
        private static string Code_D2X_2 = @"^D2X-\d{1,50}$";
        private static string Code_D2X_3 = @"^X\d{1,50}D2$";
        private static string Code_D2X_4 = @"^X-\d{1,50}D2$";

        /// <summary>
        /// D2 joined to a Y value only.
        /// </summary>
        private static string Code_D2Y_1 = @"^D2Y\d{1,50}$";
        private static string Code_D2Y_2 = @"^D2Y-\d{1,50}$";
        private static string Code_D2Y_3 = @"^Y\d{1,50}D2$";
        private static string Code_D2Y_4 = @"^Y-\d{1,50}D2$";



        private static string Code_M18XY_1 = @"^M18X\d{1,50}Y\d{1,50}$";
        private static string Code_M18XY_2 = @"^M18X-\d{1,50}Y\d{1,50}$";
        private static string Code_M18XY_3 = @"^M18X\d{1,50}Y-\d{1,50}$";
        private static string Code_M18XY_4 = @"^M18X-\d{1,50}Y-\d{1,50}$";
        private static string Code_M18XY_5 = @"^X\d{1,50}Y\d{1,50}M18$";
        private static string Code_M18XY_6 = @"^X-\d{1,50}Y\d{1,50}M18$";
        private static string Code_M18XY_7 = @"^X\d{1,50}Y-\d{1,50}M18$";
        private static string Code_M18XY_8 = @"^X-\d{1,50}Y-\d{1,50}M18$";

        private static string Code_M19XY_1 = @"^M19X\d{1,50}Y\d{1,50}$";
        private static string Code_M19XY_2 = @"^M19X-\d{1,50}Y\d{1,50}$";
        private static string Code_M19XY_3 = @"^M19X\d{1,50}Y-\d{1,50}$";
        private static string Code_M19XY_4 = @"^M19X-\d{1,50}Y-\d{1,50}$";
        private static string Code_M19XY_5 = @"^X\d{1,50}Y\d{1,50}M19$";
        private static string Code_M19XY_6 = @"^X-\d{1,50}Y\d{1,50}M19$";
        private static string Code_M19XY_7 = @"^X\d{1,50}Y-\d{1,50}M19$";
        private static string Code_M19XY_8 = @"^X-\d{1,50}Y-\d{1,50}M19$";


        /// <summary>
        /// Stand-alone codes: M18 and M19 arm the IVU handling for the next token, M69 can clear a
        /// two-point path, and M20 makes the parser skip the token after it.
        /// </summary>
        private static string Code_M18 = @"^M18$";
        private static string Code_M19 = @"^M19$";
        private static string Code_M69 = @"^M69$";
        private static string Code_M20 = @"^M20$";


        /// <summary>
        /// Either of these stand-alone tokens ends the GetPosData_Gerber scan; later tokens are not
        /// read.
        /// </summary>
        private static string Code_M0 = @"^M0$";
        private static string Code_M00 = @"^M00$";

        /// <summary>
        /// Returns null when parsing fails or yields no locus, after showing a format-error dialog;
        /// otherwise returns the filled OneFileData. CadType 0 uses GetPosData and 1 uses
        /// GetPosData_Gerber; any other value parses nothing, so the helper passes run on a
        /// OneFileData with an empty LocusList.
        /// </summary>
        public static OneFileData ReadGBRFile(string filepath,string filename,int CadType)
        {
            // FileName and SaveFileName both get the full path, and FileNameOnly gets the separate
            // name argument, which is not derived from the path here.
            OneFileData datasave = new OneFileData();
            datasave.FileName = filepath;
            datasave.SaveFileName = filepath;
            datasave.FileNameOnly = filename;

            // Stays empty if reading fails; an empty string splits into zero tokens, either parser
            // then leaves LocusList empty, and the method returns null through the format-error
            // path.
            string strdata = "";
            try
            {
                // FileMode.Open throws when the file does not exist; the catch shows the exception
                // message and execution continues with the empty strdata.
                FileStream fs = new FileStream(filepath, FileMode.Open);
                StreamReader sr = new StreamReader(fs, Encoding.ASCII);
                // The file is decoded as ASCII, so any byte above 127 becomes a replacement
                // character and will fail the numeric checks in the parsers.
                strdata = sr.ReadToEnd();

                sr.Close();
                fs.Close();
            }
            catch (Exception ex)
            {
                adtoCommon.Helper.ShowError(ex.Message);
            }


            // '*' is the statement terminator in this format, so splitting on it together with CR
            // and LF gives one token per statement without its terminator. Example:
            // "N1*\r\nD1*\r\nX10Y20*" becomes "N1", "D1", "X10Y20"; RemoveEmptyEntries drops the
            // blanks between "*" and the line breaks.
            char[] charsep = { '\r', '\n', '*' };
            string[] SplitData = strdata.Split(charsep, StringSplitOptions.RemoveEmptyEntries);

            // A false return or zero parsed loci both count as a format error; the parsers may
            // already have shown their own dialog (GetPosData does for a mark file) before this
            // one appears.
            if (CadType == 0)//正常gerber
            {
                if (GetPosData(datasave, SplitData) == false || datasave.LocusList.Count == 0)
                {
                    // The dialog is modal, so reading stops until the user closes it, and the
                    // method then returns null with no partial data.
                    MessageBoxMy m = new MessageBoxMy();
                    m.ShowText = Language.FileFormatError;
                    m.ReCalFormSize(true, false, false);
                    m.ShowDialog();
                    return null;
                }
            }
            else if (CadType == 1)//cadl2000导出来的gerber
            {
                // Same failure handling as the CadType 0 path, but with the regex-driven parser.
                if (GetPosData_Gerber(datasave, SplitData) == false || datasave.LocusList.Count == 0)
                {
                    MessageBoxMy m = new MessageBoxMy();
                    m.ShowText = Language.FileFormatError;
                    m.ReCalFormSize(true, false, false);
                    m.ShowDialog();
                    return null;
                }
            }


            // Cleanup pass: a locus with neither path lists nor pole positions is removed, and
            // inside every kept locus each path list with zero points is removed, with one modal
            // dialog per removal.
            for (int i = 0; i < datasave.LocusList.Count; i++)
            {
                // A locus that has only pole positions is kept even though it has no path, because
                // both counts must be zero for removal.
                if (datasave.LocusList[i].PosList.Count == 0 && datasave.LocusList[i].PolePosList.Count == 0)
                {
                    MessageBoxMy m = new MessageBoxMy();
                    m.ShowText = Language.LostPiece;
                    m.ReCalFormSize(true, false, false);
                    m.ShowDialog();
                    // RemoveAt shifts the later loci down by one, so i is decremented to examine
                    // the element that moved into slot i; without it the next locus would be
                    // skipped.
                    datasave.LocusList.RemoveAt(i); ;
                    i--;
                }
                else
                {

                    // After this loop no remaining path list has zero points, which the helper
                    // passes below can rely on.
                    for (int n = 0; n < datasave.LocusList[i].PosList.Count; n++)
                    {
                        if (datasave.LocusList[i].PosList[n].PosList.Count == 0)
                        {
                            MessageBoxMy m = new MessageBoxMy();
                            m.ShowText = Language.LostPieceData;
                            m.ReCalFormSize(true, false, false);
                            m.ShowDialog();

                            // Same index adjustment as for loci: n-- keeps the scan on the list
                            // that shifted into position n.
                            datasave.LocusList[i].PosList.RemoveAt(n);
                            n--;

                        }
                    }

                }
            }
        
            // The helper passes run in this fixed order on the cleaned data, each receiving the
            // same OneFileData instance.
            CaculateHelper.GetBoundRect(datasave);
            CaculateHelper.CaculateOneLocus_B_Rect(datasave);
            CaculateHelper.CaculateOneLocus_Area(datasave);
            CaculateHelper.CaculateOneLocus_Dir(datasave);
            Helper.GetCorner(datasave);

            // The returned object is the same instance the parser filled, so callers see all
            // cleanup and helper results in it.
            return datasave;
        }
        /// <summary>
        /// 专门针对导出来的	0.3mm和0.7mm产品   G11外形	的gerber
        /// </summary>
        /// <param name="datasave"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        static bool GetPosData(OneFileData datasave, string[] data)
        {
            // Parser for the fixed export format; it reads tokens in order and keeps the current
            // locus (saveloccus), current path list (posloccus) and last added or matched point
            // (savepos) between iterations. A false return means a malformed token; true with an
            // empty LocusList is treated as failure by the caller.
            LocusPos savepos = null;
            OneLocus saveloccus = null;
            OnePosList posloccus = null;
            PolePos tmppole = null;
            StripePoint striped = null;

            // IsMoveZero is set when a new locus starts and cleared when a path list is opened;
            // while it is set, the plain X...Y... branch further down adds no point.
            bool IsMoveZero = false;
            // line_begin is set after an M19 IVU target is read; while set, the continuous-cut
            // branch adds no point from the following X token, and any X/M43/M44 token clears it
            // again.
            bool line_begin = false;
            // k converts raw integer units to millimetres and defaults to 0.1 when DataUnit
            // matches none of the four cases. Example: with MM_100, "X12345" gives 123.45; with
            // Inch_10, k is 0.254, so X100 gives 25.4.
            double k = 0.1;

            if (MachineParaList.DataUnit == CutDataUnit_Enum.MM_10) k = 0.1;
            else if (MachineParaList.DataUnit == CutDataUnit_Enum.Inch_10) k = 25.4 / 100;//1inch=25.4mm
            else if (MachineParaList.DataUnit == CutDataUnit_Enum.MM_100) k = 0.01;
            else if (MachineParaList.DataUnit == CutDataUnit_Enum.Inch_100) k = 2.54 / 100;//1inch=25.4mm

            // Only data[0] is inspected on every pass, so this loop effectively checks whether the
            // first token is "HMark"; if so a mark-file message is shown and parsing stops with
            // false.
            for (int i = 0; i < data.Length; i++)
            {
                // Because data[0] is read here, an empty token array never enters the loop, and a
                // non-empty one reaches this test on the first iteration.
                if (data[0] == "HMark")
                {
                    MessageBoxMy m = new MessageBoxMy();
                    m.ShowText = Language.OpenMarkFile;
                    m.ReCalFormSize(true, false, false);
                    m.ShowDialog();
                    return false;
                }
                else
                {
                    // Leaves the loop after index 50 when the first token is not "HMark".
                    if (i > 50) break;
                }
            }

            // Normalisation pass before parsing: each listed M code token is removed by shifting
            // every later token one place left and writing "M0" into the last slot. Example:
            // "A","M18","B" becomes "A","B","M0". Because "M0" stops the main loop, the added
            // fillers at the end are never parsed as data.
            for (int i = 0; i < data.Length; i++)//先指定写固定格式
            {
                // The comparison is against whole tokens, so "M18" alone is removed but "X1Y2M18"
                // is left for the main loop.
                if (data[i] == "M17" || data[i] == "M18" || data[i] == "M20" || data[i] == "M25" || data[i] == "M26" || data[i] == "M30" || data[i] == "M31" ||
                    data[i] == "M40" || data[i] == "M41" || data[i] == "M42" || data[i] == "M46" || data[i] == "M47" || data[i] == "M48" || data[i] == "M51" ||
                    data[i] == "M60" || data[i] == "M61" || data[i] == "M62" || data[i] == "M63" || data[i] == "M64" || data[i] == "M65" || data[i] == "M66" ||
                    data[i] == "M67" || data[i] == "M68")
                {
                    // Shifting starts at i, so the listed token itself is overwritten by its
                    // successor and the array length stays the same.
                    for (int n = i; n < data.Length; n++)
                    {
                        // The last slot has no successor to copy from and receives the terminator
                        // "M0".
                        if (n == data.Length - 1)
                        {
                            data[n] = "M0";
                            break;
                        }
                        else
                        {
                            data[n] = data[n + 1];
                        }
                    }

                }
            }
            // Main pass: each token is classified by the first matching branch, so the order of
            // the else-if tests decides which meaning a token takes when several would fit. Tokens
            // matching no branch are ignored.
            for (int i = 0; i < data.Length; i++)
            {
                // Any token starting with "N" begins a new locus; a non-numeric remainder such as
                // in "NX" makes the whole parse fail.
                if (data[i].StartsWith("N"))
                {
                    // Before switching loci, the previous locus drops its empty path lists, and
                    // the locus itself is removed when no path list remains, regardless of its
                    // pole or stripe positions.
                    if (saveloccus != null)
                    {
                        for (int m = 0; m < saveloccus.PosList.Count; m++)
                        {
                            if (saveloccus.PosList[m].PosList.Count == 0)
                            {

                                saveloccus.PosList.RemoveAt(m);
                                m--;
                            }

                        }
                        // List.Remove matches by reference, so only this exact locus object is
                        // removed.
                        if (saveloccus.PosList.Count == 0) datasave.LocusList.Remove(saveloccus);
                    }
                    // Resetting both flags means the first coordinate of a new locus cannot be
                    // appended to a path list of the previous locus through the plain X...Y...
                    // branch.
                    line_begin = false;
                    IsMoveZero = true;
                    OneLocus tmp = new OneLocus();

                    // The number after N is validated before both LocusID and SerialNum are set
                    // from it, so "N12" gives 12 for both.
                    if (IsNum(data[i].Substring(1)) == false) return false;
                    tmp.LocusID = Convert.ToInt32(data[i].Substring(1));
                    tmp.SerialNum = Convert.ToInt32(data[i].Substring(1));
                    // The locus is added to the file at once, so it stays in LocusList even if
                    // later tokens make the method return false.
                    datasave.LocusList.Add(tmp);
                    saveloccus = tmp;
                }
                else if (data[i] == "M0" || data[i] == "M00")
                {
                    // M0 and M00, including the "M0" fillers written by the normalisation pass,
                    // end the scan; true is returned with whatever has been collected.
                    break;
                }
                else if ((i < data.Length - 1) && ((data[i].EndsWith("M15") && data[i + 1].EndsWith("M14") && data[i].StartsWith("X")) || ((i < data.Length - 2) && (data[i] == "M15") && (data[i + 2] == "M14")) ||
                         ((i < data.Length - 3) && (data[i].EndsWith("M15") && data[i + 1] == "D2" && data[i + 2].StartsWith("X") && data[i + 3].EndsWith("M14"))))) //透刀连续点
                {
                    // Reached for a continuous-cut group: an X token ending in M15 followed by a
                    // token ending in M14, a bare "M15" with "M14" two tokens later, or an M15
                    // token, "D2", an X token and an M14 token in a row. A following D token not
                    // followed by an X token makes the group be skipped here and the next token
                    // read normally.
                    if ((data[i + 1].StartsWith("D") && !data[i + 2].StartsWith("X")))//跳过
                    {
                        continue;
                    }

                    // When "M69" sits seven tokens ahead, the whole group is skipped by advancing
                    // i by seven; the loop increment then moves to the token after "M69".
                    if (i < data.Length - 7 && data[i + 7] == "M69")//野点
                    {
                        i = i + 7;
                    }
                    else
                    {
                        // A new path list is opened only at the start of a valid run: not after an
                        // M19 target, not within the first three tokens, and not when the next
                        // token carries M43 or M15.
                        if (line_begin == false && (i < data.Length - 1) && (i > 2) && !data[i + 1].Contains("M43") && !data[i + 1].Contains("M15")) //判断有效行开始
                        {
                            // Equal tokens two before and one after open a new list only when they
                            // are D codes; equal non-D tokens add no list, so points go on into
                            // the current one.
                            if (data[i - 2] == data[i + 1] && data[i + 1].StartsWith("D"))
                            {
                                OnePosList tmp = new OnePosList();
                                saveloccus.PosList.Add(tmp);
                                posloccus = tmp;
                            }
                            else if (data[i - 2] != data[i + 1])
                            {
                                // Differing neighbours always open a new path list.
                                OnePosList tmp = new OnePosList();
                                saveloccus.PosList.Add(tmp);
                                posloccus = tmp;

                            }
                            // IsMoveZero is cleared whether or not a list was opened, so the plain
                            // X...Y... branch can append points again.
                            IsMoveZero = false;
                        }


                        // Only X tokens carry coordinates here; a bare "M15" group adds no point
                        // of its own.
                        if (line_begin == false && data[i].StartsWith("X"))
                        {
                            LocusPos tmp = new LocusPos();
                            // The part before 'Y' holds "X" and the X digits, the rest holds the Y
                            // digits plus the trailing M15, so anything other than two parts fails
                            // the parse.
                            string[] s = StringHelper.SplitString(data[i], 'Y');
                            if (s.Length != 2) return false;
                            if (IsNum(s[0].Substring(1)) == false) return false;
                            tmp.Pos.X = (Convert.ToDouble(s[0].Substring(1)) * k);
                            // Trimming '5', then '1', then 'M' from the end strips the M15 suffix.
                            // Example: "200M15" becomes "200M1", then "200M", then "200". Each
                            // TrimEnd removes all repeated trailing copies of its character, so
                            // the order of the three calls matters.
                            s[1] = s[1].TrimEnd('5');
                            s[1] = s[1].TrimEnd('1');
                            s[1] = s[1].TrimEnd('M');

                            // Y is converted without an IsNum check; a value Convert cannot parse
                            // throws instead of returning false.
                            tmp.Pos.Y = (Convert.ToDouble(s[1]) * k);
                            // PosID records the token index the point came from.
                            tmp.PosID = i;
                            savepos = tmp;
                            // An X token before any path list was opened fails the parse instead
                            // of adding a point.
                            if (posloccus == null) return false;

                            // Near-duplicate filter: a point is appended only if it moved by at
                            // least about one raw unit on X or on Y. Example with k = 0.1 and last
                            // point (10.0, 5.0): (10.05, 5.0) gives DX - k = -0.05 and DY - k =
                            // -0.1, so it is dropped; (10.1, 5.0) gives DX - k of about 0, within
                            // the -0.001 tolerance, so it is added.
                            if (posloccus.PosList.Count > 0)//防止交汇点x,y差几个unit的情况
                            {
                                double lastX = posloccus.PosList[posloccus.PosList.Count - 1].Pos.X;
                                double lastY = posloccus.PosList[posloccus.PosList.Count - 1].Pos.Y;

                                double DX = Math.Abs(tmp.Pos.X - lastX);
                                double DY = Math.Abs(tmp.Pos.Y - lastY);

                                // The -0.001 tolerance absorbs floating-point error from
                                // multiplying by k, so a step of exactly one unit still passes.
                                if (DX - k >= -0.001 || DY - k >= -0.001)
                                {
                                    posloccus.PosList.Add(tmp);
                                }
                                else
                                {
                                    // When the point is dropped, savepos is pointed at the
                                    // existing last point, so a following M19 attaches its IVU
                                    // target to the point already in the list.
                                    if (posloccus.PosList.Count > 0)
                                        savepos = posloccus.PosList[posloccus.PosList.Count - 1];//交汇点
                                    //过滤只用与外形的交汇点，防止IVD时进来太多交汇点
                                }
                            }
                            else
                            {
                                // The first point of an empty list is always added, since there is
                                // nothing to compare it with.
                                posloccus.PosList.Add(tmp);
                            }


                        }

                    }
                }
                else if (((data[i].StartsWith("X") && !data[i].EndsWith("S")) || data[i].StartsWith("M43")) || data[i].StartsWith("M44"))
                {


                    // Handles X tokens not ending in "S" and tokens starting with M43 or M44: pole
                    // positions in four spellings, an IVU group, or a plain point. Any of them
                    // clears line_begin.
                    line_begin = false;

                    // A bare M43 or M44 takes its coordinates from the next token, which is
                    // consumed here through the i++.
                    if (data[i] == "M43" || data[i] == "M44")
                    {
                        // After this increment the loop increment moves past the coordinate token,
                        // so it is not parsed again as a path point.
                        i++;
                        tmppole = new PolePos();
                        string[] s = StringHelper.SplitString(data[i], 'Y');
                        if (IsNum(s[0].Substring(1)) == false) return false;
                        tmppole.Pos.X = (Convert.ToDouble(s[0].Substring(1)) * k);
                        tmppole.Pos.Y = (Convert.ToDouble(s[1]) * k);
                        if (saveloccus == null) return false;
                        saveloccus.PolePosList.Add(tmppole);
                    }
                    else if (data[i].EndsWith("M43") || data[i].EndsWith("M44"))
                    {
                        // Coordinates with a trailing M43/M44: splitting on 'M' keeps the
                        // "X...Y..." part, which is then split on 'Y'. Example: "X100Y-50M43"
                        // gives X 100 and Y -50 in raw units.
                        tmppole = new PolePos();
                        // A pole needs an open locus; a pole before the first N token fails the
                        // parse.
                        string[] s = StringHelper.SplitString(data[i], 'M');
                        string[] p = StringHelper.SplitString(s[0], 'Y');
                        if (IsNum(p[0].Substring(1)) == false) return false;
                        tmppole.Pos.X = (Convert.ToDouble(p[0].Substring(1)) * k);
                        tmppole.Pos.Y = (Convert.ToDouble(p[1]) * k);
                        if (saveloccus == null) return false;
                        saveloccus.PolePosList.Add(tmppole);
                    }
                    else if (data[i].StartsWith("M43") || data[i].StartsWith("M44"))
                    {
                        // Prefix form "M43X...Y..." or "M44X...Y...": Substring(4) skips the four
                        // characters "M43X" or "M44X" to reach the X digits.
                        string[] s = StringHelper.SplitString(data[i], 'Y');
                        tmppole = new PolePos();

                        // Only the X part is validated; the Y part goes straight to Convert.
                        if (IsNum(s[0].Substring(4)) == false) return false;
                        tmppole.Pos.X = (Convert.ToDouble(s[0].Substring(4)) * k);
                        tmppole.Pos.Y = (Convert.ToDouble(s[1]) * k);
                        if (saveloccus == null) return false;
                        saveloccus.PolePosList.Add(tmppole);
                    }
                    else if (i < data.Length - 3 && data[i + 1].Contains("X") && data[i + 1].Contains("Y") && data[i + 2] == "M15" && data[i] == data[i + 3])
                    {
                        //IVU
                        LocusPos tmp = new LocusPos();
                        // IVU group: a point token, a target token, "M15", and the point token
                        // repeated. The point is appended without the near-duplicate filter, and
                        // the target is stored in its IVUCutPos.
                        string[] s = StringHelper.SplitString(data[i], 'Y');
                        if (s.Length != 2) return false;

                        tmp.Pos.X = (Convert.ToDouble(s[0].Substring(1)) * k);
                        tmp.Pos.Y = (Convert.ToDouble(s[1]) * k);
                        tmp.PosID = i;
                        // Moves to the target token, which is parsed into IVUCutPos below.
                        i++;
                        savepos = tmp;
                        if (posloccus == null) return false;
                        posloccus.PosList.Add(tmp);

                        // The target token must also be an X...Y... pair with a numeric X.
                        s = StringHelper.SplitString(data[i], 'Y');
                        if (s.Length != 2) return false;
                        if (IsNum(s[0].Substring(1)) == false) return false;
                        savepos.IVUCutPos.Pos.X = (Convert.ToDouble(s[0].Substring(1)) * k);
                        savepos.IVUCutPos.Pos.Y = (Convert.ToDouble(s[1]) * k);
                        savepos.IVUCutPos.CutWidth = 0;
                        // CutLen is the straight distance from the point to its IVU target.
                        // Example: point (10, 0), target (13, 4) gives sqrt(9 + 16) = 5; CutWidth
                        // is set to 0.
                        savepos.IVUCutPos.CutLen = Math.Sqrt((savepos.IVUCutPos.Pos.X - savepos.Pos.X) * (savepos.IVUCutPos.Pos.X - savepos.Pos.X) + (savepos.IVUCutPos.Pos.Y - savepos.Pos.Y) * (savepos.IVUCutPos.Pos.Y - savepos.Pos.Y));
                        savepos.Pointtype = PointType.ICutpos;
                        // With the earlier i++ and the loop increment, the next token examined is
                        // five positions after the point token.
                        i = i + 3;
                    }
                    else if (data[i].Contains("Y") && !IsMoveZero && i < data.Length - 1 && (
                        data[i + 1].Contains("M14") ||
                        data[i + 1].Contains("M15") ||
                        data[i + 1].Contains("D") ||
                        data[i + 1].Contains("X") ||
                        data[i + 1].Contains("N")
                        || data[i + 1].Contains("M19")))
                    {
                        // Plain point: a token with Y while a path list is active, when the next
                        // token carries M14, M15, D, X, N or M19. Tokens within the first two
                        // indexes, and tokens right after a "D4" token, add nothing.
                        if (i > 1)
                        {
                            // A preceding D4 token makes the point be ignored; the M15 and IVU
                            // cases are not affected by this test.
                            if (data[i - 1] != "D4")//要过滤掉印记号用的D4，但是又不会过滤掉M15和Y IVD的情况
                            {
                                // Tokens containing M15 add no point here; continue goes straight
                                // to the next token.
                                if (data[i].Contains("M15")) continue;
                                string[] s = StringHelper.SplitString(data[i], 'Y');
                                if (s.Length != 2) return false;

                                // A trailing M14 is stripped the same way as M15 above, trimming
                                // '4', then '1', then 'M'.
                                if (s[1].Contains("M14"))
                                {
                                    s[1] = s[1].TrimEnd('4');
                                    s[1] = s[1].TrimEnd('1');
                                    s[1] = s[1].TrimEnd('M');
                                }
                                if (IsNum(s[0].Substring(1)) == false) return false;
                                LocusPos tmp = new LocusPos();
                                tmp.Pos.X = (Convert.ToDouble(s[0].Substring(1)) * k);
                                tmp.Pos.Y = (Convert.ToDouble(s[1]) * k);
                                tmp.PosID = i;
                                savepos = tmp;
                                if (posloccus == null) return false;

                                if (posloccus.PosList.Count > 0)//防止交汇点x,y差几个unit的情况
                                {
                                    double lastX = posloccus.PosList[posloccus.PosList.Count - 1].Pos.X;
                                    double lastY = posloccus.PosList[posloccus.PosList.Count - 1].Pos.Y;

                                    double DX = Math.Abs(tmp.Pos.X - lastX);
                                    double DY = Math.Abs(tmp.Pos.Y - lastY);

                                    if (DX - k >= -0.001 || DY - k >= -0.001)
                                    {
                                        posloccus.PosList.Add(tmp);
                                    }
                                    else
                                    {
                                        if (posloccus.PosList.Count > 0)
                                            savepos = posloccus.PosList[posloccus.PosList.Count - 1];//交汇点
                                        //过滤只用与外形的交汇点，防止IVD时进来太多交汇点
                                    }
                                }
                                else
                                {
                                    posloccus.PosList.Add(tmp);
                                }
                            }
                        }
                    }
                }
                //IVU
                else if (data[i] == "M19")
                {
                    // M19 marks an IVU cut: the next token is the IVU target of savepos, the last
                    // point added or matched, and line_begin is set so the continuous-cut branch
                    // adds no point for the X token that follows.
                    line_begin = true;
                    // Consumes the target token, which then counts as read.
                    i++;
                    string[] s = StringHelper.SplitString(data[i], 'Y');
                    if (s.Length != 2) return false;
                    if (IsNum(s[0].Substring(1)) == false) return false;
                    // The target is scaled by the same k as the points, so CutLen below is in the
                    // same unit as the point coordinates.
                    savepos.IVUCutPos.Pos.X = (Convert.ToDouble(s[0].Substring(1)) * k);
                    savepos.IVUCutPos.Pos.Y = (Convert.ToDouble(s[1]) * k);
                    savepos.IVUCutPos.CutWidth = 0;
                    // Same Euclidean CutLen as in the IVU group above; the point becomes
                    // PointType.ICutpos, which RecognizeIKnife later uses to merge paths.
                    savepos.IVUCutPos.CutLen = Math.Sqrt((savepos.IVUCutPos.Pos.X - savepos.Pos.X) * (savepos.IVUCutPos.Pos.X - savepos.Pos.X) + (savepos.IVUCutPos.Pos.Y - savepos.Pos.Y) * (savepos.IVUCutPos.Pos.Y - savepos.Pos.Y));
                    savepos.Pointtype = PointType.ICutpos;

                    // A following bare "M15" is skipped together with the token after it, and a
                    // token that merely contains M15 is skipped alone; when the token after that
                    // starts with N, nothing is skipped, so the new locus is still seen.
                    if (i < data.Length - 1 && data[i + 1] == "M15" && !data[i + 2].StartsWith("N"))
                        i = i + 2;
                    else if (i < data.Length - 1 && data[i + 1].Contains("M15") && !data[i + 2].StartsWith("N"))
                        i++;
                }
                else if (data[i] == "M43" || data[i] == "M44")
                {
                    i++;
                    string[] s = StringHelper.SplitString(data[i], 'Y');
                    tmppole = new PolePos();
                    if (IsNum(s[0].Substring(1)) == false) return false;
                    tmppole.Pos.X = (Convert.ToDouble(s[0].Substring(1)) * k);
                    tmppole.Pos.Y = (Convert.ToDouble(s[1]) * k);
                    if (saveloccus == null) return false;
                    saveloccus.PolePosList.Add(tmppole);
                }
                //IVU

                else if (data[i].Contains("M14")
                         && (i > 3
                         && !data[i - 1].Contains("M15")
                         && !data[i - 2].Contains("M15")
                         && !data[i - 3].Contains("M15")
                         && !data[i - 1].Contains("M14")
                         && !data[i - 2].Contains("M14")
                         && !data[i - 3].Contains("M14")
                         ))
                {
                    // M14 with no M14 or M15 in the three tokens before it: a new path list is
                    // opened when the current locus has a positive LocusID, and the point is read
                    // from the preceding token.
                    if (saveloccus.LocusID > 0)
                    {
                        OnePosList tmp = new OnePosList();
                        saveloccus.PosList.Add(tmp);
                        posloccus = tmp;
                        IsMoveZero = false;
                    }
                    // Steps back one token because the start point is in the token before the M14;
                    // the i++ at the end restores i, so the M14 token is not reparsed.
                    i--;
                    LocusPos tmp1 = new LocusPos();
                    // The preceding token must be an X...Y... pair; otherwise the parse fails.
                    string[] s = StringHelper.SplitString(data[i], 'Y');
                    if (s.Length != 2) return false;
                    if (IsNum(s[0].Substring(1)) == false) return false;
                    tmp1.Pos.X = (Convert.ToDouble(s[0].Substring(1)) * k);
                    tmp1.Pos.Y = (Convert.ToDouble(s[1]) * k);
                    tmp1.PosID = i;

                    savepos = tmp1;
                    if (posloccus == null) return false;

                    if (posloccus.PosList.Count > 0)//防止交汇点x,y差几个unit的情况
                    {
                        double lastX = posloccus.PosList[posloccus.PosList.Count - 1].Pos.X;
                        double lastY = posloccus.PosList[posloccus.PosList.Count - 1].Pos.Y;

                        double DX = Math.Abs(tmp1.Pos.X - lastX);
                        double DY = Math.Abs(tmp1.Pos.Y - lastY);

                        if (DX - k >= -0.001 || DY - k >= -0.001)
                        {
                            posloccus.PosList.Add(tmp1);
                        }
                        else
                        {
                            if (posloccus.PosList.Count > 0)
                                savepos = posloccus.PosList[posloccus.PosList.Count - 1];//交汇点
                            //过滤只用与外形的交汇点，防止IVD时进来太多交汇点
                        }
                    }
                    else
                    {
                        posloccus.PosList.Add(tmp1);
                    }
                    // Restores i to the M14 token's index.
                    i++;


                }
                else if (data[i].StartsWith("QX"))//透模
                {
                    // Splitting on 'Q', 'X' and 'Y' leaves two empty strings at the front, so the
                    // X value is at index 2 and Y at index 3. Example: "QX-100Y200" gives "", "",
                    // "-100", "200".
                    string[] qs = data[i].Split('Q', 'X', 'Y');
                    striped = new StripePoint();

                    // A stripe point is stored only when the next token contains "M01"; otherwise
                    // the Q token adds nothing.
                    if ((i + 1 != data.Length) && (data[i + 1].Contains("M01")))
                    {
                        // These values are converted without an IsNum check, so a malformed number
                        // throws instead of returning false.
                        striped.Pos.X = Convert.ToDouble(qs[2]) * k;
                        striped.Pos.Y = Convert.ToDouble(qs[3]) * k;
                        if (saveloccus == null) return false;
                        // Stripe points belong to the locus, not to a path list, and fail the
                        // parse if no N token came first.
                        saveloccus.StripePosList.Add(striped);
                    }

                }
            }
            // The end of the tokens is reached without M0; the last locus is not pruned of empty
            // path lists here, and ReadGBRFile's cleanup handles that.
            return true;
        }

        /// <summary>
        /// 支持的格式:
        /// X1Y1**********M15
        /// X1Y1************
        /// X1Y1****M14********
        /// X1Y1****D2******
        /// X1Y1****D1******
        /// X1*******M15
        /// X1****M14
        /// X1****D1
        /// X1****D2
        /// Y1*******M15
        /// Y1****M14
        /// Y1****D1
        /// Y1****D2
        /// M15X1Y1
        /// M15X1
        /// M15Y1
        /// M14X1Y1
        /// M14X1
        /// M14Y1
        /// M43X1Y1
        /// M43X1
        /// M43Y1
        /// M44X1
        /// M44Y1
        /// M44X1Y1
        /// M43X1Y1
        /// 也即是a2007c.dwg的改进版导出的gerber，其他gerber不一定能识别
        /// </summary>
        /// <param name="datasave"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        static bool GetPosData_Gerber(OneFileData datasave, string[] data)
        {
            //每个负片的开头是 N12
            //D1*
            //X1600000Y360000*
            //D2*
            //X3740000Y360000*
            LocusPos savepos = null;
            // Regex-driven parser working like a plotter state machine: Xpos/Ypos hold the current
            // position in raw integer units, IsMoveZero holds pen-up (after M15) versus pen-down
            // (after M14), and each coordinate token while the pen is down appends a point to the
            // current path list.
            OneLocus saveloccus = null;
            OnePosList posloccus = null;
            PolePos tmppole = null;

            // Counter for SerialNum: loci get 1, 2, 3 ... in file order, whatever number follows
            // the N.
            int step_D2 = 1;

            // Same unit scale as GetPosData; raw positions stay integers in Xpos/Ypos and are
            // multiplied by k only when a point or pole is built.
            double k = 0.1;

            if (MachineParaList.DataUnit == CutDataUnit_Enum.MM_10) k = 0.1;
            else if (MachineParaList.DataUnit == CutDataUnit_Enum.Inch_10) k = 25.4 / 100;//1inch=25.4mm
            else if (MachineParaList.DataUnit == CutDataUnit_Enum.MM_100) k = 0.01;
            else if (MachineParaList.DataUnit == CutDataUnit_Enum.Inch_100) k = 2.54 / 100;//1inch=25.4mm


            // Starts pen-up, so coordinates before the first M14 only move the current position
            // and create no point.
            bool IsMoveZero = true;

            bool OnlyMove = true;

            // Current raw position; each coordinate token updates only the axis it names, and the
            // other axis keeps its last value.
            int Xpos = 0;
            int Ypos = 0;

            //M18 或 M19 之后的两条指令按IVU碰刀处理
            bool IVU = false;
            // IVU marks the token right after M18 or M19, whose coordinates become an IVU target
            // of the last point instead of a new point.
            int IVUCount = 0;

            // Each token is tested against the branches in order, and the first match wins; tokens
            // matching none, such as "G11" or "M02", are ignored.
            for (int i = 0; i < data.Length; i++)
            {

                // Removes spaces and any leftover CR/LF in place so tokens like "X 10 Y 20" match
                // the anchored patterns.
                data[i] = data[i].Replace(" ", "");
                data[i] = data[i].Replace("\r", "");
                data[i] = data[i].Replace("\n", "");

                // The first token must be H followed by digits; any other first token rejects the
                // whole file at once.
                if (i == 0 && Regex.IsMatch(data[i], Code_H) == false) return false;

                // Trace: M19 at index t sets IVU and zeroes the count; at t+1 the count becomes 1
                // and IVU stays set; at t+2 the count becomes 2 and IVU is cleared before that
                // token is matched, so only the token at t+1 goes through the IVU branches.
                if (IVU) IVUCount++;
                if (IVUCount > 1) IVU = false;


                // M20 makes the next token be skipped unread: the i++ here plus the loop increment
                // jump over it.
                if (Regex.IsMatch(data[i], Code_M20))
                {
                    i++;
                }
                //N1*
                else if (Regex.IsMatch(data[i], Code_N))
                {
                    // On each new N, the previous locus drops its empty path lists, and is removed
                    // when none remain, even if it has pole positions.
                    if (saveloccus != null)
                    {
                        for (int m = 0; m < saveloccus.PosList.Count; m++)
                        {
                            if (saveloccus.PosList[m].PosList.Count == 0)
                            {

                                saveloccus.PosList.RemoveAt(m);
                                m--;
                            }

                        }
                        if (saveloccus.PosList.Count == 0) datasave.LocusList.Remove(saveloccus);
                    }

                    // The N number is only validated; LocusID is left at its default and SerialNum
                    // comes from step_D2.
                    OneLocus tmp = new OneLocus();

                    if (IsNum(data[i].Substring(1)) == false) return false;
                    tmp.SerialNum = step_D2;
                    step_D2++;
                    datasave.LocusList.Add(tmp);
                    saveloccus = tmp;
                }
                //M0*
                //M00*
                else if (Regex.IsMatch(data[i], Code_M0) || Regex.IsMatch(data[i], Code_M00))
                {
                    // Stops the scan; the last-locus pruning and RecognizeIKnife still run after
                    // the loop.
                    break;
                }
                else if (Regex.IsMatch(data[i], Code_M18) || Regex.IsMatch(data[i], Code_M19))
                {
                    // Restarting the count on every M18/M19 means the IVU window always covers the
                    // single token after the latest one.
                    IVU = true;
                    IVUCount = 0;

                }
                else if (Regex.IsMatch(data[i], Code_M69))
                {
                    // A path list of exactly two points with X values less than 0.01 apart and at
                    // least one negative Y is emptied. Example: (5.0, -1.0) and (5.005, 3.0) are
                    // cleared.
                    if (posloccus != null && posloccus.PosList.Count == 2 && Math.Abs(posloccus.PosList[0].Pos.X - posloccus.PosList[1].Pos.X) < 0.01
                        && (posloccus.PosList[0].Pos.Y < 0 || posloccus.PosList[1].Pos.Y < 0))
                    {
                        // The list stays attached and the pen state is unchanged, so later points
                        // append to it; an empty list is removed only at the next N or by the
                        // end-of-file pruning.
                        posloccus.PosList.Clear();

                    }
                }
                else if (Regex.IsMatch(data[i], Code_M15))
                {
                    // Pen up: later coordinate tokens only move the current position until an M14.
                    IsMoveZero = true;
                }
                else if (Regex.IsMatch(data[i], Code_M14))
                {
                    // M14 while the pen is up opens a new path list whose first point is the
                    // current position; M14 while the pen is already down does nothing.
                    if (IsMoveZero)
                    {
                        IsMoveZero = false;
                        OnePosList tmp = new OnePosList();

                        // An M14 before any N token fails the parse.
                        if (saveloccus == null) return false;
                        saveloccus.PosList.Add(tmp);
                        posloccus = tmp;


                        // The start point comes from the modal position. Example: after
                        // "X1000Y2000" and "M14" with k = 0.1, the list starts at (100, 200).
                        LocusPos tmp1 = new LocusPos();

                        tmp1.Pos.X = Convert.ToDouble(Xpos) * k;
                        tmp1.Pos.Y = Convert.ToDouble(Ypos) * k;

                        savepos = tmp1;
                        posloccus.PosList.Add(tmp1);
                    }


                }
                else if (Regex.IsMatch(data[i], Code_D1))
                {
                    OnlyMove = false;
                }
                else if (Regex.IsMatch(data[i], Code_D2))
                {
                    OnlyMove = true;
                }



                else if (Regex.IsMatch(data[i], Code_X_1) || Regex.IsMatch(data[i], Code_X_2))
                {
                    // Bare X word: with the pen up it only updates Xpos; with the pen down it
                    // appends a point at the new X and the old Y, or, in the IVU window, sets the
                    // IVU target of the last point.
                    if (IsMoveZero)
                    {
                        if (IsNum(data[i].Substring(1)))
                        {
                            Xpos = Convert.ToInt32(data[i].Substring(1));
                        }
                        else return false;
                    }
                    else
                    {
                        // Pen down outside the IVU window: a normal path point at (new X, current
                        // Y).
                        if (IVU == false)
                        {
                            LocusPos tmp = new LocusPos();
                            if (IsNum(data[i].Substring(1)) == false) return false;
                            Xpos = Convert.ToInt32(data[i].Substring(1));

                            tmp.Pos.X = Convert.ToDouble(Xpos) * k;
                            tmp.Pos.Y = Convert.ToDouble(Ypos) * k;

                            savepos = tmp;
                            if (posloccus == null) return false;

                            // Same near-duplicate filter as in GetPosData: the point is kept only
                            // if X or Y moved by about one raw unit or more.
                            if (posloccus.PosList.Count > 0)//防止交汇点x,y差几个unit的情况
                            {
                                double lastX = posloccus.PosList[posloccus.PosList.Count - 1].Pos.X;
                                double lastY = posloccus.PosList[posloccus.PosList.Count - 1].Pos.Y;

                                double DX = Math.Abs(tmp.Pos.X - lastX);
                                double DY = Math.Abs(tmp.Pos.Y - lastY);

                                if (DX - k >= -0.001 || DY - k >= -0.001)
                                {
                                    posloccus.PosList.Add(tmp);
                                }
                                else
                                {
                                    // A dropped point leaves savepos on the existing last point.
                                    if (posloccus.PosList.Count > 0)
                                        savepos = posloccus.PosList[posloccus.PosList.Count - 1];//交汇点
                                    //过滤只用与外形的交汇点，防止IVD时进来太多交汇点
                                }
                            }
                            else
                            {
                                posloccus.PosList.Add(tmp);
                            }
                        }
                        else//判断IVU碰刀
                        {
                            // IVU window: the new position becomes the IVU target of the last
                            // point, and no point is appended; Xpos is updated in all cases.
                            if (posloccus.PosList.Count > 0)
                            {
                                if (IsNum(data[i].Substring(1)) == false) return false;
                                LocusPos lastP = posloccus.PosList[posloccus.PosList.Count - 1];

                                // Target position in scaled units, combining the new X with the
                                // current Ypos.
                                double x = Convert.ToDouble(data[i].Substring(1)) * k;
                                double y = Convert.ToDouble(Ypos) * k;
                                Xpos = Convert.ToInt32(data[i].Substring(1));

                                double lastX = lastP.Pos.X;
                                double lastY = lastP.Pos.Y;

                                double DX = Math.Abs(x - lastX);
                                double DY = Math.Abs(y - lastY);

                                // The target is stored only if it differs from the last point by
                                // more than 0.01 on either axis. Example: last point (10, 0),
                                // token "X102" with k = 0.1 gives x 10.2, DX 0.2, so the point
                                // becomes ICutpos with target (10.2, 0).
                                if (DX > 0.01 || DY > 0.01)
                                {
                                    lastP.Pointtype = PointType.ICutpos;
                                    lastP.IVUCutPos.Pos.X = x;
                                    lastP.IVUCutPos.Pos.Y = y;
                                }
                            }
                            else
                            {
                                if (IsNum(data[i].Substring(1)) == false) return false;
                                Xpos = Convert.ToInt32(data[i].Substring(1));
                            }

                        }
                    }
                }
                else if (Regex.IsMatch(data[i], Code_Y_1) || Regex.IsMatch(data[i], Code_Y_2))
                {

                    // Bare Y word: the mirror of the X branch, with the new Y and the current X.
                    if (IsMoveZero)
                    {
                        if (IsNum(data[i].Substring(1)))
                        {
                            Ypos = Convert.ToInt32(data[i].Substring(1));
                        }
                        else return false;
                    }
                    else
                    {
                        if (IVU == false)
                        {
                            LocusPos tmp = new LocusPos();
                            if (IsNum(data[i].Substring(1)) == false) return false;
                            Ypos = Convert.ToInt32(data[i].Substring(1));
                            tmp.Pos.X = Convert.ToDouble(Xpos) * k;
                            tmp.Pos.Y = Convert.ToDouble(Ypos) * k;

                            savepos = tmp;
                            if (posloccus == null) return false;

                            if (posloccus.PosList.Count > 0)//防止交汇点x,y差几个unit的情况
                            {
                                double lastX = posloccus.PosList[posloccus.PosList.Count - 1].Pos.X;
                                double lastY = posloccus.PosList[posloccus.PosList.Count - 1].Pos.Y;

                                double DX = Math.Abs(tmp.Pos.X - lastX);
                                double DY = Math.Abs(tmp.Pos.Y - lastY);

                                if (DX - k >= -0.001 || DY - k >= -0.001)
                                {
                                    posloccus.PosList.Add(tmp);
                                }
                                else
                                {
                                    if (posloccus.PosList.Count > 0)
                                        savepos = posloccus.PosList[posloccus.PosList.Count - 1];//交汇点
                                    //过滤只用与外形的交汇点，防止IVD时进来太多交汇点
                                }
                            }
                            else
                            {
                                posloccus.PosList.Add(tmp);
                            }
                        }
                        else//判断IVU碰刀
                        {
                            // IVU window for a Y word: target (current X, new Y) attached to the
                            // last point when it moves more than 0.01 on either axis.
                            if (posloccus.PosList.Count > 0)
                            {
                                if (IsNum(data[i].Substring(1)) == false) return false;
                                LocusPos lastP = posloccus.PosList[posloccus.PosList.Count - 1];

                                double x = Convert.ToDouble(Xpos) * k;
                                double y = Convert.ToDouble(data[i].Substring(1)) * k;
                                Ypos = Convert.ToInt32(data[i].Substring(1));

                                double lastX = lastP.Pos.X;
                                double lastY = lastP.Pos.Y;

                                double DX = Math.Abs(x - lastX);
                                double DY = Math.Abs(y - lastY);

                                if (DX > 0.01 || DY > 0.01)
                                {
                                    lastP.Pointtype = PointType.ICutpos;
                                    lastP.IVUCutPos.Pos.X = x;
                                    lastP.IVUCutPos.Pos.Y = y;
                                }
                            }
                            else
                            {
                                if (IsNum(data[i].Substring(1)) == false) return false;
                                Ypos = Convert.ToInt32(data[i].Substring(1));
                            }
                        }
                    }
                }
                else if (Regex.IsMatch(data[i], Code_XY_1) || Regex.IsMatch(data[i], Code_XY_2) || Regex.IsMatch(data[i], Code_XY_3) ||
                        Regex.IsMatch(data[i], Code_XY_4))
                {

                    // X/Y pair with the pen up: both axes of the current position are replaced,
                    // and a malformed pair fails the parse.
                    if (IsMoveZero)
                    {


                        string[] s = StringHelper.SplitString(data[i], 'Y');
                        if (s.Length == 2 && IsNum(s[0].Substring(1)) && IsNum(s[1]))
                        {
                            Xpos = Convert.ToInt32(s[0].Substring(1));
                            Ypos = Convert.ToInt32(s[1]);

                        }
                        else return false;

                    }
                    else
                    {
                        // Pen down outside the IVU window: a path point at the pair, subject to
                        // the near-duplicate filter.
                        if (IVU == false)
                        {
                            LocusPos tmp = new LocusPos();
                            string[] s = StringHelper.SplitString(data[i], 'Y');
                            if (s.Length != 2) return false;
                            if (IsNum(s[0].Substring(1)) == false) return false;
                            if (IsNum(s[1]) == false) return false;
                            Xpos = Convert.ToInt32(s[0].Substring(1));
                            Ypos = Convert.ToInt32(s[1]);
                            tmp.Pos.X = (Convert.ToDouble(s[0].Substring(1)) * k);
                            tmp.Pos.Y = (Convert.ToDouble(s[1]) * k);

                            savepos = tmp;
                            if (posloccus == null) return false;

                            if (posloccus.PosList.Count > 0)//防止交汇点x,y差几个unit的情况
                            {
                                double lastX = posloccus.PosList[posloccus.PosList.Count - 1].Pos.X;
                                double lastY = posloccus.PosList[posloccus.PosList.Count - 1].Pos.Y;

                                double DX = Math.Abs(tmp.Pos.X - lastX);
                                double DY = Math.Abs(tmp.Pos.Y - lastY);

                                if (DX - k >= -0.001 || DY - k >= -0.001)
                                {
                                    posloccus.PosList.Add(tmp);
                                }
                                else
                                {
                                    if (posloccus.PosList.Count > 0)
                                    {
                                        savepos = posloccus.PosList[posloccus.PosList.Count - 1];//交汇点
                                    }
                                    //过滤只用与外形的交汇点，防止IVD时进来太多交汇点
                                }
                            }
                            else
                            {
                                posloccus.PosList.Add(tmp);
                            }
                        }
                        else//判断IVU碰刀
                        {
                            // IVU window for a pair: both axes form the target and both modal
                            // values are updated.
                            if (posloccus.PosList.Count > 0)
                            {
                                string[] s = StringHelper.SplitString(data[i], 'Y');
                                if (s.Length != 2) return false;
                                if (IsNum(s[0].Substring(1)) == false) return false;
                                if (IsNum(s[1]) == false) return false;
                                LocusPos lastP = posloccus.PosList[posloccus.PosList.Count - 1];

                                double x = Convert.ToDouble(s[0].Substring(1)) * k;
                                double y = Convert.ToDouble(s[1]) * k;
                                Xpos = Convert.ToInt32(s[0].Substring(1));
                                Ypos = Convert.ToInt32(s[1]);

                                double lastX = lastP.Pos.X;
                                double lastY = lastP.Pos.Y;

                                double DX = Math.Abs(x - lastX);
                                double DY = Math.Abs(y - lastY);

                                if (DX > 0.01 || DY > 0.01)
                                {
                                    lastP.Pointtype = PointType.ICutpos;
                                    lastP.IVUCutPos.Pos.X = x;
                                    lastP.IVUCutPos.Pos.Y = y;
                                }
                            }
                            else
                            {
                                // With an empty path list in the IVU window, only the modal
                                // position moves.
                                string[] s = StringHelper.SplitString(data[i], 'Y');
                                if (s.Length != 2) return false;
                                if (IsNum(s[0].Substring(1)) == false) return false;
                                if (IsNum(s[1]) == false) return false;
                                Xpos = Convert.ToInt32(s[0].Substring(1));
                                Ypos = Convert.ToInt32(s[1]);
                            }
                        }
                    }
                }
                //M15X1Y1*
                //M15X1*
                //M15Y1*
                //M15X-1Y1*
                //M15X1Y-1*
                //X4249604Y-1188710M15*
                //X4249604M15*
                //Y-1188710M15*
                //M15Y-1188710*
                //M15X4249604*



                else if (Regex.IsMatch(data[i], Code_M15XY_1) || Regex.IsMatch(data[i], Code_M15XY_2) || Regex.IsMatch(data[i], Code_M15XY_3) || Regex.IsMatch(data[i], Code_M15XY_4) || Regex.IsMatch(data[i], Code_M15XY_5) ||
                    Regex.IsMatch(data[i], Code_M15XY_6) || Regex.IsMatch(data[i], Code_M15XY_7) || Regex.IsMatch(data[i], Code_M15XY_8))
                {
                    // M15 joined to a pair: the suffix is removed, the pen goes up and the pair
                    // becomes the current position; no point is added, so the M15 in front or
                    // behind means the same thing.
                    string s1 = data[i].Replace("M15", "");
                    s1 = s1.Replace("m15", "");

                    // The pen state changes before the move, so this coordinate starts a pen-up
                    // travel rather than ending a cut.
                    IsMoveZero = true;

                    // After the M15 is removed the token is "X...Y...", and it must split into
                    // exactly two numeric parts.
                    string[] s = StringHelper.SplitString(s1, 'Y');
                    if (s.Length == 2 && IsNum(s[0].Substring(1)) && IsNum(s[1]))
                    {
                        Xpos = Convert.ToInt32(s[0].Substring(1));
                        Ypos = Convert.ToInt32(s[1]);

                    }
                    else return false;
                }
                else if (Regex.IsMatch(data[i], Code_M15X_1) || Regex.IsMatch(data[i], Code_M15X_2) || Regex.IsMatch(data[i], Code_M15X_3) || Regex.IsMatch(data[i], Code_M15X_4))
                {
                    // M15 with X only: pen up and move on X, with Y unchanged.
                    string s1 = data[i].Replace("M15", "");
                    s1 = s1.Replace("m15", "");

                    IsMoveZero = true;
                    if (IsNum(s1.Substring(1)))
                    {
                        Xpos = Convert.ToInt32(s1.Substring(1));
                    }
                    else return false;
                }
                else if (Regex.IsMatch(data[i], Code_M15Y_1) || Regex.IsMatch(data[i], Code_M15Y_2) || Regex.IsMatch(data[i], Code_M15Y_3) || Regex.IsMatch(data[i], Code_M15Y_4))
                {
                    // M15 with Y only: pen up and move on Y, with X unchanged.
                    string s1 = data[i].Replace("M15", "");
                    s1 = s1.Replace("m15", "");

                    IsMoveZero = true;

                    if (IsNum(s1.Substring(1)))
                    {
                        Ypos = Convert.ToInt32(s1.Substring(1));
                    }
                    else return false;
                }
                //M14X1Y1*
                //M14X1*
                //M14Y1*
                //M14X-1Y1*
                //M14X1Y-1*
                //X4249604Y-1188710M14*
                //X4249604M14*
                //Y-1188710M14*
                else if (Regex.IsMatch(data[i], Code_M14XY_1) || Regex.IsMatch(data[i], Code_M14XY_2) || Regex.IsMatch(data[i], Code_M14XY_3) || Regex.IsMatch(data[i], Code_M14XY_4) || Regex.IsMatch(data[i], Code_M14XY_5) ||
                        Regex.IsMatch(data[i], Code_M14XY_6) || Regex.IsMatch(data[i], Code_M14XY_7) || Regex.IsMatch(data[i], Code_M14XY_8))
                {
                    // M14 joined to a pair, in front or behind: both spellings are handled as pen
                    // down at the current position, then cutting to the pair.
                    string s1 = data[i].Replace("M14", "");
                    s1 = s1.Replace("m14", "");
                    // Pen up: a new path list starts at the current position, and the pair becomes
                    // its second point. Example with k = 0.1: position (1000, 2000), token
                    // "M14X1500Y2000" gives points (100, 200) and (150, 200).
                    if (IsMoveZero)
                    {
                        IsMoveZero = false;
                        OnePosList tmp = new OnePosList();
                        if (saveloccus == null) return false;

                        saveloccus.PosList.Add(tmp);
                        posloccus = tmp;


                        // The first point is taken from Xpos/Ypos before they are overwritten by
                        // this token's pair.
                        LocusPos tmp2 = new LocusPos();

                        tmp2.Pos.X = Convert.ToDouble(Xpos) * k;
                        tmp2.Pos.Y = Convert.ToDouble(Ypos) * k;

                        savepos = tmp2;
                        posloccus.PosList.Add(tmp2);

                        // The second point passes through the near-duplicate filter, so an M14
                        // pair equal to the current position yields a one-point list.
                        LocusPos tmp1 = new LocusPos();
                        string[] s = StringHelper.SplitString(s1, 'Y');
                        if (s.Length != 2) return false;
                        if (IsNum(s[0].Substring(1)) == false) return false;
                        if (IsNum(s[1]) == false) return false;

                        Xpos = Convert.ToInt32(s[0].Substring(1));
                        Ypos = Convert.ToInt32(s[1]);
                        tmp1.Pos.X = (Convert.ToDouble(s[0].Substring(1)) * k);
                        tmp1.Pos.Y = (Convert.ToDouble(s[1]) * k);

                        // The posloccus null test here cannot fail, since posloccus was set just
                        // above.
                        savepos = tmp1;
                        if (posloccus == null) return false;

                        if (posloccus.PosList.Count > 0)//防止交汇点x,y差几个unit的情况
                        {
                            double lastX = posloccus.PosList[posloccus.PosList.Count - 1].Pos.X;
                            double lastY = posloccus.PosList[posloccus.PosList.Count - 1].Pos.Y;

                            double DX = Math.Abs(tmp1.Pos.X - lastX);
                            double DY = Math.Abs(tmp1.Pos.Y - lastY);

                            if (DX - k >= -0.001 || DY - k >= -0.001)
                            {
                                posloccus.PosList.Add(tmp1);
                            }
                            else
                            {
                                if (posloccus.PosList.Count > 0)
                                    savepos = posloccus.PosList[posloccus.PosList.Count - 1];//交汇点
                                //过滤只用与外形的交汇点，防止IVD时进来太多交汇点
                            }
                        }
                        else
                        {
                            posloccus.PosList.Add(tmp1);
                        }
                    }
                    else
                    {
                        // Pen already down: the pair is appended like a plain coordinate.
                        LocusPos tmp = new LocusPos();
                        string[] s = StringHelper.SplitString(s1, 'Y');
                        if (s.Length != 2) return false;
                        if (IsNum(s[0].Substring(1)) == false) return false;
                        if (IsNum(s[1]) == false) return false;

                        Xpos = Convert.ToInt32(s[0].Substring(1));
                        Ypos = Convert.ToInt32(s[1]);
                        tmp.Pos.X = (Convert.ToDouble(s[0].Substring(1)) * k);
                        tmp.Pos.Y = (Convert.ToDouble(s[1]) * k);

                        savepos = tmp;
                        if (posloccus == null) return false;

                        if (posloccus.PosList.Count > 0)//防止交汇点x,y差几个unit的情况
                        {
                            double lastX = posloccus.PosList[posloccus.PosList.Count - 1].Pos.X;
                            double lastY = posloccus.PosList[posloccus.PosList.Count - 1].Pos.Y;

                            double DX = Math.Abs(tmp.Pos.X - lastX);
                            double DY = Math.Abs(tmp.Pos.Y - lastY);

                            if (DX - k >= -0.001 || DY - k >= -0.001)
                            {
                                posloccus.PosList.Add(tmp);
                            }
                            else
                            {
                                if (posloccus.PosList.Count > 0)
                                    savepos = posloccus.PosList[posloccus.PosList.Count - 1];//交汇点
                                //过滤只用与外形的交汇点，防止IVD时进来太多交汇点
                            }
                        }
                        else
                        {
                            posloccus.PosList.Add(tmp);
                        }
                    }
                }
                else if (Regex.IsMatch(data[i], Code_M14X_1) || Regex.IsMatch(data[i], Code_M14X_2) || Regex.IsMatch(data[i], Code_M14X_3) || Regex.IsMatch(data[i], Code_M14X_4))
                {
                    // M14 with X only: same two cases as the pair branch, with Y taken from the
                    // current Ypos.
                    string s1 = data[i].Replace("M14", "");
                    s1 = s1.Replace("m14", "");

                    // When the pen was up, the list starts at the old position, then moves along X
                    // only.
                    if (IsMoveZero)
                    {
                        IsMoveZero = false;
                        OnePosList tmp = new OnePosList();
                        if (saveloccus == null) return false;

                        saveloccus.PosList.Add(tmp);
                        posloccus = tmp;


                        LocusPos tmp2 = new LocusPos();

                        tmp2.Pos.X = Convert.ToDouble(Xpos) * k;
                        tmp2.Pos.Y = Convert.ToDouble(Ypos) * k;

                        savepos = tmp2;
                        posloccus.PosList.Add(tmp2);

                        // Second point at (new X, current Y), filtered against the start point.
                        LocusPos tmp1 = new LocusPos();

                        if (IsNum(s1.Substring(1)) == false) return false;
                        Xpos = Convert.ToInt32(s1.Substring(1));
                        tmp1.Pos.X = Convert.ToDouble(s1.Substring(1)) * k;
                        tmp1.Pos.Y = Convert.ToDouble(Ypos) * k;

                        savepos = tmp1;
                        if (posloccus == null) return false;

                        if (posloccus.PosList.Count > 0)//防止交汇点x,y差几个unit的情况
                        {
                            double lastX = posloccus.PosList[posloccus.PosList.Count - 1].Pos.X;
                            double lastY = posloccus.PosList[posloccus.PosList.Count - 1].Pos.Y;

                            double DX = Math.Abs(tmp1.Pos.X - lastX);
                            double DY = Math.Abs(tmp1.Pos.Y - lastY);

                            if (DX - k >= -0.001 || DY - k >= -0.001)
                            {
                                posloccus.PosList.Add(tmp1);
                            }
                            else
                            {
                                if (posloccus.PosList.Count > 0)
                                    savepos = posloccus.PosList[posloccus.PosList.Count - 1];//交汇点
                                //过滤只用与外形的交汇点，防止IVD时进来太多交汇点
                            }
                        }
                        else
                        {
                            posloccus.PosList.Add(tmp1);
                        }
                    }
                    else
                    {
                        // Pen already down: one point at (new X, current Y).
                        LocusPos tmp = new LocusPos();

                        if (IsNum(s1.Substring(1)) == false) return false;
                        Xpos = Convert.ToInt32(s1.Substring(1));
                        tmp.Pos.X = Convert.ToDouble(s1.Substring(1)) * k;
                        tmp.Pos.Y = Convert.ToDouble(Ypos) * k;

                        savepos = tmp;
                        if (posloccus == null) return false;

                        if (posloccus.PosList.Count > 0)//防止交汇点x,y差几个unit的情况
                        {
                            double lastX = posloccus.PosList[posloccus.PosList.Count - 1].Pos.X;
                            double lastY = posloccus.PosList[posloccus.PosList.Count - 1].Pos.Y;

                            double DX = Math.Abs(tmp.Pos.X - lastX);
                            double DY = Math.Abs(tmp.Pos.Y - lastY);

                            if (DX - k >= -0.001 || DY - k >= -0.001)
                            {
                                posloccus.PosList.Add(tmp);
                            }
                            else
                            {
                                if (posloccus.PosList.Count > 0)
                                    savepos = posloccus.PosList[posloccus.PosList.Count - 1];//交汇点
                                //过滤只用与外形的交汇点，防止IVD时进来太多交汇点
                            }
                        }
                        else
                        {
                            posloccus.PosList.Add(tmp);
                        }
                    }

                }
                else if (Regex.IsMatch(data[i], Code_M14Y_1) || Regex.IsMatch(data[i], Code_M14Y_2) || Regex.IsMatch(data[i], Code_M14Y_3) || Regex.IsMatch(data[i], Code_M14Y_4))
                {
                    // M14 with Y only: as the X-only branch with the axes swapped.
                    string s1 = data[i].Replace("M14", "");
                    s1 = s1.Replace("m14", "");
                    if (IsMoveZero)
                    {
                        IsMoveZero = false;
                        OnePosList tmp = new OnePosList();
                        if (saveloccus == null) return false;

                        saveloccus.PosList.Add(tmp);
                        posloccus = tmp;


                        LocusPos tmp2 = new LocusPos();

                        tmp2.Pos.X = Convert.ToDouble(Xpos) * k;
                        tmp2.Pos.Y = Convert.ToDouble(Ypos) * k;

                        savepos = tmp2;
                        posloccus.PosList.Add(tmp2);

                        // Second point at (current X, new Y), filtered against the start point.
                        LocusPos tmp1 = new LocusPos();

                        if (IsNum(s1.Substring(1)) == false) return false;
                        Ypos = Convert.ToInt32(s1.Substring(1));
                        tmp1.Pos.X = Convert.ToDouble(Xpos) * k;
                        tmp1.Pos.Y = Convert.ToDouble(s1.Substring(1)) * k;

                        savepos = tmp1;
                        if (posloccus == null) return false;

                        if (posloccus.PosList.Count > 0)//防止交汇点x,y差几个unit的情况
                        {
                            double lastX = posloccus.PosList[posloccus.PosList.Count - 1].Pos.X;
                            double lastY = posloccus.PosList[posloccus.PosList.Count - 1].Pos.Y;

                            double DX = Math.Abs(tmp1.Pos.X - lastX);
                            double DY = Math.Abs(tmp1.Pos.Y - lastY);

                            if (DX - k >= -0.001 || DY - k >= -0.001)
                            {
                                posloccus.PosList.Add(tmp1);
                            }
                            else
                            {
                                if (posloccus.PosList.Count > 0)
                                    savepos = posloccus.PosList[posloccus.PosList.Count - 1];//交汇点
                                //过滤只用与外形的交汇点，防止IVD时进来太多交汇点
                            }
                        }
                        else
                        {
                            posloccus.PosList.Add(tmp1);
                        }
                    }
                    else
                    {
                        // Pen already down: one point at (current X, new Y).
                        LocusPos tmp = new LocusPos();

                        if (IsNum(s1.Substring(1)) == false) return false;
                        Ypos = Convert.ToInt32(s1.Substring(1));
                        tmp.Pos.X = Convert.ToDouble(Xpos) * k;
                        tmp.Pos.Y = Convert.ToDouble(s1.Substring(1)) * k;

                        savepos = tmp;
                        if (posloccus == null) return false;

                        if (posloccus.PosList.Count > 0)//防止交汇点x,y差几个unit的情况
                        {
                            double lastX = posloccus.PosList[posloccus.PosList.Count - 1].Pos.X;
                            double lastY = posloccus.PosList[posloccus.PosList.Count - 1].Pos.Y;

                            double DX = Math.Abs(tmp.Pos.X - lastX);
                            double DY = Math.Abs(tmp.Pos.Y - lastY);

                            if (DX - k >= -0.001 || DY - k >= -0.001)
                            {
                                posloccus.PosList.Add(tmp);
                            }
                            else
                            {
                                if (posloccus.PosList.Count > 0)
                                    savepos = posloccus.PosList[posloccus.PosList.Count - 1];//交汇点
                                //过滤只用与外形的交汇点，防止IVD时进来太多交汇点
                            }
                        }
                        else
                        {
                            posloccus.PosList.Add(tmp);
                        }
                    }
                }

                //M43X1Y1*
                //M43X1*
                //M43Y1*
                //M43X-1Y1*
                //M43X1Y-1*
                //X4303874Y-1164110M43*
                //X4303874M43*
                //Y-1164110M43*
                else if (Regex.IsMatch(data[i], Code_M43XY_1) || Regex.IsMatch(data[i], Code_M43XY_2) || Regex.IsMatch(data[i], Code_M43XY_3) || Regex.IsMatch(data[i], Code_M43XY_4) || Regex.IsMatch(data[i], Code_M43XY_5) ||
                         Regex.IsMatch(data[i], Code_M43XY_6) || Regex.IsMatch(data[i], Code_M43XY_7) || Regex.IsMatch(data[i], Code_M43XY_8) ||
                         Regex.IsMatch(data[i], Code_M44XY_1) || Regex.IsMatch(data[i], Code_M44XY_2) || Regex.IsMatch(data[i], Code_M44XY_3) || Regex.IsMatch(data[i], Code_M44XY_4) || Regex.IsMatch(data[i], Code_M44XY_5) ||
                         Regex.IsMatch(data[i], Code_M44XY_6) || Regex.IsMatch(data[i], Code_M44XY_7) || Regex.IsMatch(data[i], Code_M44XY_8))
                {
                    // M43 or M44 with a pair, in front or behind: after the code is removed the
                    // pair becomes both a pole position of the current locus and the new current
                    // position; the pen state is unchanged.
                    string s1 = data[i].Replace("M43", "");
                    s1 = s1.Replace("m43", "");
                    s1 = s1.Replace("M44", "");
                    s1 = s1.Replace("m44", "");
                    // Poles are stored per locus, not per path list, so they survive path-list
                    // pruning.
                    tmppole = new PolePos();
                    string[] s = StringHelper.SplitString(s1, 'Y');
                    if (IsNum(s[0].Substring(1)) == false) return false;
                    if (IsNum(s[1]) == false) return false;
                    // Updating Xpos/Ypos means a following single-axis token is measured from the
                    // pole.
                    Xpos = Convert.ToInt32(s[0].Substring(1));
                    Ypos = Convert.ToInt32(s[1]);
                    tmppole.Pos.X = (Convert.ToDouble(s[0].Substring(1)) * k);
                    tmppole.Pos.Y = (Convert.ToDouble(s[1]) * k);
                    if (saveloccus == null) return false;
                    saveloccus.PolePosList.Add(tmppole);
                }
                else if (Regex.IsMatch(data[i], Code_M43X_1) || Regex.IsMatch(data[i], Code_M43X_2) || Regex.IsMatch(data[i], Code_M43X_3) || Regex.IsMatch(data[i], Code_M43X_4) ||
                    Regex.IsMatch(data[i], Code_M44X_1) || Regex.IsMatch(data[i], Code_M44X_2) || Regex.IsMatch(data[i], Code_M44X_3) || Regex.IsMatch(data[i], Code_M44X_4))
                {
                    // M43 or M44 with X only: the pole's Y is the current Ypos.
                    string s1 = data[i].Replace("M43", "");
                    s1 = s1.Replace("m43", "");
                    s1 = s1.Replace("M44", "");
                    s1 = s1.Replace("m44", "");
                    tmppole = new PolePos();
                    if (IsNum(s1.Substring(1)) == false) return false;
                    Xpos = Convert.ToInt32(s1.Substring(1));
                    tmppole.Pos.X = (Convert.ToDouble(s1.Substring(1)) * k);
                    // Y comes from the modal position, not from this token.
                    tmppole.Pos.Y = (Convert.ToDouble(Ypos) * k);
                    if (saveloccus == null) return false;
                    saveloccus.PolePosList.Add(tmppole);
                }
                else if (Regex.IsMatch(data[i], Code_M43Y_1) || Regex.IsMatch(data[i], Code_M43Y_2) || Regex.IsMatch(data[i], Code_M43Y_3) || Regex.IsMatch(data[i], Code_M43Y_4) ||
                    Regex.IsMatch(data[i], Code_M44Y_1) || Regex.IsMatch(data[i], Code_M44Y_2) || Regex.IsMatch(data[i], Code_M44Y_3) || Regex.IsMatch(data[i], Code_M44Y_4)
                    )
                {
                    // M43 or M44 with Y only: the pole's X is the current Xpos.
                    string s1 = data[i].Replace("M43", "");
                    s1 = s1.Replace("m43", "");
                    s1 = s1.Replace("M44", "");
                    s1 = s1.Replace("m44", "");
                    tmppole = new PolePos();
                    if (IsNum(s1.Substring(1)) == false) return false;
                    Ypos = Convert.ToInt32(s1.Substring(1));
                    // X comes from the modal position, not from this token.
                    tmppole.Pos.X = (Convert.ToDouble(Xpos) * k);
                    tmppole.Pos.Y = (Convert.ToDouble(s1.Substring(1)) * k);
                    if (saveloccus == null) return false;
                    saveloccus.PolePosList.Add(tmppole);
                }

                //D1X4245519Y-1169110*
                //X4249604Y-1188710D1*
                //D1X4241337*
                //D1Y-1201659*
                else if (Regex.IsMatch(data[i], Code_D1XY_1) || Regex.IsMatch(data[i], Code_D1XY_2) || Regex.IsMatch(data[i], Code_D1XY_3) || Regex.IsMatch(data[i], Code_D1XY_4) || Regex.IsMatch(data[i], Code_D1XY_5) ||
                        Regex.IsMatch(data[i], Code_D1XY_6) || Regex.IsMatch(data[i], Code_D1XY_7) || Regex.IsMatch(data[i], Code_D1XY_8) ||
                        Regex.IsMatch(data[i], Code_D2XY_1) || Regex.IsMatch(data[i], Code_D2XY_2) || Regex.IsMatch(data[i], Code_D2XY_3) || Regex.IsMatch(data[i], Code_D2XY_4) || Regex.IsMatch(data[i], Code_D2XY_5) ||
                        Regex.IsMatch(data[i], Code_D2XY_6) || Regex.IsMatch(data[i], Code_D2XY_7) || Regex.IsMatch(data[i], Code_D2XY_8)
                   )
                {
                    // D1 or D2 joined to a pair: after the code is removed, only the current
                    // position changes; no point is added and the pen state stays as it was.
                    string tempStr = data[i].Replace("D1", "");
                    tempStr = tempStr.Replace("d1", "");
                    tempStr = tempStr.Replace("D2", "");
                    tempStr = tempStr.Replace("d2", "");

                    string[] s = StringHelper.SplitString(tempStr, 'Y');
                    if (IsNum(s[0].Substring(1)) == false) return false;
                    if (IsNum(s[1]) == false) return false;
                    // These modal values feed the start point of the next M14 and the missing axis
                    // of later single-axis tokens.
                    Xpos = Convert.ToInt32(s[0].Substring(1));
                    Ypos = Convert.ToInt32(s[1]);
                }
                //D1X2547575*
                //D1X4303874*
                //X4249604D1*
                else if (Regex.IsMatch(data[i], Code_D1X_1) || Regex.IsMatch(data[i], Code_D1X_2) || Regex.IsMatch(data[i], Code_D1X_3) || Regex.IsMatch(data[i], Code_D1X_4) ||
                        Regex.IsMatch(data[i], Code_D2X_1) || Regex.IsMatch(data[i], Code_D2X_2) || Regex.IsMatch(data[i], Code_D2X_3) || Regex.IsMatch(data[i], Code_D2X_4)
                    )
                {
                    // D1 or D2 with X only: moves the current X.
                    string tempStr = data[i].Replace("D1", "");
                    tempStr = tempStr.Replace("d1", "");
                    tempStr = tempStr.Replace("D2", "");
                    tempStr = tempStr.Replace("d2", "");

                    if (IsNum(tempStr.Substring(1)) == false) return false;
                    Xpos = Convert.ToInt32(tempStr.Substring(1));


                }
                //D1Y4266547*
                //D1Y-1201659*
                //Y4299604D1*
                else if (Regex.IsMatch(data[i], Code_D1Y_1) || Regex.IsMatch(data[i], Code_D1Y_2) || Regex.IsMatch(data[i], Code_D1Y_3) || Regex.IsMatch(data[i], Code_D1Y_4) ||
                        Regex.IsMatch(data[i], Code_D2Y_1) || Regex.IsMatch(data[i], Code_D2Y_2) || Regex.IsMatch(data[i], Code_D2Y_3) || Regex.IsMatch(data[i], Code_D2Y_4)
                        )
                {
                    // D1 or D2 with Y only: moves the current Y.
                    string tempStr = data[i].Replace("D1", "");
                    tempStr = tempStr.Replace("d1", "");
                    tempStr = tempStr.Replace("D2", "");
                    tempStr = tempStr.Replace("d2", "");

                    if (IsNum(tempStr.Substring(1)) == false) return false;
                    Ypos = Convert.ToInt32(tempStr.Substring(1));
                }

                //QX6503592Y-2890000*
                //QX-160637Y6864882*
                else if (Regex.IsMatch(data[i], Code_QXY_1) || Regex.IsMatch(data[i], Code_QXY_2) || Regex.IsMatch(data[i], Code_QXY_3) || Regex.IsMatch(data[i], Code_QXY_4)
                        )
                {
                    // Q with a pair: the Q is removed and the rest is parsed as an X/Y pair that
                    // only moves the current position.
                    string tempStr = data[i].Replace("Q", "");
                    tempStr = tempStr.Replace("q", "");

                    string[] s = StringHelper.SplitString(tempStr, 'Y');
                    if (IsNum(s[0].Substring(1)) == false) return false;
                    if (IsNum(s[1]) == false) return false;
                    Xpos = Convert.ToInt32(s[0].Substring(1));
                    Ypos = Convert.ToInt32(s[1]);
                }
                //QX6439356*
                //QX-158543*
                else if (Regex.IsMatch(data[i], Code_QX_1) || Regex.IsMatch(data[i], Code_QX_2)
                    )
                {
                    // Q with X only: moves the current X.
                    string tempStr = data[i].Replace("Q", "");
                    tempStr = tempStr.Replace("q", "");

                    if (IsNum(tempStr.Substring(1)) == false) return false;
                    Xpos = Convert.ToInt32(tempStr.Substring(1));
                }
                //QY3452751*
                //QY-496440*
                else if (Regex.IsMatch(data[i], Code_QY_1) || Regex.IsMatch(data[i], Code_QY_2)
                        )
                {
                    // Q with Y only: moves the current Y.
                    string tempStr = data[i].Replace("Q", "");
                    tempStr = tempStr.Replace("q", "");

                    if (IsNum(tempStr.Substring(1)) == false) return false;
                    Ypos = Convert.ToInt32(tempStr.Substring(1));
                }
            }
            // Final pruning of the last locus only: it is not followed by an N token, so its path
            // lists would otherwise keep leftovers such as a trailing one-point travel line.
            if (datasave != null && datasave.LocusList.Count > 0)
            {//处理最后一条废片线，如：
             //D1X-242892Y-220725*
             //X-242892Y481995D2*		
             //M02*		
                int j = datasave.LocusList.Count - 1;
                // n-- after RemoveAt keeps the index on the list that shifted into position n.
                for (int n = 0; n < datasave.LocusList[j].PosList.Count; n++)
                {
                    // A list is dropped when it is empty or holds a single Locuspos point; a
                    // single point marked ICutpos is kept.
                    if (datasave.LocusList[j].PosList[n].PosList.Count == 0 || (datasave.LocusList[j].PosList[n].PosList.Count == 1 && datasave.LocusList[j].PosList[n].PosList[0].Pointtype == PointType.Locuspos))
                    {
                        datasave.LocusList[j].PosList.RemoveAt(n);
                        n--;
                    }

                }
                // Unlike the pruning on N, the last locus is kept here if it still has pole
                // positions.
                if (datasave.LocusList[j].PosList.Count == 0 && datasave.LocusList[j].PolePosList.Count == 0) datasave.LocusList.Remove(datasave.LocusList[j]);
            }
            // Merges nearly touching path lists after all points and IVU targets are known.
            RecognizeIKnife(datasave);
            return true;

        }

        /// <summary>
        /// Walks each locus and merges a path list into the one before it when the end of the first
        /// and the start of the next are less than Intervaldis apart, removing the duplicated joint
        /// point; with an ICutpos point at the joint, its IVU vector must also be shorter than
        /// IVUDis.
        /// </summary>
        static void RecognizeIKnife(OneFileData datasave)
        {

            LocusPos point, savePos, savePoint1;
            OnePosList posList, posList1;
            // Joint distance limit in the same unit as the scaled coordinates. Example: an end
            // (10, 0) and a start (10.05, 0) are 0.05 apart and qualify; (10.2, 0) does not.
            double Intervaldis = 0.1001;
            // Upper limit for the IVU vector length at the joint; a longer IVU vector blocks the
            // merge even when the gap qualifies.
            double IVUDis = 11;
            for (int i = 0; i < datasave.LocusList.Count; i++)
            {

                // The bound is Count - 1 so that j + 1 is always a valid index; it is re-read each
                // pass, so it follows the removals below.
                for (int j = 0; j < datasave.LocusList[i].PosList.Count - 1; j++)
                {
                    posList = datasave.LocusList[i].PosList[j];
                    posList1 = datasave.LocusList[i].PosList[j + 1];

                    // Lists with no points are skipped, and both must have at least one point for
                    // the joint to be defined.
                    if (posList.PosList.Count >= 1 && posList1.PosList.Count >= 1)
                    {
                        int index;
                        index = posList.PosList.Count;
                        // savePos is the last point of the first list and point is the first point
                        // of the next; the tests below are chosen by their PointType.
                        savePos = posList.PosList[index - 1];
                        point = posList1.PosList[0];

                        // End point is an IVU point: merge when its IVU vector is shorter than
                        // IVUDis and the gap to the next start is under Intervaldis. Example: end
                        // (10, 0) with target (10, 5), vector length 5; next start (10.05, 0), gap
                        // 0.05; the lists merge.
                        if (savePos.Pointtype == PointType.ICutpos)//处理IVU: 第一个点为IVU点判断：有交汇点及与交汇点的间距
                        {
                            double savePos_B_Dx = savePos.IVUCutPos.Pos.X - savePos.Pos.X;
                            double savePos_B_Dy = savePos.IVUCutPos.Pos.Y - savePos.Pos.Y;
                            double savePos_B_D = savePos_B_Dx * savePos_B_Dx + savePos_B_Dy * savePos_B_Dy;
                            // An overflowing or NaN squared length is replaced by 1, so the limit
                            // test then sees a length of 1.
                            if (Double.IsInfinity(savePos_B_D) || Double.IsNaN(savePos_B_D)) savePos_B_D = 1;
                            if (savePos_B_D < 0) savePos_B_D = 0;
                            // Length of the vector from the IVU point to its target.
                            double savePos_B_Distance = Math.Sqrt(savePos_B_D);//IVU向量

                            double Intervaldx1 = savePos.Pos.X - point.Pos.X;//交汇点与IVU点的间距
                            double Intervaldy1 = savePos.Pos.Y - point.Pos.Y;
                            double Distance1 = Intervaldx1 * Intervaldx1 + Intervaldy1 * Intervaldy1;
                            if (Double.IsInfinity(Distance1) || Double.IsNaN(Distance1)) Distance1 = 1;
                            if (Distance1 < 0) Distance1 = 0;
                            // Gap between the end of this list and the start of the next.
                            double Icutpos_Distance = Math.Sqrt(Distance1);

                            // Both limits must hold; failing either leaves the pair as two lists.
                            if (Icutpos_Distance < Intervaldis && savePos_B_Distance < IVUDis)
                            {
                                // The first point of the next list duplicates the IVU joint, so it
                                // is dropped and the IVU point at the end of this list stays.
                                posList1.PosList.RemoveAt(0);
                                posList.PosList.AddRange(posList1.PosList);
                                datasave.LocusList[i].PosList.Remove(posList1);
                                // Decrementing j makes the loop revisit the same position, so the
                                // merged list is compared with the list that now follows it.
                                j--;
                            }

                        }
                        else if (point.Pointtype == PointType.ICutpos)//是IVU前的点情况判断:其后一个点为交汇点，交汇点与该点的间距
                        {
                            // savePoint1 is the same element as point, the first point of the next
                            // list, which here is the IVU point.
                            savePoint1 = posList1.PosList[0];

                            double Intervaldx_B = savePoint1.Pos.X - savePoint1.IVUCutPos.Pos.X;//交汇点与下条线开始位置的距离
                            double Intervaldy_B = savePoint1.Pos.Y - savePoint1.IVUCutPos.Pos.Y;
                            double Distance_B = Intervaldx_B * Intervaldx_B + Intervaldy_B * Intervaldy_B;
                            if (Double.IsInfinity(Distance_B) || Double.IsNaN(Distance_B)) Distance_B = 1;
                            if (Distance_B < 0) Distance_B = 0;
                            double Icutpos_Distance = Math.Sqrt(Distance_B);

                            double Intervaldx1 = savePos.Pos.X - point.Pos.X;//该点与下条线开始位置的距离
                            double Intervaldy1 = savePos.Pos.Y - point.Pos.Y;
                            double Distance1 = Intervaldx1 * Intervaldx1 + Intervaldy1 * Intervaldy1;
                            if (Double.IsInfinity(Distance1) || Double.IsNaN(Distance1)) Distance1 = 1;
                            if (Distance1 < 0) Distance1 = 0;
                            double Distance = Math.Sqrt(Distance1);//间距

                            // Same two limits as the first case, with the IVU vector measured at
                            // the start of the next list.
                            if (Distance < Intervaldis && Icutpos_Distance < IVUDis)
                            {
                                // Here the end point of this list is dropped instead, so the IVU
                                // point from the next list survives as the joint.
                                posList.PosList.RemoveAt(posList.PosList.Count - 1);
                                posList.PosList.AddRange(posList1.PosList);
                                datasave.LocusList[i].PosList.Remove(posList1);
                                j--;
                            }
                        }
                        else if (point.Pointtype == PointType.Locuspos && savePos.Pointtype == PointType.Locuspos)
                        {
                            // Two plain points: only the gap is tested, with no IVU limit.
                            double Intervaldx1 = savePos.Pos.X - point.Pos.X;
                            double Intervaldy1 = savePos.Pos.Y - point.Pos.Y;
                            double Distance1 = Intervaldx1 * Intervaldx1 + Intervaldy1 * Intervaldy1;
                            if (Double.IsInfinity(Distance1) || Double.IsNaN(Distance1)) Distance1 = 1;
                            if (Distance1 < 0) Distance1 = 0;
                            double Distance = Math.Sqrt(Distance1);
                            // When the gap is not under Intervaldis, the two lists are left
                            // separate.
                            if (Distance < Intervaldis)
                            {
                                // Drops this list's end point and keeps the next list's start as
                                // the joint, then appends the rest of the next list.
                                posList.PosList.RemoveAt(posList.PosList.Count - 1);
                                posList.PosList.AddRange(posList1.PosList);
                                datasave.LocusList[i].PosList.Remove(posList1);
                                j--;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Returns false when any character lies outside '0' to '9', unless Str starts with '-', in
        /// which case every index takes the continue branch. An empty string returns true because
        /// the loop body never runs.
        /// </summary>
        static bool IsNum(string Str)//判断字符串是否是数字
        {

            // Each character is checked against the ASCII digit range only, so signs other than a
            // leading '-', decimal points and exponents all return false.
            for (int i = 0; i < Str.Length; i++)
            {
                if (Str[0] == '-')
                {
                    continue;
                }
                else
                {
                    if (Str[i] < '0' || Str[i] > '9')
                        return false;
                }
            }

            // Reached only when no character was rejected.
            return true;
        }
    }
}
