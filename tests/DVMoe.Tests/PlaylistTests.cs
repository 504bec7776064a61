using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DVMoe.Data;
using DVMoe.Forms;
using Xunit;

namespace DVMoe.Tests
{
	public class PlaylistTests : PlayerTest
	{
		private string[] List()
		{
			// The playlist in its own order as full paths, so it compares directly with the paths
			// Avi returned.
			return Field<FileManager>("fileManager").Cast<FileInfo>().Select(file => file.FullName).ToArray();
		}

		/// <summary>The file of the graph built last.</summary>
		private string Rendered()
		{
			string text = StandIn;
			int start = text.LastIndexOf("RenderFile(") + 11;
			return text.Substring(start, text.IndexOf(')', start) - start);
		}

		private static void Press(Form dialog, string text)
		{
			dialog.Controls.OfType<Button>().First(button => button.Text == text).PerformClick();
		}

		[Fact]
		public void OpensTheChosenFileAndCancelKeepsTheList()
		{
			string first = Avi("a.avi"), chosen = Avi("b.avi");
			Start(first);

			// Cancel must leave the one-file list alone and must not stop the graph that is
			// playing.
			WhenOpen(f => f.Text == "ファイルを開く", f => Press(f, "Cancel"));
			Call("menuFileOpen_Click");
			Assert.Equal(new[] { first }, List());
			Assert.DoesNotContain("StopWhenReady", StandIn);

			// Mono's dialog: the path goes into its 'File name:' box, the only editable ComboBox.
			WhenOpen(f => f.Text == "ファイルを開く", f => {
				f.Controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = chosen;
				Press(f, "Open");
			});
			Call("menuFileOpen_Click");
			Assert.Equal(new[] { chosen }, List());
			Assert.Equal(chosen, Rendered());
			Assert.Equal(PlayState.Running, Field<PlayState>("playState"));
		}

		[Fact]
		public void OpensTheVideoFilesOfAFolder()
		{
			string folder = Directory.CreateDirectory(Path.Combine(Folder, "clips")).FullName;
			string[] videos = { Avi("clips/a.avi"), Avi("clips/B.AVI") };
			// This file is a valid AVI with no extension, and c.txt is plain text; the expected
			// list shows that files are picked by extension, and B.AVI shows that the match
			// ignores case.
			Avi("clips/notes");
			File.WriteAllText(Path.Combine(folder, "c.txt"), "text");
			Start();

			// Mono's tree finds a path only below a node it has loaded: My Computer and then "/".
			WhenOpen(f => f.Text == "Browse For Folder", f => {
				TreeView tree = f.Controls.OfType<TreeView>().First();
				tree.Nodes[0].Nodes[1].Expand();
				tree.Nodes[0].Nodes[1].FirstNode.Expand();
				Invoke(tree, "set_SelectedPath", folder);
				Press(f, "OK");
			});
			Call("menuDirectoryOpen_Click");

			string[] list = List();
			// Sorted case-insensitively so the check does not depend on the order the list came
			// in.
			Assert.Equal(videos, list.OrderBy(path => path.ToLowerInvariant()));
			Assert.Equal(list[0], Rendered());
			Assert.Equal(PlayState.Running, Field<PlayState>("playState"));
		}

		[Fact]
		public void DroppedFilesReplaceTheList()
		{
			string first = Avi("a.avi"), second = Avi("b.avi");
			Start(Avi("c.avi"));

			// The middle path does not exist; the expected list shows it is dropped while the
			// other two keep their order and replace c.avi.
			DataObject data = new DataObject(DataFormats.FileDrop, new[] { first, Path.Combine(Folder, "none.avi"), second });
			Call("OnDragDrop", Form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

			Assert.Equal(new[] { first, second }, List());
			Assert.Equal(first, Rendered());
			Assert.Equal(PlayState.Running, Field<PlayState>("playState"));
		}

		[Fact]
		public void EditsTheListAndCancelKeepsIt()
		{
			string a = Avi("a.avi"), b = Avi("b.avi"), c = Avi("c.avi");
			Start(a, b, c);

			foreach(string answer in new[] { "cancelButton", "okButton" }) {
				// Trace for the OK round: the result [c, b] means the remove took a, leaving [b,
				// c], and moving the second entry up swapped them.
				WhenOpen(f => f is ListEditDialog, f => {
					Find<Button>(f, "removeButton").PerformClick();
					Find<ListBox>(f, "listFiles").SelectedIndex = 1;
					Find<Button>(f, "upButton").PerformClick();
					Find<Button>(f, answer).PerformClick();
				});
				Call("menuListEdit_Click");
				if(answer == "cancelButton") {
					Assert.Equal(new[] { a, b, c }, List());
					Assert.DoesNotContain("StopWhenReady", StandIn);
				}
			}

			Assert.Equal(new[] { c, b }, List());
			Assert.Equal(c, Rendered());
			Assert.Equal(PlayState.Running, Field<PlayState>("playState"));
		}

		[Fact]
		public void CloseStopsAndEmptiesThePlayer()
		{
			Start(Avi("a.avi", 640, 480));
			// Lets the clip play long enough for the slider time to move off zero, so the reset
			// after closing can be seen.
			Pump(300);
			TimeSliderBar slider = Field<TimeSliderBar>("timeSliderBar");
			Assert.True(slider.Time > 0);

			Call("menuFileClose_Click");

			Assert.Contains("StopWhenReady()", StandIn);
			Assert.Empty(List());
			Assert.Equal(0, slider.Time);
			Assert.Equal(0, slider.MaxTime);
			// Back to the size of a fresh empty start, not the 640×480 clip.
			Assert.Equal(new Size(348, 180 + slider.Height + Field<Panel>("controlPanel").Height), Form.ClientSize);
		}

		[Fact]
		public void ArrowKeysMoveThroughTheListAndWrapOnRepeat()
		{
			string[] files = { Avi("a.avi"), Avi("b.avi"), Avi("c.avi") };
			Start(files);
			// Ctrl+: Right, Right, Right at the last (stops), repeat on, Right (wraps), Left (wraps), Left.
			int[] tracks = { 1, 2, 2, 0, 2, 1 };
			Keys[] keys = { Keys.Right, Keys.Right, Keys.Right, Keys.Right, Keys.Left, Keys.Left };

			for(int i = 0; i < keys.Length; i++) {
				// Checked after the third press, at the end of the list with repeat still off.
				if(i == 3) {
					Assert.Equal(PlayState.Stopped, Field<PlayState>("playState"));
					Call("menuRepeat_Click");
				}
				// Sent through ProcessCmdKey, as the runtime does, so the shortcut path is tested
				// rather than the KeyDown handler.
				CommandKey(Keys.Control | keys[i]);
				Assert.Equal(tracks[i], Field<int>("trackIndex"));
				Assert.Equal(files[tracks[i]], Rendered());
			}
			Assert.Equal(PlayState.Running, Field<PlayState>("playState"));
		}

		[Fact]
		public void ExitSavesTheSettingsForTheNextStart()
		{
			Start();
			Call("menuRepeat_Click");
			Call("menuTopMost_Click");
			Call("menuSizeDouble_Click");
			// Ctrl+Down lowers the volume from the default -300 to the -600 expected after the
			// restart.
			CommandKey(Keys.Control | Keys.Down);
			Form.Location = new Point(40, 30);
			// Alt+F4 closes the form the way a user would, which is what writes the settings file
			// into the config folder.
			CommandKey(Keys.Alt | Keys.F4);
			Assert.True(File.Exists(Path.Combine(Folder, "config", "DVMoe.xml")));

			// A new MainForm, which can only get these values by reading the saved file.
			Start();

			Assert.True(Field<bool>("isRepeat"));
			Assert.True(Form.TopMost);
			Assert.Equal(2f, Field<float>("magnification"));
			Assert.Equal(-600, Field<int>("audioVolume"));
			Assert.Equal(-600, Field<VolumeSliderBar>("volumeSliderBar").Volume);
			Assert.Equal(new Point(40, 30), Form.Location);
		}
	}
}
