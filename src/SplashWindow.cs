/*
 * Borderless splash window centred on the screen. Its constructor shows the product name and
 * version read from Application. Nothing here closes it, so the caller must close and dispose it.
 */
namespace DVMoe.Forms
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// 起動中に表示するスプラッシュウィンドウです。
	/// The caller shows it, does its start-up work, then closes and disposes it.
	/// </summary>
	public class SplashWindow : Form
	{
		private Label labProductName;
		private Label labVersion;
		private IContainer components = null;

		public SplashWindow()
		{
			InitializeComponent();

			// 製品名とバージョンはアセンブリから取得
			this.labProductName.Text = Application.ProductName;
			this.labVersion.Text = "Version: " + Application.ProductVersion;
		}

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
			this.labProductName = new Label();
			this.labVersion = new Label();
			this.SuspendLayout();
			// 
			// labProductName
			// 
			this.labProductName.Font = new Font("MS UI Gothic", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.labProductName.Location = new Point(16, 24);
			this.labProductName.Name = "labProductName";
			this.labProductName.Size = new Size(288, 32);
			this.labProductName.TabIndex = 0;
			this.labProductName.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labVersion
			// 
			this.labVersion.Location = new Point(16, 64);
			this.labVersion.Name = "labVersion";
			this.labVersion.Size = new Size(288, 16);
			this.labVersion.TabIndex = 1;
			this.labVersion.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// SplashWindow
			// 
			this.AutoScaleBaseSize = new Size(5, 12);
			this.ClientSize = new Size(320, 104);
			this.Controls.AddRange(new Control[] {
													 this.labVersion,
													 this.labProductName});
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplashWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "SplashWindow";
			this.ResumeLayout(false);
		}
	}
}
