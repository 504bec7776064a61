namespace DVMoe.Forms
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using DVMoe.Data;

	/// <summary>
	/// 再生リストを編集するダイアログです。
	/// The caller sets FileList before showing the dialog and reads it back once it returns OK.
	/// </summary>
	public class ListEditDialog : Form
	{
		private Button okButton;
		private Button cancelButton;
		private Button addButton;
		private Button removeButton;
		private Button upButton;
		private Button downButton;
		private ListBox listFiles;
		private IContainer components = null;

		/// <summary>
		/// The setter copies the files into the list box. The getter returns a new FileManager
		/// in the order shown, never the one that was set, so the caller may clear its own list
		/// before reading this.
		/// </summary>
		public FileManager FileList
		{
			get
			{
				FileManager files = new FileManager();
				foreach (FileInfo file in this.listFiles.Items)
				{
					files.AddFile(file);
				}
				return files;
			}
			set
			{
				this.listFiles.BeginUpdate();
				this.listFiles.Items.Clear();
				if (value != null)
				{
					foreach (FileInfo file in value)
					{
						this.listFiles.Items.Add(file);
					}
				}
				this.listFiles.EndUpdate();

				// 先頭を選択しておく
				if (this.listFiles.Items.Count > 0)
					this.listFiles.SelectedIndex = 0;
			}
		}

		public ListEditDialog()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
					this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.addButton = new Button();
			this.removeButton = new Button();
			this.upButton = new Button();
			this.downButton = new Button();
			this.listFiles = new ListBox();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Location = new Point(200, 216);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(80, 23);
			this.okButton.TabIndex = 5;
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new Point(288, 216);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(80, 23);
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			// 
			// addButton
			// 
			this.addButton.Location = new Point(288, 8);
			this.addButton.Name = "addButton";
			this.addButton.Size = new Size(80, 23);
			this.addButton.TabIndex = 1;
			this.addButton.Text = "追加";
			this.addButton.Click += new EventHandler(this.addButton_Click);
			// 
			// removeButton
			// 
			this.removeButton.Location = new Point(288, 40);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new Size(80, 23);
			this.removeButton.TabIndex = 2;
			this.removeButton.Text = "削除";
			this.removeButton.Click += new EventHandler(this.removeButton_Click);
			// 
			// upButton
			// 
			this.upButton.Location = new Point(288, 88);
			this.upButton.Name = "upButton";
			this.upButton.Size = new Size(80, 23);
			this.upButton.TabIndex = 3;
			this.upButton.Text = "上へ";
			this.upButton.Click += new EventHandler(this.upButton_Click);
			// 
			// downButton
			// 
			this.downButton.Location = new Point(288, 120);
			this.downButton.Name = "downButton";
			this.downButton.Size = new Size(80, 23);
			this.downButton.TabIndex = 4;
			this.downButton.Text = "下へ";
			this.downButton.Click += new EventHandler(this.downButton_Click);
			// 
			// listFiles
			// 
			this.listFiles.DisplayMember = "Name";
			this.listFiles.HorizontalScrollbar = true;
			this.listFiles.IntegralHeight = false;
			this.listFiles.Location = new Point(8, 8);
			this.listFiles.Name = "listFiles";
			this.listFiles.Size = new Size(272, 200);
			this.listFiles.TabIndex = 0;
			// 
			// ListEditDialog
			// 
			this.AutoScaleBaseSize = new Size(5, 12);
			this.ClientSize = new Size(378, 247);
			this.Controls.AddRange(new Control[] {
													 this.listFiles,
													 this.downButton,
													 this.upButton,
													 this.removeButton,
													 this.addButton,
													 this.cancelButton,
													 this.okButton});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ListEditDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "再生リストの編集";
			this.ResumeLayout(false);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// An empty list is allowed: the caller then simply has nothing to play.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Appends the chosen files that exist to the end of the list and selects the last one
		/// added.
		/// </summary>
		private void addButton_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = MainForm.FILE_FILTER;
				ofd.Multiselect = true;
				ofd.Title = "ファイルを追加";

				if (ofd.ShowDialog(this) == DialogResult.OK)
				{
					foreach (string path in ofd.FileNames)
					{
						// 存在しないパスは読み飛ばす
						if (File.Exists(path))
							this.listFiles.SelectedIndex = this.listFiles.Items.Add(new FileInfo(path));
					}
				}
			}
		}

		/// <summary>
		/// Removes the selected file. The file that took its place is selected, or the new last
		/// file when the removed one was last.
		/// </summary>
		private void removeButton_Click(object sender, EventArgs e)
		{
			int index = this.listFiles.SelectedIndex;
			if (index < 0)
				return;

			this.listFiles.Items.RemoveAt(index);
			if (index >= this.listFiles.Items.Count)
				index = this.listFiles.Items.Count - 1;
			this.listFiles.SelectedIndex = index;
		}

		private void upButton_Click(object sender, EventArgs e)
		{
			// 先頭または未選択のときは何もしない
			int index = this.listFiles.SelectedIndex;
			if (index > 0)
				MoveItem(index, index - 1);
		}

		private void downButton_Click(object sender, EventArgs e)
		{
			// 末尾または未選択のときは何もしない
			int index = this.listFiles.SelectedIndex;
			if (index >= 0 && index < this.listFiles.Items.Count - 1)
				MoveItem(index, index + 1);
		}

		/// <summary>
		/// Moves one file to a neighbouring place and keeps it selected.
		/// </summary>
		private void MoveItem(int from, int to)
		{
			object item = this.listFiles.Items[from];
			this.listFiles.BeginUpdate();
			this.listFiles.Items.RemoveAt(from);
			this.listFiles.Items.Insert(to, item);
			this.listFiles.EndUpdate();
			this.listFiles.SelectedIndex = to;
		}
	}
}
