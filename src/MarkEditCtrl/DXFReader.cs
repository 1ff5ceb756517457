/*
 * Reads DXF geometry through a native library and turns it into a OneFileData made of loci and
 * points. GetDxfData opens the file with a scale and curve subdivision settings. It then walks
 * each locus and its samples by one-based index, keeping only line samples as points. Finally it
 * reads the overall extents, closes the library's file and passes the result to CaculateHelper for
 * the frame, per-locus bounds and area. The library keeps the open file as its own state, so the
 * count, type, line and extent queries are made between AtOpenDXF and AtCloseDXF, in that order.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using adtoCommon;
using MarkEditCtrl;


namespace MarkEditCtrl
{
    /// <summary>
    /// DXF 解析库利
    /// </summary>
    class DXFReader
    {
        /// <summary>
        /// Returns false only when AtOpenDXF reports a non-zero status. After that it always
        /// returns true and fills DxfLocusList, which is changed in place rather than replaced. The
        /// direction argument is passed through to every type and line query.
        /// </summary>
        public static bool GetDxfData(StringBuilder filepath, double scale, uint direction, uint Ellipse_cut_min_angel, uint Spline_cut_step, ref OneFileData DxfLocusList)
        {
            // pos_id counts points across the whole file, not per locus, so PosIDs do not repeat
            // between loci. locus_id is zero-based and becomes each locus's LocusID.
            int pos_id = 0;
            int locus_id = 0;
            LocusPos pos;
            OneLocus locus;
            //dxf
            double Start_X = 0;
            // These are the line endpoints written by AtGetLine. Only X and Y are copied into
            // points; the Z values and k are received but not kept.
            double Start_Y = 0;
            double Start_Z = 0;
            double End_X = 0;
            double End_Y = 0;
            double End_Z = 0;

            double k = 0;
            uint Type = 0;


            uint Locus_Count = 0;
            uint Sample_Count = 0;

            // The overall extents come from AtGetMostValue and feed the file frame, instead of
            // being computed from the collected points.
            double Min_X = 0.0;
            double Max_X = 0.0;
            double Min_Y = 0.0;
            double Max_Y = 0.0;
            double Min_Z = 0.0;
            double Max_Z = 0.0;

            // A non-zero status means the open failed, and the method returns before DxfLocusList
            // is touched.
            uint a1 = adtoDXFMotionReader.AtOpenDXF(filepath, scale, Ellipse_cut_min_angel, Spline_cut_step);
            if (a1 != 0)
            {
                return false;
            }

            DxfLocusList.FileName = filepath.ToString();

            // Locus and sample numbers in the library are one-based, so the loops run from 1 to
            // the count inclusive. A count of zero adds no loci.
            a1 = adtoDXFMotionReader.AtGetLocusCount(ref Locus_Count);
            for (uint n = 1; n <= Locus_Count; n++)
            {

                a1 = adtoDXFMotionReader.AtGetSampleCount(ref Sample_Count, n);
                locus = new OneLocus();
                // Each locus gets exactly one point list, at index 0, and all of its line samples
                // append to it.
                locus.PosList.Clear();
                locus.PosList.Add(new OnePosList());
                for (uint m = 1; m <= Sample_Count; m++)
                {
                    a1 = adtoDXFMotionReader.AtGetType(ref Type, direction, n, m);
                    pos = new LocusPos();
                    // Only type 0, a line segment, becomes points. For any other type, the
                    // continue moves to the next sample, so the Add after the switch does not run
                    // and that sample adds nothing.
                    switch (Type)
                    {
                        case 0:
                            {
                                a1 = adtoDXFMotionReader.AtGetLine(ref Start_X, ref Start_Y, ref Start_Z, ref End_X, ref End_Y, ref End_Z, ref k, direction, n, m);

                                // The first sample also adds its start point, so consecutive lines
                                // share endpoints: three line samples give four points. If the
                                // first sample is not a line, the locus gets no start point.
                                if (m == 1)
                                {
                                    pos.Pos.X = Start_X;
                                    pos.Pos.Y = Start_Y;
                                    pos.PosID = pos_id;

                                    pos_id++;

                                    locus.PosList[0].PosList.Add(pos);
                                    // A new LocusPos is needed so that the end point is a separate
                                    // object from the start point already in the list.
                                    pos = new LocusPos();
                                }
                                pos.Pos.X = End_X;
                                pos.Pos.Y = End_Y;
                                pos.PosID = pos_id;

                                pos_id++;
                                break;
                            }
                        default:
                            continue;

                    }

                    locus.PosList[0].PosList.Add(pos);
                }

                // LocusID is zero-based and SerialNum is one-based; for example, the third locus
                // gets 2 and 3.
                locus.LocusID = locus_id;
                locus.SerialNum = locus_id + 1;

                locus_id++;

                DxfLocusList.AddLocus(locus);
            }

            //获得最右下角和最左上角坐标
            a1 = adtoDXFMotionReader.AtGetMostValue(ref Min_X, ref Min_Y, ref Min_Z, ref Max_X, ref Max_Y, ref Max_Z);

            // The extents were read while the file was still open, before this close.
            a1 = adtoDXFMotionReader.AtCloseDXF();

            //计算框大小
            CaculateHelper.CaculateDXF_B_Rect(DxfLocusList, Min_X, Max_X, Min_Y, Max_Y);

            //计算轨迹外接框大小
            CaculateHelper.CaculateOneLocus_B_Rect(DxfLocusList);

            //计算轨迹面积
            CaculateHelper.CaculateOneLocus_Area(DxfLocusList);

            return true;
        }



        #region DXF读取参数
        /// <summary>
        /// dxf 文件处理参数
        /// </summary>
        public static double DXFReadScale = 1.0;
        /// <summary>
        /// These are shared static settings of the same kinds as GetDxfData's scale, ellipse angle
        /// and spline step parameters, starting at 1.0, 1 and 10.
        /// </summary>
        public static UInt32 ELLIPSE_cut_min_angel = 1;
        public static UInt32 SPLINE_cut_step = 10;
        #endregion

    }



    /// <summary>
    /// DXF 解析库动态链接
    /// </summary>
    class adtoDXFMotionReader
    {
        /// <summary>
        /// Each import returns a UInt32 status, which GetDxfData treats as success when it is zero,
        /// and delivers its results through ref parameters. The path is a StringBuilder, which is
        /// marshaled as an ANSI character buffer under the default character set.
        /// </summary>
        [DllImport("adtoDXFMotionReader.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 AtOpenDXF(StringBuilder dxfFilePath,
                        double Proportion,
                        UInt32 Ellipse_Cut_Min_Angel,
                        UInt32 Spline_Cut_Step);

        [DllImport("adtoDXFMotionReader.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 AtCloseDXF();

        /// <summary>
        /// Gives one arc sample's center, radius, endpoints, start and end angles, and
        /// MoveDirection for the given locus and sample numbers.
        /// </summary>
        [DllImport("adtoDXFMotionReader.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 AtGetArc(ref double Center_x,
                                            ref double Center_y,
                                            ref double Center_z,
                                            ref double r,
                                            ref double Start_X,
                                            ref double Start_Y,
                                            ref double End_X,
                                            ref double End_Y,
                                            ref UInt32 MoveDirection,
                                            ref double Start_Angle,
                                            ref double End_Angle,
                                            UInt32 Direction,
                                            UInt32 Locus_Num,
                                            UInt32 Sample_Num);

        [DllImport("adtoDXFMotionReader.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 AtGetLine(ref double Start_x,
                                              ref double Start_y,
                                              ref double Start_z,
                                              ref double End_x,
                                              ref double End_y,
                                              ref double End_z,
                                              ref double k,
                                              UInt32 Direction,
                                              UInt32 Locus_Num,
                                              UInt32 Sample_Num);

        /// <summary>
        /// Reports the kind of the given sample; GetDxfData handles 0 as a line.
        /// </summary>
        [DllImport("adtoDXFMotionReader.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 AtGetType(ref UInt32 Type,
                                              UInt32 Direction,
                                              UInt32 Locus_Num,
                                              UInt32 Sample_Num);

        [DllImport("adtoDXFMotionReader.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 AtGetLocusCount(ref UInt32 Count);

        /// <summary>
        /// Gives the number of samples in one locus, addressed by its one-based Locus_Num.
        /// </summary>
        [DllImport("adtoDXFMotionReader.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 AtGetSampleCount(ref UInt32 Count,
                                                     UInt32 Locus_Num);

        [DllImport("adtoDXFMotionReader.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern UInt32 AtGetMostValue(ref double Min_x,
                                                   ref double Min_y,
                                                   ref double Min_z,
                                                   ref double Max_x,
                                                   ref double Max_y,
                                                   ref double Max_z);
    }
}
