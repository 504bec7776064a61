using System;
using System.Collections;
using System.IO;

namespace DVMoe.Data
{
	/// <summary>
	/// 再生リスト（FileInfo の一覧）を管理します。
	/// </summary>
	public class FileManager : CollectionBase
	{
		/// <summary>
		/// 存在するファイルだけを指定された順に追加します。
		/// 最後に追加したファイルの番号を返し，１つも追加できなければ -1 を返します。
		/// </summary>
		public int AddFile(string[] paths)
		{
			int index = -1;

			foreach(string path in paths) {
				// 存在しないパスは読み飛ばす
				if(File.Exists(path))
					index = List.Add(new FileInfo(path));
			}

			return index;
		}

		/// <summary>
		/// ファイルを末尾に追加します。
		/// </summary>
		public void AddFile(FileInfo file)
		{
			List.Add(file);
		}

		/// <summary>
		/// 指定された番号のファイルです。
		/// </summary>
		public FileInfo this[int index]
		{
			get { return (FileInfo) List[index]; }
		}
	}
}
