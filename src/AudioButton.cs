/*
 * A small user control that draws two speaker polygons and a letter to show the current AudioType.
 * Each property setter stores its value and calls Invalidate, so the next Paint redraws the icon.
 * The paint handler shrinks the client area by the margin. It fills each polygon from GetPoint
 * with either the full ForeColor or a faded copy, and may outline them. Its pen and brushes are
 * created on every paint and disposed at the end.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DVMoe.Forms
{
	/// <summary>
	/// AudioButton の概要の説明です。
	/// </summary>
	public partial class AudioButton : System.Windows.Forms.UserControl
	{
		private AudioType audioType = AudioType.Stereo;
		private int margin = 4;

		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AudioButton() {
			InitializeComponent();
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポ ─トに必要なメ ソッドです。
		/// このメ ソ ッドの内容をコード エデタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte) (0)));
			this.Name = "AudioButton";
			this.Size = new System.Drawing.Size(20, 24);
			this.Paint += new PaintEventHandler(this.OnPaint);
		}
		#endregion


		private void OnPaint(object sender, PaintEventArgs e) {
			// The outline uses alpha 102 with each colour channel halved by the shift, so a
			// ForeColor of (200,100,50) gives (100,50,25).
			Pen pen = new Pen (Color.FromArgb (102, this.ForeColor.R >> 1, this.ForeColor.G >> 1, this.ForeColor.B >> 1));
			Brush brush = new SolidBrush (this.ForeColor);
			Brush darkBrush  = new SolidBrush (Color.FromArgb (102, this.ForeColor));
			Rectangle rect = this.ClientRectangle;
			// Negative inflation shrinks every side by margin. With the default 4 on a 20×24
			// control, the rectangle becomes 12×16 at (4,4).
			rect.Inflate (-margin, -margin);
			
			switch (audioType) {
				case AudioType.Stereo :
					e.Graphics.FillPolygon (brush, GetPoint (rect, Speaker.L));
					e.Graphics.FillPolygon (brush, GetPoint (rect, Speaker.R));
					e.Graphics.DrawPolygon (pen, GetPoint (rect, Speaker.L));
					e.Graphics.DrawPolygon (pen, GetPoint (rect, Speaker.R));
					
					// With height 24 and margin 4, the text y is 4 + 16*2/5 = 10 after integer
					// division. The x value of Width/2 - 4 puts the letter roughly in the middle.
					e.Graphics.DrawString ("S", this.Font, brush, this.Width / 2 - 4, rect.Top + rect.Height * 2 / 5);
					break;
				// Both polygons are faded and neither gets an outline.
				case AudioType.Mute :
					e.Graphics.FillPolygon (darkBrush, GetPoint (rect, Speaker.L));
					e.Graphics.FillPolygon (darkBrush, GetPoint (rect, Speaker.R));
					e.Graphics.DrawString ("M", this.Font, brush, this.Width / 2 - 4, rect.Top + rect.Height * 2 / 5);					
					break;
				case AudioType.LOnly :
					e.Graphics.FillPolygon (brush, GetPoint (rect, Speaker.L));
					e.Graphics.FillPolygon (darkBrush, GetPoint (rect, Speaker.R));
					e.Graphics.DrawPolygon (pen, GetPoint (rect, Speaker.L));
					
					e.Graphics.DrawString ("L", this.Font, brush, this.Width / 2 - 4, rect.Top + rect.Height * 2 / 5);
					break;
				case AudioType.ROnly :
					e.Graphics.FillPolygon (darkBrush, GetPoint (rect, Speaker.L));
					e.Graphics.FillPolygon (brush, GetPoint (rect, Speaker.R));
					e.Graphics.DrawPolygon (pen, GetPoint (rect, Speaker.R));
					
					e.Graphics.DrawString ("R", this.Font, brush, this.Width / 2 - 4, rect.Top + rect.Height * 2 / 5);
					break;
			}
			// AudioType values outside these four cases fall through and draw nothing.
			pen.Dispose ();
			brush.Dispose ();
			darkBrush.Dispose ();
		}

		/// <summary>
		/// The DefaultValue matches the field initializer, so the designer does not serialize the
		/// default.
		/// </summary>
		[Category ("表示"), Bindable(true), DefaultValue (AudioType.Stereo), Description ("音声形式です。")]
		public AudioType AudioType {
			get {
				return this.audioType;
			}
			set {
				this.audioType = value;
				this.Invalidate ();
			}
		}

		[Category ("表示"), Bindable(true), DefaultValue (4), Description ("ボタンからアイコンまでの余白です。")]
		public int Margin {
			get {
				return this.margin;
			}
			set {
				// No range check is done, so a negative margin makes the drawing rectangle larger
				// than the client area.
				this.margin = value;
				this.Invalidate ();
			}
		}

		private enum Speaker : byte {
			L,
			R
		}
	}
}
