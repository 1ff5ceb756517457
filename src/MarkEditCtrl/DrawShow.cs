/*
 * Draws the cutting-path editor canvas, and a print version of it, from static state held by
 * MainCtrl. On screen that covers the current file's loci, which are nested lists of paths and
 * points, together with knife markers, pole and stripe points and residual cloth lines. It also
 * draws overlays: mode and task text, cursor coordinates, an axis indicator, the selection
 * rectangle, and live previews of move, fold, rotate and measure operations. Screen helpers
 * convert user coordinates with MainCtrl.UserToScreen_* and draw on MainCtrl.Canvas, while print
 * helpers take a Graphics, an origin and a scale. Nearly every step recolors or resizes the shared
 * MainCtrl.curPen, so each drawing step sets what it needs first. The previews also write the
 * shared scratch points and MainCtrl's last fold and rotate positions.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using ChooseType = MarkEditCtrl.MainCtrl.ChooseType;

namespace MarkEditCtrl
{
    /// <summary>
    /// Groups the drawing routines. Their shared state is the static fields below plus MainCtrl's
    /// canvas, pen and view transform, so MainCtrl.Canvas must be set before any screen routine
    /// runs.
    /// </summary>
    public class DrawShow
    {
        /// <summary>
        /// Pixel offsets of the axis indicator drawn by DrawXY. The small square sits COOR_X pixels
        /// from the left edge and COOR_Y pixels above the bottom of the picture box, so it stays
        /// anchored to the bottom-left corner when the box is resized.
        /// </summary>
        private const int COOR_X = 40;
        private const int COOR_Y = 40;
        /// <summary>
        /// Side length in pixels of that square. DrawXY starts the Y arrow at COOR_X + 5, the
        /// square's horizontal middle, and the X arrow at COOR_X + 10, its right edge, so those
        /// offsets match a size of 10.
        /// </summary>
        private const int COOR_SIZE = 10;
        /// <summary>
        /// Lengths in pixels of the X arrow and the Y arrow of the axis indicator.
        /// </summary>
        private const int COOR_X_WIDTH = 40;
        private const int COOR_Y_HEIGHT = 40;
        /// <summary>
        /// Text size for locus serial numbers, axis letters, distance labels and angle labels.
        /// DrawLocus also shifts serial labels by half of it, which is 5 pixels after integer
        /// division.
        /// </summary>
        private const int FONTSIZE = 10;
        /// <summary>
        /// Marker size handed to ShowLocus for the cross, circle, square and triangle markers, on
        /// screen and in print alike, so markers keep a fixed pixel size at any zoom.
        /// </summary>
        private const double CROSSSIZE = 14;
        /// <summary>
        /// Size passed to DrawPoint for the start-point dot in the move, fold and rotate previews.
        /// </summary>
        private const double POINTSIZE = 6;
        /// <summary>
        /// Larger dot size used in DrawPlt for the first point of each path of the original plot
        /// overlay.
        /// </summary>
        private const double FIRSTPOINTSIZE = 8;
        /// <summary>
        /// Single arrow cap instance shared by every CustomEndCap assignment in this class. Because
        /// it is static, changing its size here changes every arrowhead drawn.
        /// </summary>
        private static System.Drawing.Drawing2D.AdjustableArrowCap lineCap = new AdjustableArrowCap(5, 5, false);
        private const int LINECAPSIZE = 5;
        /// <summary>
        /// Pixel width and height of the circle drawn by DrawPolePos.
        /// </summary>
        private const int POOLSIZE = 4;

        /// <summary>
        /// Font size for the mode name, task message, file name and status line. DrawFileInfo also
        /// uses it as the vertical gap between the cursor and its coordinate label.
        /// </summary>
        private const int ModeShowSIZE = 20;
        public static double runtime = 0;
        public static System.Drawing.Graphics PrintCanvas;
        private const float PENWIDTH = 1f;
        private const float ResidualLineWidth = 2f;

        private static System.Diagnostics.Stopwatch pictureBox_Paint_Watch = new System.Diagnostics.Stopwatch();
        private static long num = 0;
        private static List<long> wholenum = new List<long>();
        private static int times = 10;
        private static long alltime = 0;
        /// <summary>
        /// Scratch points reused by DrawXY and the previews. They hold pixel positions in DrawXY
        /// but user coordinates in the previews. Every use writes both coordinates before reading
        /// them, so no value carries over between calls.
        /// </summary>
        private static Point m_pos1 = default(Point);
        private static Point m_pos2 = default(Point);
        /// <summary>
        /// Holds the pen color during a temporary switch to the knife or non-locus color, so the
        /// shared pen gets its previous color back right after.
        /// </summary>
        private static Color oldColor = default(Color);

        /// <summary>
        /// Draws the current file first and the original plot overlay afterwards, so when
        /// OrigionPltShow is on the overlay lines lie on top of the edited paths. Nothing here
        /// clears the canvas.
        /// </summary>
        public static void Draw()
        {
            //绘制显示
            DrawLocus_New();
            if(MainCtrl.OrigionPltShow)
                DrawPlt();
        }
        /// <summary>
        /// Marks bed boundaries with dashed red vertical lines at each bed's MinXOfScreen. With one
        /// bed or none there is no boundary, so it returns at once. Entry 0 is skipped and drawing
        /// starts at index 1. The pen's width is not touched, so the lines take whatever width the
        /// caller left on curPen.
        /// </summary>
        public static void DrawBedLine(Graphics draw,OneFileData datalist)
        {
             if (Global.BedList.Count<=1)
             return;

                    // Color and dash style of the shared pen are saved here and restored after the
                    // loop. Other routines read MainCtrl.curPen afterwards and would otherwise
                    // inherit red dashes.
                    Color oldpencolor = MainCtrl.curPen.Color;
                    MainCtrl.curPen.Color = Color.FromArgb(255, 255, 0, 0);

                    DashStyle oldstyle = MainCtrl.curPen.DashStyle;
                    MainCtrl.curPen.DashStyle = DashStyle.Dash;

                    //0是最外面台板线，从1开始画，都标记为0是为了避免最外面台板线左侧面板画线，方便区别修板边
                    for (int i = 1; i < Global.BedList.Count; i++)
                {
                    // Each line runs from 100 user units below the bounding box of datalist to 100
                    // above it, so it overhangs the pattern. For example, a box from Y 0 to 1500
                    // gives a line from -100 to 1600 before conversion. Only the X position comes
                    // from the bed.
                    draw.DrawLine(MainCtrl.curPen, MainCtrl.UserToScreen_XPos(Global.BedList[i].MinXOfScreen), MainCtrl.UserToScreen_YPos(datalist.B_Rect.MinY-100), MainCtrl.UserToScreen_XPos(Global.BedList[i].MinXOfScreen), MainCtrl.UserToScreen_YPos(datalist.B_Rect.MaxY + 100));
                }

                    MainCtrl.curPen.DashStyle = oldstyle;
                    MainCtrl.curPen.Color = oldpencolor;
               
        }
        /// <summary>
        /// Print entry point. It forwards the target Graphics, the print origin (sx, sy), the
        /// available width and height, and the page height unchanged to Print_DrawLocus, which
        /// works out the scale.
        /// </summary>
        public static   void Print_Draw(Graphics g,double sx,double sy,double xlen,double ylen,double picboxHeight)
        {
            //绘制显示
            Print_DrawLocus(g,sx,sy,xlen,ylen,picboxHeight);


        }
        /// <summary>
        /// 绘制运转模式
        /// </summary>
        public static void DrawMode()
        {
            // Writes the name of the current operation mode in the top-left corner. Each listed
            // mode has its own Language string. Modes without a case, such as Mode_Non, Fold or
            // Rotate, draw nothing. Text and outline both use curPen.Color, so the label takes
            // whatever color the last drawing step left on the pen.
            switch (MainCtrl.curOperMode)
            {
                case CurrentOperMode.Mode_MeasureDis:
                    {
                        // Every mode label shares position (10,10) and size ModeShowSIZE.
                        // DrawTaskMsg uses the same size starting at half the canvas width, so the
                        // two stay apart unless a mode label is wider than that.
                        ShowLocus.DrawString(MainCtrl.Canvas,10, 10,MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode1);
                    }
                    break;
                case CurrentOperMode.Mode_TransPiece:
                    {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode2);
                    }
                    break;
                case CurrentOperMode.Mode_ManualSort:
                    {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode3);
                    }
                    break;
                case CurrentOperMode.Part_PartSort:
                    {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode21);
                    }
                    break;
                case CurrentOperMode.Mode_NonLocus:
                    {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode4);
                    }
                    break;
                case CurrentOperMode.Mode_LineChange:
                      {
                          ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode5);
                      }
                    break;
                case CurrentOperMode.Mode_ChangeStartPos:
                      {
                          ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode6);
                      }
                    break;
                case CurrentOperMode.Mode_DelPiece:
                      {
                          ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode7);
                      }
                    break;
                case CurrentOperMode.Mode_Show:
                      {
                          ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode8);
                      }
                    break;
                case CurrentOperMode.Mode_MoNi:
                      {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode9);
                      }
                    break;
                case CurrentOperMode.AddNewPunch:
                    {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode10);
                    }
                    break;
                case CurrentOperMode.DelI:
                    {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode11);
                    }
                    break;
                case CurrentOperMode.DelPart:
                    {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode12);
                    }
                    break;
                case CurrentOperMode.DelPoint:
                    {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode13);
                    }
                    break;
                case CurrentOperMode.DelPunch:
                    {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode14);
                    }
                    break;
                case CurrentOperMode.Part_ChaiFen:
                    {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode15);
                    }
                    break;
                case CurrentOperMode.Part_TarChaiFen:
                    {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode16);
                    }
                    break;
                case CurrentOperMode.Part_ChangeLine:
                    {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode17);
                    }
                    break;
                case CurrentOperMode.Part_FanXiang:
                    {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode18);
                    }
                    break;
                case CurrentOperMode.Part_HeBing:
                    {
                        ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode19);
                    }
                      break;
                case CurrentOperMode.ZhongFen:
                    {
                      ShowLocus.DrawString(MainCtrl.Canvas, 10, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Mode20);
                    }
                      break;
            }

        }
        /// <summary>
        /// 绘制当前任务消息
        /// </summary>
        public static void DrawTaskMsg()
        {
            // Shows the hint returned by MainCtrl.GetInfo, starting at the horizontal middle of
            // the canvas on the same row as the mode label. In Mode_Non nothing is drawn.
            if (MainCtrl.curOperMode != CurrentOperMode.Mode_Non)
                ShowLocus.DrawString(MainCtrl.Canvas, MainCtrl.PicBoxWidth/2, 10, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, MainCtrl.GetInfo());
        }
        /// <summary>
        /// 绘制当前文件信息
        /// </summary>
        public static void DrawFileInfo()
        {
            // Converts the mouse pixel position to user coordinates once. The status line and the
            // label next to the cursor both show these same values.
            double temppos_x = MainCtrl.ScreenToUser_XPos(MainCtrl.MouseNowPosX);
            double temppos_y = MainCtrl.ScreenToUser_YPos(MainCtrl.MouseNowPosY);

            // Status line anchored 300 pixels from the right edge and 30 above the bottom, with
            // two decimals; for example, 1234.567 shows as X:1234.57. The next call puts the same
            // coordinates, with mm units and size 10, ModeShowSIZE pixels above the cursor.
            ShowLocus.DrawString(MainCtrl.Canvas, MainCtrl.PicBoxWidth - 300, MainCtrl.PicBoxHeight - 30,
                    MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, "X:" + temppos_x.ToString("F2") + "  Y:" + temppos_y.ToString("F2"));
            //画出十字光标坐标
            ShowLocus.DrawString(MainCtrl.Canvas, MainCtrl.MouseNowPosX, MainCtrl.MouseNowPosY - ModeShowSIZE,
                 MainCtrl.curPen.Color, MainCtrl.curPen.Color, 10, "X:" + temppos_x.ToString("F2") + "mm  Y:" + temppos_y.ToString("F2") + "mm");
            // File name and overall size appear only while a file is loaded. The file name sits on
            // the bottom-left row and the size one row (30 pixels) higher.
            if (MainCtrl.curFileData != null)
                ShowLocus.DrawString(MainCtrl.Canvas, 10 ,MainCtrl.PicBoxHeight - 30,
                MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_FileName+"："+ MainCtrl.curFileData.FileNameOnly);
            if (MainCtrl.curFileData != null)
            {
                // Overall size is the width and height of the file's bounding box with two
                // decimals. For example, MinX 10, MaxX 1260.5, MinY 0 and MaxY 800 give
                // 1250.50×800.00.
                string GLXY_step = Language.Lab_XYLength+"(mm)" + (MainCtrl.curFileData.B_Rect.MaxX - MainCtrl.curFileData.B_Rect.MinX).ToString("0.00") + "×" + (MainCtrl.curFileData.B_Rect.MaxY - MainCtrl.curFileData.B_Rect.MinY).ToString("0.00");
                ShowLocus.DrawString(MainCtrl.Canvas, 10, MainCtrl.PicBoxHeight - 60,
                MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, GLXY_step);
            }
        }
        /// <summary>
        /// 绘制任务操作说明
        /// </summary>
        public static void DrawTask_OperExplain()
        {
            // Only the distance-measuring mode has an explanation text, placed at half width and
            // 40 pixels down, just below the hint row. Every other mode, including Mode_Non,
            // leaves that area empty.
            switch (MainCtrl.curOperMode)
            {
                case CurrentOperMode.Mode_Non:
                    break;
                case CurrentOperMode.Mode_MeasureDis:
                    ShowLocus.DrawString(MainCtrl.Canvas, MainCtrl.PicBoxWidth / 2, 40, MainCtrl.curPen.Color, MainCtrl.curPen.Color, ModeShowSIZE, Language.New_Text2);
                    break;
            }
        }
        /// <summary>
        /// 绘制机器XY方向
        /// </summary>
        public static void DrawXY()
        {
            // Draws a fixed axis indicator in the bottom-left corner: a small square, an upward Y
            // arrow and a rightward X arrow, each labelled at its far end. The pen is set to white
            // and width 1 and left that way. Worked example for a 600-pixel-high box: square at
            // (40,560) of size 10, Y line from (45,560) to (45,520), X line from (50,565) to
            // (90,565).
            MainCtrl.curPen.Color = Color.White;
            MainCtrl.curPen.Width = 1;
            MainCtrl.Canvas.DrawRectangle(MainCtrl.curPen,COOR_X, MainCtrl.PicBoxHeight - COOR_Y, COOR_SIZE, COOR_SIZE);

            // The Y axis starts at the top edge of the square, halfway across it, and runs
            // COOR_Y_HEIGHT pixels up, because screen Y grows downward.
            m_pos1.X = COOR_X + 5;
            m_pos1.Y = MainCtrl.PicBoxHeight - COOR_Y;
            m_pos2.X = COOR_X + 5;
            m_pos2.Y = MainCtrl.PicBoxHeight - COOR_Y - COOR_Y_HEIGHT;
            MainCtrl.Canvas.DrawLine(MainCtrl.curPen, (float)m_pos1.X, (float)m_pos1.Y, (float)m_pos2.X, (float)m_pos2.Y);
            // The letter is drawn at the line's end point, so it sits just past the tip of the
            // axis.
            ShowLocus.DrawString(MainCtrl.Canvas,(float)m_pos2.X, (float)m_pos2.Y, MainCtrl.curPen.Color, MainCtrl.curPen.Color, FONTSIZE, "Y");

            // The X axis starts at the right edge of the square, halfway down it, and runs
            // COOR_X_WIDTH pixels to the right.
            m_pos1.X = COOR_X + 10;
            m_pos1.Y = MainCtrl.PicBoxHeight - COOR_Y + 5;
            m_pos2.X = COOR_X + 10 + COOR_X_WIDTH;
            m_pos2.Y = MainCtrl.PicBoxHeight - COOR_Y + 5;
            MainCtrl.Canvas.DrawLine(MainCtrl.curPen, (float)m_pos1.X, (float)m_pos1.Y, (float)m_pos2.X, (float)m_pos2.Y);
            ShowLocus.DrawString(MainCtrl.Canvas,(float)m_pos2.X, (float)m_pos2.Y, MainCtrl.curPen.Color,MainCtrl.curPen.Color, FONTSIZE, "X");
        }

        /// <summary>
        /// Draws the rubber-band selection rectangle from a drag start and end in pixels. The
        /// smaller coordinate becomes the corner and the absolute difference the size, so any drag
        /// direction works. For example, start (100,50) with end (40,80) gives corner (40,50) and
        /// size 60×30. The pen width returns to 1 afterwards, but its color stays gray.
        /// </summary>
        public static void DrawRect(int m_rectStartX, int m_rectStartY, int m_rectEndX, int m_rectEndY)
        {
            MainCtrl.curPen.Color = Color.Gray;
            MainCtrl.curPen.Width = (float)0.5;
            MainCtrl.Canvas.DrawRectangle(MainCtrl.curPen,m_rectStartX > m_rectEndX ? m_rectEndX : m_rectStartX,
                m_rectStartY > m_rectEndY ? m_rectEndY : m_rectStartY, Math.Abs(m_rectStartX - m_rectEndX),
                Math.Abs(m_rectStartY - m_rectEndY));

            // The fill uses the same rectangle and is drawn after the outline. Its alpha of 50
            // leaves both the outline and the content beneath visible.
            MainCtrl.Canvas.FillRectangle(new System.Drawing.SolidBrush(Color.FromArgb(50, Color.Blue)), m_rectStartX > m_rectEndX ? m_rectEndX : m_rectStartX,
                m_rectStartY > m_rectEndY ? m_rectEndY : m_rectStartY, Math.Abs(m_rectStartX - m_rectEndX),
                Math.Abs(m_rectStartY - m_rectEndY));
            MainCtrl.curPen.Width = (float)1;
        }





        /// <summary>
        /// 绘制缓存线段
        /// </summary>
        /// <param name="LocusList"></param>
        public static void DrawBuf(List<OneLocus> LocusList)
        {
            // Dispatches the live preview for the current mode. The locus list is used only by the
            // move, fold and rotate previews; measuring reads the task start and the mouse
            // position instead. Other modes draw no preview.
            switch (MainCtrl.curOperMode)
            {
                case CurrentOperMode.Mode_TransPiece:
                    DrawTransBuf(LocusList);
                    break;
                case CurrentOperMode.Fold:
                    DrawFoldBuf(LocusList);
                    break;
                case CurrentOperMode.Rotate:
                    DrawRotateBuf(LocusList);
                    break;
                case CurrentOperMode.Mode_MeasureDis:
                    DrawMeasureDis();
                    break;
            }
        }
        /// <summary>
        /// 绘制顶线缓存线段
        /// </summary>
        /// <param name="LocusList"></param>
        private static void DrawFoldBuf(List<OneLocus> LocusList)
        {
            
            // While no fold has started, the stored fold position simply follows the mouse. Once
            // the start point is fixed, the axis therefore begins from a recent cursor position.
            if(MainCtrl.curFoldTask==FoldTask.Non)
            {
                MainCtrl.FoldLastPosX=MainCtrl.MouseNowPosX;
                MainCtrl.FoldLastPosY=MainCtrl.MouseNowPosY;
            }
            // Once the fold start is fixed, draws the fold axis from the start point toward the
            // stored fold position, then draws every chosen locus mirrored across that axis. The
            // axis line uses FoldLastPos as it was before this call, because FoldBufPos refreshes
            // it only later while mirroring points.
            if (MainCtrl.curFoldTask == FoldTask.EndPos)
            {
                m_pos1.X = MainCtrl.curTaskPos.SPosX;
                m_pos1.Y = MainCtrl.curTaskPos.SPosY;
                m_pos2.X = MainCtrl.ScreenToUser_XPos(MainCtrl.FoldLastPosX);
                m_pos2.Y = MainCtrl.ScreenToUser_YPos(MainCtrl.FoldLastPosY);
                MainCtrl.curPen.Color = Color.LightYellow;
                MainCtrl.curPen.Width = 1;
                // The axis is light yellow at width 1, and that width stays in effect for the
                // mirrored segments below.
                DrawBorderLine(m_pos1, m_pos2,MainCtrl.curPen);

                // Only chosen loci are previewed. Each locus is read both from the passed list and
                // from MainCtrl.curFileData.LocusList at the same index, so the passed list must
                // line up entry for entry with the current file's loci.
                for (int locusindex = 0; locusindex < LocusList.Count; locusindex++)
                {

                    if (!LocusList[locusindex].Choosed)
                    {
                        continue;
                    }
                    

                    // The inner loop stops at Count - 1 and draws the segment from each point to
                    // the next. All markers for a point are drawn inside this loop, so the last
                    // point of a path, and any single-point path, get no markers in the preview.
                    for (int poslistindex = 0; poslistindex < LocusList[locusindex].PosList.Count; poslistindex++)
                    {
                        for (int posindex = 0; posindex < LocusList[locusindex].PosList[poslistindex].PosList.Count - 1; posindex++)
                        {
                            if (LocusList[locusindex].Choosed)
                            {
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                            }
                            else
                            {
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                            }
                            m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                            m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                            m_pos2.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex + 1].Pos.X;
                            m_pos2.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex + 1].Pos.Y;
                            // Both ends are mirrored before drawing. A reflection keeps straight
                            // lines straight, so joining the mirrored ends gives the exact
                            // mirrored segment.
                            FoldBufPos(ref m_pos1);
                            FoldBufPos(ref m_pos2);
                            DrawBorderLine(m_pos1, m_pos2,MainCtrl.curPen);


                            // Larger side of the locus bounding box. The start dot is drawn only
                            // when this side exceeds 24 pixels on screen. For example, a 30×10
                            // piece at 0.5 pixels per unit measures 15 pixels and gets no dot.
                            double BoundXlength = MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width > MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height
                            ? MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width : MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height;

                            // posindex 0 is the first point of each path.
                            if (posindex == 0 && MainCtrl.StartPosVisible && MainCtrl.UserToScreen_Len(BoundXlength) > 24)
                            {
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Pen_CutBeginPos);
                                m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                FoldBufPos(ref m_pos1);
                                DrawPoint(m_pos1, MainCtrl.curPen, POINTSIZE);
                            }

                            // Marker shapes follow the point flags: a circle for a raised knife, a
                            // triangle for a knife that is not raised, and a square for a cut-down
                            // point. CutDown is independent of the raise state, so a square can be
                            // drawn over a circle or a triangle.
                            if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].RaiseCut == KnifeRaise.raise)
                            {
                                if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Choosed)
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                                }
                                else
                                {

                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                                }
                                m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                FoldBufPos(ref m_pos1);
                                DrawCircle(m_pos1,MainCtrl.curPen);
                            }
                            // The not-raised check and its selection flag read
                            // MainCtrl.curFileData at the same indices, which relies on the index
                            // alignment described above.
                            if (MainCtrl.curFileData.LocusList[locusindex].PosList[poslistindex].PosList[posindex].RaiseCut == KnifeRaise.notraise)
                            {
                                if (MainCtrl.curFileData.LocusList[locusindex].PosList[poslistindex].PosList[posindex].Choosed)
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                                }
                                else
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                                }
                                m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                FoldBufPos(ref m_pos1);
                                DrawTriangle(m_pos1,MainCtrl.curPen);
                            }
                            if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].CutDown)
                            {
                                if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Choosed)
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                                }
                                else
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                                }
                                m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                FoldBufPos(ref m_pos1);
                                DrawSquare(m_pos1,MainCtrl.curPen);
                            }
                            // Of the special point types, only the I-cut shows its knife stroke in
                            // the preview: a line from the point to its IVUCutPos with both ends
                            // mirrored. Down, up and V-cut points draw nothing here.
                            if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pointtype != PointType.Locuspos)
                            {
                                switch (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pointtype)
                                {
                                    case PointType.ICutpos:
                                        if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Choosed)
                                        {
                                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                                        }
                                        else
                                        {
                                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                                        }
                                        m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                        m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                        m_pos2.X = MainCtrl.curFileData.LocusList[locusindex].PosList[poslistindex].PosList[posindex].IVUCutPos.Pos.X;
                                        m_pos2.Y = MainCtrl.curFileData.LocusList[locusindex].PosList[poslistindex].PosList[posindex].IVUCutPos.Pos.Y;
                                        FoldBufPos(ref m_pos1);
                                        FoldBufPos(ref m_pos2);
                                        DrawICutLine(m_pos1, m_pos2,MainCtrl.curPen);
                                        break;
                                    case PointType.DownCutpos:
                                        break;
                                    case PointType.UPCutpos:
                                        break;
                                    case PointType.VCutpos_S:
                                    case PointType.VCutpos_M:
                                    case PointType.VCutpos_E:
                                        break;
                                }
                            }
                        }
                    }
                    // Pole points of each chosen locus are mirrored too and drawn as crosses, with
                    // chosen ones in the selection color.
                    for (int poleindex = 0; poleindex < LocusList[locusindex].PolePosList.Count; poleindex++)
                    {
                        if (LocusList[locusindex].PolePosList[poleindex].Choosed)
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                        else
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                        m_pos1.X = LocusList[locusindex].PolePosList[poleindex].Pos.X;
                        m_pos1.Y = LocusList[locusindex].PolePosList[poleindex].Pos.Y;
                        FoldBufPos(ref m_pos1);
                        DrawLineCross(m_pos1, MainCtrl.curPen);
                    }

                }
            }
        }
        /// <summary>
        /// 绘制转移缓存线段
        /// </summary>
        /// <param name="LocusList"></param>
        private static void DrawTransBuf(List<OneLocus> LocusList)
        {
            // Move preview, shown only after the start point is fixed. The offset is the mouse
            // position minus the start, in user units, and the label shows its length and
            // components. For example, start (100,100) and mouse at (103,104) give length 5.00, X
            // 3.00 and Y 4.00.
            if (MainCtrl.curTransTask == TransTask.EndPos)
            {
                double tempx = MainCtrl.ScreenToUser_XPos(MainCtrl.MouseNowPosX) - MainCtrl.curTaskPos.SPosX;
                double tempy = MainCtrl.ScreenToUser_YPos(MainCtrl.MouseNowPosY) - MainCtrl.curTaskPos.SPosY;
                double templength = Math.Sqrt(tempx * tempx + tempy * tempy);
                ShowLocus.DrawString(MainCtrl.Canvas, MainCtrl.MouseNowPosX, MainCtrl.MouseNowPosY - 10,
                    MainCtrl.curPen.Color, MainCtrl.curPen.Color, 10, MainCtrl.Lang_Len + ":" + templength.ToString("0.00") + "mm," + MainCtrl.Lang_LenX + ":" + tempx.ToString("0.00") + "mm," + MainCtrl.Lang_LenY + ":" + tempy.ToString("0.00") + "mm");


                List<PointF> PointtList = new List<PointF>();
                // Same traversal as the fold preview, except that TransBufPos shifts every point
                // by the current offset instead of mirroring it. The index alignment with
                // curFileData.LocusList applies here as well.
                for (int locusindex = 0; locusindex < LocusList.Count; locusindex++)
                {
                    if (!LocusList[locusindex].Choosed)
                    {
                        continue;
                    }

                    for (int poslistindex = 0; poslistindex < LocusList[locusindex].PosList.Count; poslistindex++)
                    {
                        for (int posindex = 0; posindex < LocusList[locusindex].PosList[poslistindex].PosList.Count - 1; posindex++)
                        {
                            if (LocusList[locusindex].Choosed)
                            {
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                            }
                            else
                            {
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                            }
                            m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                            m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                            m_pos2.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex + 1].Pos.X;
                            m_pos2.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex + 1].Pos.Y;
                            // Both ends are shifted by the same offset, so the preview keeps the
                            // original shape and only moves it with the cursor.
                            TransBufPos(ref m_pos1);
                            TransBufPos(ref m_pos2);
                            DrawBorderLine(m_pos1, m_pos2,MainCtrl.curPen);



                            double BoundXlength = MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width > MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height
                            ? MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width : MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height;

                            // Start dot only for the first point of each path, and only when the
                            // piece's larger side exceeds 24 pixels on screen, as in the fold
                            // preview.
                            if (posindex == 0 && MainCtrl.StartPosVisible && MainCtrl.UserToScreen_Len(BoundXlength) > 24)
                            {
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Pen_CutBeginPos);
                                m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                TransBufPos(ref m_pos1);
                                DrawPoint(m_pos1, MainCtrl.curPen, POINTSIZE);
                            }

                            if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].RaiseCut == KnifeRaise.raise)
                            {
                                if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Choosed)
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                                }
                                else
                                {

                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                                }
                                m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                TransBufPos(ref m_pos1);
                                DrawCircle(m_pos1,MainCtrl.curPen);
                            }
                            if (MainCtrl.curFileData.LocusList[locusindex].PosList[poslistindex].PosList[posindex].RaiseCut == KnifeRaise.notraise)
                            {
                                if (MainCtrl.curFileData.LocusList[locusindex].PosList[poslistindex].PosList[posindex].Choosed)
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                                }
                                else
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                                }
                                m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                TransBufPos(ref m_pos1);
                                DrawTriangle(m_pos1,MainCtrl.curPen);
                            }
                            if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].CutDown)
                            {
                                if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Choosed)
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                                }
                                else
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                                }
                                m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                TransBufPos(ref m_pos1);
                                DrawSquare(m_pos1,MainCtrl.curPen);
                            }
                            // Only I-cut points show their knife stroke, with both the point and
                            // its IVUCutPos moved by the mouse offset.
                            if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pointtype != PointType.Locuspos)
                            {
                                switch (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pointtype)
                                {
                                    case PointType.ICutpos:
                                        if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Choosed)
                                        {
                                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                                        }
                                        else
                                        {
                                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                                        }
                                        m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                        m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                        m_pos2.X = MainCtrl.curFileData.LocusList[locusindex].PosList[poslistindex].PosList[posindex].IVUCutPos.Pos.X;
                                        m_pos2.Y = MainCtrl.curFileData.LocusList[locusindex].PosList[poslistindex].PosList[posindex].IVUCutPos.Pos.Y;
                                        TransBufPos(ref m_pos1);
                                        TransBufPos(ref m_pos2);
                                        DrawICutLine(m_pos1, m_pos2,MainCtrl.curPen);
                                        break;
                                    case PointType.DownCutpos:
                                        break;
                                    case PointType.UPCutpos:
                                        break;
                                    case PointType.VCutpos_S:
                                    case PointType.VCutpos_M:
                                    case PointType.VCutpos_E:
                                        break;
                                }
                            }
                        }
                        if (PointtList.Count > 0)
                            MainCtrl.Canvas.FillPolygon(new System.Drawing.SolidBrush(Color.FromArgb(50, Color.White)), PointtList.ToArray());
                    }
                    // Pole points are moved by the same offset and shown as crosses.
                    for (int poleindex = 0; poleindex < LocusList[locusindex].PolePosList.Count; poleindex++)
                    {
                        if (LocusList[locusindex].PolePosList[poleindex].Choosed)
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                        else
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                        m_pos1.X = LocusList[locusindex].PolePosList[poleindex].Pos.X;
                        m_pos1.Y = LocusList[locusindex].PolePosList[poleindex].Pos.Y;
                        TransBufPos(ref m_pos1);
                        DrawLineCross(m_pos1, MainCtrl.curPen);
                    }

                }
            }
        }
        /// <summary>
        /// 绘制旋转缓存线段
        /// </summary>
        /// <param name="LocusList"></param>
        private static void DrawRotateBuf(List<OneLocus> LocusList)
        {
            // Rotate preview in two stages. At FirPos only the center is fixed, so a light yellow
            // line follows the cursor from it. At SecPos the first reference point is fixed too:
            // both arms are drawn, the angle between them is shown next to the cursor, and the
            // chosen loci are drawn rotated by that angle.
            if (MainCtrl.curRotateTask == RotateTask.FirPos)
            {
                m_pos1.X = MainCtrl.curRotateTaskPos.CenPosX;
                m_pos1.Y = MainCtrl.curRotateTaskPos.CenPosY;
                m_pos2.X = MainCtrl.ScreenToUser_XPos(MainCtrl.MouseNowPosX);
                m_pos2.Y = MainCtrl.ScreenToUser_YPos(MainCtrl.MouseNowPosY);
                MainCtrl.curPen.Color = Color.LightYellow;
                MainCtrl.curPen.Width = 1;
                DrawBorderLine(m_pos1, m_pos2,MainCtrl.curPen);
            }
            if (MainCtrl.curRotateTask == RotateTask.SecPos)
            {
                MainCtrl.curPen.Color = Color.LightYellow;
                MainCtrl.curPen.Width = 1;
                m_pos1.X = MainCtrl.curRotateTaskPos.CenPosX;
                m_pos1.Y = MainCtrl.curRotateTaskPos.CenPosY;
                m_pos2.X = MainCtrl.curRotateTaskPos.FirPosX;
                m_pos2.Y = MainCtrl.curRotateTaskPos.FirPosY;
                DrawBorderLine(m_pos1, m_pos2,MainCtrl.curPen);
                m_pos1.X = MainCtrl.curRotateTaskPos.CenPosX;
                m_pos1.Y = MainCtrl.curRotateTaskPos.CenPosY;
                // The second arm uses RotateLastPos as stored before this call. RotateBufPos
                // refreshes it below, and only when the cursor is more than 15 pixels from the
                // center.
                m_pos2.X = MainCtrl.ScreenToUser_XPos(MainCtrl.RotateLastPosX);
                m_pos2.Y = MainCtrl.ScreenToUser_YPos(MainCtrl.RotateLastPosY);
                DrawBorderLine(m_pos1, m_pos2,MainCtrl.curPen);
                // Angle in degrees between the arm to the first reference point and the arm to the
                // stored rotate position, from CaculateHelper.CalCornerAngle. RotateBufPos turns
                // the same value into radians with PI/180 to rotate points.
                double Angle = CaculateHelper.CalCornerAngle(MainCtrl.curRotateTaskPos.CenPosX, MainCtrl.curRotateTaskPos.CenPosY,
                    MainCtrl.curRotateTaskPos.FirPosX, MainCtrl.curRotateTaskPos.FirPosY, MainCtrl.ScreenToUser_XPos(MainCtrl.RotateLastPosX), MainCtrl.ScreenToUser_YPos(MainCtrl.RotateLastPosY));
                ShowLocus.DrawString(MainCtrl.Canvas, MainCtrl.MouseNowPosX, MainCtrl.MouseNowPosY - 10,
                    MainCtrl.curPen.Color, MainCtrl.curPen.Color, 10, Angle.ToString("0.00") + "°");

                // Chosen loci are rotated point by point. Each RotateBufPos call recomputes the
                // angle from the stored center, reference and last rotate positions.
                for (int locusindex = 0; locusindex < LocusList.Count; locusindex++)
                {
                    if (!LocusList[locusindex].Choosed)
                    {
                        continue;
                    }

                    for (int poslistindex = 0; poslistindex < LocusList[locusindex].PosList.Count; poslistindex++)
                    {
                        for (int posindex = 0; posindex < LocusList[locusindex].PosList[poslistindex].PosList.Count - 1; posindex++)
                        {
                            if (LocusList[locusindex].Choosed)
                            {
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                            }
                            else
                            {
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                            }
                            m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                            m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                            m_pos2.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex + 1].Pos.X;
                            m_pos2.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex + 1].Pos.Y;
                            // Rotating both ends and joining them with a straight line gives the
                            // exact rotated segment, because rotation keeps straight lines
                            // straight.
                            RotateBufPos(ref m_pos1);
                            RotateBufPos(ref m_pos2);
                            DrawBorderLine(m_pos1, m_pos2,MainCtrl.curPen);

                            double BoundXlength = MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width > MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height
                            ? MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width : MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height;

                            if (posindex == 0 && MainCtrl.StartPosVisible && MainCtrl.UserToScreen_Len(BoundXlength) > 24)
                            {
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Pen_CutBeginPos);
                                m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                RotateBufPos(ref m_pos1);
                                DrawPoint(m_pos1, MainCtrl.curPen, POINTSIZE);
                            }

                            if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].RaiseCut == KnifeRaise.raise)
                            {
                                if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Choosed)
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                                }
                                else
                                {

                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                                }
                                m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                RotateBufPos(ref m_pos1);
                                DrawCircle(m_pos1,MainCtrl.curPen);
                            }
                            if (MainCtrl.curFileData.LocusList[locusindex].PosList[poslistindex].PosList[posindex].RaiseCut == KnifeRaise.notraise)
                            {
                                if (MainCtrl.curFileData.LocusList[locusindex].PosList[poslistindex].PosList[posindex].Choosed)
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                                }
                                else
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                                }
                                m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                RotateBufPos(ref m_pos1);
                                DrawTriangle(m_pos1,MainCtrl.curPen);
                            }
                            if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].CutDown)
                            {
                                if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Choosed)
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                                }
                                else
                                {
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                                }
                                m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                RotateBufPos(ref m_pos1);
                                DrawSquare(m_pos1,MainCtrl.curPen);
                            }
                            if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pointtype != PointType.Locuspos)
                            {
                                switch (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pointtype)
                                {
                                    // Only I-cut points show their knife stroke, with both the
                                    // point and its IVUCutPos rotated about the center.
                                    case PointType.ICutpos:
                                        if (LocusList[locusindex].PosList[poslistindex].PosList[posindex].Choosed)
                                        {
                                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                                        }
                                        else
                                        {
                                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                                        }
                                        m_pos1.X = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.X;
                                        m_pos1.Y = LocusList[locusindex].PosList[poslistindex].PosList[posindex].Pos.Y;
                                        m_pos2.X = MainCtrl.curFileData.LocusList[locusindex].PosList[poslistindex].PosList[posindex].IVUCutPos.Pos.X;
                                        m_pos2.Y = MainCtrl.curFileData.LocusList[locusindex].PosList[poslistindex].PosList[posindex].IVUCutPos.Pos.Y;
                                        RotateBufPos(ref m_pos1);
                                        RotateBufPos(ref m_pos2);
                                        DrawICutLine(m_pos1, m_pos2,MainCtrl.curPen);
                                        break;
                                    case PointType.DownCutpos:
                                        break;
                                    case PointType.UPCutpos:
                                        break;
                                    case PointType.VCutpos_S:
                                    case PointType.VCutpos_M:
                                    case PointType.VCutpos_E:
                                        break;
                                }
                            }
                        }
                    }
                    // Pole points are rotated the same way and shown as crosses, with chosen ones
                    // in the selection color.
                    for (int poleindex = 0; poleindex < LocusList[locusindex].PolePosList.Count; poleindex++)
                    {
                        if (LocusList[locusindex].PolePosList[poleindex].Choosed)
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                        else
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                        m_pos1.X = LocusList[locusindex].PolePosList[poleindex].Pos.X;
                        m_pos1.Y = LocusList[locusindex].PolePosList[poleindex].Pos.Y;
                        RotateBufPos(ref m_pos1);
                        DrawLineCross(m_pos1, MainCtrl.curPen);
                    }

                }
            }
        }

        /// <summary>
        /// Measure preview. Once the start point is set, it draws a light yellow line to the cursor
        /// and shows the total length and the X and Y differences in millimetres. Values are
        /// rounded to 4 decimals and shown with 2. For example, start (0,0) and cursor at (30,40)
        /// give 50.00, 30.00 and 40.00. The differences are signed, so a cursor left of the start
        /// gives a negative X.
        /// </summary>
        private static void DrawMeasureDis()
        {
            if (MainCtrl.curMeatureDisTask == MeatureDisTask.EndPos)
            {
                m_pos1.X = MainCtrl.curTaskPos.SPosX;
                m_pos1.Y = MainCtrl.curTaskPos.SPosY;
                m_pos2.X = MainCtrl.ScreenToUser_XPos(MainCtrl.MouseNowPosX);
                m_pos2.Y = MainCtrl.ScreenToUser_YPos(MainCtrl.MouseNowPosY);
                MainCtrl.curPen.Color = Color.LightYellow;
                MainCtrl.curPen.Width = 1;
                DrawBorderLine(m_pos1, m_pos2,MainCtrl.curPen);


                double templength = Math.Round(Math.Sqrt((m_pos2.X - m_pos1.X) * (m_pos2.X - m_pos1.X) + (m_pos2.Y - m_pos1.Y) * (m_pos2.Y - m_pos1.Y)), 4);
                double templengthX = Math.Round((m_pos2.X - m_pos1.X), 4);
                double templengthY = Math.Round((m_pos2.Y - m_pos1.Y), 4);
                // The label starts 10 pixels above the cursor and spans three lines, each indented
                // by four spaces.
                ShowLocus.DrawString(MainCtrl.Canvas, MainCtrl.MouseNowPosX, MainCtrl.MouseNowPosY - 10,
                    MainCtrl.curPen.Color, MainCtrl.curPen.Color, 10, "    " + MainCtrl.Lang_Len + ":" + templength.ToString("0.00") + "mm\n    " + MainCtrl.Lang_LenX + ":" + templengthX.ToString("0.00") + "mm\n    " + MainCtrl.Lang_LenY + ":" + templengthY.ToString("0.00") + "mm");
            }
        }

        /// <summary>
        /// Draws a white one-pixel line between two pixel positions through DrawLine, which drops
        /// it if any coordinate lies beyond one million pixels.
        /// </summary>
        private static void DrawCalZizeLine(Graphics show, int RectStartX, int RectStartY, int RectEndX, int RectEndY)
        {
            Pen pen = new Pen(Color.White, (float)1);
            DrawLine(show, RectStartX, RectStartY, RectEndX, RectEndY,pen);
        }

        /// <summary>
        /// Renders every locus of the current file. Unlike DrawLocus_New it draws each segment
        /// separately, without off-screen culling or point thinning, uses the fixed FONTSIZE for
        /// serial numbers, and draws reference lines but no pen label lines. Per locus it draws the
        /// label, bounding box, colored segments with arrows, point markers, knife strokes,
        /// selection nodes, start arrows, overlap fill, pole and stripe crosses and dashed
        /// connectors. Residual cloth lines follow after all loci.
        /// </summary>
        private static void DrawLocus()
        {
            if (MainCtrl.curFileData == null)
                return;

            // 15 screen pixels converted to user length. It sets the length of each path's
            // start-direction arrow, so the arrow keeps the same size on screen at any zoom.
            int textSizeOnScreen = 15;
            double textSizeOnUser = MainCtrl.ScreenToUser_Len(textSizeOnScreen);
            double textSizeOnUser_Real;

            List<System.Drawing.PointF> FilledPointtList = new List<PointF>();
            for (int locusindex = 0; locusindex < MainCtrl.curFileData.LocusList.Count; locusindex++)
            {
                bool isLocusOverlap = false;
              
                //打开绘制小于28的序号会导致点序显示后无法再交互
                textSizeOnUser_Real = MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width > MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height
                ? MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width : MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height;

                if (MainCtrl.curFileData.LocusList[locusindex].PosList.Count>0&&
                    MainCtrl.UserToScreen_Len(textSizeOnUser_Real) > 28 )
                {
                    //编号

                    if (MainCtrl.MarkVisible)
                    {
                        // Label suffix: (×) for a locus flagged IsNonLocus, the MoNi button text
                        // in parentheses for a MoNi locus, then the bed number in parentheses. For
                        // example, serial 7 on bed 2 with neither flag gives 7(2).
                        string tempx = (MainCtrl.curFileData.LocusList[locusindex].IsNonLocus ? "(×)" : "");
                        tempx += (MainCtrl.curFileData.LocusList[locusindex].IsMoNiLocus ? "(" + Language.Btn_MoNi + ")" : "")+"(" + MainCtrl.curFileData.LocusList[locusindex].BedNum.ToString()+")";
                        if (MainCtrl.curFileData.LocusList[locusindex].Choosed)
                        {

                            ShowLocus.DrawString(MainCtrl.Canvas,
                                MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].CenterPos.X) - FONTSIZE / 2,
                                MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].CenterPos.Y) - FONTSIZE / 2,
                                    ShowLocus.GetColor(ColorPen.Choosed),
                                    ShowLocus.GetColor(ColorPen.Choosed), FONTSIZE, MainCtrl.curFileData.LocusList[locusindex].SerialNum.ToString()+tempx);
                        }

                        else
                            ShowLocus.DrawString(MainCtrl.Canvas,
                                MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].CenterPos.X) - FONTSIZE / 2,
                                MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].CenterPos.Y) - FONTSIZE / 2,
                                    ShowLocus.GetColor(ColorPen.Pen_SerialNum),
                                    ShowLocus.GetColor(ColorPen.Pen_SerialNum), FONTSIZE, MainCtrl.curFileData.LocusList[locusindex].SerialNum.ToString()+tempx);
                    }
                }
                // The bounding box is drawn in its own color before the segments, so the paths
                // appear on top of it.
                if (MainCtrl.BoundBoxVisible)
                {
                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.BoundBox);
                    DrawBoundBox(MainCtrl.curFileData.LocusList[locusindex].B_Rect, MainCtrl.curPen);
                }
                // With overlap checking on, the locus is flagged when any overlap pair names its
                // index on either side. With checking off, the pair list is cleared on every locus
                // pass, so old pairs do not survive into the next redraw.
                if (MachineParaList.IsOverlapDo)
                {
                    //重绘特定颜色
                    for (int i = 0; i < MainCtrl.OverLapNumPair.Count; i++)
                         if (MainCtrl.OverLapNumPair[i].LocusIndex1 == locusindex || MainCtrl.OverLapNumPair[i].LocusIndex2==locusindex)
                            isLocusOverlap = true;
                }
                else
                {
                    MainCtrl.OverLapNumPair.Clear();
                    isLocusOverlap = false;
                }
                // Overlap fill vertices are collected for one locus at a time and filled after all
                // of its paths.
                FilledPointtList.Clear();
                for (int polelistindex = 0; polelistindex < MainCtrl.curFileData.LocusList[locusindex].PosList.Count; polelistindex++)
                {
                    for (int posindex = 0; posindex < MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count; posindex++)
                    {

                        // Segment color is chosen by priority: chosen locus first; then a V-cut
                        // start or middle point in the knife color; then red when this point and
                        // the next both have PosID 10000000; then manual outer or inner line; then
                        // automatic outer or inner line. If nothing matches, the pen keeps the
                        // color of the previous step, which may be a marker color.
                        if (MainCtrl.curFileData.LocusList[locusindex].Choosed)
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                        else if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pointtype == PointType.VCutpos_S
                            || MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pointtype == PointType.VCutpos_M)
                        {
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Knife);
                        }
                        else if (posindex < MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1
                             && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].PosID == 10000000
                                         && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].PosID == 10000000)
                        {
                            MainCtrl.curPen.Color = Color.Red;
                        }
                        else if (!MainCtrl.curFileData.LocusList[locusindex].Choosed
                            && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].ManualIOLine == ManualInnerOuterLine.ManualOuterLine)
                        {
                            if (MainCtrl.curFileData.LocusList[locusindex].IsNonLocus)
                            {
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonLocus);
                            }
                            else
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                        }
                        else if (!MainCtrl.curFileData.LocusList[locusindex].Choosed 
                            && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].ManualIOLine == ManualInnerOuterLine.ManualInnerLine)
                        {
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.InnerLine);
                        }
                        else if (!MainCtrl.curFileData.LocusList[locusindex].Choosed 
                            && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].AutoIOLine == AutoInnerOuterLine.AutoOuterLine)
                        {
                            if (MainCtrl.curFileData.LocusList[locusindex].IsNonLocus)
                            {
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonLocus);
                            }
                            else
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                        }
                        else if (!MainCtrl.curFileData.LocusList[locusindex].Choosed 
                            && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].AutoIOLine == AutoInnerOuterLine.AutoInnerLine)
                        {
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.InnerLine);
                        }
                        // 设置板序颜色，交替颜色
                        if (MainCtrl.curPen.Color == ShowLocus.GetColor(ColorPen.NonChoosed))
                        {
                            // Beds alternate in color: when the result is the plain unchosen color
                            // and BedNum is odd, the second unchosen color is used instead. For
                            // example, bed 3 gets NonChoosed2 while bed 2 keeps NonChoosed.
                            if (MainCtrl.curFileData.LocusList[locusindex].BedNum % 2 == 1)
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed2);
                        }

                        //绘制线条
                        if (posindex < MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1)
                        {
                            //获取线条起始点并在此绘制箭头样式
                            if (MainCtrl.ArrowsVisible && MainCtrl.UserToScreen_Len(MainCtrl.Dis(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                             MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].Pos)) > 10)
                                MainCtrl.curPen.CustomEndCap = lineCap;
                            else
                                MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                            // The arrow cap set just above is used only when arrows are on and the
                            // segment is longer than 10 pixels on screen; otherwise the cap is
                            // cleared. A chosen path then overrides the color to red at width 4,
                            // and the width returns to 1 right after the segment.
                            if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].Choosed)//选中变为红色
                            {
                                MainCtrl.curPen.Color = Color.Red;
                                MainCtrl.curPen.Width = (float)4;
                            }
                            else
                                MainCtrl.curPen.Width = (float)1;
                            // A point flagged as the minimum-distance point shows its distance to
                            // another locus with two decimals, and its segment is forced red even
                            // on a chosen path.
                            if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].isMinDisPoint)
                            {
                                ShowLocus.DrawString(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.X),
                                    MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.Y),
                                    ShowLocus.GetColor(ColorPen.Choosed),
                                    ShowLocus.GetColor(ColorPen.Choosed), FONTSIZE, MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].DisToOtherLocus.ToString("F2"));
                                MainCtrl.curPen.Color = Color.Red;
                            }
                            // The segment goes from this point to the next, in user coordinates
                            // converted by DrawBorderLine.
                            DrawBorderLine(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                                    MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].Pos,MainCtrl.curPen);

                            MainCtrl.curPen.Width = (float)1;
                            // In show mode with angle display on, every point of a chosen locus
                            // gets a label with its relative corner angle, segment length and
                            // Dis_BefAft value, each with two decimals.
                            if (MainCtrl.curOperMode == CurrentOperMode.Mode_Show
                                && MainCtrl.IsShowAngleDis
                                && MainCtrl.curFileData.LocusList[locusindex].Choosed)
                                ShowLocus.DrawString(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.X),
                                    MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.Y),
                                    ShowLocus.GetColor(ColorPen.Choosed),
                                    ShowLocus.GetColor(ColorPen.Choosed), FONTSIZE, "A:" + MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].RelCorner.ToString("F2")
                                    + "  L:" + MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].LineDis.ToString("F2")
                                    + "  D:" + MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Dis_BefAft.ToString("F2"));
                            // Cap and width are reset so the markers drawn next for this point
                            // have no arrow and no thick line.
                            MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                            MainCtrl.curPen.Width = (float)1;
                            // Collects fill vertices for an overlapping locus. For an automatic
                            // inner path, interior vertices are added only when the path closes on
                            // itself, with first and last point equal. The last vertex is added at
                            // the second-to-last index in every case. Every other path adds all
                            // its vertices, and the vertices of all paths go into one polygon.
                            if (isLocusOverlap)
                            {

                                if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].AutoIOLine == AutoInnerOuterLine.AutoInnerLine)
                                {
                                    if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X == MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1].Pos.X
                                         && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y == MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1].Pos.Y)
                                        FilledPointtList.Add(new PointF((float)MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.X),
                                                (float)MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.Y)));
                                    if (posindex == MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 2)
                                        FilledPointtList.Add(new PointF((float)MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].Pos.X),
                                            (float)MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].Pos.Y)));
                                }
                                else
                                {
                                    FilledPointtList.Add(new PointF((float)MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.X),
                                            (float)MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.Y)));
                                    if (posindex == MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 2)
                                        FilledPointtList.Add(new PointF((float)MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].Pos.X),
                                            (float)MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].Pos.Y)));
                                }
                            }
                        }


                        double BoundXlength = MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width > MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height
                        ? MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width : MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height;

                        // Markers are always drawn in the plain unchosen color here, even on
                        // chosen loci.
                        if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].RaiseCut == KnifeRaise.raise)
                        {
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                            DrawCircle(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen);
                        }
                        if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].RaiseCut == KnifeRaise.notraise)
                        {
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                            DrawTriangle(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen);
                        }
                        if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].CutDown)
                        {
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                            DrawSquare(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,MainCtrl.curPen);
                        }
                        // A knife point uses the selection color only when the point is chosen and
                        // the selection type works on points, I-knives or pole knives; otherwise
                        // it uses the knife color.
                        if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pointtype != PointType.Locuspos)
                        {
                            if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Choosed
                                //按照现在点选择可进入选择模式
                                && (MainCtrl.CurChooseType == ChooseType.Point
                                || MainCtrl.CurChooseType == ChooseType.I_Knife
                                || MainCtrl.CurChooseType == ChooseType.Pole_Knife))
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                            else
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Knife);

                            // I-cut: a line to IVUCutPos. Down cut: the same line at the cut
                            // width. Up cut: a line at the cut width, pointing the opposite way
                            // from the point. V-cut types have no case here; their segments are
                            // colored through the priority chain above.
                            switch (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pointtype)
                            {
                                case PointType.ICutpos:
                                    DrawICutLine(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                                        MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.Pos,MainCtrl.curPen);
                                    break;
                                case PointType.DownCutpos:
                                    DrawDownCutLine(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                                      MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.Pos,
                                      MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.CutWidth, MainCtrl.curPen);
                                    break;
                                case PointType.UPCutpos:
                                    DrawUpCutLine(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                                      MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.Pos,
                                      MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.CutWidth, MainCtrl.curPen);
                                    break;
                            }
                        }

                        //鉴定点序
                        if ((MainCtrl.curFileData.LocusList[locusindex].Choosed&&MainCtrl.CurChooseType==ChooseType.Point)
                           || (MainCtrl.curOperMode == CurrentOperMode.Mode_Show&& MainCtrl.CurChooseType==ChooseType.Point
                                && MainCtrl.IsShowAngleDis 
                                    && MainCtrl.curFileData.LocusList[locusindex].Choosed))
                        {
                            // Selection nodes for point editing appear on chosen loci in Point
                            // selection. While split points are being picked, nodes appear only on
                            // the chosen path. For any other path the continue skips the rest of
                            // this point's work, including the I-knife node below.
                            if (((MainCtrl.curOperMode == CurrentOperMode.Part_ChaiFen
                                && (MainCtrl.curPart_Part_ChaiFen_Task == Part_ChaiFen_Task.ChoosePosS
                                || MainCtrl.curPart_Part_ChaiFen_Task == Part_ChaiFen_Task.ChoosePosE))
                                || (MainCtrl.curOperMode == CurrentOperMode.Part_TarChaiFen
                                && MainCtrl.curPart_Part_TarChaiFen_Task == Part_TarChaiFen_Task.ChoosePosS)
                                )
                                && !MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].Choosed)
                                continue;

                            //简单判断两个点是否相等，不需要计算
                            if (posindex == MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1)
                            {
                                // The last point of a closed path lies on the first one, so it
                                // gets no node, which would otherwise be a second box on the same
                                // spot. Coordinates are compared exactly.
                                Point point1 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos;
                                Point point2 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos;
                                if (point1.X != point2.X || point1.Y != point2.Y)
                                {
                                    MainCtrl.curPen.Color = Color.LightGray;
                                    if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Choosed)
                                        DrawNode(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Red);
                                    else
                                        DrawNode(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Green);
                                }

                            }
                            else
                            {
                                MainCtrl.curPen.Color = Color.LightGray;
                                if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Choosed)
                                    DrawNode(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Red);
                                else
                                    DrawNode(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Green);
                            }
                        }

                        //选择I刀时，显示点序与刀方向
                        if ((MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pointtype != PointType.Locuspos
                            && MainCtrl.curFileData.LocusList[locusindex].Choosed
                            && MainCtrl.CurChooseType == ChooseType.I_Knife)
                            ||
                            (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pointtype != PointType.Locuspos
                            && MainCtrl.curOperMode == CurrentOperMode.Mode_Show   // 运转模式下显示I刀点序
                            && MainCtrl.CurChooseType == ChooseType.I_Knife))
                        {
                            // Reached for knife points of chosen loci in I-knife selection, and
                            // for knife points of any locus in show mode. The box is red when the
                            // point is chosen and green otherwise.
                            MainCtrl.curPen.Color = Color.LightGray;
                            if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Choosed)
                                DrawNode(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Red);
                            else
                                DrawNode(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Green);
                        }
                    }

                    // Dashed connector from the previous path's last point to this path's first
                    // point. DrawDashLine leaves the pen dashed, so the dash style is set back to
                    // solid straight after.
                    if (MainCtrl.EmptyRunVisible && polelistindex > 0)
                    {
                        if (MainCtrl.ArrowsVisible)
                            MainCtrl.curPen.CustomEndCap = lineCap;
                        else
                            MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                        DrawDashLine(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex - 1].PosList[MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex - 1].PosList.Count - 1].Pos,
                            MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos,MainCtrl.curPen);
                        MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                        MainCtrl.curPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    }
                }
                //起点画得大一点
                for (int polelistindex = 0; polelistindex < MainCtrl.curFileData.LocusList[locusindex].PosList.Count; polelistindex++)
                {
                    // Start arrow for each path that has at least two points, drawn in the
                    // begin-position color with the shared arrow cap.
                    if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count > 1)
                    {
                        MainCtrl.curPen.CustomEndCap = lineCap;
                        MainCtrl.curPen.Width = (float)1;
                        MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Pen_CutBeginPos);
                        // LineDis of the first point decides the arrow. When it is at most 0.1 in
                        // size, the whole first segment is drawn with the arrow cap. Otherwise the
                        // arrow runs from the first point along the first segment, scaled by
                        // textSizeOnUser / LineDis. When LineDis holds that segment's length this
                        // gives a fixed-length arrow. For example, segment (0,0)→(100,0) with
                        // LineDis 100 and textSizeOnUser 5 ends the arrow at (5,0).
                        double temp = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].LineDis;
                        if (Math.Abs(temp) <= 0.1)
                        {
                            if (Math.Abs(temp) >= 1e-5)
                            {
                                double x1 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[1].Pos.X - MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X;
                                double y1 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[1].Pos.Y - MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y;
                                double x2 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X + x1 * textSizeOnUser / temp;
                                double y2 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y + y1 * textSizeOnUser / temp;
                            }
                            DrawLine(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X), MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y),
                                MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[1].Pos.X), MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[1].Pos.Y), MainCtrl.curPen);
                        }
                        else
                        {
                            double x1 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[1].Pos.X - MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X;
                            double y1 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[1].Pos.Y - MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y;
                            double x2 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X + x1 * textSizeOnUser / temp;
                            double y2 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y + y1 * textSizeOnUser / temp;
                            DrawLine(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X), MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y),
                                MainCtrl.UserToScreen_XPos(x2), MainCtrl.UserToScreen_YPos(y2), MainCtrl.curPen);
                        }
                        MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                        MainCtrl.curPen.Width = (float)1;
                    }
                }

                // Overlap fill in translucent yellow (alpha 50) over the whole locus.
                if (FilledPointtList.Count > 0)
                    MainCtrl.Canvas.FillPolygon(new System.Drawing.SolidBrush(Color.FromArgb(50, Color.Yellow)), FilledPointtList.ToArray());

                //绘制极刀刀路线
                for (int pListindex = 0; pListindex < MainCtrl.curFileData.LocusList[locusindex].PolePosList.Count; pListindex++)
                {
                    // 包含极刀功能模式运转模式下极刀都显示
                    if (MainCtrl.curFileData.LocusList[locusindex].Choosed || MainCtrl.curOperMode==CurrentOperMode.Mode_Show)
                        //点选状态下的极刀任务
                        if (MainCtrl.CurChooseType == ChooseType.Pole_Knife)
                        {

                            //判断是否选择
                            MainCtrl.curPen.Color = System.Drawing.Color.LightGray;
                            // Pole knives: on a chosen locus in Pole_Knife selection, or in show
                            // mode, each pole point gets a red or green node box; in any other
                            // selection type it gets a cross.
                            if (MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Choosed)
                                DrawNode(MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Pos, MainCtrl.curPen, System.Drawing.Color.Red);
                            else
                                DrawNode(MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Pos, MainCtrl.curPen, System.Drawing.Color.Green);

                        }
                        else
                        {
                            if (MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Choosed)
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                            else
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                            DrawLineCross(MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Pos, MainCtrl.curPen);
                        }
                    else
                    {
                        // This else pairs with the outer if, because the inner if already has its
                        // own else. Loci that are neither chosen nor shown in show mode therefore
                        // get plain crosses.
                        if (MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Choosed)
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                        else
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                        DrawLineCross(MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Pos, MainCtrl.curPen);
                    }
                }

                //绘制条纹CCD点
                for (int scIndex = 0; scIndex < MainCtrl.curFileData.LocusList[locusindex].StripePosList.Count; scIndex++)
                {
                    // Stripe CCD points are always red crosses, whatever the selection.
                    MainCtrl.curPen.Color = Color.Red;
                    DrawLineCross(MainCtrl.curFileData.LocusList[locusindex].StripePosList[scIndex].Pos, MainCtrl.curPen);
                }
                

                for( int rline=0;rline<MainCtrl.curFileData.LocusList[locusindex].RLine.Count;rline++)
                {
                     // Reference lines use the selection color on a chosen locus and the label
                     // color otherwise.
                     if(MainCtrl.curFileData.LocusList[locusindex].Choosed)
                         MainCtrl.curPen.Color =ShowLocus.GetColor( ColorPen.Choosed);
                     else
                         MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Pen_Label);
                DrawBorderLine(MainCtrl.curFileData.LocusList[locusindex].RLine[rline].StartPos, MainCtrl.curFileData.LocusList[locusindex].RLine[rline].EndPos, MainCtrl.curPen);
 
                }


                // Connector between loci, from the last point of the previous locus's last path to
                // the first point of this locus's first path. Both loci must have a path with
                // points, because nothing here checks that. The EmptyRunPath color is set only
                // when arrows are on; otherwise the pen keeps the color of the previous step.
                if (MainCtrl.EmptyRunVisible && locusindex > 0)
                {
                    if (MainCtrl.ArrowsVisible)
                    {
                        MainCtrl.curPen.CustomEndCap = lineCap;
                        MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.EmptyRunPath);
                    }
                    else
                        MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                    DrawDashLine(MainCtrl.curFileData.LocusList[locusindex - 1].PosList[MainCtrl.curFileData.LocusList[locusindex - 1].PosList.Count - 1].PosList[MainCtrl.curFileData.LocusList[locusindex - 1].PosList[MainCtrl.curFileData.LocusList[locusindex - 1].PosList.Count - 1].PosList.Count - 1].Pos
                        , MainCtrl.curFileData.LocusList[locusindex].PosList[0].PosList[0].Pos,MainCtrl.curPen);
                    MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                    MainCtrl.curPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                }
            }


            //残布边
            if (MainCtrl.ResidualLines != null)
            {
                // Residual cloth lines are drawn after all loci, in green at width 2, and the pen
                // is left at width 2 afterwards.
                for (int i = 0; i < MainCtrl.ResidualLines.AllResidualClothLines.Count; i++)
                    for (int j = 0; j < MainCtrl.ResidualLines.AllResidualClothLines[i].ADirResidualClothLine.Count; j++)
                   {
                   
                        MainCtrl.curPen.Color = Color.Green;
                        MainCtrl.curPen.Width = 2;
                        Point pt1 = MainCtrl.ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].StartPoint;
                        Point pt2 = MainCtrl.ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].EndPoint;
                        DrawBorderLine(pt1, pt2,MainCtrl.curPen);
                    }
            }
        }

        /// <summary>
        /// Main screen renderer, called by Draw. For each locus whose screen box touches the
        /// canvas, it draws a serial label sized to the piece, the bounding box, and thinned
        /// outline polylines with V-cut segments drawn on their own. It then draws point markers
        /// and knife strokes, selection nodes, start arrows with P labels, overlap fill, poles, pen
        /// label lines, stripe points, reference lines and dashed travel connectors. Residual cloth
        /// lines come last.
        /// </summary>
        private static void DrawLocus_New()
        {

            if (MainCtrl.curFileData == null)
                return;
          
            // 30 screen pixels in user length, the fixed on-screen length of each start arrow.
            int textSizeOnScreen = 30;
            double textSizeOnUser = MainCtrl.ScreenToUser_Len(textSizeOnScreen);
            double textSizeOnUser_Real;
            // 5 screen pixels in user length. Consecutive short segments are merged until their
            // summed length exceeds this, so detail finer than about 5 pixels is not drawn.
            double StocIndicatorDis = MainCtrl.ScreenToUser_Len(5);


            List<System.Drawing.PointF> FilledPointtList = new List<PointF>();
            for (int locusindex = 0; locusindex < MainCtrl.curFileData.LocusList.Count; locusindex++)
            {
                // Screen extents of the locus bounding box, used to skip loci that lie wholly
                // outside the canvas.
                bound_Rect rect = MainCtrl.curFileData.LocusList[locusindex].B_Rect;
                int rectMinXInScreen = MainCtrl.UserToScreen_XPos(rect.MinX);
                int rectMinYInScreen = MainCtrl.UserToScreen_YPos(rect.MinY);
                int rectMaxXInScreen = MainCtrl.UserToScreen_XPos(rect.MaxX);
                int rectMaxYInScreen = MainCtrl.UserToScreen_YPos(rect.MaxY);

                // A locus is skipped only when both screen X values are below 0, both exceed the
                // width, both Y values are below 0, or both exceed the height. Testing both values
                // works whichever user edge maps to which screen edge. For example, on an
                // 800-pixel-wide canvas a locus spanning X 820 to 900 is skipped, while one
                // spanning -50 to 20 is kept.
                if (!((rectMaxXInScreen >= 0 || rectMinXInScreen >= 0) &&
                (rectMinYInScreen >= 0 || rectMaxYInScreen >= 0) &&
                (rectMaxXInScreen <= MainCtrl.PicBoxWidth || rectMinXInScreen <= MainCtrl.PicBoxWidth) &&
                (!((rectMaxYInScreen > MainCtrl.PicBoxHeight) && (rectMinYInScreen > MainCtrl.PicBoxHeight)))))
                {
                    continue;
                }

                bool isLocusOverlap = false;
                // Defaults for the label size. They change only when the serial label is drawn,
                // and textSizeOnScreen_per is reused later for the path labels.
                double num_minus_per = 1;
                int textSizeOnScreen_per = 1;

                //打开绘制小于28的序号会导致点序显示后无法再交互
                textSizeOnUser_Real = MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width > MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height
                ? MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width : MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height;

                if (MainCtrl.curFileData.LocusList[locusindex].PosList.Count > 0 &&
                    MainCtrl.UserToScreen_Len(textSizeOnUser_Real) > 28)
                {
                    //编号

                    if (MainCtrl.MarkVisible)
                    {
                        // Label size is a tenth of the smaller bounding box side, in screen
                        // pixels, clamped to 15..50. For example, a tenth that measures 8 pixels
                        // gives 15, 32 stays 32, and 70 gives 50.
                        num_minus_per = MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width;
                        if (num_minus_per > MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height)
                        {
                            num_minus_per = MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height;
                        }
                        textSizeOnScreen_per = MainCtrl.UserToScreen_Len(num_minus_per / 10);
                        if (textSizeOnScreen_per < 15)
                            textSizeOnScreen_per = 15;
                        if (textSizeOnScreen_per > 50)
                            textSizeOnScreen_per = 50;

                        string tempx = (MainCtrl.curFileData.LocusList[locusindex].IsNonLocus ? "(×)" : "");
                        tempx += (MainCtrl.curFileData.LocusList[locusindex].IsMoNiLocus ? "(" + Language.Btn_MoNi + ")" : "") + "(" + MainCtrl.curFileData.LocusList[locusindex].BedNum.ToString() + ")";
                        if (MainCtrl.curFileData.LocusList[locusindex].Choosed)
                        {

                            // The label is shifted left and up by half its size so it sits roughly
                            // on the locus center.
                            ShowLocus.DrawString(MainCtrl.Canvas,
                                MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].CenterPos.X) - textSizeOnScreen_per / 2,
                                MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].CenterPos.Y) - textSizeOnScreen_per / 2,
                                    ShowLocus.GetColor(ColorPen.Choosed),
                                    ShowLocus.GetColor(ColorPen.Choosed), textSizeOnScreen_per, MainCtrl.curFileData.LocusList[locusindex].SerialNum.ToString() + tempx);
                        }

                        else
                            ShowLocus.DrawString(MainCtrl.Canvas,
                                MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].CenterPos.X) - textSizeOnScreen_per / 2,
                                MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].CenterPos.Y) - textSizeOnScreen_per / 2,
                                    ShowLocus.GetColor(ColorPen.Pen_SerialNum),
                                    ShowLocus.GetColor(ColorPen.Pen_SerialNum), textSizeOnScreen_per, MainCtrl.curFileData.LocusList[locusindex].SerialNum.ToString() + tempx);
                    }
                }
                if (MainCtrl.BoundBoxVisible)
                {
                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.BoundBox);
                    DrawBoundBox(MainCtrl.curFileData.LocusList[locusindex].B_Rect, MainCtrl.curPen);
                }
                if (MachineParaList.IsOverlapDo)
                {
                    //重绘特定颜色
                    for (int i = 0; i < MainCtrl.OverLapNumPair.Count; i++)
                        if (MainCtrl.OverLapNumPair[i].LocusIndex1 == locusindex || MainCtrl.OverLapNumPair[i].LocusIndex2 == locusindex)
                            isLocusOverlap = true;
                }
                else
                {
                    MainCtrl.OverLapNumPair.Clear();
                    isLocusOverlap = false;
                }
                FilledPointtList.Clear();
         
              
                // Sets the locus-level color on the separate curPen_DrawWai pen: selection color,
                // non-locus color, or the plain unchosen color, with the same odd-bed alternation
                // as the segments.
                if (MainCtrl.curFileData.LocusList[locusindex].Choosed)
                {
                    MainCtrl.curPen_DrawWai.Color = ShowLocus.GetColor(ColorPen.Choosed);
                }
                else if (!MainCtrl.curFileData.LocusList[locusindex].Choosed)
                {
                    if (MainCtrl.curFileData.LocusList[locusindex].IsNonLocus)
                    {
                        MainCtrl.curPen_DrawWai.Color = ShowLocus.GetColor(ColorPen.NonLocus);
                    }
                    else
                        MainCtrl.curPen_DrawWai.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                }

                
                // 设置板序颜色，交替颜色
                if (MainCtrl.curPen_DrawWai.Color == ShowLocus.GetColor(ColorPen.NonChoosed))
                {
                    if (MainCtrl.curFileData.LocusList[locusindex].BedNum % 2 == 1)
                        MainCtrl.curPen_DrawWai.Color = ShowLocus.GetColor(ColorPen.NonChoosed2);
                }




                for (int polelistindex = 0; polelistindex < MainCtrl.curFileData.LocusList[locusindex].PosList.Count; polelistindex++)
                {
                    // Per path, totalLineDis sums the lengths of points skipped by thinning.
                    // TransparentLocusList collects the screen vertices of the current polyline,
                    // which is drawn in one call instead of segment by segment.
                    double totalLineDis = 0;
                    List<PointF> TransparentLocusList = new List<PointF>();


                    for (int posindex = 0; posindex < MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count; posindex++)
                    {


                        // Same color priority chain as in DrawLocus. A color set here reaches the
                        // polyline only if later steps for this point leave the pen unchanged.
                        if (MainCtrl.curFileData.LocusList[locusindex].Choosed)
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                        else if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pointtype == PointType.VCutpos_S
                            || MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pointtype == PointType.VCutpos_M)
                        {
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Knife);
                        }
                        else if (posindex < MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1
                             && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].PosID == 10000000
                                         && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].PosID == 10000000)
                        {
                            MainCtrl.curPen.Color = Color.Red;
                        }
                        else if (!MainCtrl.curFileData.LocusList[locusindex].Choosed
                            && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].ManualIOLine == ManualInnerOuterLine.ManualOuterLine)
                        {
                            if (MainCtrl.curFileData.LocusList[locusindex].IsNonLocus)
                            {
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonLocus);
                            }
                            else
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                        }
                        else if (!MainCtrl.curFileData.LocusList[locusindex].Choosed
                            && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].ManualIOLine == ManualInnerOuterLine.ManualInnerLine)
                        {
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.InnerLine);
                        }
                        else if (!MainCtrl.curFileData.LocusList[locusindex].Choosed
                            && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].AutoIOLine == AutoInnerOuterLine.AutoOuterLine)
                        {
                            if (MainCtrl.curFileData.LocusList[locusindex].IsNonLocus)
                            {
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonLocus);
                            }
                            else
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                        }
                        else if (!MainCtrl.curFileData.LocusList[locusindex].Choosed
                            && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].AutoIOLine == AutoInnerOuterLine.AutoInnerLine)
                        {
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.InnerLine);
                        }
                        // 设置板序颜色，交替颜色
                        if (MainCtrl.curPen.Color == ShowLocus.GetColor(ColorPen.NonChoosed))
                        {
                            if (MainCtrl.curFileData.LocusList[locusindex].BedNum % 2 == 1)
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed2);
                        }


                        //绘制线条
                        if (posindex < MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1)
                        {
                            //获取线条起始点并在此绘制箭头样式
                            if (MainCtrl.ArrowsVisible && MainCtrl.UserToScreen_Len(MainCtrl.Dis(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                             MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].Pos)) > 10)
                                MainCtrl.curPen.CustomEndCap = lineCap;
                            else
                                MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                            // The arrow cap set just above follows the same 10-pixel rule as in
                            // DrawLocus. A chosen path switches to red at width 4; this width
                            // stays on the pen until a later step resets it.
                            if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].Choosed)//选中变为红色
                            {
                                MainCtrl.curPen.Color = Color.Red;
                                MainCtrl.curPen.Width = (float)4;
                            }
                            else
                                MainCtrl.curPen.Width = (float)1;
                            if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].isMinDisPoint)
                            {
                                ShowLocus.DrawString(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.X),
                                    MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.Y),
                                    ShowLocus.GetColor(ColorPen.Choosed),
                                    ShowLocus.GetColor(ColorPen.Choosed), FONTSIZE, MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].DisToOtherLocus.ToString("F2"));
                                MainCtrl.curPen.Color = Color.Red;
                            }
                            // Current point and next point of the segment under consideration.
                            LocusPos p1 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex];
                            LocusPos p2 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1];
                            {
                                // Thinning: from the second point on, p1.LineDis is added to a
                                // running total. The point is kept when the total exceeds
                                // StocIndicatorDis, when p1 is a knife point, or when its relative
                                // corner exceeds 20, and keeping it resets the total. Otherwise
                                // continue ends this iteration, so p2 is not added and p1's
                                // markers and nodes are not drawn. For example, with a threshold
                                // of 2.5 and LineDis 1 per point, two points are skipped and the
                                // third is kept.
                                if (posindex != 0)
                                {
                                    totalLineDis += p1.LineDis;
                                    if (totalLineDis > StocIndicatorDis
                                        || p1.Pointtype != PointType.Locuspos || p1.RelCorner > 20
                                        || posindex == MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1)
                                    {
                                        totalLineDis = 0;
                                    }
                                    else
                                    {
                                        continue;//不画线条
                                    }
                                }
                                // V-cut segments, start to middle and middle to end, are drawn at
                                // once in the knife color, with an arrow only on a path's first
                                // segment. The polyline collected so far is then drawn, filled
                                // white at alpha 80 if the locus is chosen, and a new list begins,
                                // so the outline is split around the V-cut.
                                if (p1.Pointtype == PointType.VCutpos_S && p2.Pointtype == PointType.VCutpos_M
                                   || (p1.Pointtype == PointType.VCutpos_M && p2.Pointtype == PointType.VCutpos_E))
                                {
                                    oldColor = MainCtrl.curPen.Color;
                                    MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Knife);
                                    if (posindex == 0)
                                    {
                                        MainCtrl.curPen.CustomEndCap = lineCap;
                                    }
                                    else
                                        MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                                    DrawLine(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(p1.Pos.X),
                                         MainCtrl.UserToScreen_YPos(p1.Pos.Y),
                                              MainCtrl.UserToScreen_XPos(p2.Pos.X),
                                              MainCtrl.UserToScreen_YPos(p2.Pos.Y), MainCtrl.curPen);
                                    MainCtrl.curPen.Color = oldColor;
                                    MainCtrl.curPen.EndCap = LineCap.NoAnchor;

                                    // A polyline needs at least two points; a list holding a
                                    // single point is discarded when the new list replaces it.
                                    if (TransparentLocusList.Count > 1)
                                    {
                                        if (MainCtrl.curFileData.LocusList[locusindex].Choosed)
                                            MainCtrl.Canvas.FillPolygon(new System.Drawing.SolidBrush(Color.FromArgb(80, Color.White)), TransparentLocusList.ToArray());
                                        DrawLines(MainCtrl.Canvas, MainCtrl.curPen, TransparentLocusList.ToArray());
                                    }
                                    TransparentLocusList = new List<PointF>();
                                }
                                else
                                {
                                    // Non-locus path: adds the first point at posindex 0 and the
                                    // end of each kept segment to the polyline. Color and cap are
                                    // put back afterwards, so the shared pen is left as it was.
                                    if (MainCtrl.curFileData.LocusList[locusindex].IsNonLocus)
                                    {
                                        oldColor = MainCtrl.curPen.Color;
                                        MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonLocus);
                                        if (posindex == 0)
                                        {
                                            MainCtrl.curPen.CustomEndCap = lineCap;
                                            System.Drawing.PointF points = new PointF((float)MainCtrl.UserToScreen_XPos(p1.Pos.X),
                                                           (float)MainCtrl.UserToScreen_YPos(p1.Pos.Y));
                                            TransparentLocusList.Add(points);
                                        }
                                        else
                                            MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                                        System.Drawing.PointF points2 = new PointF((float)MainCtrl.UserToScreen_XPos(p2.Pos.X),
                                                        (float)MainCtrl.UserToScreen_YPos(p2.Pos.Y));
                                        TransparentLocusList.Add(points2);
                                        MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                                        MainCtrl.curPen.Color = oldColor;
                                    }
                                    else
                                    {
                                        // Normal path: the polyline starts with p1 at the first
                                        // segment. It also restarts with p1 right after a V-cut
                                        // end point, since the flush above left the list empty and
                                        // the V-cut end has to join the outline again. Each kept
                                        // segment then adds p2.
                                        if (posindex == 0)
                                        {
                                            MainCtrl.curPen.CustomEndCap = lineCap;
                                            System.Drawing.PointF points = new PointF((float)MainCtrl.UserToScreen_XPos(p1.Pos.X),
                                                           (float)MainCtrl.UserToScreen_YPos(p1.Pos.Y));
                                            TransparentLocusList.Add(points);
                                        }
                                        else if (p1.Pointtype == PointType.VCutpos_E)
                                        {
                                            MainCtrl.curPen.CustomEndCap = lineCap;
                                            System.Drawing.PointF points = new PointF((float)MainCtrl.UserToScreen_XPos(p1.Pos.X),
                                                          (float)MainCtrl.UserToScreen_YPos(p1.Pos.Y));
                                            TransparentLocusList.Add(points);
                                        }
                                        else
                                            MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                                        System.Drawing.PointF points2 = new PointF((float)MainCtrl.UserToScreen_XPos(p2.Pos.X),
                                                        (float)MainCtrl.UserToScreen_YPos(p2.Pos.Y));
                                        TransparentLocusList.Add(points2);
                                        MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                                    }
                                }

                                // Show-mode label with the point's corner angle, segment length
                                // and Dis_BefAft, drawn only for points that survived thinning.
                                if (MainCtrl.curOperMode == CurrentOperMode.Mode_Show && MainCtrl.IsShowAngleDis && MainCtrl.curFileData.LocusList[locusindex].Choosed)
                                    ShowLocus.DrawString(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.X),
                                        MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.Y),
                                        ShowLocus.GetColor(ColorPen.Choosed),
                                        ShowLocus.GetColor(ColorPen.Choosed), FONTSIZE, "A:" + MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].RelCorner.ToString("F2")
                                        + "  L:" + MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].LineDis.ToString("F2")
                                        + "  D:" + MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Dis_BefAft.ToString("F2"));

                                MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                                // Overlap fill vertices follow the same rule as in DrawLocus:
                                // automatic inner paths add interior vertices only when closed,
                                // and all other paths add every vertex.
                                if (isLocusOverlap)
                                {
                                    if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].AutoIOLine == AutoInnerOuterLine.AutoInnerLine)
                                    {
                                        if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X == MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1].Pos.X
                                             && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y == MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1].Pos.Y)
                                            FilledPointtList.Add(new PointF((float)MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.X),
                                                    (float)MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.Y)));
                                        if (posindex == MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 2)
                                            FilledPointtList.Add(new PointF((float)MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].Pos.X),
                                                (float)MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].Pos.Y)));
                                    }
                                    else
                                    {
                                        FilledPointtList.Add(new PointF((float)MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.X),
                                                (float)MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos.Y)));
                                        if (posindex == MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 2)
                                            FilledPointtList.Add(new PointF((float)MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].Pos.X),
                                                (float)MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].Pos.Y)));
                                    }
                                }
                            }
                        }


                        double BoundXlength = MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width > MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height
                        ? MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width : MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height;

                        // Markers for points that survived thinning, always in the plain unchosen
                        // color.
                        if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].RaiseCut == KnifeRaise.raise)
                        {
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                            DrawCircle(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen);
                        }
                        if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].RaiseCut == KnifeRaise.notraise)
                        {
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                            DrawTriangle(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen);
                        }
                        if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].CutDown)
                        {
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                            DrawSquare(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen);
                        }
                        // Knife strokes use the same color rule and the same I-cut, down-cut and
                        // up-cut drawing as in DrawLocus.
                        if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pointtype != PointType.Locuspos)
                        {
                            if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Choosed
                                //按照现在点选择可进入选择模式
                                && (MainCtrl.CurChooseType == ChooseType.Point
                                || MainCtrl.CurChooseType == ChooseType.I_Knife
                                || MainCtrl.CurChooseType == ChooseType.Pole_Knife))
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                            else
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Knife);

                            switch (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pointtype)
                            {
                                case PointType.ICutpos:
                                    DrawICutLine(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                                        MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.Pos, MainCtrl.curPen);
                                    break;
                                case PointType.DownCutpos:
                                    DrawDownCutLine(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                                      MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.Pos,
                                      MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.CutWidth, MainCtrl.curPen);
                                    break;
                                case PointType.UPCutpos:
                                    DrawUpCutLine(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                                      MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.Pos,
                                      MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.CutWidth, MainCtrl.curPen);
                                    break;

                            }
                        }

                        //鉴定点序
                        if ((MainCtrl.curFileData.LocusList[locusindex].Choosed && MainCtrl.CurChooseType == ChooseType.Point)
                            || (MainCtrl.curOperMode == CurrentOperMode.Mode_Show && MainCtrl.CurChooseType == ChooseType.Point && MainCtrl.IsShowAngleDis && MainCtrl.curFileData.LocusList[locusindex].Choosed))
                        {
                            // While split points are being picked, only the chosen path shows
                            // nodes. The continue skips the I-knife node below for other paths as
                            // well.
                            if (((MainCtrl.curOperMode == CurrentOperMode.Part_ChaiFen
                                && (MainCtrl.curPart_Part_ChaiFen_Task == Part_ChaiFen_Task.ChoosePosS
                                || MainCtrl.curPart_Part_ChaiFen_Task == Part_ChaiFen_Task.ChoosePosE))
                                || (MainCtrl.curOperMode == CurrentOperMode.Part_TarChaiFen
                                && MainCtrl.curPart_Part_TarChaiFen_Task == Part_TarChaiFen_Task.ChoosePosS)
                                )
                                && !MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].Choosed)
                                continue;

                            //简单判断两个点是否相等，不需要计算
                            if (posindex == MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1)
                            {
                                // The closing point of a closed path gets no node, because it
                                // would cover the first point's box.
                                Point point1 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos;
                                Point point2 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos;
                                if (point1.X != point2.X || point1.Y != point2.Y)
                                {
                                    MainCtrl.curPen.Color = Color.LightGray;
                                    if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Choosed)
                                        DrawNode(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Red);
                                    else
                                        DrawNode(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Green);
                                }

                            }
                            else
                            {
                                MainCtrl.curPen.Color = Color.LightGray;
                                if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Choosed)
                                    DrawNode(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Red);
                                else
                                    DrawNode(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Green);
                            }
                        }

                        //选择I刀时，显示点序与刀方向
                        if ((MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pointtype != PointType.Locuspos
                            && MainCtrl.curFileData.LocusList[locusindex].Choosed
                            && MainCtrl.CurChooseType == ChooseType.I_Knife)
                            || (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pointtype != PointType.Locuspos
                            && MainCtrl.curOperMode == CurrentOperMode.Mode_Show   // 运转模式下显示I刀点序
                            && MainCtrl.CurChooseType == ChooseType.I_Knife))
                        {
                            // I-knife node: red when the point is chosen, green otherwise.
                            MainCtrl.curPen.Color = Color.LightGray;
                            if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Choosed)
                                DrawNode(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Red);
                            else
                                DrawNode(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Green);
                        }
                    }
                    //只有一个点的I刀
                    if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count == 1
                     && MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pointtype == PointType.ICutpos
                     )
                    {
                        // A single-point path has no segment, so its I-cut stroke is drawn here in
                        // the knife color from the point to IVUCutPos. The marker code above has
                        // already drawn the same stroke, possibly in the selection color, and this
                        // line covers it.
                        oldColor = MainCtrl.curPen.Color;
                        MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Knife);
                        DrawLine(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X),
                                     MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y),
                                          MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].IVUCutPos.Pos.X),
                                          MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].IVUCutPos.Pos.Y), MainCtrl.curPen);

                        MainCtrl.curPen.Color = oldColor;
                    }

                    // Draws what remains of the polyline after the last point, using the pen as
                    // the last processed point left it. Its color can therefore come from the
                    // marker or node code rather than from the segment color chain.
                    if (TransparentLocusList.Count > 1)
                    {
                        if (MainCtrl.curFileData.LocusList[locusindex].Choosed)
                            MainCtrl.Canvas.FillPolygon(new System.Drawing.SolidBrush(Color.FromArgb(80, Color.White)), TransparentLocusList.ToArray());
                        DrawLines(MainCtrl.Canvas, MainCtrl.curPen, TransparentLocusList.ToArray());
                    }


                    // Dashed travel connector between consecutive paths of one locus. The solid
                    // style is restored afterwards, because DrawDashLine leaves the pen dashed.
                    if (MainCtrl.EmptyRunVisible && polelistindex > 0)
                    {
                        if (MainCtrl.ArrowsVisible)
                            MainCtrl.curPen.CustomEndCap = lineCap;
                        else
                            MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                        DrawDashLine(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex - 1].PosList[MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex - 1].PosList.Count - 1].Pos,
                            MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos, MainCtrl.curPen);
                        MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                        MainCtrl.curPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    }
                }
                //起点画得大一点
                for (int polelistindex = 0; polelistindex < MainCtrl.curFileData.LocusList[locusindex].PosList.Count; polelistindex++)
                {
                    if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count > 1)
                    {
                        MainCtrl.curPen.CustomEndCap = lineCap;
                        MainCtrl.curPen.Width = (float)1;
                        MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Pen_CutBeginPos);
                        // End point of the start arrow, where the path label is placed.
                        double Step_Y = 0;
                        double Step_X = 0;
                        double temp = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].LineDis;
                        // Same LineDis rule as in DrawLocus. Below 0.1 the tip is the second
                        // point; otherwise it is the computed point textSizeOnUser along the first
                        // segment.
                        if (Math.Abs(temp) <= 0.1)
                        {
                            if (Math.Abs(temp) >= 1e-5)
                            {
                                double x1 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[1].Pos.X - MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X;
                                double y1 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[1].Pos.Y - MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y;
                                double x2 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X + x1 * textSizeOnUser / temp;
                                double y2 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y + y1 * textSizeOnUser / temp;
                            }
                            DrawLine(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X), MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y),
                                MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[1].Pos.X), MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[1].Pos.Y), MainCtrl.curPen);
                            Step_X = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[1].Pos.X;
                            Step_Y = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[1].Pos.Y;
                        }
                        else
                        {
                            double x1 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[1].Pos.X - MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X;
                            double y1 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[1].Pos.Y - MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y;
                            double x2 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X + x1 * textSizeOnUser / temp;
                            double y2 = MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y + y1 * textSizeOnUser / temp;
                            DrawLine(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X), MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y),
                                MainCtrl.UserToScreen_XPos(x2), MainCtrl.UserToScreen_YPos(y2), MainCtrl.curPen);
                            Step_X = x2;
                            Step_Y = y2;
                        }
                        MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                        MainCtrl.curPen.Width = (float)1;

                        //绘制序号
                        if (MainCtrl.MarkVisible && MainCtrl.curFileData.LocusList[locusindex].PosList.Count > 1)
                        {
                            // Path labels P1, P2 and so on appear only when the locus has more
                            // than one path. The text is half the serial label size after integer
                            // division, and red for a chosen path. For example, the third path of
                            // a locus with a 30-pixel serial label gets P3 at size 15.
                            if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count > 1)
                                ShowLocus.DrawString(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(Step_X) - textSizeOnScreen_per / 2,
                                MainCtrl.UserToScreen_YPos(Step_Y) - textSizeOnScreen_per / 2,
                                   MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].Choosed ? System.Drawing.Color.Red : ShowLocus.GetColor(ColorPen.Pen_SerialNum),
                                   MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].Choosed ? System.Drawing.Color.Red : ShowLocus.GetColor(ColorPen.Pen_SerialNum), textSizeOnScreen_per / 2, "P" + (polelistindex + 1).ToString());
                            else
                                ShowLocus.DrawString(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.X) - textSizeOnScreen_per / 2,
                               MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos.Y) - textSizeOnScreen_per / 2,
                               MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].Choosed ? System.Drawing.Color.Red : ShowLocus.GetColor(ColorPen.Pen_SerialNum),
                               MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].Choosed ? System.Drawing.Color.Red : ShowLocus.GetColor(ColorPen.Pen_SerialNum), textSizeOnScreen_per / 2, "P" + (polelistindex + 1).ToString());

                        }
                    }
                }

                // Overlap fill in translucent yellow (alpha 50) over the locus.
                if (FilledPointtList.Count > 0)
                    MainCtrl.Canvas.FillPolygon(new System.Drawing.SolidBrush(Color.FromArgb(50, Color.Yellow)), FilledPointtList.ToArray());

                //绘制极刀刀路线
                for (int pListindex = 0; pListindex < MainCtrl.curFileData.LocusList[locusindex].PolePosList.Count; pListindex++)
                {
                    // 包含极刀功能模式运转模式下极刀都显示
                    if (MainCtrl.curFileData.LocusList[locusindex].Choosed || MainCtrl.curOperMode == CurrentOperMode.Mode_Show)
                        //点选状态下的极刀任务
                        if (MainCtrl.CurChooseType == ChooseType.Pole_Knife)
                        {

                            //判断是否选择
                            MainCtrl.curPen.Color = System.Drawing.Color.LightGray;
                            // Pole knives on a chosen locus or in show mode: in Pole_Knife
                            // selection each gets a red or green node, otherwise a cross in the
                            // selection or unchosen color.
                            if (MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Choosed)
                                DrawNode(MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Pos, MainCtrl.curPen, System.Drawing.Color.Red);
                            else
                                DrawNode(MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Pos, MainCtrl.curPen, System.Drawing.Color.Green);
                        }
                        else
                        {
                            if (MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Choosed)
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                            else
                                MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                            DrawLineCross(MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Pos, MainCtrl.curPen);
                        }
                    else
                    {
                        // This else pairs with the outer if, so poles of loci that are neither
                        // chosen nor in show mode get plain crosses.
                        if (MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Choosed)
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                        else
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.NonChoosed);
                        DrawLineCross(MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Pos, MainCtrl.curPen);
                    }
                }

                // Pen label lines: each pen entry holds point lists, drawn as consecutive segments
                // in the label color through DrawLine, which drops segments with coordinates
                // beyond one million pixels.
                for (int penindex = 0; penindex < MainCtrl.curFileData.LocusList[locusindex].LocusPenList.Count; penindex++)
                {
                    for (int penlistindex = 0; penlistindex < MainCtrl.curFileData.LocusList[locusindex].LocusPenList[penindex].PenPList.Count; penlistindex++)
                    {
                        for (int posindex = 0; posindex < MainCtrl.curFileData.LocusList[locusindex].LocusPenList[penindex].PenPList[penlistindex].PosList.Count - 1; posindex++)
                        {
                            MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Pen_Label);
                            DrawLine(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].LocusPenList[penindex].PenPList[penlistindex].PosList[posindex].Pos.X), MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].LocusPenList[penindex].PenPList[penlistindex].PosList[posindex].Pos.Y),
                            MainCtrl.UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].LocusPenList[penindex].PenPList[penlistindex].PosList[posindex + 1].Pos.X), MainCtrl.UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].LocusPenList[penindex].PenPList[penlistindex].PosList[posindex + 1].Pos.Y), MainCtrl.curPen);
                        }
                    }
                }

                //绘制条纹CCD点
                for (int scIndex = 0; scIndex < MainCtrl.curFileData.LocusList[locusindex].StripePosList.Count; scIndex++)
                {
                    // Stripe CCD points are always red crosses.
                    MainCtrl.curPen.Color = Color.Red;
                    DrawLineCross(MainCtrl.curFileData.LocusList[locusindex].StripePosList[scIndex].Pos, MainCtrl.curPen);
                }


                 for( int rline=0;rline<MainCtrl.curFileData.LocusList[locusindex].RLine.Count;rline++)
                {
                     // Reference lines use the selection color on a chosen locus and the label
                     // color otherwise.
                     if(MainCtrl.curFileData.LocusList[locusindex].Choosed)
                         MainCtrl.curPen.Color =ShowLocus.GetColor( ColorPen.Choosed);
                     else
                         MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Pen_Label);
                DrawBorderLine(MainCtrl.curFileData.LocusList[locusindex].RLine[rline].StartPos, MainCtrl.curFileData.LocusList[locusindex].RLine[rline].EndPos, MainCtrl.curPen);
 
                }


                // Connector between loci, drawn only when both the previous locus and this one
                // have paths. It also reads the previous locus's last path and this locus's first
                // path, so those must hold points.
                if (MainCtrl.EmptyRunVisible && locusindex > 0
                    && MainCtrl.curFileData.LocusList[locusindex - 1].PosList.Count > 0 && MainCtrl.curFileData.LocusList[locusindex].PosList.Count > 0)
                {
                    if (MainCtrl.ArrowsVisible)
                    {
                        MainCtrl.curPen.CustomEndCap = lineCap;
                        MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.EmptyRunPath);
                    }
                    else
                        MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                    DrawDashLine(MainCtrl.curFileData.LocusList[locusindex - 1].PosList[MainCtrl.curFileData.LocusList[locusindex - 1].PosList.Count - 1].PosList[MainCtrl.curFileData.LocusList[locusindex - 1].PosList[MainCtrl.curFileData.LocusList[locusindex - 1].PosList.Count - 1].PosList.Count - 1].Pos
                        , MainCtrl.curFileData.LocusList[locusindex].PosList[0].PosList[0].Pos, MainCtrl.curPen);
                    MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                    MainCtrl.curPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                }
            }


            //残布边
            if (MainCtrl.ResidualLines != null)
            {
                for (int i = 0; i < MainCtrl.ResidualLines.AllResidualClothLines.Count; i++)
                    for (int j = 0; j < MainCtrl.ResidualLines.AllResidualClothLines[i].ADirResidualClothLine.Count; j++)
                    {
                        
                        // Residual cloth lines are drawn after all loci, in green at width 2, and
                        // the pen is left at width 2.
                        MainCtrl.curPen.Color = Color.Green;
                        MainCtrl.curPen.Width = 2;
                        Point pt1 = MainCtrl.ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].StartPoint;
                        Point pt2 = MainCtrl.ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].EndPoint;
                        DrawBorderLine(pt1, pt2,MainCtrl.curPen);

                    }
            }
        }

        /// <summary>
        /// Draws a polyline and discards any exception thrown by Graphics.DrawLines, so one failing
        /// polyline does not stop the rest of the paint. Both callers pass at least two points.
        /// </summary>
        private static void DrawLines(System.Drawing.Graphics draw, Pen drawpen, PointF[] points)
        {
            try
            {
                draw.DrawLines(drawpen, points);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Prints the current file into an xlen by ylen area of g at origin (sx, sy), in black. The
        /// scale is the smaller of xlen / MaxX and ylen / MaxY, measured from user origin 0 rather
        /// than from MinX or MinY. picboxHeight is then lowered by half the unused height and
        /// passed to every helper as its ylen for the Y conversion. For example, xlen 800, ylen
        /// 600, MaxX 1600 and MaxY 900 give rates 0.5 and 0.667, scale 0.5, and picboxHeight
        /// lowered by 75.
        /// </summary>
        private static void Print_DrawLocus(Graphics g, double sx, double sy, double xlen, double ylen, double picboxHeight)
        {
            // A new one-pixel black pen for this print. Lines and markers use it, while residual
            // lines use MainCtrl.curPen.
            Pen showpen = new Pen(Color.Black, (float)1);
            if (MainCtrl.curFileData == null)
                return;


            double textSizeOnUser;
            double xrate = xlen / MainCtrl.curFileData.B_Rect.MaxX;
            double yrate = ylen / MainCtrl.curFileData.B_Rect.MaxY;
            double rate = (xrate < yrate) ? xrate : yrate;
            picboxHeight -= ((ylen - MainCtrl.curFileData.B_Rect.MaxY * rate) / 2);
            for (int locusindex = 0; locusindex < MainCtrl.curFileData.LocusList.Count; locusindex++)
            {
                textSizeOnUser = MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width > MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height
                   ? MainCtrl.curFileData.LocusList[locusindex].B_Rect.Width : MainCtrl.curFileData.LocusList[locusindex].B_Rect.Height;

                if (MainCtrl.curFileData.LocusList[locusindex].PosList.Count>0)
                {
                    // Prints the serial number only, without the flag and bed suffix of the screen
                    // label, in black at size 10, shifted 5 units left and up.
                    ShowLocus.DrawString(g, MainCtrl.Print_UserToScreen_XPos(MainCtrl.curFileData.LocusList[locusindex].CenterPos.X, sx, rate) - 5,
                            MainCtrl.Print_UserToScreen_YPos(MainCtrl.curFileData.LocusList[locusindex].CenterPos.Y, sy, rate,picboxHeight) - 5,
                                Color.Black,
                                Color.Black, 10, MainCtrl.curFileData.LocusList[locusindex].SerialNum.ToString());
                }

                for (int polelistindex = 0; polelistindex < MainCtrl.curFileData.LocusList[locusindex].PosList.Count; polelistindex++)
                {
                    for (int posindex = 0; posindex < MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count; posindex++)
                    {
                        if (posindex < MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1)
                        {
                            // Each segment is printed through Print_DrawBorderLine, which sets the
                            // pen to width 1 before drawing.
                            Print_DrawBorderLine(g, MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                                    MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].Pos,showpen,sx, sy, xlen, picboxHeight,rate);
                        }

                        // Marker shapes follow the screen rules: a circle for a raised knife, a
                        // triangle for a knife that is not raised, a square for a cut-down point.
                        if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].RaiseCut == KnifeRaise.raise)
                        {
                            Print_DrawCircle(g,MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,showpen,sx, sy, xlen, picboxHeight, rate);
                        }
                        if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].RaiseCut == KnifeRaise.notraise)
                        {
                            Print_DrawTriangle(g,MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,showpen,sx, sy, xlen, picboxHeight, rate);
                        }
                        if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].CutDown)
                        {
                            Print_DrawSquare(g,MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,showpen,sx, sy, xlen, picboxHeight,rate);
                        }
                        if (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pointtype != PointType.Locuspos)
                        {
                            switch (MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pointtype)
                            {
                                case PointType.ICutpos:
                                    Print_DrawICutLine(g,MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                                        MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.Pos,showpen, sx, sy, xlen, picboxHeight, rate);
                                    break;
                                case PointType.DownCutpos:
                                    // Down and up cuts print with the pen's own width.
                                    // Print_DrawDownCutLine and Print_DrawUpCutLine take the cut
                                    // width as a parameter but draw without it.
                                    Print_DrawDownCutLine(g,MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                                      MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.Pos,
                                      MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.CutWidth,showpen, sx, sy, xlen, picboxHeight, rate);
                                    break;
                                case PointType.UPCutpos:
                                    Print_DrawUpCutLine(g,MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                                      MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.Pos,
                                      MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].IVUCutPos.CutWidth,showpen, sx, sy, xlen, picboxHeight, rate);
                                    break;
                                case PointType.VCutpos_S:
                                case PointType.VCutpos_M:
                                case PointType.VCutpos_E:
                                    break;
                            }
                        }
                        
                    }
                }
                // Pole points print as a green node on a chosen locus in Pole_Knife selection and
                // as a cross otherwise. The final else pairs with the outer if.
                for (int pListindex = 0; pListindex < MainCtrl.curFileData.LocusList[locusindex].PolePosList.Count; pListindex++)
                {
                    if (MainCtrl.curFileData.LocusList[locusindex].Choosed)
                        if (MainCtrl.CurChooseType == ChooseType.Pole_Knife)
                            Print_DrawNode(g,MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Pos, showpen, System.Drawing.Color.Green,sx, sy, xlen, picboxHeight, rate);
                        else
                            Print_DrawLineCross(g,MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Pos, showpen, sx, sy, xlen, picboxHeight, rate);
                    else
                        Print_DrawLineCross(g,MainCtrl.curFileData.LocusList[locusindex].PolePosList[pListindex].Pos, showpen, sx, sy, xlen, picboxHeight, rate);

                }
            }
            // Residual lines set MainCtrl.curPen to green and width 2, but Print_DrawBorderLine
            // resets the width to 1 before drawing, leaving curPen at width 1.
            if (MainCtrl.ResidualLines != null)
            {
                for (int i = 0; i < MainCtrl.ResidualLines.AllResidualClothLines.Count; i++)
                    for (int j = 0; j < MainCtrl.ResidualLines.AllResidualClothLines[i].ADirResidualClothLine.Count; j++)
                    {
                        
                        MainCtrl.curPen.Color = Color.Green;
                        MainCtrl.curPen.Width = 2;
                        Point pt1 = MainCtrl.ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].StartPoint;
                        Point pt2 = MainCtrl.ResidualLines.AllResidualClothLines[i].ADirResidualClothLine[j].EndPoint;
                        Print_DrawBorderLine(g, pt1, pt2,MainCtrl.curPen, sx, sy, xlen, picboxHeight, rate);

                    }
            }
        }

        /// <summary>
        /// Draws the original plot data over the edited file in the empty-run color without arrows.
        /// Node boxes appear when the plot locus is chosen in Point selection, or in show mode when
        /// the file locus at the same index exists and is chosen. That bound check keeps the index
        /// inside the file's list when the two lists differ in length.
        /// </summary>
        private static void DrawPlt()
        {

            if (MainCtrl.curPltData == null)
                return;


            for (int locusindex = 0; locusindex < MainCtrl.curPltData.LocusList.Count; locusindex++)
            {

                for (int polelistindex = 0; polelistindex < MainCtrl.curPltData.LocusList[locusindex].PosList.Count; polelistindex++)
                {
                    for (int posindex = 0; posindex < MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList.Count; posindex++)
                    {
                        MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.EmptyRunPath);
                        if (posindex < MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1)
                        {
                            MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                            DrawBorderLine(MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                                    MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].Pos, MainCtrl.curPen);
                        }

                        //鉴定点序
                        if ((MainCtrl.curPltData.LocusList[locusindex].Choosed && MainCtrl.CurChooseType == ChooseType.Point)
                            || (MainCtrl.curOperMode == CurrentOperMode.Mode_Show && MainCtrl.CurChooseType == ChooseType.Point && MainCtrl.IsShowAngleDis && MainCtrl.curFileData != null && locusindex < MainCtrl.curFileData.LocusList.Count && MainCtrl.curFileData.LocusList[locusindex].Choosed))
                        {
                            //简单判断两个点是否相等，不需要计算
                            if (posindex == MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1)
                            {
                                Point point1 = MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList[0].Pos;
                                Point point2 = MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos;
                                // The closing point of a closed plot path gets no node, because it
                                // lies on the first point.
                                if (point1.X != point2.X || point1.Y != point2.Y)
                                {
                                    MainCtrl.curPen.Color = Color.LightGray;
                                    if (MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Choosed)
                                        DrawNode(MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Red);
                                    else
                                        DrawNode(MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Green);
                                }

                            }
                            else
                            {
                                MainCtrl.curPen.Color = Color.LightGray;
                                // The first point of a path gets a larger solid dot instead of a
                                // box: the selection color when chosen, the begin-position color
                                // otherwise.
                                if (posindex == 0)
                                {
                                    if (MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList[0].Choosed)
                                    {
                                        MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Choosed);
                                        DrawPoint(MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, FIRSTPOINTSIZE);
                                    }
                                    else
                                    {
                                        MainCtrl.curPen.Color = ShowLocus.GetColor(ColorPen.Pen_CutBeginPos);
                                        DrawPoint(MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, FIRSTPOINTSIZE);//明确起点与起点方向
                                    }
                                }
                                else if (MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Choosed)
                                    DrawNode(MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Red);
                                else
                                    DrawNode(MainCtrl.curPltData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos, MainCtrl.curPen, System.Drawing.Color.Green);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws every segment of the current file as a plain black line, with no markers, arrows
        /// or colors.
        /// </summary>
        public static void DrawDischarge()
        {
            if (MainCtrl.curFileData == null)
                return;

            double textSizeOnUser;
            
            for (int locusindex = 0; locusindex < MainCtrl.curFileData.LocusList.Count; locusindex++)
            {
                for (int polelistindex = 0; polelistindex < MainCtrl.curFileData.LocusList[locusindex].PosList.Count; polelistindex++)
                {
                    for (int posindex = 0; posindex < MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count; posindex++)
                    {
                        MainCtrl.curPen.Color = Color.Black;
                        if (posindex < MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList.Count - 1)
                        {
                            MainCtrl.curPen.EndCap = LineCap.NoAnchor;
                            DrawBorderLine(MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex].Pos,
                                    MainCtrl.curFileData.LocusList[locusindex].PosList[polelistindex].PosList[posindex + 1].Pos,MainCtrl.curPen);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws two white lines from (minx, miny), one to (minx, maxy) and one to (maxx, miny),
        /// forming an L along the minimum-X and minimum-Y edges in user coordinates.
        /// </summary>
        public static void DrawMachineLine(int minx, int miny, int maxx, int maxy)
        {
            MainCtrl.curPen.Color = Color.White;
            DrawLine(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(minx), MainCtrl.UserToScreen_YPos(miny), MainCtrl.UserToScreen_XPos(minx), MainCtrl.UserToScreen_YPos(maxy),MainCtrl.curPen);
            DrawLine(MainCtrl.Canvas, MainCtrl.UserToScreen_XPos(minx), MainCtrl.UserToScreen_YPos(miny), MainCtrl.UserToScreen_XPos(maxx), MainCtrl.UserToScreen_YPos(miny),MainCtrl.curPen);
        }

        /// <summary>
        /// Draws a circle POOLSIZE pixels across whose bounding box starts at the point, so the
        /// circle sits 2 pixels right of and below the point rather than centered on it.
        /// </summary>
        private static void DrawPolePos(System.Drawing.Graphics draw, Point Pos, Pen pen)
        {
            draw.DrawArc(pen, (float)MainCtrl.UserToScreen_XPos(Pos.X),
                (float)MainCtrl.UserToScreen_YPos(Pos.Y), POOLSIZE, POOLSIZE, 0, 360);
        }

        /// <summary>
        /// Plain line between two user points, converted to screen pixels and drawn with the given
        /// pen.
        /// </summary>
        private static void DrawICutLine(Point StartPos, Point EndPos, Pen pen)
        {
            float tempStartPosX = MainCtrl.UserToScreen_XPos(StartPos.X);
            float tempStartPosY = MainCtrl.UserToScreen_YPos(StartPos.Y);
            float tempEndPosX = MainCtrl.UserToScreen_XPos(EndPos.X);
            float tempEndPosY = MainCtrl.UserToScreen_YPos(EndPos.Y);
            MainCtrl.Canvas.DrawLine(pen, tempStartPosX, tempStartPosY, tempEndPosX, tempEndPosY);
        }

        /// <summary>
        /// Print counterpart: converts both ends with origin and scale, using ylen as the page
        /// height for Y.
        /// </summary>
        private static void Print_DrawICutLine(Graphics g, Point StartPos, Point EndPos, Pen pen,double startx,double starty,double xlen,double ylen,double scale)
        {
            float tempStartPosX = MainCtrl.Print_UserToScreen_XPos(StartPos.X,startx,scale);
            float tempStartPosY = MainCtrl.Print_UserToScreen_YPos(StartPos.Y,starty,scale,ylen);
            float tempEndPosX = MainCtrl.Print_UserToScreen_XPos(EndPos.X,startx,scale);
            float tempEndPosY = MainCtrl.Print_UserToScreen_YPos(EndPos.Y,starty,scale,ylen);
            g.DrawLine(pen, tempStartPosX, tempStartPosY, tempEndPosX, tempEndPosY);
        }

        /// <summary>
        /// Draws a down cut as a line as wide as the cut. The width is converted to pixels and set
        /// on the pen; for example, 2 user units at 3 pixels per unit give a 6-pixel line. It then
        /// resets MainCtrl.curPen.Width to 1, which restores the passed pen because both callers
        /// pass curPen.
        /// </summary>
        private static void DrawDownCutLine(Point StartPos, Point EndPos, double width, Pen pen)
        {
            float tempStartPosX = MainCtrl.UserToScreen_XPos(StartPos.X);
            float tempStartPosY = MainCtrl.UserToScreen_YPos(StartPos.Y);
            float tempEndPosX = MainCtrl.UserToScreen_XPos(EndPos.X);
            float tempEndPosY = MainCtrl.UserToScreen_YPos(EndPos.Y);
            double tempCutWidth = MainCtrl.UserToScreen_Len(width);
            pen.Width = (float)tempCutWidth;
            MainCtrl.Canvas.DrawLine(pen, tempStartPosX, tempStartPosY, tempEndPosX, tempEndPosY);
            MainCtrl.curPen.Width = 1;
        }

        /// <summary>
        /// Print counterpart of the down cut. The width is accepted, but the line keeps the pen's
        /// current width.
        /// </summary>
        private static void Print_DrawDownCutLine(Graphics g, Point StartPos, Point EndPos, double width, Pen pen, double startx, double starty, double xlen, double ylen, double scale)
        {
            float tempStartPosX = MainCtrl.Print_UserToScreen_XPos(StartPos.X,startx,scale);
            float tempStartPosY = MainCtrl.Print_UserToScreen_YPos(StartPos.Y,starty,scale,ylen);
            float tempEndPosX = MainCtrl.Print_UserToScreen_XPos(EndPos.X,startx,scale);
            float tempEndPosY = MainCtrl.Print_UserToScreen_YPos(EndPos.Y,starty,scale,ylen);
            g.DrawLine(pen, tempStartPosX, tempStartPosY, tempEndPosX, tempEndPosY);
        }

        /// <summary>
        /// Draws an up cut at the cut width, from the point away from IVUCutPos. The far end is the
        /// end point reflected through the start, 2·start − end. For example, start (100,100) and
        /// end (110,90) in pixels draw to (90,110).
        /// </summary>
        private static void DrawUpCutLine(Point StartPos, Point EndPos, double width, Pen pen)
        {
            float tempStartPosX = MainCtrl.UserToScreen_XPos(StartPos.X);
            float tempStartPosY = MainCtrl.UserToScreen_YPos(StartPos.Y);
            float tempEndPosX = MainCtrl.UserToScreen_XPos(EndPos.X);
            float tempEndPosY = MainCtrl.UserToScreen_YPos(EndPos.Y);
            double tempCutWidth = MainCtrl.UserToScreen_Len(width);
            pen.Width = (float)tempCutWidth;
            MainCtrl.Canvas.DrawLine(pen, tempStartPosX, tempStartPosY, 2 * tempStartPosX - tempEndPosX, 2 * tempStartPosY - tempEndPosY);
            MainCtrl.curPen.Width = 1;
        }

        /// <summary>
        /// Print counterpart of the up cut, using the same 2·start − end reflection, without
        /// applying the width.
        /// </summary>
        private static void Print_DrawUpCutLine(Graphics g, Point StartPos, Point EndPos, double width, Pen pen, double startx, double starty, double xlen, double ylen, double scale)
        {
            float tempStartPosX = MainCtrl.Print_UserToScreen_XPos(StartPos.X,startx,scale);
            float tempStartPosY = MainCtrl.Print_UserToScreen_YPos(StartPos.Y,starty,scale,ylen);
            float tempEndPosX = MainCtrl.Print_UserToScreen_XPos(EndPos.X,startx,scale);
            float tempEndPosY = MainCtrl.Print_UserToScreen_YPos(EndPos.Y,starty,scale,ylen);
            g.DrawLine(pen, tempStartPosX, tempStartPosY, 2 * tempStartPosX - tempEndPosX, 2 * tempStartPosY - tempEndPosY);
        }

        /// <summary>
        /// Draws a V-cut triangle: a base twice the converted width long, centered on the start and
        /// perpendicular to the line from start to end, with its tip at the end point. A vertical
        /// line, with X equal within 1e-7, gets a horizontal base; a horizontal line gets a
        /// vertical base.
        /// </summary>
        private static void DrawVCutLine(Point StartPos, Point EndPos,double width, Pen pen)
        {
            float tempStartPosX = MainCtrl.UserToScreen_XPos(StartPos.X);
            float tempStartPosY = MainCtrl.UserToScreen_YPos(StartPos.Y);
            float tempEndPosX = MainCtrl.UserToScreen_XPos(EndPos.X);
            float tempEndPosY = MainCtrl.UserToScreen_YPos(EndPos.Y);
            double tempCutWidth = MainCtrl.UserToScreen_Len(width);

            if (Math.Abs(tempStartPosX - tempEndPosX) < 1e-7)
            {
                MainCtrl.Canvas.DrawLine(pen, (float)(tempStartPosX - tempCutWidth), tempStartPosY,
                    (float)(tempStartPosX + tempCutWidth), tempStartPosY);
                MainCtrl.Canvas.DrawLine(pen, (float)(tempStartPosX + tempCutWidth), tempStartPosY, tempEndPosX,  tempEndPosY);
                MainCtrl.Canvas.DrawLine(pen, tempEndPosX, tempEndPosY,(float)( tempStartPosX - tempCutWidth), tempStartPosY);
            }
            else
            {
                double k = (tempEndPosY - tempStartPosY) / (tempEndPosX - tempStartPosX);
                double b = tempStartPosY - k * tempStartPosX;
                if (Math.Abs(k)<1e-7)
                {
                    MainCtrl.Canvas.DrawLine(pen, tempStartPosX, (float)(tempStartPosY-tempCutWidth),
                           tempStartPosX, (float)(tempStartPosY+tempCutWidth));
                    MainCtrl.Canvas.DrawLine(pen, tempStartPosX, (float)(tempStartPosY+tempCutWidth), tempEndPosX, tempEndPosY);
                    MainCtrl.Canvas.DrawLine(pen, tempEndPosX, tempEndPosY, tempStartPosX, (float)(tempStartPosY-tempCutWidth));
                }
                else
                {
                    // General case: the perpendicular slope is -1/k. The offsets dx = sqrt(w² /
                    // (k2² + 1)) and dy = k2·dx move exactly w along the perpendicular. For
                    // example, k = 1 and w = 5 give k2 = -1, dx ≈ 3.54, dy ≈ -3.54, so the base
                    // runs from start + (3.54,-3.54) to start − (3.54,-3.54).
                    double k2 = -1 / k;
                    double TUC_Cut_X1 = Math.Sqrt(tempCutWidth * tempCutWidth / (k2 * k2 + 1));
                    double TUC_Cut_X2 = -TUC_Cut_X1;
                    double TUC_Cut_Y1 = k2 * TUC_Cut_X1;
                    double TUC_Cut_Y2 = k2 * TUC_Cut_X2;
                    TUC_Cut_X1 = TUC_Cut_X1 + tempStartPosX;
                    TUC_Cut_X2 = TUC_Cut_X2 + tempStartPosX;
                    TUC_Cut_Y1 = TUC_Cut_Y1 + tempStartPosY;
                    TUC_Cut_Y2 = TUC_Cut_Y2 + tempStartPosY;
                    MainCtrl.Canvas.DrawLine(pen, (float)TUC_Cut_X1, (float)TUC_Cut_Y1,
                           (float)TUC_Cut_X2, (float)TUC_Cut_Y2);
                    MainCtrl.Canvas.DrawLine(pen, (float)TUC_Cut_X2, (float)TUC_Cut_Y2, tempEndPosX, tempEndPosY);
                    MainCtrl.Canvas.DrawLine(pen, tempEndPosX, tempEndPosY, (float)TUC_Cut_X1, (float)TUC_Cut_Y1);
                }
            }
        }
        /// <summary>
        /// Draws the bounding box as a rectangle with its top-left corner at (MinX, MaxY) in screen
        /// space, which matches a transform that puts larger user Y higher on screen. Width and
        /// height are converted lengths.
        /// </summary>
        private static void DrawBoundBox(bound_Rect rect, Pen pen)
        {
            MainCtrl.Canvas.DrawRectangle(pen, (float)(MainCtrl.UserToScreen_XPos(rect.MinX)),
                (float)(MainCtrl.UserToScreen_YPos(rect.MaxY)),
                (float)(MainCtrl.UserToScreen_Len(rect.Width)),
                (float)(MainCtrl.UserToScreen_Len(rect.Height)));        
        }
            
        /// <summary>
        /// Line between two user points on MainCtrl.Canvas, with no coordinate range check, unlike
        /// DrawLine.
        /// </summary>
        public static void DrawBorderLine(Point StartPos, Point EndPos, Pen pen)
        {
            float tempStartPosX = MainCtrl.UserToScreen_XPos(StartPos.X);
            float tempStartPosY = MainCtrl.UserToScreen_YPos(StartPos.Y);
            float tempEndPosX = MainCtrl.UserToScreen_XPos(EndPos.X);
            float tempEndPosY = MainCtrl.UserToScreen_YPos(EndPos.Y);
            MainCtrl.Canvas.DrawLine(pen, tempStartPosX, tempStartPosY, tempEndPosX, tempEndPosY);
        }
        /// <summary>
        /// Print line: converts both ends with origin, scale and page height, and sets the passed
        /// pen to width 1, which stays on that pen after the call.
        /// </summary>
        public static void Print_DrawBorderLine(Graphics g,Point StartPos, Point EndPos,Pen pen,double startx,double starty,double xlen,double ylen,double scale)
        {
            float tempStartPosX = MainCtrl.Print_UserToScreen_XPos(StartPos.X,startx,scale);
            float tempStartPosY = MainCtrl.Print_UserToScreen_YPos(StartPos.Y,starty,scale,ylen);
            float tempEndPosX = MainCtrl.Print_UserToScreen_XPos(EndPos.X,startx,scale);
            float tempEndPosY = MainCtrl.Print_UserToScreen_YPos(EndPos.Y,starty,scale,ylen);
            pen.Width=1;
            g.DrawLine(pen,tempStartPosX,tempStartPosY,tempEndPosX,tempEndPosY);
        }


        /// <summary>
        /// Sets the pen to dashed and leaves it that way; every caller here switches back to solid
        /// afterwards.
        /// </summary>
        private static void DrawDashLine(Point StartPos, Point EndPos, Pen pen)
        {
            float tempStartPosX = MainCtrl.UserToScreen_XPos(StartPos.X);
            float tempStartPosY = MainCtrl.UserToScreen_YPos(StartPos.Y);
            float tempEndPosX = MainCtrl.UserToScreen_XPos(EndPos.X);
            float tempEndPosY = MainCtrl.UserToScreen_YPos(EndPos.Y);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            MainCtrl.Canvas.DrawLine(pen, tempStartPosX, tempStartPosY, tempEndPosX, tempEndPosY);
        }

        /// <summary>
        /// Selection node: a 20-pixel outlined box centered on the point, with a 19-pixel nearly
        /// opaque (alpha 250) fill inset by one pixel. For example, a point at pixel (200,150) gets
        /// an outline from (190,140) to (210,160) and a fill starting at (191,141).
        /// </summary>
        private static void DrawNode(Point pos, Pen pen, System.Drawing.Color brushcolor)
        {
            MainCtrl.Canvas.DrawRectangle(pen, MainCtrl.UserToScreen_XPos(pos.X) - 10, MainCtrl.UserToScreen_YPos(pos.Y) - 10, 20, 20);
            MainCtrl.Canvas.FillRectangle(new System.Drawing.SolidBrush(Color.FromArgb(250, brushcolor)), MainCtrl.UserToScreen_XPos(pos.X) - 9, MainCtrl.UserToScreen_YPos(pos.Y) - 9, 19, 19);
        }
        /// <summary>
        /// Print counterpart of the node box, with the same 20-pixel outline and 19-pixel fill at
        /// the scaled position.
        /// </summary>
        private static void Print_DrawNode(Graphics g, Point pos, Pen pen, System.Drawing.Color brushcolor, double startx, double starty, double xlen, double ylen, double scale)
        {
            g.DrawRectangle(pen, MainCtrl.Print_UserToScreen_XPos(pos.X,startx,scale) - 10,
                MainCtrl.Print_UserToScreen_YPos(pos.Y,starty,scale,ylen) - 10, 20, 20);
            g.FillRectangle(new System.Drawing.SolidBrush(Color.FromArgb(250,brushcolor)), MainCtrl.Print_UserToScreen_XPos(pos.X,startx,scale) - 9,
                MainCtrl.Print_UserToScreen_YPos(pos.Y,starty,scale,ylen) - 9, 19, 19);
        }




        /// <summary>
        /// Draws a pixel line only when all four coordinates are within ±1,000,000. At extreme zoom
        /// the converted positions can grow that large, and such a line is dropped instead of being
        /// passed to Graphics.DrawLine.
        /// </summary>
        private static void DrawLine(System.Drawing.Graphics draw, int StartPosX, int StartPosY, int EndPosX, int EndPosY, Pen pen)
        {
            if (Math.Abs(StartPosX) <= 1000000 && Math.Abs(StartPosY) <= 1000000 && Math.Abs(EndPosX) <= 1000000 && Math.Abs(EndPosY) <= 1000000)
                draw.DrawLine(pen, StartPosX, StartPosY, EndPosX, EndPosY);
        }
        private void DrawLine(double StartPosX, double StartPosY, double EndPosX, double EndPosY, Pen pen)
        {
            MainCtrl.Canvas.DrawLine(pen, (float)StartPosX, (float)StartPosY, (float)EndPosX, (float)EndPosY);
        }
        /// <summary>
        /// Cross marker of CROSSSIZE at the point's screen position, used for pole and stripe
        /// points.
        /// </summary>
        private static void DrawLineCross(Point Pos, Pen pen)
        {
            ShowLocus.DrawCross(MainCtrl.Canvas, pen, MainCtrl.UserToScreen_XPos(Pos.X), MainCtrl.UserToScreen_YPos(Pos.Y), CROSSSIZE);
        }
        /// <summary>
        /// Print counterparts of the markers convert the point with origin, scale and page height,
        /// and keep the same fixed marker size.
        /// </summary>
        private static void Print_DrawLineCross(Graphics g, Point Pos, Pen pen, double startx, double starty, double xlen, double ylen, double scale)
        {
            ShowLocus.DrawCross(g, pen, MainCtrl.Print_UserToScreen_XPos(Pos.X,startx,scale), MainCtrl.Print_UserToScreen_YPos(Pos.Y,starty,scale,ylen), CROSSSIZE);
        }

        /// <summary>
        /// Circle marker, used for raised-knife points.
        /// </summary>
        private static void DrawCircle(Point Pos, Pen pen)
        {
            ShowLocus.DrawCircle(MainCtrl.Canvas, pen, MainCtrl.UserToScreen_XPos(Pos.X), MainCtrl.UserToScreen_YPos(Pos.Y), CROSSSIZE);
        }
        private static void Print_DrawCircle(Graphics g, Point Pos, Pen pen, double startx, double starty, double xlen, double ylen, double scale)
        {
            ShowLocus.DrawCircle(g, pen, MainCtrl.Print_UserToScreen_XPos(Pos.X, startx, scale), MainCtrl.Print_UserToScreen_YPos(Pos.Y, starty, scale, ylen), CROSSSIZE);
        }

        /// <summary>
        /// Square marker, used for cut-down points.
        /// </summary>
        private static void DrawSquare(Point Pos, Pen pen)
        {
            ShowLocus.DrawSquare(MainCtrl.Canvas, pen, MainCtrl.UserToScreen_XPos(Pos.X), MainCtrl.UserToScreen_YPos(Pos.Y), CROSSSIZE);
        }
        private static void Print_DrawSquare(Graphics g, Point Pos, Pen pen, double startx, double starty, double xlen, double ylen, double scale)
        {
            ShowLocus.DrawSquare(g, pen, MainCtrl.Print_UserToScreen_XPos(Pos.X, startx, scale), MainCtrl.Print_UserToScreen_YPos(Pos.Y, starty, scale, ylen), CROSSSIZE);
        }

        /// <summary>
        /// Solid dot of the given size, used for start points.
        /// </summary>
        private static void DrawPoint(Point Pos, Pen pen, double pointsize)
        {
            ShowLocus.DrawSolidPoint(MainCtrl.Canvas, pen, MainCtrl.UserToScreen_XPos(Pos.X), MainCtrl.UserToScreen_YPos(Pos.Y), pointsize);
        }
        private static void Print_DrawPoint(Graphics g, Point Pos, Pen pen, double pointsize, double startx, double starty, double xlen, double ylen, double scale)
        {
            ShowLocus.DrawSolidPoint(g, pen, MainCtrl.Print_UserToScreen_XPos(Pos.X, startx, scale), MainCtrl.Print_UserToScreen_YPos(Pos.Y, starty, scale, ylen), pointsize);
        }

        /// <summary>
        /// Triangle marker, used for points where the knife is not raised.
        /// </summary>
        private static void DrawTriangle(Point Pos, Pen pen)
        {
            ShowLocus.DrawTriangle(MainCtrl.Canvas, pen, MainCtrl.UserToScreen_XPos(Pos.X), MainCtrl.UserToScreen_YPos(Pos.Y), CROSSSIZE);
        }
        private static void Print_DrawTriangle(Graphics g, Point Pos, Pen pen, double startx, double starty, double xlen, double ylen, double scale)
        {
            ShowLocus.DrawTriangle(g, pen, MainCtrl.Print_UserToScreen_XPos(Pos.X, startx, scale), MainCtrl.Print_UserToScreen_YPos(Pos.Y, starty, scale, ylen), CROSSSIZE);
        }

        /// <summary>
        /// Move preview offset: adds the mouse position minus the task start, both in user units.
        /// For example, start (50,50) and mouse at (70,45) turn point (10,10) into (30,5).
        /// </summary>
        private static void TransBufPos(ref Point pos)
        {
            pos.X = pos.X + MainCtrl.ScreenToUser_XPos(MainCtrl.MouseNowPosX) - MainCtrl.curTaskPos.SPosX;
            pos.Y = pos.Y + MainCtrl.ScreenToUser_YPos(MainCtrl.MouseNowPosY) - MainCtrl.curTaskPos.SPosY;
        }
        /// <summary>
        /// Mirrors a point across the fold axis, which runs from the task start point to the stored
        /// fold position.
        /// </summary>
        private static void FoldBufPos(ref Point pos)
        {

            // The axis end follows the mouse only while the cursor is more than 15 pixels from the
            // start on screen. Closer than that the previous axis is kept, so a cursor near the
            // start does not swing the axis direction.
            if (Math.Sqrt((MainCtrl.UserToScreen_XPos(MainCtrl.curTaskPos.SPosX) - MainCtrl.MouseNowPosX) * (MainCtrl.UserToScreen_XPos(MainCtrl.curTaskPos.SPosX) - MainCtrl.MouseNowPosX) + (MainCtrl.UserToScreen_YPos(MainCtrl.curTaskPos.SPosY) - MainCtrl.MouseNowPosY) * (MainCtrl.UserToScreen_YPos(MainCtrl.curTaskPos.SPosY) - MainCtrl.MouseNowPosY)) > 15)
            {
                MainCtrl.FoldLastPosX = MainCtrl.MouseNowPosX;
                MainCtrl.FoldLastPosY = MainCtrl.MouseNowPosY;
            }


            // An axis that is vertical on screen, with the same pixel X at start and end, mirrors
            // X about the start: x' = 2·sx − x. A horizontal axis mirrors Y the same way. These
            // cases avoid the infinite slope of the general formula.
            if (MainCtrl.UserToScreen_XPos(MainCtrl.curTaskPos.SPosX) == MainCtrl.FoldLastPosX)
            {
                pos.X = 2 * MainCtrl.curTaskPos.SPosX - pos.X;
            }
            else if (MainCtrl.UserToScreen_YPos(MainCtrl.curTaskPos.SPosY) == MainCtrl.FoldLastPosY)
            {
                pos.Y = 2 * MainCtrl.curTaskPos.SPosY - pos.Y;
            }
            else
            {
                //求垂线的中间计算中间变量
                double x1 = MainCtrl.curTaskPos.SPosX;
                double y1 = MainCtrl.curTaskPos.SPosY;
                double x2 = MainCtrl.ScreenToUser_XPos(MainCtrl.FoldLastPosX);
                double y2 = MainCtrl.ScreenToUser_YPos(MainCtrl.FoldLastPosY);
                double x3 = pos.X;
                double y3 = pos.Y;
                // General case: reflects across the line y = m·x + n through the start and the
                // axis end. For example, an axis through (0,0) and (1,1) gives m = 1 and n = 0,
                // and point (3,1) maps to (1,3).
                double m = (y2 - y1) / (x2 - x1);
                double n = y1 - m * x1;
                pos.X = (2 * (x3 + m * y3 - m * n) / (m * m + 1) - x3);
                pos.Y = (2 * (m * x3 + m * m * y3 + n) / (m * m + 1) - y3);

            }
        }



        /// <summary>
        /// Rotates a point about the rotate center for the preview. It first refreshes
        /// RotateLastPos under the same 15-pixel rule around the center, then applies x' = x·cos −
        /// y·sin and y' = x·sin + y·cos to the point's offset from the center. For example, center
        /// (0,0), 90° and point (10,0) give (0,10).
        /// </summary>
        private static void RotateBufPos(ref Point pos)
        {
            if (Math.Sqrt((MainCtrl.UserToScreen_XPos(MainCtrl.curRotateTaskPos.CenPosX) - MainCtrl.MouseNowPosX) * (MainCtrl.UserToScreen_XPos(MainCtrl.curRotateTaskPos.CenPosX) - MainCtrl.MouseNowPosX) + (MainCtrl.UserToScreen_YPos(MainCtrl.curRotateTaskPos.CenPosY) - MainCtrl.MouseNowPosY) * (MainCtrl.UserToScreen_YPos(MainCtrl.curRotateTaskPos.CenPosY) - MainCtrl.MouseNowPosY)) > 15)
            {
                MainCtrl.RotateLastPosX = MainCtrl.MouseNowPosX;
                MainCtrl.RotateLastPosY = MainCtrl.MouseNowPosY;
            }

            // The angle is recomputed on every call from the center, the first reference point and
            // the refreshed rotate position, and converted from degrees to radians below.
            double rotateAngle = CaculateHelper.CalCornerAngle(MainCtrl.curRotateTaskPos.CenPosX, MainCtrl.curRotateTaskPos.CenPosY,
              MainCtrl.curRotateTaskPos.FirPosX, MainCtrl.curRotateTaskPos.FirPosY, MainCtrl.ScreenToUser_XPos(MainCtrl.RotateLastPosX), MainCtrl.ScreenToUser_YPos(MainCtrl.RotateLastPosY));
            double x1 = pos.X - MainCtrl.curRotateTaskPos.CenPosX;
            double y1 = pos.Y - MainCtrl.curRotateTaskPos.CenPosY;
            pos.X = x1 * Math.Cos(rotateAngle * Math.PI / 180) - y1 * Math.Sin(rotateAngle * Math.PI / 180) + MainCtrl.curRotateTaskPos.CenPosX;
            pos.Y = x1 * Math.Sin(rotateAngle * Math.PI / 180) + y1 * Math.Cos(rotateAngle * Math.PI / 180) + MainCtrl.curRotateTaskPos.CenPosY;
        }
    }
}
