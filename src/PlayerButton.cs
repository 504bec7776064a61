/*
 * Owner-drawn playback button that paints one of twelve icon shapes as filled polygons. OnPaint
 * chooses a colour from Enabled and the hover flag, then shrinks the client area by Margin. It
 * then fills each polygon GetPolygons returns for the current shape. The mouse enter and leave
 * handlers, the enabled-change handler and every property setter call Invalidate, so any change
 * shows on the next paint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DVMoe.Forms
{
	/// <summary>
	/// PlayerButton の概要の説明です。
	/// </summary>
	public class PlayerButton : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Play matches the DefaultValue given on the Type property.
		/// </summary>
		private ShapType shapType = ShapType.Play;
		private int margin = 6;
		private Color overColor = Color.Gray;
		private bool isMouseOver = false;

		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PlayerButton() {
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
			this.Name = "PlayerButton";
			this.Size = new System.Drawing.Size(24, 24);
			this.Paint += new PaintEventHandler(this.OnPaint);
			this.MouseEnter += new EventHandler(this.OnMouseEnter);
			this.MouseLeave += new EventHandler(this.OnMouseLeave);
			this.EnabledChanged += new EventHandler(this.OnEnabledChanged);
		}
		#endregion


		private void OnPaint(object sender, PaintEventArgs e) {
			// 無効時は薄い前景色，マウスが乗っている間は OverColor で描く．
			Color color;
			if (!this.Enabled) {
				// Alpha 102 of 255 draws the foreground colour at about 40% opacity.
				color = Color.FromArgb (102, this.ForeColor);
			} else if (isMouseOver) {
				color = overColor;
			} else {
				color = this.ForeColor;
			}
			Rectangle rect = this.ClientRectangle;
			// With the default 24x24 size and margin 6 this leaves a 12x12 area at (6, 6). A
			// negative margin enlarges it instead.
			rect.Inflate (-margin, -margin);
			// A margin of 12 or more on a 24x24 button leaves no area, and nothing is drawn.
			if (rect.Width <= 0 || rect.Height <= 0) return;

			using (Brush brush = new SolidBrush (color)) {
				foreach (Point[] points in GetPolygons (rect)) {
					e.Graphics.FillPolygon (brush, points);
				}
			}
		}

		private void OnMouseEnter(object sender, EventArgs e) {
			isMouseOver = true;
			this.Invalidate ();
		}

		private void OnMouseLeave(object sender, EventArgs e) {
			isMouseOver = false;
			this.Invalidate ();
		}

		private void OnEnabledChanged(object sender, EventArgs e) {
			this.Invalidate ();
		}

		// 現在の形状を構成する多角形を返す．
		private Point[][] GetPolygons(Rectangle rect) {
			int l = rect.Left, t = rect.Top;
			int r = rect.Right, b = rect.Bottom;
			int cx = (l + r) / 2, cy = (t + b) / 2;
			// For the 12x12 area at (6, 6): l=6, t=6, r=18, b=18, cx=12, cy=12, bar=2, low=2,
			// mid=18-2-1=15, pause=4. Math.Max keeps each thickness at least 1 px on tiny buttons.
			int bar = Math.Max (1, rect.Width / 6);			// 縦棒の太さ
			int low = Math.Max (1, rect.Height / 6);		// 下の横棒の太さ
			int mid = b - low - Math.Max (1, rect.Height / 8);	// 横棒の上に載る三角形の底
			int pause = Math.Max (1, rect.Width / 3);		// 一時停止の棒の太さ

			switch (shapType) {
				// The triangle starts one pixel right of the bar. In the 12x12 case the bar spans
				// x 6..8 and the triangle's point sits at x 9.
				case ShapType.Previous :	// |◀
					return new Point[][] {
						Box (l, t, l + bar, b),
						new Point[] { new Point (r, t), new Point (l + bar + 1, cy), new Point (r, b) } };
				case ShapType.Rewind :		// ◀◀
					return new Point[][] {
						new Point[] { new Point (cx, t), new Point (l, cy), new Point (cx, b) },
						new Point[] { new Point (r, t), new Point (cx, cy), new Point (r, b) } };
				case ShapType.Play :		// ▶
					return new Point[][] {
						new Point[] { new Point (l, t), new Point (r, cy), new Point (l, b) } };
				// In the 12x12 case the bars cover x 6..10 and 14..18, leaving a 4 px gap.
				case ShapType.Pause :		// ❚❚
					return new Point[][] {
						Box (l, t, l + pause, b),
						Box (r - pause, t, r, b) };
				case ShapType.Stop :		// ■
					return new Point[][] { Box (l, t, r, b) };
				case ShapType.StepBack :	// ◀|
					return new Point[][] {
						new Point[] { new Point (r - bar - 1, t), new Point (l, cy), new Point (r - bar - 1, b) },
						Box (r - bar, t, r, b) };
				case ShapType.StepAhead :	// |▶
					return new Point[][] {
						Box (l, t, l + bar, b),
						new Point[] { new Point (l + bar + 1, t), new Point (r, cy), new Point (l + bar + 1, b) } };
				// The triangle fills only t..mid, so a gap is left above the bottom bar. In the
				// 12x12 case the triangle spans y 6..15 with its point at y 10, and the bar spans
				// y 16..18.
				case ShapType.Slower :		// ◀ の下に横棒
					return new Point[][] {
						new Point[] { new Point (r, t), new Point (l, (t + mid) / 2), new Point (r, mid) },
						Box (l, b - low, r, b) };
				case ShapType.Faster :		// ▶ の下に横棒
					return new Point[][] {
						new Point[] { new Point (l, t), new Point (r, (t + mid) / 2), new Point (l, mid) },
						Box (l, b - low, r, b) };
				case ShapType.Eject :		// ▲ の下に横棒
					return new Point[][] {
						new Point[] { new Point (l, mid), new Point (cx, t), new Point (r, mid) },
						Box (l, b - low, r, b) };
				case ShapType.Next :		// ▶|
					return new Point[][] {
						new Point[] { new Point (l, t), new Point (r - bar - 1, cy), new Point (l, b) },
						Box (r - bar, t, r, b) };
				case ShapType.Forward :		// ▶▶
					return new Point[][] {
						new Point[] { new Point (l, t), new Point (cx, cy), new Point (l, b) },
						new Point[] { new Point (cx, t), new Point (r, cy), new Point (cx, b) } };
			}
			// A value outside the enum, such as one cast from an int, returns no polygons, so the
			// button is drawn blank.
			return new Point[0][];
		}

		// (l, t) - (r, b) の四角形．
		private static Point[] Box(int l, int t, int r, int b) {
			// Corners go clockwise from the top-left, the order FillPolygon joins them in.
			return new Point[] { new Point (l, t), new Point (r, t), new Point (r, b), new Point (l, b) };
		}

		[Category ("表示"), Bindable(true), DefaultValue (ShapType.Play), Description ("ボタンの形状です。")]
		public ShapType Type {
			get {
				return this.shapType;
			}
			set {
				this.shapType = value;
				this.Invalidate ();
			}
		}

		/// <summary>
		/// No range check; the value goes straight to OnPaint's Inflate.
		/// </summary>
		[Category ("表示"), Bindable(true), DefaultValue (6), Description ("ボタンからアイコンまでの余白です。")]
		public int Margin {
			get {
				return this.margin;
			}
			set {
				this.margin = value;
				this.Invalidate ();
			}
		}

		[Category ("表示"), Bindable(true), DefaultValue (typeof (Color), "Gray"), Description ("マウスが乗っているときのアイコンの色です。")]
		public Color OverColor {
			get {
				return this.overColor;
			}
			set {
				this.overColor = value;
				this.Invalidate ();
			}
		}

		/// <summary>
		/// ボタンの形状です。
		/// </summary>
		public enum ShapType {
			Previous,		// 前のクリップ
			Rewind,			// 巻き戻し
			Play,			// 再生
			Pause,			// 一時停止
			Stop,			// 停止
			StepBack,		// コマ戻し
			StepAhead,		// コマ送り
			Slower,			// 半速
			Faster,			// 倍速
			Eject,			// 取り出し
			Next,			// 次のクリップ
			Forward			// 早送り
		}
	}
}
