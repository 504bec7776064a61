/*
 * Checks window-level behaviour of MainForm: the always-on-top and repeat toggles, the settings
 * dialog applying colours, slider visibility and width tolerance or falling back to defaults, the
 * About dialog's contents, and pausing to the tray and back. Each dialog is answered from a
 * WhenOpen callback set before the menu handler that shows it. Values captured inside the callback
 * are asserted after the handler returns.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using DVMoe.Data;
using DVMoe.Forms;
using Xunit;

namespace DVMoe.Tests
{
	public class WindowTests : PlayerTest
	{
		/// <summary>
		/// Fields of the eleven PlayerButton controls whose OverColor must follow the button-over
		/// swatch.
		/// </summary>
		private static readonly string[] Buttons = { "previousButton", "rewindButton", "playButton", "stopButton",
			"stepBackButton", "stepAheadButton", "slowerButton", "fasterButton", "ejectButton", "nextButton", "forwardButton" };

		[Fact]
		public void AlwaysOnTopTogglesOnAndOff()
		{
			Start();

			Call("menuTopMost_Click");
			Assert.True(Form.TopMost);
			Assert.True(Field<MenuItem>("menuTopMost").Checked);

			// A second click must undo both the form state and the menu check mark.
			Call("menuTopMost_Click");
			Assert.False(Form.TopMost);
			Assert.False(Field<MenuItem>("menuTopMost").Checked);
		}

		[Fact]
		public void RepeatTogglesOnAndOff()
		{
			Start();

			Call("menuRepeat_Click");
			Assert.True(Field<bool>("isRepeat"));
			Assert.True(Field<MenuItem>("menuRepeat").Checked);

			Call("menuRepeat_Click");
			Assert.False(Field<bool>("isRepeat"));
			Assert.False(Field<MenuItem>("menuRepeat").Checked);
		}

		[Fact]
		public void SettingsDialogAppliesColoursSliderAndTolerance()
		{
			Start();
			TimeSliderBar slider = Field<TimeSliderBar>("timeSliderBar");
			int height = Form.Height;
			WhenOpen(f => f is ConfigDialog, dialog => {
				Color[] colours = { Color.Red, Color.Green, Color.Blue, Color.Yellow, Color.Cyan, Color.Magenta };
				string[] swatches = { "ButtonBack", "ButtonFore", "ButtonOver", "SliderBack", "SliderFore", "SliderText" };
				// Colours go straight into the swatches' BackColor; the asserts below map them in
				// order to form back and fore colour, button-over colour and the slider's three
				// colours.
				for(int i = 0; i < colours.Length; i++)
					Find<PictureBox>(dialog, "color" + swatches[i]).BackColor = colours[i];
				Find<CheckBox>(dialog, "checkTimeSlider").Checked = false;
				Find<ComboBox>(dialog, "comboPermissible").Text = "8";
				Find<Button>(dialog, "okButton").PerformClick();
			});

			Call("menuConfig_Click");

			Assert.Equal(Color.Red.ToArgb(), Form.BackColor.ToArgb());
			Assert.Equal(Color.Green.ToArgb(), Form.ForeColor.ToArgb());
			foreach(string button in Buttons)
				Assert.Equal(Color.Blue.ToArgb(), Field<PlayerButton>(button).OverColor.ToArgb());
			Assert.Equal(Color.Yellow.ToArgb(), slider.BackColor.ToArgb());
			Assert.Equal(Color.Cyan.ToArgb(), slider.ForeColor.ToArgb());
			Assert.Equal(Color.Magenta.ToArgb(), slider.TextColor.ToArgb());
			Assert.False(slider.Visible);
			// Hiding the slider takes its height off the form rather than leaving a gap.
			Assert.Equal(height - slider.Height, Form.Height);
			Assert.Equal(8, Field<int>("permissible"));
			// 358 is within 8 (not 4) of the CIF width 352.
			Assert.Equal(new Size(320, 240), Invoke(Form, "RatioCorrection", 358, 240));
		}

		[Fact]
		public void SettingsDialogRefusesABadToleranceAndResetsToTheDefaults()
		{
			Start();
			TimeSliderBar slider = Field<TimeSliderBar>("timeSliderBar");
			int height = Form.Height;
			// Starts from non-default values so the reset has something to undo: hidden slider
			// with the form shrunk, black background, tolerance 8.
			slider.Visible = false;
			Form.Height -= slider.Height;
			Form.BackColor = Color.Black;
			SetField("permissible", 8);
			bool stayedOpen = false;
			string error = null;
			WhenOpen(f => f is ConfigDialog, dialog => {
				ComboBox box = Find<ComboBox>(dialog, "comboPermissible");
				// Not a number, so OK must leave the dialog open with an error on the box before
				// the reset is tried.
				box.Text = "x";
				Find<Button>(dialog, "okButton").PerformClick();
				stayedOpen = dialog.Visible && dialog.DialogResult == DialogResult.None;
				error = ((ErrorProvider) typeof(ConfigDialog).GetField("errorProvider",
					BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).GetError(box);
				Find<Button>(dialog, "initButton").PerformClick();
				Find<Button>(dialog, "okButton").PerformClick();
			});

			Call("menuConfig_Click");

			Assert.True(stayedOpen);
			Assert.NotEmpty(error);
			Assert.True(slider.Visible);
			// After the reset the slider is back, the form regains its full height, and colour and
			// tolerance match a fresh start.
			Assert.Equal(height, Form.Height);
			Assert.Equal(Color.White.ToArgb(), Form.BackColor.ToArgb());
			Assert.Equal(4, Field<int>("permissible"));
		}

		[Fact]
		public void AboutDialogShowsNameVersionAndLoad()
		{
			Start();
			DateTime deadline = DateTime.Now.AddSeconds(3);
			string title = null, version = null, processor = null, memory = null;
			// Waits up to three seconds for the load labels to fill, then reads them anyway so the
			// asserts fail instead of the run hanging.
			WhenOpen(f => f is AboutDialog && (DateTime.Now > deadline
				|| Find<Label>(f, "labProcessorVal").Text != "" && Find<Label>(f, "labMemoryVal").Text != ""), about => {
				title = about.Text;
				version = Find<Label>(about, "labVersion").Text;
				processor = Find<Label>(about, "labProcessorVal").Text;
				memory = Find<Label>(about, "labMemoryVal").Text;
				Find<Button>(about, "okButton").PerformClick();
			});

			Call("menuAbout_Click");

			Assert.Equal("About " + Application.ProductName, title);
			Assert.Equal("Version: " + typeof(MainForm).Assembly
				.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion, version);
			// One to three digits and a percent sign, such as 7% or 100%.
			Assert.Matches("^[0-9]{1,3}%$", processor);
			Assert.Matches("^[0-9]{1,3}%$", memory);
		}

		[Fact]
		public void SpacePausesAndHidesAndTheTrayIconShowsAgain()
		{
			Start(Avi("a.avi"));

			Key(Keys.Space);
			Assert.Equal(PlayState.Paused, Field<PlayState>("playState"));
			Assert.Contains("DirectShow stand-in: Pause()", StandIn);
			Assert.False(Form.Visible);

			// Double-clicking the tray icon brings the window back without resuming play.
			Call("notifyIcon_DoubleClick");
			Assert.True(Form.Visible);
			Assert.Equal(PlayState.Paused, Field<PlayState>("playState"));
		}
	}
}
