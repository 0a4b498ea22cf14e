/*
 * Implements a color picker window built around one shared value: the background color of the
 * large selected-color button. While the user holds the mouse down on the find label, a timer
 * reads the screen pixel under the cursor and refreshes the magnifier; the magnifier, sliders,
 * palette squares, color dialog and saved settings also write that color. Its change handler
 * refreshes the RGB, HSB and HTML text boxes, records the color in the settings and syncs the
 * sliders. Settings and palettes load after the splash dialog closes and are saved when the form
 * is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ColorFinder
{
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Enabled only between mouse-down on the find label and turnFindingOff; each tick samples
		/// the screen and refreshes the magnifier.
		/// </summary>
		private System.Windows.Forms.Timer timerSelect;
		private System.Windows.Forms.Label labelFind;
		private System.Windows.Forms.ColorDialog colorDialog;
		private System.Windows.Forms.Button buttonSelectedColor;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label labelBack;
		private Magnified magnified;
		private System.Windows.Forms.Button buttonHTML;
		private System.Windows.Forms.Button buttonHSB;
		private System.Windows.Forms.Button buttonRGB;
		private System.Windows.Forms.TextBox textBoxHTML;
		private System.Windows.Forms.TextBox textBoxHSB;
		private System.Windows.Forms.TextBox textBoxRGB;
		private System.Windows.Forms.Panel panelFindButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panelCodes;
		private ColorFinder.TitleBar titleBar1;
		private ColorFinder.ColorSliders colorSliders2;
		private ColorFinder.Palette palette;
		private ColorFinder.PalettePickControl palettePickControl;
		private System.Windows.Forms.Label labelCover;
		private System.Windows.Forms.Label labelDemo;
		private System.ComponentModel.IContainer components;
	
		/// <summary>
		/// Returns a COLORREF laid out as 0x00BBGGRR, which ColorTranslator.FromWin32 decodes in
		/// getColor.
		/// </summary>
		[DllImport("Gdi32.dll")]
		public static extern int GetPixel(
			IntPtr hdc,    
			int  nXPos,  
			int  nYPos
			); 

		/// <summary>
		/// A zero window handle yields a device context for the whole screen, which getColor must
		/// hand back with ReleaseDC.
		/// </summary>
		[DllImport("User32.dll")] 
		public static extern IntPtr GetDC( 
			IntPtr wnd
			);
		
		[DllImport("User32.dll")]
		public static extern void ReleaseDC(
			IntPtr wnd,
			IntPtr dc
			);
		
		/// <summary>
		/// Set by the slider handler so the BackColorChanged handler does not push a color back
		/// into the sliders it came from; that handler clears it again.
		/// </summary>
		private bool dontUpdateSliders = false;

		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Settings, current palette colors and the palette file are persisted only on the
		/// disposing path, before the components are released.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				saveSettings();
				palette.saveCurrentColors();
				PaletteFile.save();

				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.timerSelect = new System.Windows.Forms.Timer(this.components);
			this.labelFind = new System.Windows.Forms.Label();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.buttonSelectedColor = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.buttonHTML = new System.Windows.Forms.Button();
			this.buttonHSB = new System.Windows.Forms.Button();
			this.buttonRGB = new System.Windows.Forms.Button();
			this.labelBack = new System.Windows.Forms.Label();
			this.magnified = new ColorFinder.Magnified();
			this.panelCodes = new System.Windows.Forms.Panel();
			this.textBoxRGB = new System.Windows.Forms.TextBox();
			this.textBoxHTML = new System.Windows.Forms.TextBox();
			this.textBoxHSB = new System.Windows.Forms.TextBox();
			this.panelFindButton = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.titleBar1 = new ColorFinder.TitleBar();
			this.colorSliders2 = new ColorFinder.ColorSliders();
			this.palette = new ColorFinder.Palette();
			this.palettePickControl = new ColorFinder.PalettePickControl();
			this.labelCover = new System.Windows.Forms.Label();
			this.labelDemo = new System.Windows.Forms.Label();
			this.panelCodes.SuspendLayout();
			this.panelFindButton.SuspendLayout();
			this.SuspendLayout();
			// 
			// timerSelect
			// 
			this.timerSelect.Tick += new System.EventHandler(this.timerSelect_Tick);
			// 
			// labelFind
			// 
			this.labelFind.ForeColor = System.Drawing.Color.DarkRed;
			this.labelFind.Image = ((System.Drawing.Image)(resources.GetObject("labelFind.Image")));
			this.labelFind.Location = new System.Drawing.Point(1, 1);
			this.labelFind.Name = "labelFind";
			this.labelFind.Size = new System.Drawing.Size(98, 40);
			this.labelFind.TabIndex = 0;
			this.labelFind.Text = "Find Color";
			this.labelFind.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip.SetToolTip(this.labelFind, "Click down and drag");
			this.labelFind.MouseEnter += new System.EventHandler(this.labelFind_MouseEnter);
			this.labelFind.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelFind_MouseUp);
			this.labelFind.MouseLeave += new System.EventHandler(this.labelFind_MouseLeave);
			this.labelFind.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelFind_MouseDown);
			// 
			// buttonSelectedColor
			// 
			this.buttonSelectedColor.BackColor = System.Drawing.Color.WhiteSmoke;
			this.buttonSelectedColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSelectedColor.Location = new System.Drawing.Point(7, 24);
			this.buttonSelectedColor.Name = "buttonSelectedColor";
			this.buttonSelectedColor.Size = new System.Drawing.Size(100, 100);
			this.buttonSelectedColor.TabIndex = 0;
			this.toolTip.SetToolTip(this.buttonSelectedColor, "Click to modify color");
			this.buttonSelectedColor.Click += new System.EventHandler(this.buttonColor_Click);
			this.buttonSelectedColor.BackColorChanged += new System.EventHandler(this.buttonSelectedColor_BackColorChanged);
			// 
			// buttonHTML
			// 
			this.buttonHTML.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonHTML.ForeColor = System.Drawing.Color.DarkRed;
			this.buttonHTML.Image = ((System.Drawing.Image)(resources.GetObject("buttonHTML.Image")));
			this.buttonHTML.Location = new System.Drawing.Point(0, 42);
			this.buttonHTML.Name = "buttonHTML";
			this.buttonHTML.Size = new System.Drawing.Size(48, 17);
			this.buttonHTML.TabIndex = 4;
			this.buttonHTML.Text = "HTML";
			this.toolTip.SetToolTip(this.buttonHTML, "Copy");
			this.buttonHTML.Click += new System.EventHandler(this.buttonHTML_Click);
			this.buttonHTML.Leave += new System.EventHandler(this.button_Leave);
			// 
			// buttonHSB
			// 
			this.buttonHSB.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonHSB.ForeColor = System.Drawing.Color.DarkRed;
			this.buttonHSB.Image = ((System.Drawing.Image)(resources.GetObject("buttonHSB.Image")));
			this.buttonHSB.Location = new System.Drawing.Point(0, 21);
			this.buttonHSB.Name = "buttonHSB";
			this.buttonHSB.Size = new System.Drawing.Size(48, 17);
			this.buttonHSB.TabIndex = 3;
			this.buttonHSB.Text = "HSB";
			this.toolTip.SetToolTip(this.buttonHSB, "Copy");
			this.buttonHSB.Click += new System.EventHandler(this.buttonHSB_Click);
			this.buttonHSB.Leave += new System.EventHandler(this.button_Leave);
			// 
			// buttonRGB
			// 
			this.buttonRGB.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonRGB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonRGB.ForeColor = System.Drawing.Color.DarkRed;
			this.buttonRGB.Image = ((System.Drawing.Image)(resources.GetObject("buttonRGB.Image")));
			this.buttonRGB.Name = "buttonRGB";
			this.buttonRGB.Size = new System.Drawing.Size(48, 17);
			this.buttonRGB.TabIndex = 2;
			this.buttonRGB.Text = "RGB";
			this.toolTip.SetToolTip(this.buttonRGB, "Copy");
			this.buttonRGB.Click += new System.EventHandler(this.buttonRGB_Click);
			this.buttonRGB.Leave += new System.EventHandler(this.button_Leave);
			// 
			// labelBack
			// 
			this.labelBack.BackColor = System.Drawing.Color.Black;
			this.labelBack.Name = "labelBack";
			this.labelBack.Size = new System.Drawing.Size(100, 42);
			this.labelBack.TabIndex = 8;
			// 
			// magnified
			// 
			this.magnified.BackColor = System.Drawing.Color.WhiteSmoke;
			this.magnified.Location = new System.Drawing.Point(112, 25);
			this.magnified.Name = "magnified";
			this.magnified.Size = new System.Drawing.Size(148, 148);
			this.magnified.TabIndex = 13;
			this.magnified.PixelSelected += new ColorFinder.Magnified.PixelSelectedHandler(this.magnified_PixelSelected);
			// 
			// panelCodes
			// 
			this.panelCodes.BackColor = System.Drawing.Color.Transparent;
			this.panelCodes.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.textBoxRGB,
																					 this.textBoxHTML,
																					 this.buttonHSB,
																					 this.buttonHTML,
																					 this.buttonRGB,
																					 this.textBoxHSB});
			this.panelCodes.Location = new System.Drawing.Point(266, 24);
			this.panelCodes.Name = "panelCodes";
			this.panelCodes.Size = new System.Drawing.Size(153, 62);
			this.panelCodes.TabIndex = 3;
			// 
			// textBoxRGB
			// 
			this.textBoxRGB.BackColor = System.Drawing.Color.White;
			this.textBoxRGB.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxRGB.HideSelection = false;
			this.textBoxRGB.Location = new System.Drawing.Point(52, 0);
			this.textBoxRGB.Name = "textBoxRGB";
			this.textBoxRGB.Size = new System.Drawing.Size(98, 13);
			this.textBoxRGB.TabIndex = 5;
			this.textBoxRGB.Text = "";
			// 
			// textBoxHTML
			// 
			this.textBoxHTML.BackColor = System.Drawing.Color.White;
			this.textBoxHTML.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxHTML.HideSelection = false;
			this.textBoxHTML.Location = new System.Drawing.Point(52, 42);
			this.textBoxHTML.Name = "textBoxHTML";
			this.textBoxHTML.Size = new System.Drawing.Size(98, 13);
			this.textBoxHTML.TabIndex = 7;
			this.textBoxHTML.Text = "";
			// 
			// textBoxHSB
			// 
			this.textBoxHSB.BackColor = System.Drawing.Color.White;
			this.textBoxHSB.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxHSB.HideSelection = false;
			this.textBoxHSB.Location = new System.Drawing.Point(52, 21);
			this.textBoxHSB.Name = "textBoxHSB";
			this.textBoxHSB.Size = new System.Drawing.Size(98, 13);
			this.textBoxHSB.TabIndex = 6;
			this.textBoxHSB.Text = "";
			// 
			// panelFindButton
			// 
			this.panelFindButton.BackColor = System.Drawing.Color.Transparent;
			this.panelFindButton.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.labelFind,
																						  this.labelBack});
			this.panelFindButton.Location = new System.Drawing.Point(7, 131);
			this.panelFindButton.Name = "panelFindButton";
			this.panelFindButton.Size = new System.Drawing.Size(104, 45);
			this.panelFindButton.TabIndex = 15;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(172)), ((System.Byte)(172)));
			this.label1.Location = new System.Drawing.Point(111, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(150, 150);
			this.label1.TabIndex = 16;
			// 
			// titleBar1
			// 
			this.titleBar1.Name = "titleBar1";
			this.titleBar1.Size = new System.Drawing.Size(424, 21);
			this.titleBar1.TabIndex = 17;
			this.titleBar1.TabStop = false;
			// 
			// colorSliders2
			// 
			this.colorSliders2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(212)), ((System.Byte)(212)));
			this.colorSliders2.Location = new System.Drawing.Point(6, 184);
			this.colorSliders2.Name = "colorSliders2";
			this.colorSliders2.Size = new System.Drawing.Size(412, 26);
			this.colorSliders2.TabIndex = 4;
			this.colorSliders2.ColorChanged += new ColorFinder.ColorSliders.ColorChangeHandler(this.colorSliders2_ColorChanged);
			// 
			// palette
			// 
			this.palette.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(213)), ((System.Byte)(213)));
			this.palette.Location = new System.Drawing.Point(266, 88);
			this.palette.Name = "palette";
			this.palette.Size = new System.Drawing.Size(151, 86);
			this.palette.TabIndex = 19;
			this.palette.TabStop = false;
			this.palette.PaletteClicked += new ColorFinder.Palette.PaletteClickHandler(this.palette_PaletteClicked);
			// 
			// palettePickControl
			// 
			this.palettePickControl.BackColor = System.Drawing.Color.DarkGray;
			this.palettePickControl.Location = new System.Drawing.Point(56, 25);
			this.palettePickControl.Name = "palettePickControl";
			this.palettePickControl.Size = new System.Drawing.Size(312, 184);
			this.palettePickControl.TabIndex = 20;
			this.palettePickControl.Visible = false;
			this.palettePickControl.VisibleChanged += new System.EventHandler(this.palettePickControl_VisibleChanged);
			// 
			// labelCover
			// 
			this.labelCover.BackColor = System.Drawing.Color.Gainsboro;
			this.labelCover.Location = new System.Drawing.Point(4, 23);
			this.labelCover.Name = "labelCover";
			this.labelCover.Size = new System.Drawing.Size(416, 189);
			this.labelCover.TabIndex = 21;
			this.labelCover.Visible = false;
			// 
			// labelDemo
			// 
			this.labelDemo.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.labelDemo.BackColor = System.Drawing.Color.White;
			this.labelDemo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelDemo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDemo.Location = new System.Drawing.Point(133, 111);
			this.labelDemo.Name = "labelDemo";
			this.labelDemo.Size = new System.Drawing.Size(158, 40);
			this.labelDemo.TabIndex = 49;
			this.labelDemo.Text = "Demo Version";
			this.labelDemo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// MainForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(424, 218);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.labelDemo,
																		  this.palettePickControl,
																		  this.labelCover,
																		  this.palette,
																		  this.colorSliders2,
																		  this.titleBar1,
																		  this.panelFindButton,
																		  this.panelCodes,
																		  this.magnified,
																		  this.buttonSelectedColor,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Color Finder";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
			this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
			this.panelCodes.ResumeLayout(false);
			this.panelFindButton.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		[STAThread]
		static void Main() 
		{
			Application.Run(new MainForm());
		}

		#region event handlers
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			this.Font = new Font("Microsoft Sans Serif", 15, FontStyle.Regular, GraphicsUnit.Pixel);
			buttonHSB.Font = new Font("Microsoft Sans Serif", 11, FontStyle.Regular, GraphicsUnit.Pixel);
			buttonRGB.Font = new Font("Microsoft Sans Serif", 11, FontStyle.Regular, GraphicsUnit.Pixel);
			buttonHTML.Font = new Font("Microsoft Sans Serif", 11, FontStyle.Regular, GraphicsUnit.Pixel);
			colorSliders2.Font = new Font("Arial", 15, FontStyle.Regular, GraphicsUnit.Pixel);
			labelDemo.Font = new Font("Microsoft Sans Serif", 19, FontStyle.Regular, GraphicsUnit.Pixel);
			
			// show the splash page
			Splash splash = new Splash();
			// Shown modally, so settings and palettes load only after the splash closes.
			splash.ShowDialog(this);
		
			loadSettings();
			loadPalettes();
			PaletteFile.PaletteChanged += new PaletteFile.PaletteChangedHandler(palette.loadSelectedColors);

			// 100 ms gives about ten screen samples per second while finding.
			timerSelect.Interval = 100;
			textBoxRGB.ReadOnly = true;
			textBoxHSB.ReadOnly = true;
			textBoxHTML.ReadOnly = true;

			textBoxRGB.BackColor = Color.FromKnownColor(KnownColor.Window);
			textBoxHSB.BackColor = Color.FromKnownColor(KnownColor.Window);
			textBoxHTML.BackColor = Color.FromKnownColor(KnownColor.Window);

			Focus();
		}

		/// <summary>
		/// Losing activation ends any finding session and syncs the sliders.
		/// </summary>
		private void MainForm_Deactivate(object sender, System.EventArgs e)
		{
			turnFindingOff();
		}

		#region color buttons
		private void buttonRGB_Click(object sender, System.EventArgs e)
		{
			textBoxRGB.SelectAll();
			textBoxRGB.Copy();
		}

		private void buttonHSB_Click(object sender, System.EventArgs e)
		{
			textBoxHSB.SelectAll();
			textBoxHSB.Copy();
		}

		private void buttonHTML_Click(object sender, System.EventArgs e)
		{
			textBoxHTML.SelectAll();
			textBoxHTML.Copy();
		}

		/// <summary>
		/// The copy buttons leave their text box fully selected, and HideSelection is false, so the
		/// highlight stays visible until cleared here.
		/// </summary>
		private void button_Leave(object sender, System.EventArgs e)
		{
			textBoxRGB.Select(0,0);
			textBoxHSB.Select(0,0);
			textBoxHTML.Select(0,0);
		}
		#endregion //color buttons

		#region find button
		private void labelFind_MouseEnter(object sender, System.EventArgs e)
		{
			labelFind.BorderStyle = BorderStyle.FixedSingle;
		}

		private void labelFind_MouseLeave(object sender, System.EventArgs e)
		{
			// Mono makes the label a new window when its border changes, and the old one reports a
			// leave while the cursor is still on the label; taken as a real leave, that swaps the
			// border, and so the window, without end, and the press on the label is lost.
			if(labelFind.ClientRectangle.Contains(labelFind.PointToClient(Control.MousePosition)) == false)
			{
				labelFind.BorderStyle = BorderStyle.None;
			}
		}

		/// <summary>
		/// The label captures the mouse on press, so MouseUp reaches it even when the drag ends
		/// over another part of the screen.
		/// </summary>
		private void labelFind_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			labelFind.Text = "Finding...";
			Cursor = Cursors.Cross;
			timerSelect.Enabled = true;
		}

		private void labelFind_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			turnFindingOff();
		}
		#endregion //find button

		private void buttonColor_Click(object sender, System.EventArgs e)
		{
			showColorDialog();
		}

		/// <summary>
		/// Slider sync is skipped in two cases: when the change came from the sliders, or while
		/// finding is active. The else branch clears the flag in both cases. During finding,
		/// turnFindingOff pushes the final color instead.
		/// </summary>
		private void buttonSelectedColor_BackColorChanged(object sender, System.EventArgs e)
		{
			updateColorLabels();
			SettingsManager.settings.lastColor = buttonSelectedColor.BackColor;

			if(dontUpdateSliders == false && timerSelect.Enabled == false)
			{
				colorSliders2.setColor(buttonSelectedColor.BackColor);
			}
			else
			{
				dontUpdateSliders = false;
			}
		}

		private void magnified_PixelSelected(Color pixelColor)
		{
			buttonSelectedColor.BackColor = pixelColor;
		}

		private void colorSliders2_ColorChanged(Color color)
		{
			dontUpdateSliders = true;
			buttonSelectedColor.BackColor = color;
		}

		/// <summary>
		/// A right click stores the current color into the square, and a left click makes the
		/// square's color current. Other buttons do nothing.
		/// </summary>
		private void palette_PaletteClicked(PaletteSquare sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				sender.setColor(buttonSelectedColor.BackColor);
			}
			else if(e.Button == MouseButtons.Left)
			{
				buttonSelectedColor.BackColor = sender.getColor();
			}
		}

		private void timerSelect_Tick(object sender, System.EventArgs e)
		{
			getColor();
			magnified.magnify();
		}

		/// <summary>
		/// The cover label hides the main controls while the palette picker is shown, and the demo
		/// label is hidden meanwhile.
		/// </summary>
		private void palettePickControl_VisibleChanged(object sender, System.EventArgs e)
		{
			labelCover.Visible = palettePickControl.Visible;
			labelDemo.Visible = !palettePickControl.Visible;
		}

		private void MainForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.Control == true && e.KeyCode == Keys.O)
			{
				showPalettePickControl();
			}
			else if(e.KeyCode == Keys.F1)
			{
				// Each F1 press opens a new non-modal help window.
				HelpBox helpBox = new HelpBox();
				helpBox.StartPosition = FormStartPosition.CenterScreen;
				helpBox.Size = new System.Drawing.Size(490, 460);
				helpBox.Show();
			}
		}
		#endregion //event handlers

		#region settings
		private void loadPalettes()
		{
			PaletteFile.load();
			palettePickControl.loadPalettes();
			
			PaletteColors tempPalette = null;
			// Stops at the first palette flagged selected. If none is flagged, tempPalette is left
			// as the last palette, or null when the list is empty.
			for(int i = 0; i < PaletteFile.savedPalettes.Count; i++)
			{
				tempPalette = (PaletteColors)PaletteFile.savedPalettes[i];
				if(tempPalette.selected == true)
				{
					break;
				}
			}
			PaletteFile.selectPalette(tempPalette);
			palette.loadSelectedColors();
			palettePickControl.setSelectedPalette();
		}

		private void loadSettings()
		{
			// The location is set up before loading. The saved window position is applied only
			// when loading succeeds.
			SettingsManager.setupLocation();
			if(SettingsManager.load() == true)
			{
				// Mono centres the form again after Load unless its start position is manual.
				StartPosition = FormStartPosition.Manual;
				Location = SettingsManager.settings.location;
			}
			
			// Applied even when loading fails. Setting it fires BackColorChanged, which fills the
			// text boxes and the sliders.
			buttonSelectedColor.BackColor = SettingsManager.settings.lastColor;
		}

		private void saveSettings()
		{
			if(SettingsManager.disabled == false)
			{
				SettingsManager.settings.location = Location; 
				SettingsManager.save();
			}
		}
		#endregion //settings

		public void showPalettePickControl()
		{
			// Current colors are saved first so the picker shows any edits made to the active
			// palette.
			palette.saveCurrentColors();
			palettePickControl.setSelectedPalette();
			palettePickControl.show();
		}

		#region color methods
		private void getColor()
		{
			// Control.MousePosition is in screen coordinates, matching the screen device context.
			Point cursor = Control.MousePosition;
			IntPtr dc = GetDC(IntPtr.Zero);
			buttonSelectedColor.BackColor = ColorTranslator.FromWin32(GetPixel(dc, cursor.X, cursor.Y));
			ReleaseDC(IntPtr.Zero, dc);
		}

		private void updateColorLabels()
		{
			textBoxRGB.Text = buttonSelectedColor.BackColor.R + "," +
				buttonSelectedColor.BackColor.G + "," +
				buttonSelectedColor.BackColor.B;

			int[] hsb = ColorUtil.RGBtoHSB(buttonSelectedColor.BackColor);
			textBoxHSB.Text = hsb[0] + "," + hsb[1] + "," + hsb[2];

			// Masking drops the alpha byte. For example, R=255, G=128, B=0 gives 0xFF8000 and
			// "#FF8000".
			textBoxHTML.Text = "#" + (buttonSelectedColor.BackColor.ToArgb() & 0x00FFFFFF).ToString("X6");
		}

		private void showColorDialog()
		{
			// The current color goes into the single custom-color slot as a COLORREF.
			colorDialog.CustomColors = new int[]{ColorToColorRef(buttonSelectedColor.BackColor)};
			colorDialog.FullOpen = true;
			colorDialog.Color = buttonSelectedColor.BackColor;
			if(colorDialog.ShowDialog(this)==DialogResult.OK)
			{
				buttonSelectedColor.BackColor = colorDialog.Color;
			}
		}

		private int ColorToColorRef(System.Drawing.Color clr)
		{
			// Packs the color as 0x00BBGGRR. For example, R=255, G=128, B=0 gives 255 + 32768 =
			// 33023, which is 0x0080FF.
			return clr.R + (clr.G << 8) + (clr.B << 16);
		}
		#endregion //color methods

		private void turnFindingOff()
		{
			labelFind.Text = "Find Color";
			Cursor = Cursors.Default;
			timerSelect.Enabled = false;
			
			// BackColorChanged skipped the sliders while the timer ran, so the last sampled color
			// is pushed here once.
			colorSliders2.setColor(buttonSelectedColor.BackColor);
		}
	}
}
