/*
 * Three 0–255 sliders for red, green and blue sit side by side, each after its letter. Moving any
 * one raises ColorChanged with the colour of all three. setColor moves the sliders to a colour
 * without raising it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorFinder
{
	// Red, green and blue sliders that change a colour.
	public class ColorSliders : UserControl
	{
		public delegate void ColorChangeHandler(Color color);
		public event ColorChangeHandler ColorChanged;

		/// <summary>
		/// Index 0 is red, 1 green and 2 blue; setColor and slider_Scroll both rely on this order.
		/// </summary>
		private TrackBar[] sliders = new TrackBar[3];

		public ColorSliders()
		{
			string letters = "RGB";
			for(int i = 0; i < sliders.Length; i++)
			{
				Label letter = new Label();
				letter.Text = letters[i].ToString();
				// Each letter and slider pair takes 138 pixels: 18 for the letter, 118 for the
				// slider and 2 of gap.
				letter.Location = new Point(i * 138, 3);
				letter.Size = new Size(18, 20);

				sliders[i] = new TrackBar();
				sliders[i].AutoSize = false;
				sliders[i].Maximum = 255;
				sliders[i].TickStyle = TickStyle.None;
				sliders[i].Location = new Point(i * 138 + 18, 0);
				sliders[i].Size = new Size(118, 26);
				// Scroll comes only from the user, so setColor raises no ColorChanged.
				sliders[i].Scroll += new EventHandler(slider_Scroll);
				Controls.Add(letter);
				Controls.Add(sliders[i]);
			}
		}

		public void setColor(Color color)
		{
			sliders[0].Value = color.R;
			sliders[1].Value = color.G;
			sliders[2].Value = color.B;
		}

		private void slider_Scroll(object sender, EventArgs e)
		{
			if(ColorChanged != null)
			{
				ColorChanged(Color.FromArgb(sliders[0].Value, sliders[1].Value, sliders[2].Value));
			}
		}
	}
}
