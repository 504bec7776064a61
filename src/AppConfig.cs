/*
 * Saves window and playback settings to an XML file named after the constructor argument in the
 * user's application-data folder, and reads them back. Load and Save both walk every public
 * property by reflection, so each property maps to a child element with the same name under the
 * AppConfig root. Each value goes to and from text through its type converter. A property added to
 * the class is saved and loaded with no further code. SetDefaultConfig assigns every property
 * except FormLocation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml;

using DVMoe.Forms;

namespace DVMoe.Data
{
	/// <summary>
	/// 終了時に保存し，次回起動時に復元する設定です。
	/// ユーザーのアプリケーションデータフォルダにある XML ファイル（名前.xml）に書き込みます。
	/// </summary>
	public class AppConfig
	{
		/// <summary>
		/// Fixed in the constructor and read by both LoadAppConfig and SaveAppConfig.
		/// </summary>
		private string fileName;										// 設定ファイルのパス

		public Point FormLocation { get; set; }							// ウィンドウ位置
		public bool IsTopMost { get; set; }								// 常に手前に表示
		public bool IsRepeat { get; set; }								// リピート再生
		public bool IsRatioAuto { get; set; }							// 自動補正
		public bool IsSliderPanel { get; set; }							// タイムスライダー表示
		public bool IsControlPanel { get; set; }						// 操作パネル表示
		public AudioType AudioType { get; set; }						// 音声出力
		public int AudioVolume { get; set; }							// 音量
		public int AudioBalance { get; set; }							// バランス
		public int Permissible { get; set; }							// 補正許容値
		public float Magnification { get; set; }						// 拡大倍率
		public int ButtonBackColor { get; set; }						// ボタン背景色
		public int ButtonForeColor { get; set; }						// ボタン前景色
		public int ButtonOverColor { get; set; }						// ボタン選択色
		public int SliderBackColor { get; set; }						// スライダー背景色
		public int SliderForeColor { get; set; }						// スライダー前景色
		public int SliderTextColor { get; set; }						// スライダー文字色

		public AppConfig(string name)
		{
			// For a name of "DVMoe" this is the ApplicationData folder plus "DVMoe.xml".
			fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name + ".xml");
		}

		/// <summary>
		/// 設定ファイルを読み込みます。ファイルが無いか読めなければ false を返します。
		/// </summary>
		public bool LoadAppConfig()
		{
			// A missing file returns false before any property is touched.
			if(!File.Exists(fileName)) return false;

			try {
				XmlDocument doc = new XmlDocument();
				doc.Load(fileName);

				// 各プロパティを同名の要素から読み込む
				foreach(PropertyInfo property in GetType().GetProperties()) {
					// The indexer returns null when no element has this name, so InnerText throws
					// and the method returns false; properties set earlier in the loop keep their
					// loaded values.
					XmlNode node = doc.DocumentElement[property.Name];
					TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
					// The invariant form keeps Magnification's decimal point the same whatever the
					// user's locale.
					property.SetValue(this, converter.ConvertFromInvariantString(node.InnerText), null);
				}
			} catch(Exception) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// 初期設定（設定ダイアログの設定初期化と同じ値）にします。
		/// </summary>
		public void SetDefaultConfig()
		{
			IsTopMost		= false;
			IsRepeat		= false;
			IsRatioAuto		= false;
			IsSliderPanel	= true;
			IsControlPanel	= true;
			AudioType		= AudioType.Stereo;
			AudioVolume		= -300;
			AudioBalance	= 0;
			Permissible		= 4;
			Magnification	= 1.0f;
			// Colours are stored as ARGB ints; opaque white, for example, is 0xFFFFFFFF, which is
			// -1 as an int.
			ButtonBackColor	= Color.White.ToArgb();
			ButtonForeColor	= Color.FromArgb(102, 102, 255).ToArgb();
			ButtonOverColor	= Color.FromArgb(255, 102, 255).ToArgb();
			SliderBackColor	= Color.DimGray.ToArgb();
			SliderForeColor	= Color.DarkGray.ToArgb();
			SliderTextColor	= Color.White.ToArgb();
		}

		/// <summary>
		/// すべてのプロパティを設定ファイルに書き込みます。
		/// </summary>
		public void SaveAppConfig()
		{
			// CreateDirectory does nothing when the folder already exists.
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));

			// The file is overwritten. No XML declaration is written because WriteStartDocument is
			// never called.
			XmlTextWriter writer = new XmlTextWriter(fileName, System.Text.Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartElement("AppConfig");
			foreach(PropertyInfo property in GetType().GetProperties()) {
				TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
				writer.WriteElementString(property.Name, converter.ConvertToInvariantString(property.GetValue(this, null)));
			}
			writer.WriteEndElement();
			writer.Close();
		}
	}
}
