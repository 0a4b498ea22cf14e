/*
 * Checks RGBtoHSB on a colour in each sixth of the hue circle, the wrap back to 0, grey and black.
 */
using System.Drawing;
using Xunit;

namespace ColorFinder
{
	public class ColorUtilTests
	{
		[Fact]
		public void huesInEachSixthAndGreysHaveNoHue()
		{
			Assert.Equal(new int[]{30, 100, 100}, ColorUtil.RGBtoHSB(Color.FromArgb(255, 128, 0)));
			Assert.Equal(new int[]{90, 100, 100}, ColorUtil.RGBtoHSB(Color.FromArgb(128, 255, 0)));
			Assert.Equal(new int[]{150, 100, 100}, ColorUtil.RGBtoHSB(Color.FromArgb(0, 255, 128)));
			// The colour is 18,52,86. Max 86, min 18 and delta 68 give hue 4+(18-52)/68=3.5, which
			// is 210 degrees. Saturation is 6800/86, rounding to 79, and brightness is 8600/255,
			// rounding to 34.
			Assert.Equal(new int[]{210, 79, 34}, ColorUtil.RGBtoHSB(Color.FromArgb(0x12, 0x34, 0x56)));
			Assert.Equal(new int[]{270, 100, 100}, ColorUtil.RGBtoHSB(Color.FromArgb(128, 0, 255)));
			Assert.Equal(new int[]{330, 100, 100}, ColorUtil.RGBtoHSB(Color.FromArgb(255, 0, 128)));
			// Just under 360 degrees rounds to 0, not 360.
			Assert.Equal(new int[]{0, 100, 100}, ColorUtil.RGBtoHSB(Color.FromArgb(255, 0, 1)));
			Assert.Equal(new int[]{0, 0, 50}, ColorUtil.RGBtoHSB(Color.FromArgb(128, 128, 128)));
			Assert.Equal(new int[]{0, 0, 0}, ColorUtil.RGBtoHSB(Color.Black));
		}
	}
}
