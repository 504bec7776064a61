/*
 * Shows a fixed-size settings dialog whose controls hold the values themselves. Two check boxes,
 * six color swatches and the correction combo are read and written through public properties, so a
 * caller sets the properties, calls ShowDialog and reads them back when it returns OK. Each
 * swatch's BackColor is its stored color, and clicking a swatch opens the shared ColorDialog
 * seeded with that color. The reset button restores defaults in place without closing the dialog.
 * OK closes the dialog only once the combo text passes a numeric check; otherwise an error icon
 * marks the combo.
 */
namespace DVMoe.Forms
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;

	public class ConfigDialog : Form
	{
		private Button okButton;
		private Button cancelButton;
		private Button initButton;
		private TabControl tabControl;
		private TabPage tabPageMain;
		private GroupBox groupColor;
		private GroupBox groupVisible;
		private CheckBox checkTimeSlider;
		private CheckBox checkControlPanel;
		/// <summary>
		/// One ColorDialog serves all six swatches, and each click handler loads that swatch's
		/// color into it before showing it.
		/// </summary>
		private ColorDialog colorDialog;
		private PictureBox colorButtonBack;
		private PictureBox colorButtonFore;
		private PictureBox colorButtonOver;
		private PictureBox colorSliderBack;
		private PictureBox colorSliderFore;
		private PictureBox colorSliderText;
		private Label labButtonBack;
		private Label labButtonFore;
		private Label labButtonOver;
		private Label labSliderBack;
		private Label labSliderFore;
		private Label labSliderText;
		private ComboBox comboPermissible;
		private ErrorProvider errorProvider;
		private ToolTip toolTip;
		private GroupBox groupCorrection;
		private Label labPermissible;
		private IContainer components;

		public bool IsSliderPanel
		{
			get { return this.checkTimeSlider.Checked; }
			set { this.checkTimeSlider.Checked = value; }
		}

		public bool IsControlPanel
		{
			get { return this.checkControlPanel.Checked; }
			set { this.checkControlPanel.Checked = value; }
		}

		/// <summary>
		/// The swatch's BackColor is the stored value, so setting this property also repaints the
		/// swatch the user sees.
		/// </summary>
		public Color ButtonBackColor
		{
			get { return this.colorButtonBack.BackColor; }
			set { this.colorButtonBack.BackColor = value; }
		}

		public Color ButtonForeColor
		{
			get { return this.colorButtonFore.BackColor; }
			set { this.colorButtonFore.BackColor = value; }
		}

		public Color ButtonOverColor
		{
			get { return this.colorButtonOver.BackColor; }
			set { this.colorButtonOver.BackColor = value; }
		}

		public Color SliderBackColor
		{
			get { return this.colorSliderBack.BackColor; }
			set { this.colorSliderBack.BackColor = value; }
		}

		public Color SliderForeColor
		{
			get { return this.colorSliderFore.BackColor; }
			set { this.colorSliderFore.BackColor = value; }
		}

		public Color SliderTextColor
		{
			get { return this.colorSliderText.BackColor; }
			set { this.colorSliderText.BackColor = value; }
		}

		/// <summary>
		/// int.Parse throws FormatException on text that is not a number, such as an empty box.
		/// After the dialog returns OK, the text has passed the digit check in okButton_Click. The
		/// setter accepts any int, including values that are not in the drop-down list.
		/// </summary>
		public int Permissible
		{
			get { return int.Parse(this.comboPermissible.Text); }
			set { this.comboPermissible.Text = value.ToString(); }
		}

		public ConfigDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// components owns the tooltip, which was created with it, and the base call disposes the
		/// child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
					this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and places every control, with layout suspended while children are added and
		/// resumed at the end. The click handlers are wired here, so a new swatch also needs its
		/// handler hooked up in this method.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.initButton = new Button();
			this.tabControl = new TabControl();
			this.tabPageMain = new TabPage();
			this.groupCorrection = new GroupBox();
			this.labPermissible = new Label();
			this.comboPermissible = new ComboBox();
			this.groupVisible = new GroupBox();
			this.checkControlPanel = new CheckBox();
			this.checkTimeSlider = new CheckBox();
			this.groupColor = new GroupBox();
			this.labSliderText = new Label();
			this.labSliderFore = new Label();
			this.labSliderBack = new Label();
			this.labButtonOver = new Label();
			this.labButtonFore = new Label();
			this.labButtonBack = new Label();
			this.colorSliderText = new PictureBox();
			this.colorSliderFore = new PictureBox();
			this.colorSliderBack = new PictureBox();
			this.colorButtonOver = new PictureBox();
			this.colorButtonFore = new PictureBox();
			this.colorButtonBack = new PictureBox();
			this.colorDialog = new ColorDialog();
			this.errorProvider = new ErrorProvider();
			this.toolTip = new ToolTip(this.components);
			this.tabControl.SuspendLayout();
			this.tabPageMain.SuspendLayout();
			this.groupCorrection.SuspendLayout();
			this.groupVisible.SuspendLayout();
			this.groupColor.SuspendLayout();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Location = new Point(200, 232);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(80, 23);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new Point(288, 232);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(80, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			// 
			// initButton
			// 
			this.initButton.Location = new Point(8, 232);
			this.initButton.Name = "initButton";
			this.initButton.Size = new Size(80, 23);
			this.initButton.TabIndex = 2;
			this.initButton.Text = "設定初期化";
			this.initButton.Click += new EventHandler(this.initButton_Click);
			// 
			// tabControl
			// 
			this.tabControl.Controls.AddRange(new Control[] {
																this.tabPageMain});
			this.tabControl.Location = new Point(8, 8);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(360, 216);
			this.tabControl.TabIndex = 3;
			// 
			// tabPageMain
			// 
			this.tabPageMain.Controls.AddRange(new Control[] {
																 this.groupCorrection,
																 this.groupVisible,
																 this.groupColor});
			this.tabPageMain.Location = new Point(4, 21);
			this.tabPageMain.Name = "tabPageMain";
			this.tabPageMain.Size = new Size(352, 191);
			this.tabPageMain.TabIndex = 0;
			this.tabPageMain.Text = "全般";
			// 
			// groupCorrection
			// 
			this.groupCorrection.Controls.AddRange(new Control[] {
																	 this.labPermissible,
																	 this.comboPermissible});
			this.groupCorrection.Location = new Point(8, 88);
			this.groupCorrection.Name = "groupCorrection";
			this.groupCorrection.Size = new Size(160, 56);
			this.groupCorrection.TabIndex = 2;
			this.groupCorrection.TabStop = false;
			this.groupCorrection.Text = "比率補正";
			// 
			// labPermissible
			// 
			this.labPermissible.Location = new Point(80, 24);
			this.labPermissible.Name = "labPermissible";
			this.labPermissible.Size = new Size(72, 20);
			this.labPermissible.TabIndex = 1;
			this.labPermissible.Text = "補正許容値";
			this.labPermissible.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// comboPermissible
			// 
			this.comboPermissible.Items.AddRange(new object[] {
																  "0",
																  "2",
																  "4",
																  "6",
																  "8",
																  "12",
																  "14",
																  "16",
																  "18",
																  "20",
																  "22",
																  "24"});
			this.comboPermissible.Location = new Point(16, 24);
			this.comboPermissible.Name = "comboPermissible";
			this.comboPermissible.Size = new Size(56, 20);
			this.comboPermissible.TabIndex = 0;
			this.comboPermissible.Text = "4";
			this.toolTip.SetToolTip(this.comboPermissible, "補正対象となる映像サイズの許容誤差(px)");
			// 
			// groupVisible
			// 
			this.groupVisible.Controls.AddRange(new Control[] {
																  this.checkControlPanel,
																  this.checkTimeSlider});
			this.groupVisible.Location = new Point(8, 8);
			this.groupVisible.Name = "groupVisible";
			this.groupVisible.Size = new Size(160, 72);
			this.groupVisible.TabIndex = 1;
			this.groupVisible.TabStop = false;
			this.groupVisible.Text = "表示";
			// 
			// checkControlPanel
			// 
			this.checkControlPanel.Location = new Point(16, 40);
			this.checkControlPanel.Name = "checkControlPanel";
			this.checkControlPanel.Size = new Size(136, 24);
			this.checkControlPanel.TabIndex = 2;
			this.checkControlPanel.Text = "操作パネル表示";
			// 
			// checkTimeSlider
			// 
			this.checkTimeSlider.Location = new Point(16, 16);
			this.checkTimeSlider.Name = "checkTimeSlider";
			this.checkTimeSlider.Size = new Size(136, 24);
			this.checkTimeSlider.TabIndex = 1;
			this.checkTimeSlider.Text = "タイムスライダー表示";
			// 
			// groupColor
			// 
			this.groupColor.Controls.AddRange(new Control[] {
																this.labSliderText,
																this.labSliderFore,
																this.labSliderBack,
																this.labButtonOver,
																this.labButtonFore,
																this.labButtonBack,
																this.colorSliderText,
																this.colorSliderFore,
																this.colorSliderBack,
																this.colorButtonOver,
																this.colorButtonFore,
																this.colorButtonBack});
			this.groupColor.Location = new Point(176, 8);
			this.groupColor.Name = "groupColor";
			this.groupColor.Size = new Size(168, 176);
			this.groupColor.TabIndex = 0;
			this.groupColor.TabStop = false;
			this.groupColor.Text = "色";
			// 
			// labSliderText
			// 
			this.labSliderText.Location = new Point(64, 144);
			this.labSliderText.Name = "labSliderText";
			this.labSliderText.Size = new Size(96, 16);
			this.labSliderText.TabIndex = 11;
			this.labSliderText.Text = "スライダー文字色";
			// 
			// labSliderFore
			// 
			this.labSliderFore.Location = new Point(64, 120);
			this.labSliderFore.Name = "labSliderFore";
			this.labSliderFore.Size = new Size(96, 16);
			this.labSliderFore.TabIndex = 10;
			this.labSliderFore.Text = "スライダー前景色";
			this.labSliderFore.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labSliderBack
			// 
			this.labSliderBack.Location = new Point(64, 96);
			this.labSliderBack.Name = "labSliderBack";
			this.labSliderBack.Size = new Size(96, 16);
			this.labSliderBack.TabIndex = 9;
			this.labSliderBack.Text = "スライダー背景色";
			this.labSliderBack.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labButtonOver
			// 
			this.labButtonOver.Location = new Point(64, 72);
			this.labButtonOver.Name = "labButtonOver";
			this.labButtonOver.Size = new Size(96, 16);
			this.labButtonOver.TabIndex = 8;
			this.labButtonOver.Text = "ボタン選択色";
			this.labButtonOver.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labButtonFore
			// 
			this.labButtonFore.Location = new Point(64, 48);
			this.labButtonFore.Name = "labButtonFore";
			this.labButtonFore.Size = new Size(96, 16);
			this.labButtonFore.TabIndex = 7;
			this.labButtonFore.Text = "ボタン前景色";
			this.labButtonFore.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labButtonBack
			// 
			this.labButtonBack.Location = new Point(64, 24);
			this.labButtonBack.Name = "labButtonBack";
			this.labButtonBack.Size = new Size(96, 16);
			this.labButtonBack.TabIndex = 6;
			this.labButtonBack.Text = "ボタン背景色";
			this.labButtonBack.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// colorSliderText
			// 
			this.colorSliderText.BorderStyle = BorderStyle.Fixed3D;
			this.colorSliderText.Cursor = Cursors.Hand;
			this.colorSliderText.Location = new Point(16, 144);
			this.colorSliderText.Name = "colorSliderText";
			this.colorSliderText.Size = new Size(40, 16);
			this.colorSliderText.TabIndex = 5;
			this.colorSliderText.TabStop = false;
			this.colorSliderText.Click += new EventHandler(this.colorSliderText_Click);
			// 
			// colorSliderFore
			// 
			this.colorSliderFore.BorderStyle = BorderStyle.Fixed3D;
			this.colorSliderFore.Cursor = Cursors.Hand;
			this.colorSliderFore.Location = new Point(16, 120);
			this.colorSliderFore.Name = "colorSliderFore";
			this.colorSliderFore.Size = new Size(40, 16);
			this.colorSliderFore.TabIndex = 4;
			this.colorSliderFore.TabStop = false;
			this.colorSliderFore.Click += new EventHandler(this.colorSliderFore_Click);
			// 
			// colorSliderBack
			// 
			this.colorSliderBack.BorderStyle = BorderStyle.Fixed3D;
			this.colorSliderBack.Cursor = Cursors.Hand;
			this.colorSliderBack.Location = new Point(16, 96);
			this.colorSliderBack.Name = "colorSliderBack";
			this.colorSliderBack.Size = new Size(40, 16);
			this.colorSliderBack.TabIndex = 3;
			this.colorSliderBack.TabStop = false;
			this.colorSliderBack.Click += new EventHandler(this.colorSliderBack_Click);
			// 
			// colorButtonOver
			// 
			this.colorButtonOver.BorderStyle = BorderStyle.Fixed3D;
			this.colorButtonOver.Cursor = Cursors.Hand;
			this.colorButtonOver.Location = new Point(16, 72);
			this.colorButtonOver.Name = "colorButtonOver";
			this.colorButtonOver.Size = new Size(40, 16);
			this.colorButtonOver.TabIndex = 2;
			this.colorButtonOver.TabStop = false;
			this.colorButtonOver.Click += new EventHandler(this.colorButtonOver_Click);
			// 
			// colorButtonFore
			// 
			this.colorButtonFore.BorderStyle = BorderStyle.Fixed3D;
			this.colorButtonFore.Cursor = Cursors.Hand;
			this.colorButtonFore.Location = new Point(16, 48);
			this.colorButtonFore.Name = "colorButtonFore";
			this.colorButtonFore.Size = new Size(40, 16);
			this.colorButtonFore.TabIndex = 1;
			this.colorButtonFore.TabStop = false;
			this.colorButtonFore.Click += new EventHandler(this.colorButtonFore_Click);
			// 
			// colorButtonBack
			// 
			this.colorButtonBack.BorderStyle = BorderStyle.Fixed3D;
			this.colorButtonBack.Cursor = Cursors.Hand;
			this.colorButtonBack.Location = new Point(16, 24);
			this.colorButtonBack.Name = "colorButtonBack";
			this.colorButtonBack.Size = new Size(40, 16);
			this.colorButtonBack.TabIndex = 0;
			this.colorButtonBack.TabStop = false;
			this.colorButtonBack.Click += new EventHandler(this.colorButtonBack_Click);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// ConfigDialog
			// 
			this.AutoScaleBaseSize = new Size(5, 12);
			this.ClientSize = new Size(378, 263);
			this.Controls.AddRange(new Control[] {
													 this.tabControl,
													 this.initButton,
													 this.cancelButton,
													 this.okButton});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "設定";
			this.tabControl.ResumeLayout(false);
			this.tabPageMain.ResumeLayout(false);
			this.groupCorrection.ResumeLayout(false);
			this.groupVisible.ResumeLayout(false);
			this.groupColor.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// Only plain digits pass, so signs, spaces, decimals and an empty box are all refused.
			// The box is an editable drop-down, so free text can reach this point. The dialog
			// closes with OK only when this check holds. Digits past the range of int are refused
			// too.
			int value;
			if (Regex.IsMatch(this.comboPermissible.Text, "^[0-9]+$") &&
				int.TryParse(this.comboPermissible.Text, out value) && 0 <= value)
			{
				// Setting DialogResult makes ShowDialog return OK to the caller, which then reads
				// the properties.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				this.errorProvider.SetError(this.comboPermissible, "補正値を整数で設定してください。");
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			// Closing with Cancel does not undo edits made in the controls, so the properties
			// still return the edited values.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Changes only the controls, so nothing reaches the caller unless OK is pressed afterward.
		/// The default "4" matches the text set in InitializeComponent.
		/// </summary>
		private void initButton_Click(object sender, EventArgs e)
		{
			this.checkTimeSlider.Checked = true;
			this.checkControlPanel.Checked = true;
			this.colorButtonBack.BackColor = Color.White;
			this.colorButtonFore.BackColor = Color.FromArgb(102, 102, 255);
			this.colorButtonOver.BackColor = Color.FromArgb(255, 102, 255);
			this.colorSliderBack.BackColor = Color.DimGray;
			this.colorSliderFore.BackColor = Color.DarkGray;
			this.colorSliderText.BackColor = Color.White;
			this.comboPermissible.Text = "4";
		}

		/// <summary>
		/// The picker opens on the current color and the swatch changes only on OK, so a cancel
		/// leaves it as it was. The other five handlers repeat this pattern for their own swatch.
		/// </summary>
		private void colorButtonBack_Click(object sender, EventArgs e)
		{
			this.colorDialog.Color = this.colorButtonBack.BackColor;
			if (this.colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.colorButtonBack.BackColor = this.colorDialog.Color;
			}
		}

		private void colorButtonFore_Click(object sender, EventArgs e)
		{
			this.colorDialog.Color = this.colorButtonFore.BackColor;
			if (this.colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.colorButtonFore.BackColor = this.colorDialog.Color;
			}
		}

		private void colorButtonOver_Click(object sender, EventArgs e)
		{
			this.colorDialog.Color = this.colorButtonOver.BackColor;
			if (this.colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.colorButtonOver.BackColor = this.colorDialog.Color;
			}
		}

		private void colorSliderBack_Click(object sender, EventArgs e)
		{
			this.colorDialog.Color = this.colorSliderBack.BackColor;
			if (this.colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.colorSliderBack.BackColor = this.colorDialog.Color;
			}
		}

		private void colorSliderFore_Click(object sender, EventArgs e)
		{
			this.colorDialog.Color = this.colorSliderFore.BackColor;
			if (this.colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.colorSliderFore.BackColor = this.colorDialog.Color;
			}
		}

		private void colorSliderText_Click(object sender, EventArgs e)
		{
			this.colorDialog.Color = this.colorSliderText.BackColor;
			if (this.colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.colorSliderText.BackColor = this.colorDialog.Color;
			}
		}
	}
}
