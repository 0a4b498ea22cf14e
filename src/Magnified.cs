using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ColorFinder
{
	// Shows the screen around the cursor enlarged, each screen pixel as a block, and tells which
	// pixel's colour is clicked.
	public class Magnified : UserControl
	{
		public delegate void PixelSelectedHandler(Color pixelColor);
		public event PixelSelectedHandler PixelSelected;

		// 37 screen pixels at 4 times their size fill the 148 pixel control, with the cursor's in the middle.
		private const int zoom = 4;
		private const int side = 37;
		private Bitmap capture;

		public void magnify()
		{
			if(capture == null)
			{
				capture = new Bitmap(side, side);
			}
			// Near its edge the square is moved back onto the screen, since Mono can't copy from outside it.
			Point cursor = Control.MousePosition;
			Rectangle screen = SystemInformation.VirtualScreen;
			int x = Math.Max(screen.Left, Math.Min(cursor.X - side / 2, screen.Right - side));
			int y = Math.Max(screen.Top, Math.Min(cursor.Y - side / 2, screen.Bottom - side));
			using(Graphics graphics = Graphics.FromImage(capture))
			{
				graphics.CopyFromScreen(x, y, 0, 0, capture.Size);
			}
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if(capture != null)
			{
				// No smoothing, so each pixel stays a sharp block.
				e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
				e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
				e.Graphics.DrawImage(capture, 0, 0, side * zoom, side * zoom);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(capture != null && PixelSelected != null)
			{
				PixelSelected(capture.GetPixel(e.X / zoom, e.Y / zoom));
			}
		}
	}
}
