using System.Drawing;
using System.Xml.Serialization;

namespace ColorFinder
{
	public class Settings
	{
		public Point location;

		// Differs from the selected-colour button's first colour, so that setting it on a first
		// start fires BackColorChanged and fills the code boxes.
		[XmlIgnore]
		public Color lastColor = Color.Black;

		// XmlSerializer cannot write a Color, so the file keeps it as ARGB.
		public int lastColorArgb
		{
			get { return lastColor.ToArgb(); }
			set { lastColor = Color.FromArgb(value); }
		}
	}
}
