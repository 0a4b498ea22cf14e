using System.Drawing;
using System.Windows.Forms;

namespace ColorFinder
{
	// One square of a palette, showing its colour.
	public class PaletteSquare : Control
	{
		public void setColor(Color color)
		{
			BackColor = color;
		}

		public Color getColor()
		{
			return BackColor;
		}
	}
}
