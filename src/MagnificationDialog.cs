namespace DVMoe.Forms
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.Windows.Forms;

	/// <summary>
	/// 任意の倍率を入力するダイアログです。
	/// Callers set the public properties before showing the dialog, then read them back once it
	/// returns OK.
	/// </summary>
	public class MagnificationDialog : Form
	{
		private Button okButton;
		private Button cancelButton;
		private Label labDescription;
		private Label labUnit;
		private TextBox textMagnification;
		private ErrorProvider errorProvider;
		private IContainer components;

		/// <summary>
		/// The prompt shown above the box.
		/// </summary>
		public string Description
		{
			get { return this.labDescription.Text; }
			set { this.labDescription.Text = value; }
		}

		/// <summary>
		/// 倍率（1.0 = 100%）です。
		/// </summary>
		public float Magnification
		{
			// float.Parse throws on text that is not a number, so read this only after the
			// dialog has returned OK.
			get { return float.Parse(this.textMagnification.Text, NumberStyles.Float); }
			set { this.textMagnification.Text = value.ToString(); }
		}

		public MagnificationDialog()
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
			this.labUnit = new Label();
			this.textMagnification = new TextBox();
			this.errorProvider = new ErrorProvider(this.components);
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Location = new Point(128, 72);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(80, 23);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new Point(216, 72);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(80, 23);
			this.cancelButton.TabIndex = 4;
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
			// labUnit
			// 
			this.labUnit.Location = new Point(120, 32);
			this.labUnit.Name = "labUnit";
			this.labUnit.Size = new Size(176, 20);
			this.labUnit.TabIndex = 2;
			this.labUnit.Text = "倍 (1.0 = 100%)";
			this.labUnit.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// textMagnification
			// 
			this.textMagnification.Location = new Point(16, 32);
			this.textMagnification.Name = "textMagnification";
			this.textMagnification.Size = new Size(80, 19);
			this.textMagnification.TabIndex = 1;
			this.textMagnification.Text = "1";
			this.textMagnification.TextAlign = HorizontalAlignment.Right;
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// MagnificationDialog
			// 
			this.AutoScaleBaseSize = new Size(5, 12);
			this.ClientSize = new Size(306, 103);
			this.Controls.AddRange(new Control[] {
													 this.textMagnification,
													 this.labUnit,
													 this.labDescription,
													 this.cancelButton,
													 this.okButton});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MagnificationDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "任意の倍率";
			this.ResumeLayout(false);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// Only a finite number above 0 passes; empty text, words, 0 and negatives are
			// refused. Thousands separators are not accepted, so "1,5" is not read as 15.
			float value;
			if (float.TryParse(this.textMagnification.Text, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out value) &&
				!float.IsInfinity(value) && 0 < value)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				// エラーアイコンを表示してダイアログは開いたまま
				this.errorProvider.SetError(this.textMagnification, "0 より大きい数値を入力してください。");
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
