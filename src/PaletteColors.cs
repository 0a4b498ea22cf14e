using System.Drawing;

namespace ColorFinder
{
	// One saved palette. The colours are kept as ARGB, which XmlSerializer can write.
	public class PaletteColors
	{
		public string name;
		public int[] colors = blankColors();
		public bool selected = false;

		private static int[] blankColors()
		{
			int[] colors = new int[Palette.squareCount];
			for(int i = 0; i < colors.Length; i++)
			{
				colors[i] = Palette.blankColor.ToArgb();
			}
			return colors;
		}
	}
}
