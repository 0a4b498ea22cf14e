using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorFinder
{
	// The title bar of the borderless form: shows its text, moves it while dragged, and closes it.
	public class TitleBar : UserControl
	{
		private Button buttonClose;
		// The cursor's place relative to the form's corner when the drag began.
		private Size dragOffset;

		public TitleBar()
		{
			BackColor = SystemColors.ActiveCaption;
			ForeColor = SystemColors.ActiveCaptionText;

			buttonClose = new Button();
			buttonClose.Name = "buttonClose";
			buttonClose.Text = "x";
			buttonClose.FlatStyle = FlatStyle.Popup;
			buttonClose.BackColor = SystemColors.Control;
			buttonClose.Location = new Point(403, 0);
			buttonClose.Size = new Size(21, 21);
			buttonClose.TabStop = false;
			buttonClose.Click += new EventHandler(buttonClose_Click);
			Controls.Add(buttonClose);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			TextRenderer.DrawText(e.Graphics, ParentForm.Text, Font, new Point(4, 3), ForeColor);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(e.Button == MouseButtons.Left)
			{
				dragOffset = new Size(Control.MousePosition) - new Size(ParentForm.Location);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(e.Button == MouseButtons.Left)
			{
				ParentForm.Location = Control.MousePosition - dragOffset;
			}
		}

		// Closing disposes the form, which saves the settings and palettes.
		private void buttonClose_Click(object sender, EventArgs e)
		{
			ParentForm.Close();
		}
	}
}
