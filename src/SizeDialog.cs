namespace DVMoe.Forms
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;

	/// <summary>
	/// 映像サイズを入力するダイアログです。
	/// Callers set the public properties before showing the dialog, then read them back once it
	/// returns OK.
	/// </summary>
	public class SizeDialog : Form
	{
		private Button okButton;
		private Button cancelButton;
		private Label labDescription;
		private Label labWidth;
		private Label labHeight;
		private TextBox textWidth;
		private TextBox textHeight;
		private ErrorProvider errorProvider;
		private IContainer components;

		/// <summary>
		/// The prompt shown above the boxes.
		/// </summary>
		public string Description
		{
			get { return this.labDescription.Text; }
			set { this.labDescription.Text = value; }
		}

		/// <summary>
		/// 映像の幅と高さ(px)です。
		/// </summary>
		public Size VideoSize
		{
			// int.Parse throws on text that is not a number, so read this only after the dialog
			// has returned OK.
			get { return new Size(int.Parse(this.textWidth.Text), int.Parse(this.textHeight.Text)); }
			set
			{
				this.textWidth.Text = value.Width.ToString();
				this.textHeight.Text = value.Height.ToString();
			}
		}

		public SizeDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// components owns the error provider. The other controls are disposed through the
		/// form's own control tree.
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

		private void InitializeComponent()
		{
			this.components = new Container();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.labDescription = new Label();
			this.labWidth = new Label();
			this.labHeight = new Label();
			this.textWidth = new TextBox();
			this.textHeight = new TextBox();
			this.errorProvider = new ErrorProvider(this.components);
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Location = new Point(128, 72);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(80, 23);
			this.okButton.TabIndex = 5;
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new Point(216, 72);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(80, 23);
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			// 
			// labDescription
			// 
			this.labDescription.Location = new Point(8, 8);
			this.labDescription.Name = "labDescription";
			this.labDescription.Size = new Size(288, 16);
			this.labDescription.TabIndex = 0;
			this.labDescription.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labWidth
			// 
			this.labWidth.Location = new Point(16, 32);
			this.labWidth.Name = "labWidth";
			this.labWidth.Size = new Size(32, 20);
			this.labWidth.TabIndex = 1;
			this.labWidth.Text = "幅";
			this.labWidth.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textWidth
			// 
			this.textWidth.Location = new Point(48, 32);
			this.textWidth.Name = "textWidth";
			this.textWidth.Size = new Size(56, 19);
			this.textWidth.TabIndex = 2;
			this.textWidth.Text = "";
			this.textWidth.TextAlign = HorizontalAlignment.Right;
			// 
			// labHeight
			// 
			this.labHeight.Location = new Point(128, 32);
			this.labHeight.Name = "labHeight";
			this.labHeight.Size = new Size(32, 20);
			this.labHeight.TabIndex = 3;
			this.labHeight.Text = "高さ";
			this.labHeight.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textHeight
			// 
			this.textHeight.Location = new Point(160, 32);
			this.textHeight.Name = "textHeight";
			this.textHeight.Size = new Size(56, 19);
			this.textHeight.TabIndex = 4;
			this.textHeight.Text = "";
			this.textHeight.TextAlign = HorizontalAlignment.Right;
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// SizeDialog
			// 
			this.AutoScaleBaseSize = new Size(5, 12);
			this.ClientSize = new Size(306, 103);
			this.Controls.AddRange(new Control[] {
													 this.textHeight,
													 this.labHeight,
													 this.textWidth,
													 this.labWidth,
													 this.labDescription,
													 this.cancelButton,
													 this.okButton});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SizeDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "任意のサイズ";
			this.ResumeLayout(false);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// Both boxes are checked so that each wrong one shows its own error at once.
			bool widthOk = IsPositiveInteger(this.textWidth);
			bool heightOk = IsPositiveInteger(this.textHeight);

			if (widthOk && heightOk)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Sets the box's error when its text is not a whole number above 0, and clears it when
		/// it is.
		/// </summary>
		private bool IsPositiveInteger(TextBox box)
		{
			// Only plain digits pass, so signs, spaces, decimals and an empty box are all refused.
			// TryParse also refuses a number too large for an int.
			int value;
			if (Regex.IsMatch(box.Text, "^[0-9]+$") &&
				int.TryParse(box.Text, out value) && 0 < value)
			{
				this.errorProvider.SetError(box, "");
				return true;
			}

			this.errorProvider.SetError(box, "1 以上の整数を入力してください。");
			return false;
		}
	}
}
