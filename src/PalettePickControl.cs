/*
 * A panel listing the palette names from PaletteFile, with Select, Close and Add buttons beside
 * the list. loadPalettes fills the list, setSelectedPalette highlights the selected palette and
 * show makes the panel visible. Select marks the chosen palette through PaletteFile and hides the
 * panel. Add appends a named palette to both the list and savedPalettes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorFinder
{
	// Lists the saved palettes to pick one from, or to add a new one by name.
	public class PalettePickControl : UserControl
	{
		private ListBox listPalettes;
		private TextBox textBoxName;

		public PalettePickControl()
		{
			listPalettes = new ListBox();
			listPalettes.Name = "listPalettes";
			// With IntegralHeight off the list keeps exactly 168 pixels instead of shrinking to
			// whole rows.
			listPalettes.IntegralHeight = false;
			listPalettes.Location = new Point(8, 8);
			listPalettes.Size = new Size(200, 168);

			textBoxName = new TextBox();
			textBoxName.Name = "textBoxName";
			textBoxName.Location = new Point(216, 120);
			textBoxName.Size = new Size(88, 24);

			Controls.AddRange(new Control[]{listPalettes,
				newButton("buttonSelect", "Select", 8, new EventHandler(buttonSelect_Click)),
				newButton("buttonClose", "Close", 40, new EventHandler(buttonClose_Click)),
				textBoxName,
				newButton("buttonAdd", "Add", 152, new EventHandler(buttonAdd_Click))});
		}

		/// <summary>
		/// Every button goes in the column at x 216 and is 88 by 24 pixels; only its top differs.
		/// </summary>
		private Button newButton(string name, string text, int top, EventHandler click)
		{
			Button button = new Button();
			button.Name = name;
			button.Text = text;
			button.FlatStyle = FlatStyle.Popup;
			button.Location = new Point(216, top);
			button.Size = new Size(88, 24);
			button.Click += click;
			return button;
		}

		public void loadPalettes()
		{
			listPalettes.Items.Clear();
			foreach(PaletteColors palette in PaletteFile.savedPalettes)
			{
				listPalettes.Items.Add(palette.name);
			}
		}

		public void setSelectedPalette()
		{
			// With nothing selected, IndexOf(null) gives -1, which clears the list's selection.
			listPalettes.SelectedIndex = PaletteFile.savedPalettes.IndexOf(PaletteFile.getSelectedPalette());
		}

		public void show()
		{
			Visible = true;
			listPalettes.Focus();
		}

		// The list holds the names in the order of savedPalettes, so an index stands for both.
		private void buttonSelect_Click(object sender, EventArgs e)
		{
			if(listPalettes.SelectedIndex >= 0)
			{
				PaletteFile.selectPalette((PaletteColors)PaletteFile.savedPalettes[listPalettes.SelectedIndex]);
				Visible = false;
			}
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Visible = false;
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			string name = textBoxName.Text.Trim();
			if(name.Length > 0)
			{
				// The new palette starts with every square blank and unselected. Adding it to both
				// lists keeps their indexes matched.
				PaletteColors palette = new PaletteColors();
				palette.name = name;
				PaletteFile.savedPalettes.Add(palette);
				listPalettes.Items.Add(name);
				textBoxName.Text = "";
			}
		}
	}
}
