/*
 * Checks how MainForm sizes the video: fixed zoom keys, a typed magnification, preset and typed
 * sizes, DVD width correction, and refitting after a work-area change. Expected client sizes are
 * the video size plus Bars. Dialogs are filled by Answer, which types a rejected row first and
 * then a valid one.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using DVMoe.Forms;
using Xunit;

namespace DVMoe.Tests
{
	public class ViewTests : PlayerTest
	{
		private int Bars
		{
			// Added to each expected video height because the client area also holds these two
			// bars.
			get { return Field<TimeSliderBar>("timeSliderBar").Height + Field<Panel>("controlPanel").Height; }
		}

		// Types each row of values and presses OK; 'refused': the first left it open with an error.
		private static void Answer(string dialog, string[] boxes, string[][] values, Action<bool> refused)
		{
			// Must be registered before the handler that opens the dialog, since that handler
			// blocks until the dialog closes.
			WhenOpen(f => f.Name == dialog, d => {
				TextBox box = Find<TextBox>(d, boxes[0]);
				ErrorProvider error = (ErrorProvider) d.GetType().GetField("errorProvider",
					BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d);
				for(int i = 0; i < values.Length; i++) {
					for(int j = 0; j < boxes.Length; j++)
						Find<TextBox>(d, boxes[j]).Text = values[i][j];
					Find<Button>(d, "okButton").PerformClick();
					if(i == 0)
						refused(d.Visible && d.DialogResult == DialogResult.None && error.GetError(box) != "");
				}
			});
		}

		[Fact]
		public void ZoomsByKeysAndByAnyFactor()
		{
			Start(Avi("a.avi"));

			// The clip is 320×240: D5 doubles it to 640×480, D1 halves it to 160×120, and the
			// typed 1.5 gives 480×360.
			Key(Keys.D5);
			Assert.Equal(new Size(640, 480 + Bars), Form.ClientSize);
			Key(Keys.D1);
			Assert.Equal(new Size(160, 120 + Bars), Form.ClientSize);

			bool refused = false;
			Answer("MagnificationDialog", new[] { "textMagnification" },
				new[] { new[] { "abc" }, new[] { "1.5" } }, r => refused = r);
			Key(Keys.D0);
			Assert.True(refused);
			Assert.Equal(new Size(480, 360 + Bars), Form.ClientSize);
			Assert.True(Field<MenuItem>("menuSizeSet").Checked);
		}

		[Fact]
		public void SetsPresetAndTypedSizes()
		{
			Start(Avi("a.avi", 480, 360));
			Panel video = Field<Panel>("videoPanel");

			Call("menuRatioVCD_Click");
			Assert.Equal(new Size(320, 240), video.Size);

			bool refused = false;
			Answer("SizeDialog", new[] { "textWidth", "textHeight" },
				new[] { new[] { "0", "300" }, new[] { "400", "300" } }, r => refused = r);
			Call("menuRatioSet_Click");
			Assert.True(refused);
			Assert.Equal(new Size(400, 300), video.Size);
		}

		[Fact]
		public void CorrectsDvdWidthsWithinTheTolerance()
		{
			Start(Avi("a.avi", 720, 480), Avi("b.avi", 716, 480), Avi("c.avi", 715, 480));
			Panel video = Field<Panel>("videoPanel");

			// With the default tolerance of 4, widths 720 and 716 are within 4 of 720 and become
			// 640; 715 is 5 away and keeps its width.
			Call("menuRatioAuto_Click");
			Assert.Equal(640, video.Width);
			Call("menuTrackNext_Click");
			Assert.Equal(640, video.Width);
			Call("menuTrackNext_Click");
			Assert.Equal(715, video.Width);
		}

		[Fact]
		public void RefitsTheVideoWhenTheWorkAreaChanges()
		{
			Start(Avi("a.avi"));
			Form.ClientSize = new Size(500, 400);
			// A stale 800×600 work area, so the handler has to reread the real one.
			SetField("screen", new Rectangle(0, 0, 800, 600));

			Call("SystemEvents_DisplaySettingChanged");

			Assert.Equal(Screen.GetWorkingArea(Form), Field<Rectangle>("screen"));
			// The 500×400 set above is dropped and the clip's own 320×240 comes back.
			Assert.Equal(new Size(320, 240 + Bars), Form.ClientSize);
		}
	}
}
