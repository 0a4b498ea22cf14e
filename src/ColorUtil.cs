using System;
using System.Drawing;

namespace ColorFinder
{
	public static class ColorUtil
	{
		// Gives {hue, saturation, brightness} as HSB (HSV): hue in whole degrees 0-359, saturation and
		// brightness in whole percent. Color.GetHue and its kin are HSL, which differs.
		public static int[] RGBtoHSB(Color color)
		{
			int max = Math.Max(color.R, Math.Max(color.G, color.B));
			int min = Math.Min(color.R, Math.Min(color.G, color.B));
			int delta = max - min;

			// Grey, white and black have no hue and no saturation.
			double hue = 0;
			if(delta != 0)
			{
				if(max == color.R)
				{
					hue = (double)(color.G - color.B) / delta;
				}
				else if(max == color.G)
				{
					hue = 2 + (double)(color.B - color.R) / delta;
				}
				else
				{
					hue = 4 + (double)(color.R - color.G) / delta;
				}
			}

			// Hues just under 360 round up to it, which is 0 again.
			int degrees = ((int)Math.Round(hue * 60) + 360) % 360;
			int saturation = max == 0 ? 0 : (int)Math.Round(delta * 100.0 / max);
			int brightness = (int)Math.Round(max * 100.0 / 255);
			return new int[]{degrees, saturation, brightness};
		}
	}
}
