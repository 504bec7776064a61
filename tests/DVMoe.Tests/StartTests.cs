/*
 * Checks the state MainForm reaches on Load: with no arguments its default size, colours,
 * tolerance, volume and tray icon, and with files on the command line that they are listed in
 * order and only the first is rendered.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DVMoe.Data;
using DVMoe.Forms;
using Xunit;

namespace DVMoe.Tests
{
	public class StartTests : PlayerTest
	{
		[Fact]
		public void StartsEmptyWithTheDefaultSettings()
		{
			Start();

			int bars = Field<TimeSliderBar>("timeSliderBar").Height + Field<Panel>("controlPanel").Height;
			// The empty window holds a 348×180 video area plus the heights of the time slider and
			// the control panel.
			Assert.Equal(new Size(348, 180 + bars), Form.ClientSize);
			Assert.False(Form.TopMost);
			Assert.Equal(Color.White.ToArgb(), Form.BackColor.ToArgb());
			Assert.Equal(4, Field<int>("permissible"));
			Assert.Equal(-300, Field<int>("audioVolume"));
			Assert.Equal(PlayState.Init, Field<PlayState>("playState"));
			Assert.NotNull(Field<Panel>("videoPanel").BackgroundImage);
			Assert.True(Field<NotifyIcon>("notifyIcon").Visible);
		}

		[Fact]
		public void PlaysTheFilesOfTheCommandLineInOrder()
		{
			string first = Avi("a.avi"), second = Avi("b.avi");

			Start(first, second);

			FileManager list = Field<FileManager>("fileManager");
			Assert.Equal(2, list.Count);
			Assert.Equal(first, list[0].FullName);
			Assert.Equal(second, list[1].FullName);
			Assert.Equal(PlayState.Running, Field<PlayState>("playState"));
			Assert.Contains("RenderFile(" + first + ")", StandIn);
			// The second file waits its turn; starting must not build a graph for it.
			Assert.DoesNotContain("RenderFile(" + second + ")", StandIn);
		}
	}
}
