namespace DVMoe.Forms
{
	/// <summary>
	/// 音声出力の状態です。
	/// </summary>
	public enum AudioType
	{
		Stereo,			// ステレオ
		Mute,			// ミュート
		LOnly,			// 左チャンネルのみ
		ROnly			// 右チャンネルのみ
	}

	/// <summary>
	/// ビデオの再生状態です。
	/// </summary>
	public enum PlayState
	{
		Init,			// フィルタグラフ未構築
		Stopped,		// 停止
		Paused,			// 一時停止
		Running			// 再生中
	}

	/// <summary>
	/// 映像ファイルのストリーム構成です。
	/// </summary>
	public enum ClipType
	{
		None,			// 再生不可
		AudioOnly,		// 音声のみ
		VideoOnly,		// 映像のみ
		AudioVideo		// 映像と音声
	}
}
