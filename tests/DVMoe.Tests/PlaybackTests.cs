/*
 * Checks the player's playback commands: stop, stepping one frame, rate changes, fast forward, the
 * end of a clip, full screen, and a file that cannot be read. Positions and rates are read back
 * from the graph through the player's IMediaPosition field. The order of calls is checked by
 * joining log entries with Line.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using DShowNET;
using DVMoe.Data;
using DVMoe.Forms;
using Xunit;

namespace DVMoe.Tests
{
	public class PlaybackTests : PlayerTest
	{
		private const string Line = "\nDirectShow stand-in: ";

		private double Position()
		{
			double time;
			Field<IMediaPosition>("mediaPos").get_CurrentPosition(out time);
			return time;
		}

		private double Rate()
		{
			double rate;
			Field<IMediaPosition>("mediaPos").get_Rate(out rate);
			return rate;
		}

		[Fact]
		public void StopRewindsAndPausesOnTheFirstFrame()
		{
			Start(Avi("a.avi"));
			Pump(300);

			Call("menuStop_Click");

			Assert.Equal(0, Position());
			Assert.Equal(PlayState.Stopped, Field<PlayState>("playState"));
			// EndsWith requires these three to be the last calls logged, in this order: stop, seek
			// to 0, then pause.
			Assert.EndsWith("Stop()" + Line + "SetPositions(0, AbsolutePositioning)" + Line + "Pause()\n", StandIn);
			Assert.Equal(PlayerButton.ShapType.Play, Field<PlayerButton>("playButton").Type);
		}

		[Fact]
		public void PeriodAndCommaStepOneFrame()
		{
			Start(Avi("a.avi"));
			Pump(300);
			double before = Position();

			Key(Keys.OemPeriod);
			Assert.Equal(PlayState.Paused, Field<PlayState>("playState"));
			// Expecting one frame to last 0.1 s means the clip that Avi writes by default has ten
			// frames a second.
			Assert.Equal(before + 0.1, Position(), 0.01);

			Key(Keys.Oemcomma);
			Assert.Equal(before, Position(), 0.01);
		}

		[Fact]
		public void RateMenusAndPageUpShowTheRateOnTheSlider()
		{
			Start(Avi("a.avi"));
			TimeSliderBar bar = Field<TimeSliderBar>("timeSliderBar");

			Call("menuRateDouble_Click");
			Assert.Equal(2.0, Rate());
			// The bar shows the rate as "x" followed by two decimals.
			Assert.Equal("x2.00", bar.BarText);
			Call("menuRateHalf_Click");
			Assert.Equal(0.5, Rate());
			Assert.Equal("x0.50", bar.BarText);
			Call("menuRateNormal_Click");
			Key(Keys.PageUp);
			// PageUp from the normal rate is expected to give 1.1, and the tolerance covers
			// floating-point error in the sum.
			Assert.Equal(1.1, Rate(), 1e-9);
			Assert.Equal("x1.10", bar.BarText);
		}

		[Fact]
		public void PageDownBelowZeroShowsTheRateInForce()
		{
			Start(Avi("a.avi"));

			for(int i = 0; i < 12; i++)
				Key(Keys.PageDown);

			Assert.True(Rate() > 0);
			Assert.Equal("x" + Rate().ToString("0.00"), Field<TimeSliderBar>("timeSliderBar").BarText);
		}

		[Fact]
		public void FastForwardMovesTenSecondsASecondUntilTheEnd()
		{
			// At ten frames a second, 150 frames make a 15-second clip.
			Start(Avi("a.avi", frames: 150));

			Call("menuForward_Click");
			Assert.Equal(PlayState.Paused, Field<PlayState>("playState"));
			double start = Position();
			Pump(1300);
			// After 1.3 s, exactly one jump of 10 seconds is expected.
			Assert.Equal(start + 10, Position(), 1e-6);
			Pump(1000);

			// The next jump is held at the clip's 15-second end, and the fast-forward counter
			// rfTime is expected back at 0.
			Assert.Equal(15, Position());
			Assert.Equal(0, Field<int>("rfTime"));
		}

		[Fact]
		public void EndOfClipStopsRepeatsOrPlaysTheNext()
		{
			// Five frames make a 0.5-second clip, so 700 ms of pumping passes its end and lets the
			// end-of-clip event arrive.
			string first = Avi("a.avi", frames: 5), second = Avi("b.avi", frames: 5);
			Start(first);
			Pump(700);
			Assert.Equal(PlayState.Stopped, Field<PlayState>("playState"));

			Call("menuRepeat_Click");
			Call("menuPlay_Click");
			Pump(800);
			Assert.Equal(PlayState.Running, Field<PlayState>("playState"));
			// With repeat on, the end of the clip is expected to seek to 0, stop and run again, in
			// that order.
			Assert.Contains("SetPositions(0, AbsolutePositioning)" + Line + "Stop()" + Line + "Run()", StandIn);

			// Dropping two files makes them the track list; when the first ends, the second should
			// be rendered and trackIndex should become 1.
			Call("OnDragDrop", Form, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { first, second }),
				0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
			Pump(700);
			Assert.Equal(1, Field<int>("trackIndex"));
			Assert.Contains("RenderFile(" + second + ")", StandIn);

			// A next track that cannot be played empties the player, and the end of the clip
			// before it is handled without a fault.
			string bad = Path.Combine(Folder, "bad.avi");
			File.WriteAllText(bad, "not a video");
			Exception fault = null;
			ThreadExceptionEventHandler handler = (sender, e) => fault = e.Exception;
			Application.ThreadException += handler;
			// The error dialog for the unreadable file is closed as soon as it opens, so the test
			// does not wait on it.
			WhenOpen(form => form.Text == "File Error", form => form.Close());
			Call("OnDragDrop", Form, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { first, bad }),
				0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
			Pump(1000);
			Application.ThreadException -= handler;
			Assert.Empty(Field<FileManager>("fileManager"));
			Assert.Null(fault);
		}

		[Fact]
		public void EnterTurnsFullScreenOnAndOff()
		{
			Start(Avi("a.avi"));
			MenuItem menu = Field<MenuItem>("menuFullScreen");

			Key(Keys.Enter);
			// DirectShow uses −1 for true and 0 for false in this setting.
			Assert.Contains("put_FullScreenMode(-1)", StandIn);
			Assert.True(menu.Checked);

			Key(Keys.Enter);
			Assert.Contains("put_FullScreenMode(0)", StandIn);
			Assert.False(menu.Checked);
		}

		[Fact]
		public void AFileThatIsNotAviIsReportedAndLeavesThePlayerEmpty()
		{
			string bad = Path.Combine(Folder, "bad.avi"), caption = null;
			File.WriteAllText(bad, "not a video");
			WhenOpen(form => form.GetType().Name == "MessageBoxForm", form => { caption = form.Text; form.Close(); });

			Start(bad);

			Assert.Equal("File Error", caption);
			Assert.Equal(PlayState.Init, Field<PlayState>("playState"));
			Assert.Empty(Field<FileManager>("fileManager"));
			// An empty player is expected to show a background image in the video panel.
			Assert.NotNull(Field<Panel>("videoPanel").BackgroundImage);
		}
	}
}
