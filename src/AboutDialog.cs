/*
 * Shows the product title, version and links, and once a second after construction samples two
 * performance counters (total processor time and percent of committed memory in use) into progress
 * bars with percent labels. The constructor must run InitializeComponent first, because it fills
 * in text that the designer code sets. The timer belongs to the components container, so the
 * Dispose override releases it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace DVMoe.Forms
{
	/// <summary>
	/// AboutDialog の概要の説明です。
	/// </summary>
	public class AboutDialog : System.Windows.Forms.Form {
		private System.Windows.Forms.PictureBox picLogo;
		private System.Windows.Forms.PictureBox picAbout;
		private System.Windows.Forms.Label labVersion;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Label labCopyright;
		private System.Windows.Forms.GroupBox groupStatus;
		private System.Windows.Forms.ProgressBar barProcessor;
		private System.Windows.Forms.ProgressBar barMemory;
		private System.Windows.Forms.Label labProcessor;
		private System.Windows.Forms.Label labMemory;
		private System.Windows.Forms.Label labProcessorVal;
		private System.Windows.Forms.Label labMemoryVal;
		private System.Windows.Forms.Timer timer;
		private System.Diagnostics.PerformanceCounter processor;
		private System.Diagnostics.PerformanceCounter memory;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.LinkLabel linkLab;
		/// <summary>
		/// 必要なデザイナの変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public AboutDialog() {
			//
			// Windows フォーム デザイナ サポトに必要です。
			//
			InitializeComponent();
			
			// InitializeComponent set the title to "About ", so this appends the product name to
			// it instead of replacing it.
			this.Text += System.Windows.Forms.Application.ProductName;
			labVersion.Text = "Version: " + this.ProductVersion;
			// Starts the 1000 ms ticks; the first reading appears about one second after the
			// dialog is built.
			timer.Enabled = true;
		}

		/// <summary>
		/// 使用されているリ ソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポ _トに必要なメ ソッドです。
		/// このメ ソ ッドの内容をコード エデタで変更しないでください。
		/// </summary>
		private void InitializeComponent() 
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutDialog));
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.labVersion = new System.Windows.Forms.Label();
            this.picAbout = new System.Windows.Forms.PictureBox();
            this.okButton = new System.Windows.Forms.Button();
            this.labCopyright = new System.Windows.Forms.Label();
            this.groupStatus = new System.Windows.Forms.GroupBox();
            this.labMemoryVal = new System.Windows.Forms.Label();
            this.labProcessorVal = new System.Windows.Forms.Label();
            this.barProcessor = new System.Windows.Forms.ProgressBar();
            this.barMemory = new System.Windows.Forms.ProgressBar();
            this.labMemory = new System.Windows.Forms.Label();
            this.labProcessor = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer( this.components );
            this.processor = new System.Diagnostics.PerformanceCounter();
            this.memory = new System.Diagnostics.PerformanceCounter();
            this.label1 = new System.Windows.Forms.Label();
            this.linkLab = new System.Windows.Forms.LinkLabel();
            this.groupStatus.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.processor ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.memory ) ).BeginInit();
            this.SuspendLayout();
            // 
            // picLogo
            // 
            this.picLogo.Image = ( (System.Drawing.Image)( resources.GetObject( "picLogo.Image" ) ) );
            this.picLogo.Location = new System.Drawing.Point( 136, 8 );
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size( 128, 48 );
            this.picLogo.TabIndex = 0;
            this.picLogo.TabStop = false;
            // 
            // labVersion
            // 
            this.labVersion.Location = new System.Drawing.Point( 280, 16 );
            this.labVersion.Name = "labVersion";
            this.labVersion.Size = new System.Drawing.Size( 176, 16 );
            this.labVersion.TabIndex = 1;
            this.labVersion.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // picAbout
            // 
            this.picAbout.Dock = System.Windows.Forms.DockStyle.Left;
            this.picAbout.Image = ( (System.Drawing.Image)( resources.GetObject( "picAbout.Image" ) ) );
            this.picAbout.Location = new System.Drawing.Point( 0, 0 );
            this.picAbout.Name = "picAbout";
            this.picAbout.Size = new System.Drawing.Size( 120, 240 );
            this.picAbout.TabIndex = 3;
            this.picAbout.TabStop = false;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point( 376, 200 );
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size( 80, 24 );
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler( this.okButton_Click );
            // 
            // labCopyright
            // 
            this.labCopyright.Location = new System.Drawing.Point( 136, 88 );
            this.labCopyright.Name = "labCopyright";
            this.labCopyright.Size = new System.Drawing.Size( 320, 16 );
            this.labCopyright.TabIndex = 5;
            this.labCopyright.Text = "Copyright(c) 2004 Sample Author all right reserved. ";
            // 
            // groupStatus
            // 
            this.groupStatus.Controls.Add( this.labMemoryVal );
            this.groupStatus.Controls.Add( this.labProcessorVal );
            this.groupStatus.Controls.Add( this.barProcessor );
            this.groupStatus.Controls.Add( this.barMemory );
            this.groupStatus.Controls.Add( this.labMemory );
            this.groupStatus.Controls.Add( this.labProcessor );
            this.groupStatus.Location = new System.Drawing.Point( 136, 120 );
            this.groupStatus.Name = "groupStatus";
            this.groupStatus.Size = new System.Drawing.Size( 320, 64 );
            this.groupStatus.TabIndex = 6;
            this.groupStatus.TabStop = false;
            this.groupStatus.Text = "Status";
            // 
            // labMemoryVal
            // 
            this.labMemoryVal.Location = new System.Drawing.Point( 280, 40 );
            this.labMemoryVal.Name = "labMemoryVal";
            this.labMemoryVal.Size = new System.Drawing.Size( 32, 16 );
            this.labMemoryVal.TabIndex = 5;
            this.labMemoryVal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labProcessorVal
            // 
            this.labProcessorVal.Location = new System.Drawing.Point( 280, 24 );
            this.labProcessorVal.Name = "labProcessorVal";
            this.labProcessorVal.Size = new System.Drawing.Size( 32, 16 );
            this.labProcessorVal.TabIndex = 4;
            this.labProcessorVal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // barProcessor
            // 
            this.barProcessor.Location = new System.Drawing.Point( 72, 26 );
            this.barProcessor.Name = "barProcessor";
            this.barProcessor.Size = new System.Drawing.Size( 208, 10 );
            this.barProcessor.TabIndex = 0;
            // 
            // barMemory
            // 
            this.barMemory.Location = new System.Drawing.Point( 72, 42 );
            this.barMemory.Name = "barMemory";
            this.barMemory.Size = new System.Drawing.Size( 208, 10 );
            this.barMemory.TabIndex = 1;
            // 
            // labMemory
            // 
            this.labMemory.Location = new System.Drawing.Point( 8, 40 );
            this.labMemory.Name = "labMemory";
            this.labMemory.Size = new System.Drawing.Size( 64, 16 );
            this.labMemory.TabIndex = 3;
            this.labMemory.Text = "Memory:";
            // 
            // labProcessor
            // 
            this.labProcessor.Location = new System.Drawing.Point( 8, 24 );
            this.labProcessor.Name = "labProcessor";
            this.labProcessor.Size = new System.Drawing.Size( 64, 16 );
            this.labProcessor.TabIndex = 2;
            this.labProcessor.Text = "Processor:";
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler( this.timer_Tick );
            // 
            // processor
            // 
            this.processor.CategoryName = "Processor";
            this.processor.CounterName = "% Processor Time";
            this.processor.InstanceName = "_Total";
            // 
            // memory
            // 
            this.memory.CategoryName = "Memory";
            this.memory.CounterName = "% Committed Bytes In Use";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point( 280, 32 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 176, 16 );
            this.label1.TabIndex = 8;
            this.label1.Text = "Microsoft .NET Framework 1.1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // linkLab
            // 
            this.linkLab.LinkArea = new System.Windows.Forms.LinkArea( 10, 34 );
            this.linkLab.Location = new System.Drawing.Point( 136, 72 );
            this.linkLab.Name = "linkLab";
            this.linkLab.Size = new System.Drawing.Size( 320, 16 );
            this.linkLab.TabIndex = 9;
            this.linkLab.TabStop = true;
            this.linkLab.Text = "Web Site: http://homepage.example/";
            this.linkLab.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.linkLab_LinkClicked );
            // 
            // AboutDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 12 );
            this.ClientSize = new System.Drawing.Size( 474, 240 );
            this.Controls.Add( this.linkLab );
            this.Controls.Add( this.okButton );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.groupStatus );
            this.Controls.Add( this.labCopyright );
            this.Controls.Add( this.picAbout );
            this.Controls.Add( this.labVersion );
            this.Controls.Add( this.picLogo );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About ";
            this.groupStatus.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.processor ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.memory ) ).EndInit();
            this.ResumeLayout( false );

		}
		#endregion

		private void okButton_Click(object sender, System.EventArgs e) {
			// Setting DialogResult gives the caller of ShowDialog an OK result, and Close also
			// ends the form when it is shown modeless.
			this.DialogResult = DialogResult.OK;
            this.Close();
		}

		private void timer_Tick(object sender, System.EventArgs e) {
			try {
				// NextValue returns a float, and the cast truncates it, so 37.8 becomes 37. A
				// value outside the bar's default 0–100 range throws ArgumentOutOfRangeException,
				// which derives from ArgumentException and is swallowed here, leaving that tick's
				// display unchanged.
				barProcessor.Value = (int)processor.NextValue();
				barMemory.Value = (int)memory.NextValue();
				labProcessorVal.Text = barProcessor.Value.ToString() + "%";
				labMemoryVal.Text = barMemory.Value.ToString() + "%";
			} catch(ArgumentException) {}
		}

		private void linkLab_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// Process.Start with a web address opens it through the shell's default handler.
			System.Diagnostics.Process.Start("http://homepage.example/");
		}
	}
}
