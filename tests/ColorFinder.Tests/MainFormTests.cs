/*
 * Each test points XDG_CONFIG_HOME at its own folder, resets SettingsManager.settings, shows a new
 * MainForm and pumps messages. Helpers find controls by name at any depth and call protected On
 * methods through reflection in place of real input. The selected colour is read and set through
 * the buttonSelectedColor button's BackColor. The tests cover the start, help, the title bar,
 * finding, the magnifier, codes and clipboard, sliders, squares, the palette picker and what a
 * restart keeps.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ColorFinder
{
	// Each test starts MainForm as Main makes it, with its files in a new folder, and works it
	// through its controls as a user would.
	public class MainFormTests
	{
		private MainForm form;

		private void start(string configFolder)
		{
			// On Unix, ApplicationData follows XDG_CONFIG_HOME, so the program's folder is made
			// under configFolder.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configFolder);
			// The settings a new process begins with.
			SettingsManager.settings = new Settings();
			form = new MainForm();
			// Load shows the splash, which closes by itself.
			form.Show();
			Application.DoEvents();
		}

		private void start()
		{
			// A random name in the temp folder that is not created here, so the test starts with
			// no saved files.
			start(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
		}

		private T find<T>(string name) where T : Control
		{
			// Searches every nested control and takes the first match; a name that is not found
			// throws IndexOutOfRangeException.
			return (T)form.Controls.Find(name, true)[0];
		}

		// Raises a protected event method such as OnMouseDown, as the control does on real input.
		private static void raise(Control control, string method, EventArgs e)
		{
			// With NonPublic and Instance, GetMethod also finds protected methods declared on base
			// classes, such as Control.OnMouseDown.
			control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[]{e});
		}

		private static MouseEventArgs click(MouseButtons button, int x, int y)
		{
			// One click with no wheel movement; x and y are the control's client coordinates.
			return new MouseEventArgs(button, 1, x, y, 0);
		}

		private Color selected()
		{
			return find<Button>("buttonSelectedColor").BackColor;
		}

		private void setSelected(Color color)
		{
			// Setting BackColor raises BackColorChanged, which is how the code boxes below come to
			// show the new colour.
			find<Button>("buttonSelectedColor").BackColor = color;
		}

		private PaletteSquare square(int index)
		{
			// Palette adds its squares in creation order, so 0 is the top-left square and 1 the
			// square to its right.
			return (PaletteSquare)find<Palette>("palette").Controls[index];
		}

		// Points the cursor at a plain part of the title bar, lets the window paint, and gives the
		// title bar's colour, which is not grey, so red and blue can't be mixed up unseen.
		private Color pointAtTitleBar()
		{
			TitleBar titleBar = find<TitleBar>("titleBar1");
			Cursor.Position = titleBar.PointToScreen(new Point(300, 10));
			// Twenty pumps 10 ms apart give the cursor move and the repaint about 200 ms before
			// the screen is read.
			for(int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return titleBar.BackColor;
		}

		[Fact]
		public void startsAfterTheSplashWithTheDefaultColour()
		{
			start();
			Assert.True(form.Visible);
			Assert.Equal(1, Application.OpenForms.Count);
			Assert.Equal("0,0,0", find<TextBox>("textBoxRGB").Text);
			Assert.Equal("#000000", find<TextBox>("textBoxHTML").Text);
			form.Close();
		}

		[Fact]
		public void f1OpensTheHelp()
		{
			start();
			// Calls the form's key handling directly, with no focus or real key press needed.
			raise(form, "OnKeyUp", new KeyEventArgs(Keys.F1));
			// MainForm is form 0 and the splash has already closed, so the help window is form 1.
			HelpBox help = (HelpBox)Application.OpenForms[1];
			Assert.True(help.Visible);
			Assert.Equal(new Size(490, 460), help.Size);
			help.Close();
			form.Close();
		}

		[Fact]
		public void titleBarMovesTheWindowAndClosesIt()
		{
			start();
			TitleBar titleBar = find<TitleBar>("titleBar1");
			Point before = form.Location;
			// TitleBar reads Control.MousePosition, not the event's coordinates, so the real
			// cursor is moved before each raised event.
			Cursor.Position = titleBar.PointToScreen(new Point(50, 10));
			// The drag starts at (50,10) and moves to (80,30), so the form moves by (30,20).
			raise(titleBar, "OnMouseDown", click(MouseButtons.Left, 50, 10));
			Cursor.Position = titleBar.PointToScreen(new Point(80, 30));
			raise(titleBar, "OnMouseMove", click(MouseButtons.Left, 80, 30));
			Assert.Equal(new Point(before.X + 30, before.Y + 20), form.Location);

			((Button)titleBar.Controls["buttonClose"]).PerformClick();
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void findingSelectsThePixelUnderTheCursor()
		{
			start();
			Color titleColor = pointAtTitleBar();
			// Pressing on labelFind starts finding. The loop waits up to 100 rounds of 10 ms for
			// the selected colour to match the pixel under the cursor.
			raise(find<Label>("labelFind"), "OnMouseDown", click(MouseButtons.Left, 5, 5));
			for(int i = 0; i < 100 && selected().ToArgb() != titleColor.ToArgb(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Assert.Equal(titleColor.R + "," + titleColor.G + "," + titleColor.B, find<TextBox>("textBoxRGB").Text);
			form.Close();
		}

		[Fact]
		public void clickInTheMagnifierSelectsThatPixel()
		{
			start();
			Magnified magnified = find<Magnified>("magnified");
			// Nothing is shown yet, so a click selects nothing.
			raise(magnified, "OnMouseDown", click(MouseButtons.Left, 74, 74));
			Assert.Equal(Color.Black.ToArgb(), selected().ToArgb());

			Color titleColor = pointAtTitleBar();
			// Copies the 37-pixel square centred on the cursor. A click at (74,74) hits block
			// 18,18, the middle one, which is the cursor's pixel.
			magnified.magnify();
			raise(magnified, "OnMouseDown", click(MouseButtons.Left, 74, 74));
			Assert.Equal(titleColor.ToArgb(), selected().ToArgb());
			form.Close();
		}

		[Fact]
		public void codesShowTheColourAndAreCopied()
		{
			start();
			setSelected(Color.FromArgb(0x12, 0x34, 0x56));
			string[] codes = {"RGB", "HSB", "HTML"};
			// The codes of 0x12,0x34,0x56: decimal RGB, HSB as in ColorUtilTests, and hex. Each
			// button should copy its own box's text.
			string[] expected = {"18,52,86", "210,79,34", "#123456"};
			for(int i = 0; i < codes.Length; i++)
			{
				Assert.Equal(expected[i], find<TextBox>("textBox" + codes[i]).Text);
				find<Button>("button" + codes[i]).PerformClick();
				Assert.Equal(expected[i], Clipboard.GetText());
			}
			form.Close();
		}

		[Fact]
		public void slidersChangeTheColourAndFollowIt()
		{
			start();
			ColorSliders colorSliders = find<ColorSliders>("colorSliders2");
			// Controls hold a label and then a slider for each letter, so index 3 is the G slider.
			TrackBar green = (TrackBar)colorSliders.Controls[3];
			setSelected(Color.FromArgb(10, 20, 30));
			Assert.Equal(20, green.Value);

			// Setting Value raises no Scroll, so OnScroll is called by hand, as a user's drag
			// would trigger it.
			green.Value = 200;
			raise(green, "OnScroll", EventArgs.Empty);
			Assert.Equal(Color.FromArgb(10, 200, 30).ToArgb(), selected().ToArgb());
			Assert.Equal("10,200,30", find<TextBox>("textBoxRGB").Text);
			form.Close();
		}

		[Fact]
		public void squaresStoreAndSelectColours()
		{
			start();
			setSelected(Color.Red);
			// A right button press stores the selected colour in the square. The left press below
			// selects the square's colour, which is shown by Blue giving way to Red.
			raise(square(0), "OnMouseDown", click(MouseButtons.Right, 2, 2));
			Assert.Equal(Color.Red.ToArgb(), square(0).getColor().ToArgb());

			setSelected(Color.Blue);
			raise(square(0), "OnMouseDown", click(MouseButtons.Left, 2, 2));
			Assert.Equal(Color.Red.ToArgb(), selected().ToArgb());
			form.Close();
		}

		[Fact]
		public void pickerAddsAndSwitchesPalettes()
		{
			start();
			setSelected(Color.Red);
			raise(square(0), "OnMouseDown", click(MouseButtons.Right, 2, 2));

			// Control combined with O is the KeyData of Ctrl+O.
			raise(form, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.O));
			Assert.True(find<PalettePickControl>("palettePickControl").Visible);
			Assert.True(find<Label>("labelCover").Visible);
			Assert.False(find<Label>("labelDemo").Visible);

			ListBox list = find<ListBox>("listPalettes");
			find<TextBox>("textBoxName").Text = "Second";
			find<Button>("buttonAdd").PerformClick();
			// A lone space trims to an empty name and is not added, so the count stays at 2.
			find<TextBox>("textBoxName").Text = " ";
			find<Button>("buttonAdd").PerformClick();
			Assert.Equal(2, list.Items.Count);
			Assert.Equal("Second", list.Items[1]);

			list.SelectedIndex = 1;
			find<Button>("buttonSelect").PerformClick();
			Assert.False(find<PalettePickControl>("palettePickControl").Visible);
			// The new palette is blank, with white in every square.
			Assert.Equal(Color.White.ToArgb(), square(0).getColor().ToArgb());

			raise(form, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.O));
			list.SelectedIndex = 0;
			find<Button>("buttonSelect").PerformClick();
			// Back on the first palette, square 0 shows the Red stored before the switch.
			Assert.Equal(Color.Red.ToArgb(), square(0).getColor().ToArgb());
			form.Close();
		}

		[Fact]
		public void placeColourAndPalettesAreKept()
		{
			string configFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			start(configFolder);
			setSelected(Color.Red);
			raise(form, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.O));
			find<TextBox>("textBoxName").Text = "Second";
			find<Button>("buttonAdd").PerformClick();
			find<ListBox>("listPalettes").SelectedIndex = 1;
			find<Button>("buttonSelect").PerformClick();
			// The Red goes into the Second palette, now selected, so after the restart square 1
			// and list index 1 show it was written and read back.
			raise(square(1), "OnMouseDown", click(MouseButtons.Right, 2, 2));
			form.Location = new Point(123, 145);
			form.Close();

			// The same folder, so this start reads what the close above wrote.
			start(configFolder);
			Assert.Equal(new Point(123, 145), form.Location);
			Assert.Equal("255,0,0", find<TextBox>("textBoxRGB").Text);
			Assert.Equal(Color.Red.ToArgb(), square(1).getColor().ToArgb());
			Assert.Equal(1, find<ListBox>("listPalettes").SelectedIndex);
			form.Close();
		}

		[Fact]
		public void nothingIsWrittenWhileDisabled()
		{
			// A file where the folder should be: setupLocation can't make it, and disables saving,
			// without which closing would fail to write there.
			string blocked = Path.GetTempFileName();
			start(blocked);
			Assert.True(SettingsManager.disabled);
			setSelected(Color.Red);
			form.Close();
			Assert.True(form.IsDisposed);
			// GetTempFileName made the file empty, and it is still empty, so nothing was written
			// to it.
			Assert.Equal(0, new FileInfo(blocked).Length);
		}
	}
}
