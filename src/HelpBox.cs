/*
 * A help window holding one label that fills it, with a paragraph on each part of the main window.
 */
using System.Windows.Forms;

namespace ColorFinder
{
	// Tells how to use the parts of the main window.
	public class HelpBox : Form
	{
		public HelpBox()
		{
			Label textHelp = new Label();
			// Padding keeps the text 8 pixels in from every edge of the window.
			textHelp.Dock = DockStyle.Fill;
			textHelp.Padding = new Padding(8);
			// The eight paragraphs are joined with a blank line between each pair, so each one
			// stands apart in the label.
			textHelp.Text = string.Join("\n\n", new string[]{
				"Find Color: press the mouse button on \"Find Color\" and drag anywhere on the screen. The colour under the cursor is selected and the magnified view shows the area around it. Release the button to stop.",
				"Magnified view: click a pixel to select its colour.",
				"Selected colour: click the big colour square to change the colour in the colour dialog.",
				"RGB, HSB, HTML: the boxes show the codes of the selected colour; click a button to copy its code.",
				"Sliders: move the R, G and B sliders to change the selected colour.",
				"Palette: right-click a square to store the selected colour in it; left-click a square to select its colour.",
				"Ctrl+O: open the palettes, to pick another palette or add a new one by name.",
				"F1: show this help."});
			Controls.Add(textHelp);
			Text = "Color Finder Help";
		}
	}
}
