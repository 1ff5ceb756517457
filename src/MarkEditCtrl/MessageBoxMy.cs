using System;
using System.Drawing;
using System.Windows.Forms;

namespace MarkEditCtrl
{
    /// <summary>
    /// The project's message box: set ShowText, choose the buttons with ReCalFormSize, then ShowDialog().
    /// Button 1 gives DialogResult.Yes, button 2 No, button 3 or closing the box Cancel.
    /// </summary>
    public class MessageBoxMy : Form
    {
        private readonly Label label = new Label();
        private readonly Button[] buttons = new Button[3];
        private string showText = "";

        public MessageBoxMy()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "";
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(20, 20);
            Controls.Add(label);
            DialogResult[] results = { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
            for (int i = 0; i < 3; i++)
            {
                buttons[i] = new Button { Size = new Size(80, 28), DialogResult = results[i], Visible = false };
                Controls.Add(buttons[i]);
            }
            // Escape is routed to button 3, so it returns Cancel like closing the box does.
            CancelButton = buttons[2];
            // closing the box (close button, Alt+F4) gives Cancel, whatever the default would be
            FormClosing += (s, e) => { if (DialogResult == DialogResult.None) DialogResult = DialogResult.Cancel; };
        }

        /// <summary>The message; "\r\n", "\r" and "\n" all break the line.</summary>
        public string ShowText
        {
            get { return showText; }
            set
            {
                // Breaks are stored as "\n" for the getter and shown as Environment.NewLine, e.g.
                // "a\r\nb\rc" is stored as "a\nb\nc".
                showText = (value ?? "").Replace("\r\n", "\n").Replace('\r', '\n');
                label.Text = showText.Replace("\n", Environment.NewLine);
            }
        }

        /// <summary>Shows the chosen buttons (1 = Yes, 2 = No, 3 = Cancel), sizes the box to the text and centres it.</summary>
        public void ReCalFormSize(bool showButton1, bool showButton2, bool showButton3)
        {
            bool[] show = { showButton1, showButton2, showButton3 };
            // Button 1 shown alone reads as a confirm button; shown with others it reads as Yes.
            bool single = showButton1 && !showButton2 && !showButton3;
            buttons[0].Text = single ? (Language.Btn_Confirm ?? "OK") : (Language.Yes ?? "Yes");
            buttons[1].Text = Language.No ?? "No";
            buttons[2].Text = "Cancel";
            // Enter presses button 1 only while it is shown.
            AcceptButton = showButton1 ? buttons[0] : null;

            // Measuring a space keeps an empty message from giving a zero-height box.
            Size text = TextRenderer.MeasureText(label.Text.Length > 0 ? label.Text : " ", label.Font);
            int count = 0;
            for (int i = 0; i < 3; i++) if (show[i]) count++;
            // Each button takes 80 px plus a 10 px gap.
            int buttonsWidth = count * 90;
            // Margins of 20 px around the text and 15 px around the buttons, at least 240 px, e.g.
            // text 300 px and two buttons: max(340, 210, 240) = 340.
            int width = Math.Max(Math.Max(text.Width + 40, buttonsWidth + 30), 240);
            int top = 20 + text.Height + 20;
            ClientSize = new Size(width, top + 28 + 15);
            // The +5 takes back half of the last 10 px gap so the buttons sit centred, e.g. width
            // 340, two buttons: x = 85, the row spans 85 to 255 around centre 170.
            int x = (width - buttonsWidth) / 2 + 5;
            for (int i = 0; i < 3; i++)
            {
                buttons[i].Visible = show[i];
                if (!show[i]) continue;
                buttons[i].Location = new System.Drawing.Point(x, top);
                x += 90;
            }
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // Placed by hand on the primary screen's working area, replacing the CenterScreen set
            // in the constructor.
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point(area.Left + (area.Width - Width) / 2, area.Top + (area.Height - Height) / 2);
        }
    }
}
