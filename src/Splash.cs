/*
 * A small borderless window, centred on the screen and kept out of the taskbar, that shows the
 * program's name. It closes after 1.5 seconds or when the name is clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorFinder
{
	// Shows the program's name at the start, and closes by itself so the start goes on.
	public class Splash : Form
	{
		private Timer timerClose;

		public Splash()
		{
			Label labelName = new Label();
			labelName.Dock = DockStyle.Fill;
			labelName.Font = new Font("Microsoft Sans Serif", 24, FontStyle.Regular, GraphicsUnit.Pixel);
			labelName.ForeColor = Color.DarkRed;
			labelName.Text = "Color Finder";
			labelName.TextAlign = ContentAlignment.MiddleCenter;
			labelName.Click += new EventHandler(closeSplash);
			Controls.Add(labelName);

			BackColor = Color.WhiteSmoke;
			ClientSize = new Size(240, 100);
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;

			timerClose = new Timer();
			timerClose.Interval = 1500;
			timerClose.Tick += new EventHandler(closeSplash);
			timerClose.Enabled = true;
		}

		private void closeSplash(object sender, EventArgs e)
		{
			// Both the click and the timer call this; stopping the timer first means no later tick
			// reaches the closed form.
			timerClose.Enabled = false;
			Close();
		}
	}
}
