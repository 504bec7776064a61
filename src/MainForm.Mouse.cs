/*
 * Left-button press handler that sets the shared isMouseDown flag and stores the press point in
 * the control's client coordinates.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DVMoe.Forms
{
	public partial class MainForm
	{
		/* Input devices listener */
		private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// 左ボタンが押されたらウィンドウの移動を開始する．押下位置を記憶．
			if(e.Button == MouseButtons.Left) {
				isMouseDown = true;
				mouseDownPoint = new Point(e.X, e.Y);
			}
		}
	}
}
