using System;
using System.Drawing;

namespace DVMoe.Forms
{
	public partial class AudioButton
	{
		/// <summary>
		/// スピーカー 1 個分（箱 + コーン）の多角形を返します。
		/// </summary>
		private Point[] GetPoint(Rectangle rect, Speaker speaker) {
			// 右のスピーカーを rect の右半分・上半分（下半分は文字の場所）に作り，左はその鏡像にする．
			// 既定の 12x16 at (4, 4) では右が x = 11..15, 左が x = 4..8, y = 4..11 になる．
			int left = rect.Left + rect.Width / 2 + 1;
			int right = rect.Right - 1;
			int top = rect.Top;
			int bottom = rect.Top + rect.Height / 2 - 1;
			int cy = (top + bottom) / 2;
			int box = (right - left) / 2;				// 箱の幅
			int half = Math.Max (1, (bottom - top) / 3);	// 箱の高さの半分

			Point[] points = new Point[] {
				new Point (left, cy - half),
				new Point (left + box, cy - half),
				new Point (right, top),
				new Point (right, bottom),
				new Point (left + box, cy + half),
				new Point (left, cy + half)
			};
			// 左は rect の中心で左右反転（コーンが左向き）．
			if (speaker == Speaker.L) {
				for (int i = 0; i < points.Length; i++) {
					points[i].X = rect.Left + rect.Right - 1 - points[i].X;
				}
			}
			return points;
		}
	}
}
