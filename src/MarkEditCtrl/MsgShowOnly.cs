using System;
using System.Drawing;
using System.Windows.Forms;

namespace MarkEditCtrl
{
    /// <summary>
    /// A small borderless tip window, shown non-modally (Show()); it closes itself after a few
    /// seconds or when clicked. Set ShowText, call ReCalFormSize(), then place it.
    /// </summary>
    public class MsgShowOnly : Form
    {
        private readonly Label label = new Label();
        /// <summary>
        /// The window lives 3000 ms from when it is first shown.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 3000 };

        public MsgShowOnly()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            BackColor = Color.LightYellow;
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(10, 8);
            Controls.Add(label);
            label.Click += (s, e) => Close();
            Click += (s, e) => Close();
            timer.Tick += (s, e) => Close();
            // Started on Shown, not in the constructor, so the 3 s count from display.
            Shown += (s, e) => timer.Start();
            // Every close path, whether by click or by tick, ends here and frees the timer.
            FormClosed += (s, e) => timer.Dispose();
        }

        public string ShowText
        {
            set { label.Text = (value ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", Environment.NewLine); }
        }

        /// <summary>Sizes the window to its text.</summary>
        public void ReCalFormSize()
        {
            Size text = TextRenderer.MeasureText(label.Text.Length > 0 ? label.Text : " ", label.Font);
            // Pads 10 px left and right and 8 px top and bottom, matching the label's place at
            // (10, 8).
            ClientSize = new Size(text.Width + 20, text.Height + 16);
        }
    }
}
