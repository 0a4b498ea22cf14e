using System.Drawing;
using System.Windows.Forms;

namespace ColorFinder
{
	// A grid of squares showing the colours of the selected palette.
	public class Palette : UserControl
	{
		public delegate void PaletteClickHandler(PaletteSquare sender, MouseEventArgs e);
		public event PaletteClickHandler PaletteClicked;

		// Ten columns 15 pixels apart and five rows 17 apart fill the 151x86 control.
		private const int columns = 10;
		public const int squareCount = 50;
		// The colour of a square that holds no colour yet.
		public static readonly Color blankColor = Color.White;
		private PaletteSquare[] squares = new PaletteSquare[squareCount];

		public Palette()
		{
			for(int i = 0; i < squares.Length; i++)
			{
				squares[i] = new PaletteSquare();
				squares[i].Location = new Point(1 + i % columns * 15, 1 + i / columns * 17);
				squares[i].Size = new Size(14, 16);
				// MouseDown, not MouseClick: a quick second click, even on another square, would be
				// taken as a double click and raise no MouseClick.
				squares[i].MouseDown += new MouseEventHandler(square_MouseDown);
				Controls.Add(squares[i]);
			}
		}

		private void square_MouseDown(object sender, MouseEventArgs e)
		{
			if(PaletteClicked != null)
			{
				PaletteClicked((PaletteSquare)sender, e);
			}
		}

		public void loadSelectedColors()
		{
			PaletteColors selected = PaletteFile.getSelectedPalette();
			for(int i = 0; i < squares.Length; i++)
			{
				squares[i].setColor(selected == null ? blankColor : Color.FromArgb(selected.colors[i]));
			}
		}

		public void saveCurrentColors()
		{
			PaletteColors selected = PaletteFile.getSelectedPalette();
			if(selected != null)
			{
				for(int i = 0; i < squares.Length; i++)
				{
					selected.colors[i] = squares[i].getColor().ToArgb();
				}
			}
		}
	}
}
