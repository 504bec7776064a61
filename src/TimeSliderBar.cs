/*
 * Draws a horizontal bar that fills with the fore colour from the left in proportion to how far
 * Time lies between MinTime and MaxTime, and writes "elapsed / total" at the left and BarText at
 * the right. A left press, when the range is non-empty, starts a drag. The press raises
 * SliderChange, each move raises SliderChanging, and the release raises SliderChanged. Every mouse
 * position is turned into a time by GetTime and stored through the Time setter, which clamps it
 * and repaints.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DVMoe.Forms
{
	/// <summary>
	/// TimeSliderBar の概要の説明です。
	/// </summary>
	public class TimeSliderBar : System.Windows.Forms.UserControl
	{
		public delegate void SliderChangingEventHandler(object sender, EventArgs e);
		public delegate void SliderChangedEventHandler(object sender, EventArgs e);

		/// <summary>
		/// スライダの操作を開始したときに発生します。
		/// </summary>
		public event SliderChangingEventHandler SliderChange;
		/// <summary>
		/// スライダを操作している間に発生します。
		/// </summary>
		public event SliderChangingEventHandler SliderChanging;
		/// <summary>
		/// スライダの操作を終えたときに発生します。
		/// </summary>
		public event SliderChangedEventHandler SliderChanged;

		private double minTime = 0;
		private double maxTime = 0;
		private double time = 0;
		private string barText = "";
		private Color textColor = Color.White;
		/// <summary>
		/// Only a left press on a bar with a non-empty range sets this, and moves and releases are
		/// ignored while it is false.
		/// </summary>
		private bool isDragging = false;

		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TimeSliderBar() {
			InitializeComponent();
			// 幅が変わったら全体を描き直す．
			this.SetStyle (ControlStyles.ResizeRedraw, true);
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
			this.Name = "TimeSliderBar";
			this.Size = new System.Drawing.Size(348, 10);
			this.Paint += new PaintEventHandler(this.OnPaint);
			this.MouseDown += new MouseEventHandler(this.OnMouseDown);
			this.MouseMove += new MouseEventHandler(this.OnMouseMove);
			this.MouseUp += new MouseEventHandler(this.OnMouseUp);
		}
		#endregion


		private void OnPaint(object sender, PaintEventArgs e) {
			// 背景 (BackColor) の上に経過部分を前景色で塗る．
			Rectangle rect = this.ClientRectangle;
			if (maxTime > minTime) {
				// The range check above keeps this from dividing by zero. Example: width 348,
				// range 0 to 10 and time 2.5 give (int)(348 * 2.5 / 10) = 87 filled pixels.
				int width = (int) (rect.Width * (time - minTime) / (maxTime - minTime));
				using (Brush brush = new SolidBrush (this.ForeColor)) {
					e.Graphics.FillRectangle (brush, rect.Left, rect.Top, width, rect.Height);
				}
			}

			// 左に "経過 / 全体" の時間，右に BarText を書く．
			using (Brush textBrush = new SolidBrush (textColor))
			using (StringFormat format = new StringFormat (StringFormatFlags.NoWrap)) {
				format.LineAlignment = StringAlignment.Center;
				format.Alignment = StringAlignment.Near;
				// The total is MaxTime itself, not MaxTime − MinTime, so a range that does not
				// start at zero shows its end time here.
				e.Graphics.DrawString (TimeToString (time) + " / " + TimeToString (maxTime), this.Font, textBrush, rect, format);
				format.Alignment = StringAlignment.Far;
				e.Graphics.DrawString (barText, this.Font, textBrush, rect, format);
			}
		}

		private void OnMouseDown(object sender, MouseEventArgs e) {
			// クリップがなければ何もしない．
			if (maxTime <= minTime || e.Button != MouseButtons.Left) return;
			isDragging = true;
			// This is raised before the first Time update, so a handler still reads the time from
			// before the press; on moves SliderChanging comes after the update.
			if (SliderChange != null) SliderChange (this, EventArgs.Empty);
			this.Time = GetTime (e.X);
		}

		private void OnMouseMove(object sender, MouseEventArgs e) {
			if (!isDragging) return;
			this.Time = GetTime (e.X);
			if (SliderChanging != null) SliderChanging (this, EventArgs.Empty);
		}

		private void OnMouseUp(object sender, MouseEventArgs e) {
			if (!isDragging) return;
			isDragging = false;
			// The release point is stored once more before SliderChanged, so listeners read the
			// final position.
			this.Time = GetTime (e.X);
			if (SliderChanged != null) SliderChanged (this, EventArgs.Empty);
		}

		// X 座標をバーの幅に対して線形に時間へ換算する（範囲外は Time で丸める）．
		private double GetTime(int x) {
			Rectangle rect = this.ClientRectangle;
			// Example: Left 0, Width 348, range 0 to 10 and x = 87 give 0 + 10 * 87 / 348 = 2.5.
			// Math.Max keeps a zero-width control from dividing by zero.
			return minTime + (maxTime - minTime) * (x - rect.Left) / Math.Max (1, rect.Width);
		}

		// 秒を m:ss（1 時間以上は h:mm:ss）にする．
		private static string TimeToString(double seconds) {
			// Negative values show as 0:00 and fractions are cut off. For example, 65.9 gives
			// "1:05" and 3725 gives "1:02:05".
			int total = (int) Math.Max (0, seconds);
			if (total >= 3600) {
				return string.Format ("{0}:{1:00}:{2:00}", total / 3600, total / 60 % 60, total % 60);
			}
			return string.Format ("{0}:{1:00}", total / 60, total % 60);
		}

		[Category ("表示"), Bindable(true), DefaultValue (0.0), Description ("スライダの最小時間（秒）です。")]
		public double MinTime {
			get {
				return this.minTime;
			}
			set {
				// Changing a bound does not re-clamp the current time, so Time can lie outside the
				// range until it is set again.
				this.minTime = value;
				this.Invalidate ();
			}
		}

		[Category ("表示"), Bindable(true), DefaultValue (0.0), Description ("スライダの最大時間（秒）です。")]
		public double MaxTime {
			get {
				return this.maxTime;
			}
			set {
				this.maxTime = value;
				this.Invalidate ();
			}
		}

		[Category ("表示"), Bindable(true), DefaultValue (0.0), Description ("スライダの現在時間（秒）です。")]
		public double Time {
			get {
				return this.time;
			}
			// MinTime から MaxTime の範囲に収める（MaxTime < MinTime なら MinTime）．
			set {
				if (value > maxTime) value = maxTime;
				if (value < minTime) value = minTime;
				this.time = value;
				this.Invalidate ();
			}
		}

		[Category ("表示"), Bindable(true), DefaultValue (""), Description ("バーの右端に表示する文字列です。")]
		public string BarText {
			get {
				return this.barText;
			}
			set {
				this.barText = value;
				this.Invalidate ();
			}
		}

		[Category ("表示"), Bindable(true), DefaultValue (typeof (Color), "White"), Description ("文字の色です。")]
		public Color TextColor {
			get {
				return this.textColor;
			}
			set {
				this.textColor = value;
				this.Invalidate ();
			}
		}
	}
}
