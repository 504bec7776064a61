/*
 * Draws a right-angled wedge that rises from left to right inside a margin, and fills it up to the
 * current Volume. The left end stands for MaxVolume (the quietest, −5000 by default) and the right
 * end for MinVolume (the loudest, 0 by default). A left press and the drag that follows map the
 * mouse X to a volume through GetVolume and the clamping Volume setter. The press and each move
 * raise SliderChanging, and the release raises SliderChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DVMoe.Forms
{
	/// <summary>
	/// VolumeSliderBar の概要の説明です。
	/// </summary>
	public class VolumeSliderBar : System.Windows.Forms.UserControl
	{
		public delegate void SliderChangingEventHandler(object sender, EventArgs e);
		public delegate void SliderChangedEventHandler(object sender, EventArgs e);

		/// <summary>
		/// スライダを操作している間に発生します。
		/// </summary>
		public event SliderChangingEventHandler SliderChanging;
		/// <summary>
		/// スライダの操作を終えたときに発生します。
		/// </summary>
		public event SliderChangedEventHandler SliderChanged;

		private int volume = -300;
		private int minVolume = 0;			// 最も大きい音量
		private int maxVolume = -5000;		// 最も小さい音量
		/// <summary>
		/// The same inset is used both for drawing and for turning mouse X into a volume.
		/// </summary>
		private int margin = 4;
		private bool isDragging = false;

		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public VolumeSliderBar() {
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
			this.Name = "VolumeSliderBar";
			this.Size = new System.Drawing.Size(64, 24);
			this.Paint += new PaintEventHandler(this.OnPaint);
			this.MouseDown += new MouseEventHandler(this.OnMouseDown);
			this.MouseMove += new MouseEventHandler(this.OnMouseMove);
			this.MouseUp += new MouseEventHandler(this.OnMouseUp);
		}
		#endregion


		private void OnPaint(object sender, PaintEventArgs e) {
			Rectangle rect = this.ClientRectangle;
			rect.Inflate (-margin, -margin);
			// With the default 64×24 size and margin 4, the area left is 56×16; a control too
			// small for an inset triangle draws nothing.
			if (rect.Width <= 1 || rect.Height <= 1) return;
			int l = rect.Left, t = rect.Top;
			int r = rect.Right - 1, b = rect.Bottom - 1;

			// 音量の割合（左端 = MaxVolume, 右端 = MinVolume）．
			double rate = (minVolume == maxVolume) ? 1.0 : (double) (volume - maxVolume) / (minVolume - maxVolume);
			// The bounds can be changed after Volume without re-clamping it, so the ratio is
			// limited here as well.
			rate = Math.Max (0.0, Math.Min (1.0, rate));
			int x = l + (int) Math.Round ((r - l) * rate);
			int y = b - (int) Math.Round ((b - t) * rate);

			// 全体のくさびを薄い前景色で縁取り，現在の音量までを前景色で塗る．
			Point[] wedge = new Point[] { new Point (l, b), new Point (r, t), new Point (r, b) };
			// The level triangle is the wedge cut off at x, so its slanted edge lies on the
			// wedge's slanted edge.
			Point[] level = new Point[] { new Point (l, b), new Point (x, y), new Point (x, b) };
			// An alpha of 102 out of 255 draws the empty wedge's outline in a faint version of the
			// fore colour.
			using (Pen darkPen = new Pen (Color.FromArgb (102, this.ForeColor)))
			using (Pen pen = new Pen (this.ForeColor))
			using (Brush brush = new SolidBrush (this.ForeColor)) {
				e.Graphics.DrawPolygon (darkPen, wedge);
				e.Graphics.FillPolygon (brush, level);
				e.Graphics.DrawPolygon (pen, level);
			}
		}

		private void OnMouseDown(object sender, MouseEventArgs e) {
			if (e.Button != MouseButtons.Left) return;
			isDragging = true;
			// A press reports a change at once, so a single click without a move still raises
			// SliderChanging. There is no separate start event as on the time bar.
			this.Volume = GetVolume (e.X);
			if (SliderChanging != null) SliderChanging (this, EventArgs.Empty);
		}

		private void OnMouseMove(object sender, MouseEventArgs e) {
			if (!isDragging) return;
			this.Volume = GetVolume (e.X);
			if (SliderChanging != null) SliderChanging (this, EventArgs.Empty);
		}

		private void OnMouseUp(object sender, MouseEventArgs e) {
			if (!isDragging) return;
			isDragging = false;
			this.Volume = GetVolume (e.X);
			if (SliderChanged != null) SliderChanged (this, EventArgs.Empty);
		}

		// 余白を除いた幅に対して X 座標を線形に音量へ換算する（範囲外は Volume で丸める）．
		private int GetVolume(int x) {
			Rectangle rect = this.ClientRectangle;
			rect.Inflate (-margin, -margin);
			// Example: width 64 and margin 4 give Left 4 and Width 56. At x = 32, rate = 0.5, so
			// the volume is −5000 + round(5000 × 0.5) = −2500.
			double rate = (double) (x - rect.Left) / Math.Max (1, rect.Width);
			return maxVolume + (int) Math.Round ((minVolume - maxVolume) * rate);
		}

		[Category ("表示"), Bindable(true), DefaultValue (-300), Description ("音量です。")]
		public int Volume {
			get {
				return this.volume;
			}
			// MinVolume と MaxVolume の間に収める．
			set {
				// The value is clamped between the smaller and the larger bound, whichever
				// property holds each. With the defaults, 200 becomes 0 and −6000 becomes −5000.
				this.volume = Math.Max (Math.Min (minVolume, maxVolume), Math.Min (Math.Max (minVolume, maxVolume), value));
				this.Invalidate ();
			}
		}

		[Category ("表示"), Bindable(true), DefaultValue (0), Description ("最も大きい音量の値です。")]
		public int MinVolume {
			get {
				return this.minVolume;
			}
			set {
				this.minVolume = value;
				this.Invalidate ();
			}
		}

		[Category ("表示"), Bindable(true), DefaultValue (-5000), Description ("最も小さい音量の値です。")]
		public int MaxVolume {
			get {
				return this.maxVolume;
			}
			set {
				this.maxVolume = value;
				this.Invalidate ();
			}
		}

		[Category ("表示"), Bindable(true), DefaultValue (4), Description ("コントロールからスライダまでの余白です。")]
		public int Margin {
			get {
				return this.margin;
			}
			set {
				// Changing the margin moves both the drawn wedge and the mapping of mouse X to
				// volume.
				this.margin = value;
				this.Invalidate ();
			}
		}
	}
}
