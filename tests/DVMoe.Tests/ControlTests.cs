using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using DVMoe.Forms;
using Xunit;

namespace DVMoe.Tests
{
	public class ControlTests : PlayerTest
	{
		/// <summary>
		/// This builds a left-button, single-click event at (x, y), with y 5 by default, for the
		/// handler named OnMouseDown, OnMouseMove or OnMouseUp.
		/// </summary>
		private static void Mouse(Control control, string what, int x, int y = 5)
		{
			Invoke(control, "OnMouse" + what, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		[Fact]
		public void PlayButtonPausesAndResumes()
		{
			Start(Avi("a.avi"));
			PlayerButton play = Field<PlayerButton>("playButton");
			int mark = StandIn.Length;

			Invoke(play, "OnClick", EventArgs.Empty);
			Assert.Equal(PlayState.Paused, Field<PlayState>("playState"));
			Assert.Equal(PlayerButton.ShapType.Play, play.Type);
			Assert.Contains("Pause()", StandIn.Substring(mark));

			Invoke(play, "OnClick", EventArgs.Empty);
			Assert.Equal(PlayState.Running, Field<PlayState>("playState"));
			Assert.Equal(PlayerButton.ShapType.Pause, play.Type);
		}

		[Fact]
		public void VolumeSliderUpKeyAndAudioButtonReachTheGraph()
		{
			Start(Avi("a.avi"));
			VolumeSliderBar slider = Field<VolumeSliderBar>("volumeSliderBar");
			int mark = StandIn.Length;

			Mouse(slider, "Down", slider.Width / 4);
			Mouse(slider, "Move", slider.Width / 3);
			Mouse(slider, "Up", slider.Width / 2);
			int volume = slider.Volume;
			// The default volume is −300, so this shows that the drag changed it.
			Assert.NotEqual(-300, volume);
			Assert.Equal(volume, Field<int>("audioVolume"));
			Assert.Contains("put_Volume(" + volume + ")", StandIn.Substring(mark));

			CommandKey(Keys.Control | Keys.Up);
			Assert.Equal(volume + 300, Field<int>("audioVolume"));
			Assert.Equal(volume + 300, slider.Volume);
			// Each Ctrl+Up is expected to add 300. Twenty-one presses add 6300, which is more than
			// the 5000 span, so the volume must reach the loudest value, 0, and stay there.
			for(int i = 0; i < 20; i++)
				CommandKey(Keys.Control | Keys.Up);
			Assert.Equal(0, Field<int>("audioVolume"));

			AudioButton button = Field<AudioButton>("audioButton");
			AudioType[] cycle = { AudioType.Mute, AudioType.LOnly, AudioType.ROnly, AudioType.Stereo };
			// The calls expected for each step of the cycle, in the same order as the audio types
			// above.
			string[] sent = { "put_Volume(-10000)", "put_Balance(-10000)", "put_Balance(10000)", "put_Volume(0)" };
			for(int i = 0; i < cycle.Length; i++) {
				mark = StandIn.Length;
				Invoke(button, "OnClick", EventArgs.Empty);
				Assert.Equal(cycle[i], button.AudioType);
				Assert.Contains(sent[i], StandIn.Substring(mark));
			}
		}

		[Fact]
		public void DraggingTheVideoPanelMovesTheWindow()
		{
			Start();
			Panel panel = Field<Panel>("videoPanel");
			Point start = Form.Location;

			Mouse(panel, "Down", 10, 10);
			Mouse(panel, "Move", 25, 17);
			// Moving the mouse from (10, 10) to (25, 17) shifts the form by (15, 7).
			Assert.Equal(new Point(start.X + 15, start.Y + 7), Form.Location);

			Mouse(panel, "Up", 25, 17);
			Mouse(panel, "Move", 60, 60);
			// After the release, moves no longer shift the form.
			Assert.Equal(new Point(start.X + 15, start.Y + 7), Form.Location);
		}

		// The graph stays paused through the whole drag: no Run() before the release.
		[Fact]
		public void DraggingTheTimeSliderSeeksPausedThenRunsAgain()
		{
			Start(Avi("a.avi"));
			TimeSliderBar slider = Field<TimeSliderBar>("timeSliderBar");
			int width = slider.Width, mark = StandIn.Length;

			Mouse(slider, "Down", width / 4);
			Mouse(slider, "Move", width / 2);
			Pump(300);
			string drag = StandIn.Substring(mark);
			Assert.Contains("Pause()", drag);
			Assert.Contains("put_CurrentPosition(", drag);
			Assert.DoesNotContain("Run()", drag);

			mark = StandIn.Length;
			Mouse(slider, "Up", width * 3 / 4);
			// The expected value is 5 × x / width, which means a range from 0 to 5 seconds. For
			// example, width 348 gives x = 261 and a time of 3.75.
			Assert.Equal(5.0 * (width * 3 / 4) / width, slider.Time, 6);
			string release = StandIn.Substring(mark);
			Assert.Contains("put_CurrentPosition(" + slider.Time.ToString(CultureInfo.InvariantCulture) + ")", release);
			Assert.Contains("Run()", release);
			Assert.Equal(PlayState.Running, Field<PlayState>("playState"));
			Assert.True(Field<Timer>("sliderUpdateTimer").Enabled);
		}
	}
}
