/*
 * Plays a list of video and audio files in a borderless window through a DirectShow filter graph.
 * MainForm_Load applies the saved AppConfig values and starts playback when the command line
 * supplied files. MainForm_Closing copies the live state back, and menuExit_Click saves it. For
 * each clip, menuPlay_Click calls PlayClip, which closes the previous graph, builds one for
 * fileManager[trackIndex], classifies it with CheckClipType, asks for WM_GRAPHNOTIFY messages and
 * sizes the window before running it. WndProc passes those messages to OnGraphNotify, whose
 * end-of-clip event advances, repeats or stops. Buttons and keys mostly call the menu handlers,
 * which share playState, trackIndex, rfTime and the audio fields.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

using DShowNET;
using DVMoe.Data;
using DVMoe.Forms;

namespace DVMoe.Forms
{
	/// <summary>
	/// MainForm の概要の説明です。
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Besides feeding the open dialog, this string is parsed by menuDirectoryOpen_Click. It
		/// splits on '|' and takes element 1 as the video pattern list, then splits that on ';'.
		/// Reordering the parts would therefore change which files a directory scan queues. The
		/// patterns must stay lower case, because only the file's extension is lowered before
		/// comparison.
		/// </summary>
		public const string FILE_FILTER = "ビデオ ファイル|*.avi;*.wmv;*.mpg;*.mpeg;*.vob;*.m1v;*.m2v|すべてのファイル(*.*)|*.*";	// ファイルフィルタ

		/* Windows message */
		/* ----------------------------------------------------------------------- */
		private const int WM_GRAPHNOTIFY = 0x8001;						// FilterGraph Notify
		/// <summary>
		/// These three styles are OR'ed together in PlayClip. The renderer's window becomes a child
		/// of the form, and painting is clipped against its siblings and children, so the video
		/// does not draw over the slider or the button panel.
		/// </summary>
		private const int WS_CHILD = 0x40000000 ;						// The window is a child window
		private const int WS_CLIPCHILDREN = 0x02000000;					// Clips child windows relative to each other
		private const int WS_CLIPSIBLINGS = 0x04000000;					// Clips siblings windows relative to each other
		/* ----------------------------------------------------------------------- */

		/* Stack ----------------------------------------------------------------- */
		private bool isFullScreen = false;								// フルスリーン状態
		/// <summary>
		/// Read by OnClipCompleted for a single file and by menuTrackNext_Click /
		/// menuTrackPrevious_Click to wrap from the last track to the first, or from the first to
		/// the last.
		/// </summary>
		private bool isRepeat = false;									// リピート状態
		/// <summary>
		/// When true, SetVideoWindow() passes the native size through RatioCorrection before
		/// magnification. The other size paths ignore it.
		/// </summary>
		private bool isRatioAuto = false;								// オートリサイズ状態

		/// <summary>
		/// Set by the mouse-down handler and cleared by OnMouseUp. While it is true, OnMouseMove
		/// drags the borderless window.
		/// </summary>
		private bool isMouseDown = false;								// マウスボタン押下判別
		/// <summary>
		/// A point in the pressed control's coordinates. Each move event shifts the window by the
		/// cursor's distance from it. For example, a press at (10,5) followed by a move to (14,5)
		/// moves the window 4 px right.
		/// </summary>
		private Point mouseDownPoint;									// マウスボタン押下位置

		/// <summary>
		/// Zero-based index into fileManager. menuPlay_Click plays only while Count &gt;
		/// trackIndex, and menuFileClose_Click resets it to 0.
		/// </summary>
		private int trackIndex = 0;										// クリップ（リスト）番号
		/// <summary>
		/// Seconds added to the position on every clipFRTimer tick (1000 ms): +10 while
		/// fast-forwarding, -10 while rewinding, 0 when off. The sign is what menuForward_Click and
		/// menuRewind_Click test to toggle their own mode.
		/// </summary>
		private int rfTime = 0;											// （早送り/巻き戻し）値
		/// <summary>
		/// Multiplied into videoSize by SetVideoWindow(Size). UpdateContextMenu ticks the preset
		/// item whose value matches exactly (2, 1.25, 1, 0.75, 0.5). Any other value ticks the
		/// arbitrary-magnification item instead.
		/// </summary>
		private float magnification = 1.0f;								// ビデオ拡大倍率（最大はディスプレイサイズ）
		/// <summary>
		/// Pixel tolerance used by RatioCorrection. With 4, any native width from 348 to 356 is
		/// treated as 352.
		/// </summary>
		private int permissible = 4;									// 自動補正時に許容できるずれ

		/// <summary>
		/// Given to IBasicAudio.put_Volume in hundredths of a decibel, so -300 is -3 dB. The up and
		/// down handlers step it by 300 and clamp it to -5000..0. Mute sends -10000 without
		/// touching this field.
		/// </summary>
		private int audioVolume = -300;									// 音量値（最小 =0, 標準 =-300, 最大 =-5000）
		/// <summary>
		/// Reapplied by AudioSelect in Stereo and Mute modes. L only and R only send ±10000
		/// instead, leaving this value to return with Stereo.
		/// </summary>
		private int audioBalance = 0;									// バランス値（左 =-10000, 標準 =0, 右 =10000）

		/// <summary>
		/// The monitor working area, read in MainForm_Load and refreshed on display changes.
		/// SetVideoWindow(Size) caps the window against it.
		/// </summary>
		private Rectangle screen;										// 現在のモニタのワーキングエリア

		/// <summary>
		/// Init means no graph exists. PlayClip moves to Running, menuPlay_Click toggles Running
		/// and Paused, menuStop_Click sets Stopped, and CloseInterfaces returns to Init. Because
		/// menuPlay_Click builds a graph only from Init, the track handlers set Init before calling
		/// it.
		/// </summary>
		private PlayState playState = PlayState.Init;					// ビデオ状態
		/// <summary>
		/// Set by CheckClipType. Full-screen toggling and window sizing in PlayClip act only for
		/// the two video types.
		/// </summary>
		private ClipType clipType = ClipType.None;						// 映像ファイルタイプ
		/// <summary>
		/// One of four output modes applied by AudioSelect. audioButton_Click cycles through them.
		/// </summary>
		private AudioType audioType = AudioType.Stereo;					// オーディオ状態

		/// <summary>
		/// The playlist. Its indexer yields the FileInfo that GetInterfaces renders.
		/// </summary>
		private FileManager fileManager = new FileManager();			// 映像ファイル情報
		/// <summary>
		/// The unmagnified size last given to SetVideoWindow(Size): the native size, a
		/// ratio-corrected size or a fixed menu size. The size menu items and display changes
		/// reapply magnification to it.
		/// </summary>
		private Size videoSize;											// ビデオサイズ実寸
		/// <summary>
		/// Created in MainForm_Load. MainForm_Closing writes the live state back into it, and
		/// menuExit_Click saves it.
		/// </summary>
		private AppConfig appConfig;									// 実行時コンフィグ情報
		/* ----------------------------------------------------------------------- */

		/* DirectShow control ---------------------------------------------------- */
		private NotifyIcon notifyIcon;									// タスクトレイアイコン
		/// <summary>
		/// One graph per clip. The fields below are all casts of this same object, and
		/// CloseInterfaces nulls them before releasing it.
		/// </summary>
		private IGraphBuilder graphBuilder = null;						//	フィルタグラフ マネージャ

		/// <summary>
		/// WndProc drains graph events only while this is non-null.
		/// </summary>
		private IMediaEventEx		mediaEvt	= null;					//	イベントハンドラ用インターフェイス
		private IMediaControl		mediaCtrl	= null;					//	再生/停止などの制御用インターフェイス
		/// <summary>
		/// mediaSeek is used only to seek to zero with SetPositions. mediaPos handles position,
		/// duration and rate, all in seconds.
		/// </summary>
		private IMediaSeeking		mediaSeek	= null;					//	再生位置などの操作用インターフェイス
		private IMediaPosition		mediaPos	= null;					//	再生位置などの操作用インターフェイス
		/// <summary>
		/// These three come from 'as' casts, so they are null when the cast fails. CheckClipType
		/// decides the clip type from that.
		/// </summary>
		private IVideoWindow		videoWin	= null;					//	表示位置などの設定用インターフェイス
		private IBasicVideo2		basicVideo	= null;					//	映像サイズなどの設定用インターフェイス
		private IBasicAudio			basicAudio	= null;					//	ボリューム / バランスなどの設定用インターフェイス

		/// <summary>
		/// Non-null only after GetFrameStepInterface found that CanStep(0) succeeds. ClipFrameStep
		/// and UpdatePlaybackMenu test it.
		/// </summary>
		private IVideoFrameStep		videoStep	= null;					//	コマ送り/戻し用インターフェイス
		/* ----------------------------------------------------------------------- */

		/* Controll UI, Menu ----------------------------------------------------- */
		/* Comonent control */
		private System.ComponentModel.IContainer components;			// コンポーネントコントロール
		private System.Windows.Forms.ToolTip toolTip;					//	コントロール間 ヘルプ コンポーネント
		private System.Windows.Forms.ContextMenu contextMenu;			//	コンテキストメニュー

		/* MainForm menu */
		private System.Windows.Forms.MenuItem menuFileOpen;				//	ファイルを開く
		private System.Windows.Forms.MenuItem menuFileClose;			//	ファイルを閉じる
		private System.Windows.Forms.MenuItem menuBar1;					//		-
		private System.Windows.Forms.MenuItem menuDirectoryOpen;		//	ディレクトリを開く
		private System.Windows.Forms.MenuItem menuListEdit;				//	リスト編集
		private System.Windows.Forms.MenuItem menuBar2;					//		-
		private System.Windows.Forms.MenuItem menuPlay;					//	再生/一時停止
		private System.Windows.Forms.MenuItem menuStop;					//	停止
		private System.Windows.Forms.MenuItem menuControl;				//	特殊コントロール
		private System.Windows.Forms.MenuItem menuStepAhead;			//		コマ送り
		private System.Windows.Forms.MenuItem menuStepBack;				//		コマ戻し
		private System.Windows.Forms.MenuItem menuControlBar1;			//		-
		private System.Windows.Forms.MenuItem menuRateDouble;			//		倍速
		private System.Windows.Forms.MenuItem menuRateNormal;			//		通常速
		private System.Windows.Forms.MenuItem menuRateHalf;				//		半速
		private System.Windows.Forms.MenuItem menuControlBar2;			//		-
		private System.Windows.Forms.MenuItem menuRateIncr;				//		増速
		private System.Windows.Forms.MenuItem menuRateDecr;				//		減速
		private System.Windows.Forms.MenuItem menuControlBar3;			//		-
		private System.Windows.Forms.MenuItem menuForward;				//		早送り
		private System.Windows.Forms.MenuItem menuRewind;				//		巻き戻し
		private System.Windows.Forms.MenuItem menuTrackNext;			//	次のトラック
		private System.Windows.Forms.MenuItem menuTrackPrevious;		//	前のトラック
		private System.Windows.Forms.MenuItem menuBar3;					//		-
		private System.Windows.Forms.MenuItem menuSize;					//	拡大/縮小
		private System.Windows.Forms.MenuItem menuSizeDouble;			//		200%
		private System.Windows.Forms.MenuItem menuSizeFourT;			//		125%
		private System.Windows.Forms.MenuItem menuSizeNormal;			//		100%
		private System.Windows.Forms.MenuItem menuSizeThreeQ;			//		75%
		private System.Windows.Forms.MenuItem menuSizeHalf;				//		50%
		private System.Windows.Forms.MenuItem menuSizeBar1;				//		-
		private System.Windows.Forms.MenuItem menuSizeSet;				//		任意の倍率
		/// <summary>
		/// Each fixed-size item under this submenu passes its size to SetVideoWindow(Size). That
		/// size becomes videoSize, so later magnification scales it.
		/// </summary>
		private System.Windows.Forms.MenuItem menuRatio;				//	比率補正
		private System.Windows.Forms.MenuItem menuRatioOriginal;		//		オリジナルサイズ
		private System.Windows.Forms.MenuItem menuRatioBar1;			//		-
		private System.Windows.Forms.MenuItem menuRatioVCD;				//		VCD 320x240 (4:3)
		private System.Windows.Forms.MenuItem menuRatioSVCD;			//		SVCD 480x360 (4:3)
		private System.Windows.Forms.MenuItem menuRatioDVD;				//		DVD 640x480 (4:3)
		private System.Windows.Forms.MenuItem menuRatioDVDb;			//		DVD 852x480 (16:9)
		private System.Windows.Forms.MenuItem menuRatioBar2;			//		-
		private System.Windows.Forms.MenuItem menuRatioVista;			//		ビスタサイズ 640x360 (1.85:1 or 1.66:1)
		private System.Windows.Forms.MenuItem menuRatioScop;			//		シネマスコープサイズ 852x360 (2.35:1)
		private System.Windows.Forms.MenuItem menuRatioBar3;			//		-
		private System.Windows.Forms.MenuItem menuRatioD2;				//		D2 (4:3)
		private System.Windows.Forms.MenuItem menuRatioD2b;				//		D2 (16:9)
		private System.Windows.Forms.MenuItem menuRatioD4;				//		D4 (16:9)
		private System.Windows.Forms.MenuItem menuRatioD5;				//		D5 (16:9)
		private System.Windows.Forms.MenuItem menuRatioBar4;			//		-
		private System.Windows.Forms.MenuItem menuRatioSet;				//		任意のサイズに固定
		private System.Windows.Forms.MenuItem menuRatioBar5;			//		-
		private System.Windows.Forms.MenuItem menuRatioAuto;			//		自動補正
		private System.Windows.Forms.MenuItem menuVolume;				//	オーディオ
		private System.Windows.Forms.MenuItem menuVolumeMute;			//		ミュート
		private System.Windows.Forms.MenuItem menuVolumeBar1;			//		-
		private System.Windows.Forms.MenuItem menuVolumeL;				//		L only
		private System.Windows.Forms.MenuItem menuVolumeR;				//		R only
		private System.Windows.Forms.MenuItem menuVolumeBar2;			//		-
		/// <summary>
		/// Each press adds 300, that is 3 dB, to audioVolume, and the result is capped at 0.
		/// </summary>
		private System.Windows.Forms.MenuItem menuVolumeUp;				//		+3dB [Ctrl+↑]
		private System.Windows.Forms.MenuItem menuVolumeDown;			//		-3dB [Ctrl+↓]
		private System.Windows.Forms.MenuItem menuBar4;					//		-
		private System.Windows.Forms.MenuItem menuFullScreen;			//	フルスリーン表示/通常
		private System.Windows.Forms.MenuItem menuTopMost;				//	常に手前に表示
		private System.Windows.Forms.MenuItem menuRepeat;				//	リピート再生
		private System.Windows.Forms.MenuItem menuConfig;				//	設定
		private System.Windows.Forms.MenuItem menuBar5;					//		-
		private System.Windows.Forms.MenuItem menuAbout;				//	バージョン情報
		private System.Windows.Forms.MenuItem menuBar6;					//		-
		private System.Windows.Forms.MenuItem menuExit;					//	終了
		/* ----------------------------------------------------------------------- */

		/* After Image control */
		private System.Windows.Forms.Panel controlPanel;				// コントローラサイズ，色参照パネル
		/// <summary>
		/// Its Time, MinTime and MaxTime are in seconds. SetTimeSliderBar takes MaxTime from the
		/// clip duration.
		/// </summary>
		private TimeSliderBar timeSliderBar;							//	経過時間シークスライダ
		private System.Windows.Forms.Panel videoPanel;					//	ビデオ表示サイズ，色参照パネル
		/// <summary>
		/// Polls the current position into the slider. Its interval comes from SetTimeSliderBar,
		/// and it runs only while playing.
		/// </summary>
		private System.Windows.Forms.Timer sliderUpdateTimer;			//	シークスライダ再描画用タイマー
		private PlayerButton previousButton;							//	BACKボタン（前のファイルへ）
		private PlayerButton rewindButton;								//	REWボタン（巻戻し）
		private PlayerButton playButton;								//	PLAYボタン（再生/一時停止）
		private PlayerButton stopButton;								//	STOPボタン（トップへ戻る）
		private PlayerButton stepBackButton;							//	STEP BACKボタン（フレーム送り）
		private PlayerButton stepAheadButton;							//	STEP AHEADボタン（逆フレーム送り）
		private PlayerButton slowerButton;								//	SLOWERボタン（速度調整）
		private PlayerButton fasterButton;								//	FASTERボタン（速度調整）
		private PlayerButton ejectButton;								//	EJECTボタン（ファイルを開く）
		private PlayerButton nextButton;								//	NEXTボタン（次のファイルへ）
		private PlayerButton forwardButton;								//	FORWARDボタン（先送り）
		/// <summary>
		/// Shows audioType, and a click cycles Stereo, Mute, L only, R only and back to Stereo.
		/// </summary>
		private AudioButton audioButton;								//	AUDIOボタン
		/// <summary>
		/// The designer gives MinVolume 0 and MaxVolume -5000. volumeSliderBar_Change copies its
		/// Volume into audioVolume.
		/// </summary>
		private VolumeSliderBar volumeSliderBar;						//	オーディオ音量スライダー
		/// <summary>
		/// Interval is 1000 ms. Each tick moves the position by rfTime seconds until rfTime is 0.
		/// </summary>
		private System.Windows.Forms.Timer clipFRTimer;					//	(早送り/巻き戻し）用タイマー
		/* ----------------------------------------------------------------------- */

		public MainForm(string[] args)
		{
			//
			// Windows フォーム デザイナ サポートに必須です。
			//
			InitializeComponent();

			// When the resolution or monitor layout changes, the handler re-reads the working area
			// and re-fits the video.
			Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingChanged);

			// コマンドラインで指定されたファイルを追加
			if (1 <= args.Length) {
				// These files are queued before the form loads. MainForm_Load starts playback when
				// Count > 0.
				fileManager.AddFile(args);
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// components owns the tool tip and both timers, because they were constructed with
				// it.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.previousButton = new PlayerButton();
			this.rewindButton = new PlayerButton();
			this.playButton = new PlayerButton();
			this.stopButton = new PlayerButton();
			this.stepBackButton = new PlayerButton();
			this.stepAheadButton = new PlayerButton();
			this.slowerButton = new PlayerButton();
			this.fasterButton = new PlayerButton();
			this.ejectButton = new PlayerButton();
			this.nextButton = new PlayerButton();
			this.forwardButton = new PlayerButton();
			this.audioButton = new AudioButton();
			this.volumeSliderBar = new VolumeSliderBar();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.menuFileOpen = new System.Windows.Forms.MenuItem();
			this.menuFileClose = new System.Windows.Forms.MenuItem();
			this.menuBar1 = new System.Windows.Forms.MenuItem();
			this.menuDirectoryOpen = new System.Windows.Forms.MenuItem();
			this.menuListEdit = new System.Windows.Forms.MenuItem();
			this.menuBar2 = new System.Windows.Forms.MenuItem();
			this.menuPlay = new System.Windows.Forms.MenuItem();
			this.menuStop = new System.Windows.Forms.MenuItem();
			this.menuControl = new System.Windows.Forms.MenuItem();
			this.menuStepAhead = new System.Windows.Forms.MenuItem();
			this.menuStepBack = new System.Windows.Forms.MenuItem();
			this.menuControlBar1 = new System.Windows.Forms.MenuItem();
			this.menuRateDouble = new System.Windows.Forms.MenuItem();
			this.menuRateNormal = new System.Windows.Forms.MenuItem();
			this.menuRateHalf = new System.Windows.Forms.MenuItem();
			this.menuControlBar2 = new System.Windows.Forms.MenuItem();
			this.menuRateIncr = new System.Windows.Forms.MenuItem();
			this.menuRateDecr = new System.Windows.Forms.MenuItem();
			this.menuControlBar3 = new System.Windows.Forms.MenuItem();
			this.menuForward = new System.Windows.Forms.MenuItem();
			this.menuRewind = new System.Windows.Forms.MenuItem();
			this.menuTrackNext = new System.Windows.Forms.MenuItem();
			this.menuTrackPrevious = new System.Windows.Forms.MenuItem();
			this.menuBar3 = new System.Windows.Forms.MenuItem();
			this.menuSize = new System.Windows.Forms.MenuItem();
			this.menuSizeDouble = new System.Windows.Forms.MenuItem();
			this.menuSizeFourT = new System.Windows.Forms.MenuItem();
			this.menuSizeNormal = new System.Windows.Forms.MenuItem();
			this.menuSizeThreeQ = new System.Windows.Forms.MenuItem();
			this.menuSizeHalf = new System.Windows.Forms.MenuItem();
			this.menuSizeBar1 = new System.Windows.Forms.MenuItem();
			this.menuSizeSet = new System.Windows.Forms.MenuItem();
			this.menuRatio = new System.Windows.Forms.MenuItem();
			this.menuRatioOriginal = new System.Windows.Forms.MenuItem();
			this.menuRatioBar1 = new System.Windows.Forms.MenuItem();
			this.menuRatioVCD = new System.Windows.Forms.MenuItem();
			this.menuRatioSVCD = new System.Windows.Forms.MenuItem();
			this.menuRatioDVD = new System.Windows.Forms.MenuItem();
			this.menuRatioDVDb = new System.Windows.Forms.MenuItem();
			this.menuRatioBar2 = new System.Windows.Forms.MenuItem();
			this.menuRatioVista = new System.Windows.Forms.MenuItem();
			this.menuRatioScop = new System.Windows.Forms.MenuItem();
			this.menuRatioBar3 = new System.Windows.Forms.MenuItem();
			this.menuRatioD2 = new System.Windows.Forms.MenuItem();
			this.menuRatioD2b = new System.Windows.Forms.MenuItem();
			this.menuRatioD4 = new System.Windows.Forms.MenuItem();
			this.menuRatioD5 = new System.Windows.Forms.MenuItem();
			this.menuRatioBar4 = new System.Windows.Forms.MenuItem();
			this.menuRatioSet = new System.Windows.Forms.MenuItem();
			this.menuRatioBar5 = new System.Windows.Forms.MenuItem();
			this.menuRatioAuto = new System.Windows.Forms.MenuItem();
			this.menuVolume = new System.Windows.Forms.MenuItem();
			this.menuVolumeMute = new System.Windows.Forms.MenuItem();
			this.menuVolumeBar1 = new System.Windows.Forms.MenuItem();
			this.menuVolumeL = new System.Windows.Forms.MenuItem();
			this.menuVolumeR = new System.Windows.Forms.MenuItem();
			this.menuVolumeBar2 = new System.Windows.Forms.MenuItem();
			this.menuVolumeUp = new System.Windows.Forms.MenuItem();
			this.menuVolumeDown = new System.Windows.Forms.MenuItem();
			this.menuBar4 = new System.Windows.Forms.MenuItem();
			this.menuFullScreen = new System.Windows.Forms.MenuItem();
			this.menuTopMost = new System.Windows.Forms.MenuItem();
			this.menuRepeat = new System.Windows.Forms.MenuItem();
			this.menuConfig = new System.Windows.Forms.MenuItem();
			this.menuBar5 = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.menuBar6 = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.controlPanel = new System.Windows.Forms.Panel();
			this.timeSliderBar = new TimeSliderBar();
			this.videoPanel = new System.Windows.Forms.Panel();
			this.sliderUpdateTimer = new System.Windows.Forms.Timer(this.components);
			this.clipFRTimer = new System.Windows.Forms.Timer(this.components);
			this.controlPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// previousButton
			// 
			this.previousButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.previousButton.Location = new System.Drawing.Point(0, 0);
			this.previousButton.Margin = 6;
			this.previousButton.Name = "previousButton";
			this.previousButton.OverColor = System.Drawing.Color.Gray;
			this.previousButton.Size = new System.Drawing.Size(24, 24);
			this.previousButton.TabIndex = 2;
			this.toolTip.SetToolTip(this.previousButton, "前のクリップ");
			this.previousButton.Type = DVMoe.Forms.PlayerButton.ShapType.Previous;
			this.previousButton.Click += new System.EventHandler(this.menuTrackPrevious_Click);
			this.previousButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// rewindButton
			// 
			this.rewindButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.rewindButton.Location = new System.Drawing.Point(24, 0);
			this.rewindButton.Margin = 6;
			this.rewindButton.Name = "rewindButton";
			this.rewindButton.OverColor = System.Drawing.Color.Gray;
			this.rewindButton.Size = new System.Drawing.Size(24, 24);
			this.rewindButton.TabIndex = 5;
			this.toolTip.SetToolTip(this.rewindButton, "巻き戻し");
			this.rewindButton.Type = DVMoe.Forms.PlayerButton.ShapType.Rewind;
			this.rewindButton.Click += new System.EventHandler(this.menuRewind_Click);
			this.rewindButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// playButton
			// 
			this.playButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.playButton.Location = new System.Drawing.Point(48, 0);
			this.playButton.Margin = 6;
			this.playButton.Name = "playButton";
			this.playButton.OverColor = System.Drawing.Color.Gray;
			this.playButton.Size = new System.Drawing.Size(24, 24);
			this.playButton.TabIndex = 0;
			this.toolTip.SetToolTip(this.playButton, "再生/一時停止");
			this.playButton.Type = DVMoe.Forms.PlayerButton.ShapType.Play;
			this.playButton.Click += new System.EventHandler(this.menuPlay_Click);
			this.playButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// stopButton
			// 
			this.stopButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.stopButton.Location = new System.Drawing.Point(72, 0);
			this.stopButton.Margin = 7;
			this.stopButton.Name = "stopButton";
			this.stopButton.OverColor = System.Drawing.Color.Gray;
			this.stopButton.Size = new System.Drawing.Size(24, 24);
			this.stopButton.TabIndex = 1;
			this.toolTip.SetToolTip(this.stopButton, "停止");
			this.stopButton.Type = DVMoe.Forms.PlayerButton.ShapType.Stop;
			this.stopButton.Click += new System.EventHandler(this.menuStop_Click);
			this.stopButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// stepBackButton
			// 
			this.stepBackButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.stepBackButton.Location = new System.Drawing.Point(96, 0);
			this.stepBackButton.Margin = 6;
			this.stepBackButton.Name = "stepBackButton";
			this.stepBackButton.OverColor = System.Drawing.Color.Gray;
			this.stepBackButton.Size = new System.Drawing.Size(24, 24);
			this.stepBackButton.TabIndex = 7;
			this.toolTip.SetToolTip(this.stepBackButton, "コマ戻し");
			this.stepBackButton.Type = DVMoe.Forms.PlayerButton.ShapType.StepBack;
			this.stepBackButton.Click += new System.EventHandler(this.menuStepBack_Click);
			this.stepBackButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// stepAheadButton
			// 
			this.stepAheadButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.stepAheadButton.Location = new System.Drawing.Point(120, 0);
			this.stepAheadButton.Margin = 6;
			this.stepAheadButton.Name = "stepAheadButton";
			this.stepAheadButton.OverColor = System.Drawing.Color.Gray;
			this.stepAheadButton.Size = new System.Drawing.Size(24, 24);
			this.stepAheadButton.TabIndex = 8;
			this.toolTip.SetToolTip(this.stepAheadButton, "コマ送り");
			this.stepAheadButton.Type = DVMoe.Forms.PlayerButton.ShapType.StepAhead;
			this.stepAheadButton.Click += new System.EventHandler(this.menuStepAhead_Click);
			this.stepAheadButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// slowerButton
			// 
			this.slowerButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.slowerButton.Location = new System.Drawing.Point(144, 0);
			this.slowerButton.Margin = 6;
			this.slowerButton.Name = "slowerButton";
			this.slowerButton.OverColor = System.Drawing.Color.Gray;
			this.slowerButton.Size = new System.Drawing.Size(24, 24);
			this.slowerButton.TabIndex = 9;
			this.toolTip.SetToolTip(this.slowerButton, "半速");
			this.slowerButton.Type = DVMoe.Forms.PlayerButton.ShapType.Slower;
			this.slowerButton.Click += new System.EventHandler(this.menuRateHalf_Click);
			this.slowerButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// fasterButton
			// 
			this.fasterButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.fasterButton.Location = new System.Drawing.Point(168, 0);
			this.fasterButton.Margin = 6;
			this.fasterButton.Name = "fasterButton";
			this.fasterButton.OverColor = System.Drawing.Color.Gray;
			this.fasterButton.Size = new System.Drawing.Size(24, 24);
			this.fasterButton.TabIndex = 10;
			this.toolTip.SetToolTip(this.fasterButton, "倍速");
			this.fasterButton.Type = DVMoe.Forms.PlayerButton.ShapType.Faster;
			this.fasterButton.Click += new System.EventHandler(this.menuRateDouble_Click);
			this.fasterButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// ejectButton
			// 
			this.ejectButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.ejectButton.Location = new System.Drawing.Point(192, 0);
			this.ejectButton.Margin = 6;
			this.ejectButton.Name = "ejectButton";
			this.ejectButton.OverColor = System.Drawing.Color.Gray;
			this.ejectButton.Size = new System.Drawing.Size(24, 24);
			this.ejectButton.TabIndex = 4;
			this.toolTip.SetToolTip(this.ejectButton, "取り出し");
			this.ejectButton.Type = DVMoe.Forms.PlayerButton.ShapType.Eject;
			this.ejectButton.Click += new System.EventHandler(this.menuFileOpen_Click);
			this.ejectButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// nextButton
			// 
			this.nextButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.nextButton.Location = new System.Drawing.Point(324, 0);
			this.nextButton.Margin = 6;
			this.nextButton.Name = "nextButton";
			this.nextButton.OverColor = System.Drawing.Color.Gray;
			this.nextButton.Size = new System.Drawing.Size(24, 24);
			this.nextButton.TabIndex = 3;
			this.toolTip.SetToolTip(this.nextButton, "次のファイル");
			this.nextButton.Type = DVMoe.Forms.PlayerButton.ShapType.Next;
			this.nextButton.Click += new System.EventHandler(this.menuTrackNext_Click);
			this.nextButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// forwardButton
			// 
			this.forwardButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.forwardButton.Location = new System.Drawing.Point(300, 0);
			this.forwardButton.Margin = 6;
			this.forwardButton.Name = "forwardButton";
			this.forwardButton.OverColor = System.Drawing.Color.Gray;
			this.forwardButton.Size = new System.Drawing.Size(24, 24);
			this.forwardButton.TabIndex = 6;
			this.toolTip.SetToolTip(this.forwardButton, "早送り");
			this.forwardButton.Type = DVMoe.Forms.PlayerButton.ShapType.Forward;
			this.forwardButton.Click += new System.EventHandler(this.menuForward_Click);
			this.forwardButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// audioButton
			// 
			this.audioButton.AudioType = DVMoe.Forms.AudioType.Stereo;
			this.audioButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.audioButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.audioButton.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.audioButton.Location = new System.Drawing.Point(280, 0);
			this.audioButton.Margin = 4;
			this.audioButton.Name = "audioButton";
			this.audioButton.Size = new System.Drawing.Size(20, 24);
			this.audioButton.TabIndex = 11;
			this.toolTip.SetToolTip(this.audioButton, "音量バランス");
			this.audioButton.Click += new System.EventHandler(this.audioButton_Click);
			this.audioButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// volumeSliderBar
			// 
			this.volumeSliderBar.Cursor = System.Windows.Forms.Cursors.NoMoveHoriz;
			this.volumeSliderBar.Dock = System.Windows.Forms.DockStyle.Right;
			this.volumeSliderBar.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.volumeSliderBar.Location = new System.Drawing.Point(216, 0);
			this.volumeSliderBar.Margin = 4;
			this.volumeSliderBar.MaxVolume = -5000;
			this.volumeSliderBar.MinVolume = 0;
			this.volumeSliderBar.Name = "volumeSliderBar";
			this.volumeSliderBar.Size = new System.Drawing.Size(64, 24);
			this.volumeSliderBar.TabIndex = 12;
			this.toolTip.SetToolTip(this.volumeSliderBar, "音量");
			this.volumeSliderBar.Volume = -300;
			this.volumeSliderBar.SliderChanged += new DVMoe.Forms.VolumeSliderBar.SliderChangedEventHandler(this.volumeSliderBar_Change);
			this.volumeSliderBar.SliderChanging += new DVMoe.Forms.VolumeSliderBar.SliderChangingEventHandler(this.volumeSliderBar_Change);
			this.volumeSliderBar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuFileOpen,
																						this.menuFileClose,
																						this.menuBar1,
																						this.menuDirectoryOpen,
																						this.menuListEdit,
																						this.menuBar2,
																						this.menuPlay,
																						this.menuStop,
																						this.menuControl,
																						this.menuTrackNext,
																						this.menuTrackPrevious,
																						this.menuBar3,
																						this.menuSize,
																						this.menuRatio,
																						this.menuVolume,
																						this.menuBar4,
																						this.menuFullScreen,
																						this.menuTopMost,
																						this.menuRepeat,
																						this.menuConfig,
																						this.menuBar5,
																						this.menuAbout,
																						this.menuBar6,
																						this.menuExit});
			// 
			// menuFileOpen
			// 
			this.menuFileOpen.Index = 0;
			this.menuFileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuFileOpen.Text = "ファイルを開く(&O)";
			this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
			// 
			// menuFileClose
			// 
			this.menuFileClose.Index = 1;
			this.menuFileClose.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.menuFileClose.Text = "ファイルを閉じる(&C)";
			this.menuFileClose.Click += new System.EventHandler(this.menuFileClose_Click);
			// 
			// menuBar1
			// 
			this.menuBar1.Index = 2;
			this.menuBar1.Text = "-";
			// 
			// menuDirectoryOpen
			// 
			this.menuDirectoryOpen.Index = 3;
			this.menuDirectoryOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.menuDirectoryOpen.Text = "ディレクトリを開く(&D)";
			this.menuDirectoryOpen.Click += new System.EventHandler(this.menuDirectoryOpen_Click);
			// 
			// menuListEdit
			// 
			this.menuListEdit.Index = 4;
			this.menuListEdit.Text = "再生リストを編集(&L)";
			this.menuListEdit.Click += new System.EventHandler(this.menuListEdit_Click);
			// 
			// menuBar2
			// 
			this.menuBar2.Index = 5;
			this.menuBar2.Text = "-";
			// 
			// menuPlay
			// 
			this.menuPlay.Index = 6;
			this.menuPlay.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.menuPlay.Text = "再生/一時停止(&P)";
			this.menuPlay.Click += new System.EventHandler(this.menuPlay_Click);
			// 
			// menuStop
			// 
			this.menuStop.Index = 7;
			this.menuStop.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.menuStop.Text = "停止(&S)";
			this.menuStop.Click += new System.EventHandler(this.menuStop_Click);
			// 
			// menuControl
			// 
			this.menuControl.Index = 8;
			this.menuControl.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuStepAhead,
																						this.menuStepBack,
																						this.menuControlBar1,
																						this.menuRateDouble,
																						this.menuRateNormal,
																						this.menuRateHalf,
																						this.menuControlBar2,
																						this.menuRateIncr,
																						this.menuRateDecr,
																						this.menuControlBar3,
																						this.menuForward,
																						this.menuRewind});
			this.menuControl.Text = "特殊コントロール";
			// 
			// menuStepAhead
			// 
			this.menuStepAhead.Index = 0;
			this.menuStepAhead.Text = "コマ送り\tCtrl+>";
			this.menuStepAhead.Click += new System.EventHandler(this.menuStepAhead_Click);
			// 
			// menuStepBack
			// 
			this.menuStepBack.Index = 1;
			this.menuStepBack.Text = "コマ戻し\tCtrl+<";
			this.menuStepBack.Click += new System.EventHandler(this.menuStepBack_Click);
			// 
			// menuControlBar1
			// 
			this.menuControlBar1.Index = 2;
			this.menuControlBar1.Text = "-";
			// 
			// menuRateDouble
			// 
			this.menuRateDouble.Index = 3;
			this.menuRateDouble.Text = "倍速 200%";
			this.menuRateDouble.Click += new System.EventHandler(this.menuRateDouble_Click);
			// 
			// menuRateNormal
			// 
			this.menuRateNormal.Index = 4;
			this.menuRateNormal.Text = "等速 100%";
			this.menuRateNormal.Click += new System.EventHandler(this.menuRateNormal_Click);
			// 
			// menuRateHalf
			// 
			this.menuRateHalf.Index = 5;
			this.menuRateHalf.Text = "半速 50%";
			this.menuRateHalf.Click += new System.EventHandler(this.menuRateHalf_Click);
			// 
			// menuControlBar2
			// 
			this.menuControlBar2.Index = 6;
			this.menuControlBar2.Text = "-";
			// 
			// menuRateIncr
			// 
			this.menuRateIncr.Index = 7;
			this.menuRateIncr.Text = "増速 +10%\tPageUp";
			this.menuRateIncr.Click += new System.EventHandler(this.menuRateIncr_Click);
			// 
			// menuRateDecr
			// 
			this.menuRateDecr.Index = 8;
			this.menuRateDecr.Text = "減速 -10%\tPageDown";
			this.menuRateDecr.Click += new System.EventHandler(this.menuRateDecr_Click);
			// 
			// menuControlBar3
			// 
			this.menuControlBar3.Index = 9;
			this.menuControlBar3.Text = "-";
			// 
			// menuForward
			// 
			this.menuForward.Index = 10;
			this.menuForward.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF;
			this.menuForward.Text = "早送り(&F)";
			this.menuForward.Click += new System.EventHandler(this.menuForward_Click);
			// 
			// menuRewind
			// 
			this.menuRewind.Index = 11;
			this.menuRewind.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftR;
			this.menuRewind.Text = "巻き戻し(&R)";
			this.menuRewind.Click += new System.EventHandler(this.menuRewind_Click);
			// 
			// menuTrackNext
			// 
			this.menuTrackNext.Index = 9;
			this.menuTrackNext.Text = "次のトラック(&N)\tCtrl+→";
			this.menuTrackNext.Click += new System.EventHandler(this.menuTrackNext_Click);
			// 
			// menuTrackPrevious
			// 
			this.menuTrackPrevious.Index = 10;
			this.menuTrackPrevious.Text = "前のトラック(&P)\tCtrl+←";
			this.menuTrackPrevious.Click += new System.EventHandler(this.menuTrackPrevious_Click);
			// 
			// menuBar3
			// 
			this.menuBar3.Index = 11;
			this.menuBar3.Text = "-";
			// 
			// menuSize
			// 
			this.menuSize.Index = 12;
			this.menuSize.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuSizeDouble,
																					  this.menuSizeFourT,
																					  this.menuSizeNormal,
																					  this.menuSizeThreeQ,
																					  this.menuSizeHalf,
																					  this.menuSizeBar1,
																					  this.menuSizeSet});
			this.menuSize.Text = "拡大/縮小";
			// 
			// menuSizeDouble
			// 
			this.menuSizeDouble.Index = 0;
			this.menuSizeDouble.Text = "200%\tD5";
			this.menuSizeDouble.Click += new System.EventHandler(this.menuSizeDouble_Click);
			// 
			// menuSizeFourT
			// 
			this.menuSizeFourT.Index = 1;
			this.menuSizeFourT.Text = "125%\tD4";
			this.menuSizeFourT.Click += new System.EventHandler(this.menuSizeFourT_Click);
			// 
			// menuSizeNormal
			// 
			this.menuSizeNormal.Index = 2;
			this.menuSizeNormal.Text = "100%\tD3";
			this.menuSizeNormal.Click += new System.EventHandler(this.menuSizeNormal_Click);
			// 
			// menuSizeThreeQ
			// 
			this.menuSizeThreeQ.Index = 3;
			this.menuSizeThreeQ.Text = "75%\tD2";
			this.menuSizeThreeQ.Click += new System.EventHandler(this.menuSizeThreeQ_Click);
			// 
			// menuSizeHalf
			// 
			this.menuSizeHalf.Index = 4;
			this.menuSizeHalf.Text = "50%\tD1";
			this.menuSizeHalf.Click += new System.EventHandler(this.menuSizeHalf_Click);
			// 
			// menuSizeBar1
			// 
			this.menuSizeBar1.Index = 5;
			this.menuSizeBar1.Text = "-";
			// 
			// menuSizeSet
			// 
			this.menuSizeSet.Index = 6;
			this.menuSizeSet.Text = "任意の倍率\tD0";
			this.menuSizeSet.Click += new System.EventHandler(this.menuSizeSet_Click);
			// 
			// menuRatio
			// 
			this.menuRatio.Index = 13;
			this.menuRatio.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuRatioOriginal,
																					   this.menuRatioBar1,
																					   this.menuRatioVCD,
																					   this.menuRatioSVCD,
																					   this.menuRatioDVD,
																					   this.menuRatioDVDb,
																					   this.menuRatioBar2,
																					   this.menuRatioVista,
																					   this.menuRatioScop,
																					   this.menuRatioBar3,
																					   this.menuRatioD2,
																					   this.menuRatioD2b,
																					   this.menuRatioD4,
																					   this.menuRatioD5,
																					   this.menuRatioBar4,
																					   this.menuRatioSet,
																					   this.menuRatioBar5,
																					   this.menuRatioAuto});
			this.menuRatio.Text = "比率補正";
			// 
			// menuRatioOriginal
			// 
			this.menuRatioOriginal.Index = 0;
			this.menuRatioOriginal.Text = "オリジナルサイズ";
			this.menuRatioOriginal.Click += new System.EventHandler(this.menuRatioOriginal_Click);
			// 
			// menuRatioBar1
			// 
			this.menuRatioBar1.Index = 1;
			this.menuRatioBar1.Text = "-";
			// 
			// menuRatioVCD
			// 
			this.menuRatioVCD.Index = 2;
			this.menuRatioVCD.Text = "VCD 320x240 (4:3)";
			this.menuRatioVCD.Click += new System.EventHandler(this.menuRatioVCD_Click);
			// 
			// menuRatioSVCD
			// 
			this.menuRatioSVCD.Index = 3;
			this.menuRatioSVCD.Text = "SVCD 480x360 (4:3)";
			this.menuRatioSVCD.Click += new System.EventHandler(this.menuRatioSVCD_Click);
			// 
			// menuRatioDVD
			// 
			this.menuRatioDVD.Index = 4;
			this.menuRatioDVD.Text = "DVD 640x480 (4:3)";
			this.menuRatioDVD.Click += new System.EventHandler(this.menuRatioDVD_Click);
			// 
			// menuRatioDVDb
			// 
			this.menuRatioDVDb.Index = 5;
			this.menuRatioDVDb.Text = "DVD 852x480 (16:9)";
			this.menuRatioDVDb.Click += new System.EventHandler(this.menuRatioDVDb_Click);
			// 
			// menuRatioBar2
			// 
			this.menuRatioBar2.Index = 6;
			this.menuRatioBar2.Text = "-";
			// 
			// menuRatioVista
			// 
			this.menuRatioVista.Index = 7;
			this.menuRatioVista.Text = "ビスタサイズ 640x360 (1.85:1 or 1.66:1)";
			this.menuRatioVista.Click += new System.EventHandler(this.menuRatioVista_Click);
			// 
			// menuRatioScop
			// 
			this.menuRatioScop.Index = 8;
			this.menuRatioScop.Text = "シネマスコープサイズ 852x360 (2.35:1)";
			this.menuRatioScop.Click += new System.EventHandler(this.menuRatioScop_Click);
			// 
			// menuRatioBar3
			// 
			this.menuRatioBar3.Index = 9;
			this.menuRatioBar3.Text = "-";
			// 
			// menuRatioD2
			// 
			this.menuRatioD2.Index = 10;
			this.menuRatioD2.Text = "D2 640x480 (4:3)";
			this.menuRatioD2.Click += new System.EventHandler(this.menuRatioD2_Click);
			// 
			// menuRatioD2b
			// 
			this.menuRatioD2b.Index = 11;
			this.menuRatioD2b.Text = "D2 852x480 (16:9)";
			this.menuRatioD2b.Click += new System.EventHandler(this.menuRatioD2b_Click);
			// 
			// menuRatioD4
			// 
			this.menuRatioD4.Index = 12;
			this.menuRatioD4.Text = "D4 1280x720 (16:9)";
			this.menuRatioD4.Click += new System.EventHandler(this.menuRatioD4_Click);
			// 
			// menuRatioD5
			// 
			this.menuRatioD5.Index = 13;
			this.menuRatioD5.Text = "D5 1920x1080 (16:9)";
			this.menuRatioD5.Click += new System.EventHandler(this.menuRatioD5_Click);
			// 
			// menuRatioBar4
			// 
			this.menuRatioBar4.Index = 14;
			this.menuRatioBar4.Text = "-";
			// 
			// menuRatioSet
			// 
			this.menuRatioSet.Index = 15;
			this.menuRatioSet.Text = "任意のサイズに固定";
			this.menuRatioSet.Click += new System.EventHandler(this.menuRatioSet_Click);
			// 
			// menuRatioBar5
			// 
			this.menuRatioBar5.Index = 16;
			this.menuRatioBar5.Text = "-";
			// 
			// menuRatioAuto
			// 
			this.menuRatioAuto.Index = 17;
			this.menuRatioAuto.Text = "自動補正";
			this.menuRatioAuto.Click += new System.EventHandler(this.menuRatioAuto_Click);
			// 
			// menuVolume
			// 
			this.menuVolume.Index = 14;
			this.menuVolume.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuVolumeMute,
																						this.menuVolumeBar1,
																						this.menuVolumeL,
																						this.menuVolumeR,
																						this.menuVolumeBar2,
																						this.menuVolumeUp,
																						this.menuVolumeDown});
			this.menuVolume.Text = "音声出力";
			// 
			// menuVolumeMute
			// 
			this.menuVolumeMute.Index = 0;
			this.menuVolumeMute.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			this.menuVolumeMute.Text = "ミュート(&M)";
			this.menuVolumeMute.Click += new System.EventHandler(this.menuVolumeMute_Click);
			// 
			// menuVolumeBar1
			// 
			this.menuVolumeBar1.Index = 1;
			this.menuVolumeBar1.Text = "-";
			// 
			// menuVolumeL
			// 
			this.menuVolumeL.Index = 2;
			this.menuVolumeL.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.menuVolumeL.Text = "&L only";
			this.menuVolumeL.Click += new System.EventHandler(this.menuVolumeL_Click);
			// 
			// menuVolumeR
			// 
			this.menuVolumeR.Index = 3;
			this.menuVolumeR.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.menuVolumeR.Text = "&R only";
			this.menuVolumeR.Click += new System.EventHandler(this.menuVolumeR_Click);
			// 
			// menuVolumeBar2
			// 
			this.menuVolumeBar2.Index = 4;
			this.menuVolumeBar2.Text = "-";
			// 
			// menuVolumeUp
			// 
			this.menuVolumeUp.Index = 5;
			this.menuVolumeUp.Text = "上げる +3dB\tCtrl+↑";
			this.menuVolumeUp.Click += new System.EventHandler(this.menuVolumeUp_Click);
			// 
			// menuVolumeDown
			// 
			this.menuVolumeDown.Index = 6;
			this.menuVolumeDown.Text = "下げる -3dB\tCtrl+↓";
			this.menuVolumeDown.Click += new System.EventHandler(this.menuVolumeDown_Click);
			// 
			// menuBar4
			// 
			this.menuBar4.Index = 15;
			this.menuBar4.Text = "-";
			// 
			// menuFullScreen
			// 
			this.menuFullScreen.Index = 16;
			this.menuFullScreen.Text = "フルスクリーン表示(&F)\tAlt+Enter";
			this.menuFullScreen.Click += new System.EventHandler(this.menuFullScreen_Click);
			// 
			// menuTopMost
			// 
			this.menuTopMost.Index = 17;
			this.menuTopMost.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
			this.menuTopMost.Text = "常に手前に表示(&T)";
			this.menuTopMost.Click += new System.EventHandler(this.menuTopMost_Click);
			// 
			// menuRepeat
			// 
			this.menuRepeat.Index = 18;
			this.menuRepeat.Text = "リピート再生(&R)";
			this.menuRepeat.Click += new System.EventHandler(this.menuRepeat_Click);
			// 
			// menuConfig
			// 
			this.menuConfig.Index = 19;
			this.menuConfig.Text = "設定";
			this.menuConfig.Click += new System.EventHandler(this.menuConfig_Click);
			// 
			// menuBar5
			// 
			this.menuBar5.Index = 20;
			this.menuBar5.Text = "-";
			// 
			// menuAbout
			// 
			this.menuAbout.Index = 21;
			this.menuAbout.Text = "&About ";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// menuBar6
			// 
			this.menuBar6.Index = 22;
			this.menuBar6.Text = "-";
			// 
			// menuExit
			// 
			this.menuExit.Index = 23;
			this.menuExit.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this.menuExit.Text = "終了(&X)";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// controlPanel
			// 
			this.controlPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.volumeSliderBar,
																						this.audioButton,
																						this.forwardButton,
																						this.nextButton,
																						this.ejectButton,
																						this.fasterButton,
																						this.slowerButton,
																						this.stepAheadButton,
																						this.stepBackButton,
																						this.stopButton,
																						this.playButton,
																						this.rewindButton,
																						this.previousButton});
			this.controlPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.controlPanel.Location = new System.Drawing.Point(0, 190);
			this.controlPanel.Name = "controlPanel";
			this.controlPanel.Size = new System.Drawing.Size(348, 24);
			this.controlPanel.TabIndex = 2;
			this.controlPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.controlPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.controlPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			// 
			// timeSliderBar
			// 
			this.timeSliderBar.Cursor = System.Windows.Forms.Cursors.NoMoveHoriz;
			this.timeSliderBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.timeSliderBar.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.timeSliderBar.Location = new System.Drawing.Point(0, 180);
			this.timeSliderBar.MaxTime = 0;
			this.timeSliderBar.MinTime = 0;
			this.timeSliderBar.Name = "timeSliderBar";
			this.timeSliderBar.Size = new System.Drawing.Size(348, 10);
			this.timeSliderBar.TabIndex = 3;
			this.timeSliderBar.TextColor = System.Drawing.Color.White;
			this.timeSliderBar.Time = 0;
			this.timeSliderBar.SliderChange += new DVMoe.Forms.TimeSliderBar.SliderChangingEventHandler(this.timeSliderBar_SliderChange);
			this.timeSliderBar.SliderChanged += new DVMoe.Forms.TimeSliderBar.SliderChangedEventHandler(this.timeSliderBar_SliderChanged);
			this.timeSliderBar.SliderChanging += new DVMoe.Forms.TimeSliderBar.SliderChangingEventHandler(this.timeSliderBar_SliderChanging);
			this.timeSliderBar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// videoPanel
			// 
			this.videoPanel.BackColor = System.Drawing.Color.Black;
			this.videoPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("videoPanel.BackgroundImage")));
			this.videoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.videoPanel.Location = new System.Drawing.Point(0, 0);
			this.videoPanel.Name = "videoPanel";
			this.videoPanel.Size = new System.Drawing.Size(348, 180);
			this.videoPanel.TabIndex = 4;
			this.videoPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.videoPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.videoPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			// 
			// sliderUpdateTimer
			// 
			this.sliderUpdateTimer.Tick += new System.EventHandler(this.sliderUpdateTimer_Tick);
			// 
			// clipFRTimer
			// 
			this.clipFRTimer.Interval = 1000;
			this.clipFRTimer.Tick += new System.EventHandler(this.clipFRTimer_Tick);
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(348, 214);
			this.ContextMenu = this.contextMenu;
			this.Controls.Add(this.videoPanel);
			this.Controls.Add(this.timeSliderBar);
			this.Controls.Add(this.controlPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.Text = "DVMoe";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
			this.controlPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			try {
				// Any exception that escapes the message loop ends the program after its message is
				// shown.
				Application.Run(new MainForm(args));
			} catch(Exception ex) {
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/* イベントハンドラ ------------------------------------------------------ */
		/* Window event handler */
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// スプラッシュウィンドウ
			SplashWindow splash = new SplashWindow();
			// The splash stays up while settings, colours and the window size are applied, and is
			// closed at the end of this method.
			splash.Show();

			// タスクトレイアイコン再表示用初期化
			notifyIcon = new NotifyIcon();
			// The tray icon shares the form's context menu. With ShowInTaskbar false, it is the
			// way back to a window hidden by Emergency.
			notifyIcon.ContextMenu = contextMenu;
			notifyIcon.Icon = Icon;
			notifyIcon.Visible = true;
			// A single click only activates a normal window. A double-click, handled separately,
			// makes it visible again.
			notifyIcon.Click += new EventHandler(notifyIcon_Click);
			notifyIcon.DoubleClick += new EventHandler(notifyIcon_DoubleClick);

			// ContextMenu の更新
			menuAbout.Text += Application.ProductName + "...";

			// ビデオの表示範囲を取得
			screen = Screen.GetWorkingArea(this);

			// コンフィグ情報ロード
			appConfig = new AppConfig("DVMoe");
			// A false result means no saved settings, so defaults are applied and the designer's
			// location is kept.
			if(appConfig.LoadAppConfig()) {
				Point point = new Point();

				// ウィンドウの位置を前回の場所に設定
				if(appConfig.FormLocation.X < 0) {
					// The saved position is clamped into the working area. For example, with
					// screen.Right 1280, Width 348 and a saved X of 1000, 1000+348 exceeds 1280,
					// so X becomes 932. A negative X becomes 0.
					point.X = 0;
				} else if(appConfig.FormLocation.X + Width > screen.Right) {
					point.X = screen.Right - Width;
				} else {
					point.X = appConfig.FormLocation.X;
				}
				// Y is clamped the same way against screen.Bottom and Height.
				if(appConfig.FormLocation.Y < 0) {
					point.Y = 0;
				} else if(appConfig.FormLocation.Y + Height > screen.Bottom) {
					point.Y = screen.Bottom - Height;
				} else {
					point.Y = appConfig.FormLocation.Y;
				}
				Location = point;
			} else {
				appConfig.SetDefaultConfig();
			}
			// Both branches end here, so defaults and loaded values go through the same
			// assignments.
			TopMost = appConfig.IsTopMost;
			isRepeat = appConfig.IsRepeat;
			isRatioAuto = appConfig.IsRatioAuto;
			timeSliderBar.Visible = appConfig.IsSliderPanel;
			controlPanel.Visible = appConfig.IsControlPanel;
			audioType = appConfig.AudioType;
			// The field and the slider are set together so the slider shows the stored level
			// before any clip plays.
			audioVolume = volumeSliderBar.Volume = appConfig.AudioVolume;
			audioBalance = appConfig.AudioBalance;
			magnification = appConfig.Magnification;
			permissible = appConfig.Permissible;

			// ボタンの色を設定
			BackColor = Color.FromArgb(appConfig.ButtonBackColor);
			ForeColor = Color.FromArgb(appConfig.ButtonForeColor);
			// The eleven PlayerButtons share one hover colour. MainForm_Closing and
			// menuConfig_Click read it back from playButton alone.
			nextButton.OverColor
				=  forwardButton.OverColor
				=  ejectButton.OverColor
				=  fasterButton.OverColor
				=  slowerButton.OverColor
				=  stepAheadButton.OverColor
				=  stepBackButton.OverColor
				=  stopButton.OverColor
				=  playButton.OverColor
				=  rewindButton.OverColor
				=  previousButton.OverColor
				=  Color.FromArgb(appConfig.ButtonOverColor);
			timeSliderBar.BackColor = Color.FromArgb(appConfig.SliderBackColor);
			timeSliderBar.ForeColor = Color.FromArgb(appConfig.SliderForeColor);
			timeSliderBar.TextColor = Color.FromArgb(appConfig.SliderTextColor);

			// メニューを設定に合わせて更新
			UpdateContextMenu();		// コンテキストメニュー 参照更新
			// The button states copy menu Enabled flags, so the menus must be updated before
			// UpdateControlPanel runs.
			UpdatePlaybackMenu();		// そのほかが参照できないものを更新
			UpdateControlPanel();

			// プレイヤー画面を初期化
			InitPlayerWindow();

			// スプラッシュウィンドウ終了
			splash.Close();
			splash.Dispose();

			// パラメータにファイルが指定されていれば再生リスト作成
			if(fileManager.Count > 0)
				menuPlay_Click(null, null);
		}

		/// <summary>
		/// Only copies the live state into appConfig. Writing it out happens in menuExit_Click
		/// after Close has raised this event.
		/// </summary>
		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// 保存する設定を更新
			appConfig.IsTopMost			= TopMost;
			appConfig.IsRepeat			= isRepeat;
			appConfig.IsRatioAuto		= isRatioAuto;
			appConfig.IsSliderPanel		= timeSliderBar.Visible;
			appConfig.IsControlPanel	= controlPanel.Visible;
			appConfig.FormLocation		= Location;
			appConfig.ButtonBackColor	= BackColor.ToArgb();
			appConfig.ButtonForeColor	= ForeColor.ToArgb();
			// playButton stands for all eleven buttons, since they are always given the same hover
			// colour.
			appConfig.ButtonOverColor	= playButton.OverColor.ToArgb();
			appConfig.SliderBackColor	= timeSliderBar.BackColor.ToArgb();
			appConfig.SliderForeColor	= timeSliderBar.ForeColor.ToArgb();
			appConfig.SliderTextColor	= timeSliderBar.TextColor.ToArgb();
			appConfig.AudioType			= audioType;
			appConfig.AudioVolume		= audioVolume;
			appConfig.AudioBalance		= audioBalance;
			appConfig.Magnification		= magnification;
			appConfig.Permissible		= permissible;
		}

		/* Playback private function */
		private bool GetInterfaces()
		{
			bool		retValue = false;
			Type		comType	 = null;
			object		comObj	 = null;

			FileInfo	file = null;

			try {
				// FilterGraph のオブジェクトを取得し、IGraphBuilder インターフェイスを取得
				comType	= Type.GetTypeFromCLSID(Clsid.FilterGraph);
				// The NotSupportedException thrown in the else branch is caught below while file
				// is still null, so the dialog shows that exception's own text.
				if(comType != null) {
					// comObj is cleared right after the cast so that the finally block does not
					// release the object graphBuilder now holds.
					comObj		= Activator.CreateInstance(comType);
					graphBuilder = (IGraphBuilder) comObj;
					comObj		= null;

					// ファイル名を取得し、ファイル再生に必要なフィルタの取得、RenderFile メソッドの呼び出し、ファイルを再生
					file = fileManager[trackIndex];
					// NotifyIcon rejects tooltip text of 64 characters or more, so longer names
					// leave the previous tooltip.
					if(file.Name.Length < 64)
						notifyIcon.Text = file.Name;
					// RenderFile builds the whole decoding chain for the file. A negative HRESULT
					// becomes an exception, so the catch reports the file as unsupported.
					int hr = graphBuilder.RenderFile(file.FullName, null);
					if(hr < 0) Marshal.ThrowExceptionForHR(hr);

					// 残りのインターフェイスを取得
					mediaCtrl	= (IMediaControl)	graphBuilder;
					// The hard casts throw if an interface is missing. The three 'as' casts below
					// leave null instead, which CheckClipType interprets.
					mediaEvt	= (IMediaEventEx)	graphBuilder;
					mediaSeek	= (IMediaSeeking)	graphBuilder;
					mediaPos	= (IMediaPosition)	graphBuilder;
					videoWin	= graphBuilder as IVideoWindow;
					basicVideo	= graphBuilder as IBasicVideo2;
					basicAudio	= graphBuilder as IBasicAudio;

					// インターフェイス取得成功
					retValue	= true;
				} else
					throw new NotSupportedException("DirectX 8.1 以上をインストールしてください。");
			// 映像・音声ファイルではない，もしくは例外発生
			} catch(Exception ex) {
				// If CLSID lookup fails before any file is chosen, file is still null here, and the
				// exception's own message is shown instead.
				MessageBox.Show(this, (file == null ? ex.Message : file.Name + " はサポートされていません。"), "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

				// graphBuilder may still be set at this point. PlayClip returns false, and
				// menuPlay_Click then calls menuFileClose_Click, which releases it through
				// CloseInterfaces.
				retValue = false;
			}
			finally {
				// 作成した不揮発性メモリを解放
				if(comObj != null) {
					Marshal.ReleaseComObject(comObj);
					comObj = null;
				}
			}

			return retValue;
		}

		/// <summary>
		/// Tears the graph down in order: stop it, stop event posting, hide and unparent the video
		/// window, drop the interface references, then release the graph. Every step checks for
		/// null, so calling it with no graph only sets playState. If a call throws, the message box
		/// appears and playState stays Stopped rather than Init.
		/// </summary>
		private void CloseInterfaces()
		{
			try {
				// 停止する
				if(mediaCtrl != null) {
					mediaCtrl.StopWhenReady();
					mediaCtrl = null;
				}
				playState = PlayState.Stopped;

				// イベント通知を解除
				if(mediaEvt != null) {
					// A zero window handle stops the graph from posting WM_GRAPHNOTIFY to this
					// form.
					mediaEvt.SetNotifyWindow(IntPtr.Zero, WM_GRAPHNOTIFY, IntPtr.Zero);
					mediaEvt = null;
				}

				// ビデオ レンダリングを解除
				if(videoWin != null) {
					// The window is hidden before its owner is cleared, so it does not reappear as
					// a top-level window while the graph is released.
					videoWin.put_Visible(0);
					videoWin.put_Owner(IntPtr.Zero);
					videoWin = null;
				}

				// ポインタを解除
				mediaSeek	= null;
				mediaPos	= null;
				basicVideo	= null;
				videoStep	= null;
				basicAudio	= null;

				// インターフェースを解除
				if(graphBuilder != null) {
					Marshal.ReleaseComObject(graphBuilder);
					graphBuilder = null;
				}
				playState = PlayState.Init;
			} catch(Exception) {
				MessageBox.Show(this, "コーデックの初期化に失敗しました。", "もうだめぽ", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// CanStep(0, null) returning 0 (S_OK) means single-frame stepping is supported. Otherwise
		/// videoStep is cleared, so the step menu items and ClipFrameStep treat stepping as
		/// unavailable.
		/// </summary>
		private bool GetFrameStepInterface()
		{
			bool retValue = false;

			// コマ送り/戻し用インターフェイスを取得し，使用可能か確認
			videoStep = graphBuilder as IVideoFrameStep;
			if(videoStep != null) {
				if(videoStep.CanStep(0, null) == 0) {
					retValue = true;
				} else {
					videoStep = null;
				}
			}

			return retValue;
		}

		/* Playback control function */
		private bool PlayClip()
		{
			bool retValue = false;

			// False is returned for an unreadable file, for a graph with neither audio nor video,
			// or for any exception. menuPlay_Click then closes the whole playlist.
			try {
				// 前の再生中のクリップを破棄
				CloseInterfaces();

				// フィルタグラフを構築する
				if(GetInterfaces()) {
					// クリップタイプを取得
					CheckClipType();

					// ビデオファイル再生準備
					if(clipType != ClipType.None) {
						// クリップ終了イベント受け取りのための準備
						int hr = mediaEvt.SetNotifyWindow(Handle, WM_GRAPHNOTIFY, IntPtr.Zero);

						// 映像ストリームの設定
						if(clipType == ClipType.AudioVideo || clipType == ClipType.VideoOnly) {
							// 映像サイズを取得し、必要ならば拡大/縮小
							SetVideoWindow();

							// コマ送り/戻し操作用のインターフェイスを取得
							GetFrameStepInterface();

							// ビデオ再生ウィンドウの設定
							videoWin.put_Owner(Handle);
							// The window style is set after put_Owner and SetVideoWindow, so the
							// renderer becomes a clipped child window of the form.
							videoWin.put_WindowStyle(WS_CHILD | WS_CLIPSIBLINGS | WS_CLIPCHILDREN);
							// The renderer's window messages are forwarded to videoPanel, so its
							// mouse handlers still drag the window while the cursor is over the
							// video.
							videoWin.put_MessageDrain(videoPanel.Handle);
							// isFullScreen survives CloseInterfaces. A clip that starts while it
							// is true finds the new window not in full-screen mode, so
							// ToggleFullScreen switches it on.
							if(isFullScreen) ToggleFullScreen();

							// 音声設定
							AudioSelect();
						} else {
							// プレイヤのサイズを初期化
							InitPlayerWindow();
						}

						// タイムスライダの場所を修正
						SetTimeSliderBar();
						// A zero duration, as returned when no position interface exists, leaves
						// the slider timer off.
						if(timeSliderBar.MaxTime > 0) sliderUpdateTimer.Enabled = true;

						// ビデオ再生
						hr = mediaCtrl.Run();
						// playState becomes Running only for a non-negative HRESULT. Otherwise it
						// stays Init, which CloseInterfaces set at the start.
						if(hr >= 0) playState = PlayState.Running;

						// ウィンドウが背面に残る対策
						this.Refresh();
						// True is returned even when Run failed. Only exceptions and clips with no
						// audio or video count as failure.
						retValue = true;
					}
				}
			}
			// 例外発生
			catch(Exception) {
				retValue = false;

				MessageBox.Show(this, "再生することができませんでした。\nファイルが破損している可能性があります。", 
					"Play Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return retValue;
		}

		private void CheckClipType()
		{
			// Classification: a basicAudio interface means audio, and a successful get_Visible on
			// the video window means a video renderer is connected. For example, an audio-only
			// file gives basicAudio but a failing get_Visible, so it ends as AudioOnly.
			clipType = ClipType.None;

			if(basicAudio != null) {
				clipType = ClipType.AudioOnly;
			}
			if(videoWin != null || basicVideo != null) {
				int hr;
				// Only the return code matters here. The out value, the window's visibility, is
				// discarded.
				if(videoWin.get_Visible(out hr) >= 0) {
					if(basicAudio != null) {
						clipType = ClipType.AudioVideo;
					} else {
						clipType = ClipType.VideoOnly;
					}
				}
			}
		}

		/* Playback view function */
		private bool SetVideoWindow()
		{
			// Reads the native size and optionally corrects it, then hands it to the overload that
			// applies magnification. For example, 720x480 with isRatioAuto becomes 640x480 before
			// scaling. Without a video interface nothing changes and false is returned.
			if(basicVideo != null) {
				// ビデオサイズを取得
				int width, height;
				basicVideo.GetVideoSize(out width, out height);

				// 比率補正
				Size size;
				if(isRatioAuto)
					size = RatioCorrection(width, height);
				else {
					// ビデオサイズを小さくしてもＯＫ
					size = new Size(width, height);
				}

				return SetVideoWindow(size);
			}

			return false;
		}

		/// <summary>
		/// Records size as videoSize, scales it by magnification, forces it between a 160-pixel
		/// minimum width and the working area, adds the heights of the visible panels and resizes
		/// the form. Magnified sizes are truncated: for example, 352x240 at 1.25 becomes 440x300.
		/// </summary>
		private bool SetVideoWindow(Size size)
		{
			if(basicVideo != null) {
				// サイズを保存
				videoSize = size;
				
				// 拡大/縮小
				size.Width  = (int)(size.Width  * magnification);
				size.Height = (int)(size.Height * magnification);

				// ビデオサイズを修正
				int temp;
				// The height is recomputed before Width is overwritten, so it uses the old width.
				// For example, 200x80 at 0.5 is 100x40; Height becomes 40*160/100 = 64 and Width
				// 160.
				if(size.Width < 160 || size.Height < 90) {
					// 最もサイズが小さいソフトが TMPGEnc専用の ちびじいぷれす であるため，幅 = 160 で固定
					size.Height	= size.Height * 160 / size.Width;
					size.Width	= 160;

					MessageBox.Show("ビデオサイズが小さすぎるため " + size.Width + " x " + size.Height 
						+ " に修正されました。", "Video Size Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				} else if(size.Width > screen.Width 
					|| size.Height > screen.Height - timeSliderBar.Height - controlPanel.Height) {

					// The limit subtracts both panel heights whether or not they are visible. For
					// example, a 1920x1080 video on a 1280x1000 working area with 10 px and 24 px
					// panels (limit 966) becomes 1280x720.
					size.Height = size.Height * screen.Width / size.Width;
					size.Width	= screen.Width;

					if(size.Height> screen.Height - timeSliderBar.Height - controlPanel.Height) {
						// A second pass runs if the height still exceeds the limit. For example,
						// 1280x1024 against 966 gives temp = (int)(1280*966/1024.0) = 1207, then
						// Height = 1024*1207/1280 = 965 and Width = 1207.
						temp = (int)(size.Width * (
							(screen.Height - timeSliderBar.Height - controlPanel.Height) / (double)size.Height));
						size.Height = size.Height * temp / size.Width;
						size.Width = temp;
					}

					MessageBox.Show(this, "ビデオサイズがスクリーンサイズを超えているため " + size.Width + " x " + size.Height 
						+ " に修正されました。", "Video Size Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				// ウィンドウの表示位置を取得
				if(timeSliderBar.Visible) size.Height += timeSliderBar.Height;
				if(controlPanel.Visible)  size.Height += controlPanel.Height;
				// Setting ClientSize re-lays out the docked panels. ResizeVideoWindow, called
				// next, therefore reads videoPanel's new client rectangle.
				ClientSize = size;

				// ビデオ レンダリング サイズを調節
				ResizeVideoWindow();

				return true;
			}

			return false;
		}

		/// <summary>
		/// SetWindowPosition takes left, top, width and height. Right and Bottom serve as width and
		/// height because a client rectangle always starts at (0,0).
		/// </summary>
		private void ResizeVideoWindow()
		{
			if(videoWin != null)
				videoWin.SetWindowPosition(videoPanel.ClientRectangle.X, videoPanel.ClientRectangle.Y, 
					videoPanel.ClientRectangle.Right, videoPanel.ClientRectangle.Bottom);
		}

		/// <summary>
		/// Only the width is corrected. For example, with permissible 4, a 716-wide clip gives min
		/// 712 and max 720; 352 is not in range but 720 is, so 716x480 becomes 640x480. A 352x240
		/// clip becomes 320x240, and other widths pass through. With permissible 0, only exact
		/// widths match.
		/// </summary>
		private Size RatioCorrection(int width, int height)
		{
			int min = width  - permissible;								// 許容範囲の下限
			int max = width  + permissible;								// 許容範囲の上限
			
			if(min <= 352 && 352 <= max) {								// 許容範囲に "352 = CIF 幅" が存在するか
				width = 320;											// CIF 幅は 320 に補正
			} else if(min <= 720 && 720 <= max) {						// 許容範囲に "720 = D1/DVD 幅" が存在するか
				width = 640;											// D1/DVD 幅は 640 に補正
			}															// CIF, D1/DVD のサイズを 2^n 系に補正

			// とりあえず，CIF, D1/DVD 以外のサイズには対応しない．
			return new Size(width, height);
		}

		/// <summary>
		/// Acts only for video clips that have a window. get_FullScreenMode reports 0 when
		/// windowed, and -1 (true) is sent to enter full screen. isFullScreen changes only when
		/// put_FullScreenMode returns success.
		/// </summary>
		private void ToggleFullScreen()
		{
			if(clipType == ClipType.AudioVideo || clipType == ClipType.VideoOnly) {
				if(videoWin != null) {
					int i, hr = videoWin.get_FullScreenMode(out i);

					if(i == 0) {
						i = -1;
						// While full screen, the renderer's messages are forwarded to the form,
						// whose key handler still toggles back on Enter.
						hr = videoWin.put_MessageDrain(Handle);					// メッセージは この Form で受け取る
						hr = videoWin.put_FullScreenMode(i);
						if(hr >= 0)
							isFullScreen = true;
					} else {
						i = 0;
						hr = videoWin.put_FullScreenMode(i);
						hr = videoWin.put_MessageDrain(videoPanel.Handle);		// メッセージは この Panel で受け取る
						if(hr >= 0)
							isFullScreen = false;
						BringToFront();											// ウィンドウが背面に残る対策
						this.Refresh();
					}
				}
			}
		}

		/// <summary>
		/// Restores the idle layout: a 348x180 video area as in the designer, plus the heights of
		/// the visible panels, giving 348x214 with both shown. The background image is reloaded
		/// because menuPlay_Click clears it before playing.
		/// </summary>
		private void InitPlayerWindow()
		{
			Size size = new Size(348, 180);

			// ビデオ再生ウィンドウ背景が初期化されていなければ，復元する．
			if(videoPanel.BackgroundImage == null) {
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
				videoPanel.BackgroundImage = (System.Drawing.Image)(resources.GetObject("videoPanel.BackgroundImage"));
			}

			// ウィンドウの表示位置を取得
			if(timeSliderBar.Visible) size.Height += timeSliderBar.Height;
			if(controlPanel.Visible)  size.Height += controlPanel.Height;
			ClientSize = size;
		}

		/* sliderUpdateTimer function */
		private void SetTimeSliderBar()
		{
			// Duration is in seconds. A clip over 1280 s is polled every 1000 ms, one over 640 s
			// every 500 ms, and shorter clips every 200 ms. For example, a 30-minute clip (1800 s)
			// gets 1000 ms.
			double time;

			// 再生時間を取得
			if(mediaPos != null)
				mediaPos.get_Duration(out time);
			else
				time = 0;

			// 再生時間をタイムレンジに設定する．
			timeSliderBar.MaxTime = time;

			// タイムスライダバー移動タイミングは再生時間依存
			if(time > 1280) {
				sliderUpdateTimer.Interval = 1000;
			} else if(time > 640) {
				sliderUpdateTimer.Interval = 500;
			} else { 
				sliderUpdateTimer.Interval = 200;
			}
		}

		/* Panic function */
		private void Emergency()
		{
			// Pauses through menuPlay_Click only when running, then hides the window. With no
			// taskbar button, the tray icon's double-click brings it back.
			if(playState == PlayState.Running) menuPlay_Click(null, null);
			Visible = false;
		}

		/* Playback control function : Frame by Frame */
		private void ClipFrameStep(int step)
		{
			// コマ送り/戻しを実行．動画を再生中は一時停止に切り替える．
			if(videoStep != null && mediaCtrl != null) {
				// The graph is paused before stepping, and the play button shows Play so that the
				// next press resumes.
				if (playState != PlayState.Paused) {
					mediaCtrl.Pause();
					playState = PlayState.Paused;
					playButton.Type = PlayerButton.ShapType.Play;
				}

				// コマ送り / 戻し を実行．IVideoFrameStep は先へしか進めない (コマ数は DWORD) ため，
				// コマ戻しはその数のフレーム時間だけ位置を戻す．
				if(step > 0) {
					// The only forward step used is Step(1, null), one frame.
					videoStep.Step(step, null);
				} else {
					double frameTime;
					basicVideo.get_AvgTimePerFrame(out frameTime);
					// For example, a 29.97 fps clip has AvgTimePerFrame of about 0.0334 s, so one
					// step back subtracts 0.0334 s. ModifyClipTime clamps the result at 0 and
					// moves the slider.
					ModifyClipTime(step * frameTime);
				}
			}
		}

		/* Player control fanction */
		private void SetClipTime(double newClipTime)
		{
			// No clamping is done. The caller is the slider, whose range is already 0 to the
			// duration.
			if(mediaPos != null)
				mediaPos.put_CurrentPosition(newClipTime);
		}

		/// <summary>
		/// The HRESULTs are summed, so any failure keeps hr negative. Clamping at either end forces
		/// hr to -1, so the caller learns that the clip edge was reached. For example, at 95 s of
		/// 100 s, +10 gives 105, which is clamped to 100 and returns false; clipFRTimer_Tick then
		/// ends fast-forward.
		/// </summary>
		private bool ModifyClipTime(double timeAdjust)
		{
			int hr = 0;

			// 現在設定されている時間からタイム オフセットだけ移動させる．
			if(mediaPos != null) {
				double clipTime, duration;
				hr += mediaPos.get_CurrentPosition(out clipTime);
				hr += mediaPos.get_Duration(out duration);

				// 移動先設定値を調節
				if(hr >= 0) {				
					clipTime += timeAdjust;
					if(clipTime < 0) {
						clipTime = 0;
						hr = -1;
					} else if(clipTime > duration) {
						clipTime = duration;
						hr = -1;
					}

					// 再設定実行
					hr += mediaPos.put_CurrentPosition(clipTime);

					// タイムスライダ 移動実行
					timeSliderBar.Time = clipTime;
				}
			}

			// 移動可能な場合は true
			return (hr >= 0);
		}

		/* Player control fanction : Playback speed */
		private double SetClipRate(double newRate)
		{
			// Returns the rate the graph reports after the change, or 1.0 when no clip is loaded.
			double curRate = 1.0d;

			// 再生速度を設定
			if(mediaPos != null) {
				mediaPos.put_Rate(newRate);
				mediaPos.get_Rate(out curRate);
			}

			return curRate;
		}

		private double ModifyClipRate(double rateAdjust)
		{
			// Without a graph, 1.0 is returned. For example, two PageUp presses from normal speed
			// give 1.2, which UpdateRateMenu shows as x1.20.
			double curRate = 1.0d;

			// 現在設定されている再生速度からオフセットだけ移動させる．
			if(mediaPos != null) {
				int hr = mediaPos.get_Rate(out curRate);

				// 速度を再設定
				if(hr >= 0) {
					// Steps of plus or minus 0.1 accumulate here. The rate is read back after it is
					// set, so a rate the graph refuses is never shown.
					curRate += rateAdjust;
					mediaPos.put_Rate(curRate);
					mediaPos.get_Rate(out curRate);
				}
			}
			
			// いまの再生速度を返す．
			return curRate;
		}

		/* Playback audio function */
		private void SetClipVolume(int newVolume)
		{
			// Does nothing without a graph. The value is in hundredths of a decibel, where -10000
			// is silence and 0 is full volume.
			if(graphBuilder != null && basicAudio != null) {
				basicAudio.put_Volume(newVolume);
			}
		}

		/// <summary>
		/// The range is -10000 (left only) to 10000 (right only), with 0 centred.
		/// </summary>
		private void SetClipBalance(int newBalance)
		{
			if(graphBuilder != null && basicAudio != null) {
				basicAudio.put_Balance(newBalance);
			}
		}
		       
		/// <summary>
		/// Only the values sent to the graph differ between modes. audioVolume and audioBalance are
		/// never changed here, so switching back to Stereo restores them.
		/// </summary>
		private void AudioSelect()
		{
			switch (audioType) {
				case AudioType.Stereo:
					SetClipVolume(audioVolume);
					SetClipBalance(audioBalance);
					break;
				case AudioType.Mute:
					SetClipVolume(-10000);
					SetClipBalance(audioBalance);
					break;
				case AudioType.LOnly:
					SetClipVolume(audioVolume);
					SetClipBalance(-10000);
					break;
				case AudioType.ROnly:
					SetClipVolume(audioVolume);
					SetClipBalance(10000);
					break;
			}
		}

		/* Messege control function : Graph */
		protected override void WndProc(ref Message m)
		{
			// メッセージ内容で場合分け
			if(m.Msg == WM_GRAPHNOTIFY) {
				// A notification posted before CloseInterfaces detached the window can still
				// arrive once mediaEvt is null, so the event queue is read only when it exists.
				if(mediaEvt != null) OnGraphNotify();
			}

			// それ以外は コントロールのデフォルト メッセージ プロシージャに任せる．
			else {
				// WM_GRAPHNOTIFY is handled entirely here and never reaches the base procedure.
				base.WndProc(ref m);
			}
		}

		private void OnGraphNotify()
		{
			int param1, param2;

			// すべてのイベント情報を取得して順次処理．すべてのイベント が無くなるまで繰り返す．
			int hr = 0;
			// Drain the event queue. GetEvent with a zero timeout returns a failure code once the
			// queue is empty, and that ends the loop. Each event's parameters are freed before the
			// next event is fetched. The loop also ends when the end of a clip has closed the graph
			// because the next track could not be played.
			while (hr == 0 && mediaEvt != null) {
				DsEvCode code;
				hr = mediaEvt.GetEvent(out code, out param1, out param2, 0);
				// A failed GetEvent returned no event, so there are no parameters to free.
				if(hr < 0) return;

				// Free event parameters to prevent memory leaks associated with
				// event parameter data.  While this application is not interested
				// in the received events, applications should always process them.
				hr = mediaEvt.FreeEventParams(code, param1, param2);

				// イベントが EC_COMPLETE の場合
				if (code == DsEvCode.Complete) OnClipCompleted();
			}
		}

		/// <summary>
		/// With several files, menuTrackNext_Click advances, wraps when isRepeat is set, or stops
		/// on the last track. For example, with 3 files, trackIndex 2 and repeat off, playback
		/// stops and the last track stays loaded at its start.
		/// </summary>
		private void OnClipCompleted()
		{
			// 複数ファイル再生中の場合
			if(fileManager.Count > 1) {
				// 次のクリップを再生
				menuTrackNext_Click(null, null);

			// 単一ファイル再生中の場合
			} else {
				// 単一ファイル：リピートが有効のとき，ファイルの冒頭までシークしてポーズ
				if(isRepeat) {
					if(mediaCtrl != null && mediaSeek != null) {
						// BasicVideo が正常に設定されていないと，この処理で正常終了イベントが大量発生・・・
						DsOptInt64	timeChunk = new DsOptInt64(0);
						// The start time is set to 0 absolutely, while NoPositioning leaves the
						// stop time unchanged.
						mediaSeek.SetPositions(timeChunk, SeekingFlags.AbsolutePositioning
							, null, SeekingFlags.NoPositioning);
				
						// 頭出し時に画面が超次元状態になる対策
						mediaCtrl.Stop();
						mediaCtrl.Run();
					}
				}
				// 単一ファイル：リピートオフでストップ
				else {
					// The graph stays built. menuStop_Click rewinds to the start and leaves it
					// paused in the Stopped state.
					menuStop_Click(null, null);
				}
			}
		}

		/* Window controls */
		private void UpdateContextMenu()
		{
			// 拡大度をメニューに反映
			menuSizeDouble.Checked		= magnification == 2;
			// The float comparisons match because 1.25, 0.75 and 0.5 are exact in binary and are
			// assigned as literals. A dialog value such as 1.3 matches none of them.
			menuSizeFourT.Checked		= magnification == 1.25;
			menuSizeNormal.Checked		= magnification == 1;
			menuSizeThreeQ.Checked		= magnification == 0.75;
			menuSizeHalf.Checked		= magnification == 0.5;
			// The arbitrary item is ticked only when none of the five presets matched.
			menuSizeSet.Checked			= (!menuSizeNormal.Checked
				&& !menuSizeDouble.Checked && !menuSizeHalf.Checked 
				&& !menuSizeFourT.Checked && !menuSizeThreeQ.Checked);
		
			// オートリサイズ可否取得
			menuRatioAuto.Checked		= isRatioAuto;		

			// 全画面表示の可否取得
			menuFullScreen.Checked		= isFullScreen;

			// 常に手前に表示の可否取得
			menuTopMost.Checked			= TopMost;

			// リピート再生の可否取得
			menuRepeat.Checked			= isRepeat;

			// オーディオの状態取得
			menuVolumeMute.Checked		= (audioType == AudioType.Mute);
			menuVolumeL.Checked			= (audioType == AudioType.LOnly);
			menuVolumeR.Checked			= (audioType == AudioType.ROnly);
		}

		/// <summary>
		/// Everything below Stop depends on a graph existing (playState not Init). The track items
		/// depend on position alone.
		/// </summary>
		private void UpdatePlaybackMenu()
		{
			// 停止メニューの有効/無効を取得
			bool isAble = (playState != PlayState.Init);
			menuStop.Enabled = isAble;

			// 早送り/巻き戻しメニューの有効/無効を取得
			menuControl.Enabled = isAble;
			if(menuControl.Enabled) {
				// コマ送り/戻しメニューの有効/無効を取得
				isAble = (videoStep != null);
				if(isAble) {
					menuStepAhead.Enabled	= (videoStep.CanStep(0,  null) == 0);
					// A nonzero first argument asks CanStep about multi-frame steps. Stepping back
					// itself is done by ModifyClipTime rather than by Step.
					menuStepBack.Enabled	= (videoStep.CanStep(-1, null) == 0);
				}

				// 速度調整メニューの有効/無効を取得
				isAble = (mediaPos != null);
				// All six items below depend only on the position interface, because rates and
				// fast seeking both go through mediaPos.
				menuRateDouble.Enabled	= isAble;
				menuRateHalf.Enabled	= isAble;
				menuRateIncr.Enabled	= isAble;
				menuRateDecr.Enabled	= isAble;
				menuForward.Enabled		= isAble;
				menuRewind.Enabled		= isAble;
			}

			// 移動メニューの有効／無効を取得
			menuTrackNext.Enabled		= false;
			menuTrackPrevious.Enabled	= false;
			if(fileManager.Count > 0) {
				// For example, with 3 files: at index 0 only Next is enabled, and at index 2 only
				// Previous. isRepeat is not considered, although the handlers still wrap when
				// reached by key or at the end of a clip.
				if(trackIndex + 1 < fileManager.Count) menuTrackNext.Enabled	 = true;
				if(trackIndex > 0) menuTrackPrevious.Enabled = true;
			}
		}

		/// <summary>
		/// The menu ticks compare the rate rounded to one decimal, while the bar text uses two
		/// decimals and stays blank only at exactly 1.0. For example, 1.1 ticks nothing and shows
		/// x1.10, and 0.5 ticks Half and shows x0.50.
		/// </summary>
		private void UpdateRateMenu(double rate)
		{
			// Rate を メニュー状態に反映
			menuRateNormal.Checked	= (rate.ToString("0.0") == "1.0");
			menuRateDouble.Checked	= (rate.ToString("0.0") == "2.0");
			menuRateHalf.Checked	= (rate.ToString("0.0") == "0.5");

			// Rate 通常時以外は テキストを　"X" の形で表示
			if(rate != 1.0d) {
				timeSliderBar.BarText = "x" + rate.ToString("0.00");
			} else {
				timeSliderBar.BarText = "";
			}
		}

		/// <summary>
		/// Mostly mirrors menu Enabled flags, so it must run after UpdatePlaybackMenu. When the
		/// special-control menu is disabled, all six special buttons are turned off regardless of
		/// their items.
		/// </summary>
		private void UpdateControlPanel()
		{
			// ボタンの表示を整える．
			// 停止ボタンの有効/無効を取得
			playButton.Enabled = menuPlay.Enabled;
			stopButton.Enabled = menuStop.Enabled;

			// 移動ボタンの有効/無効を取得
			previousButton.Enabled	= menuTrackPrevious.Enabled;
			nextButton.Enabled		= menuTrackNext.Enabled;

			// 音量スライドバーを更新
			volumeSliderBar.Volume = audioVolume;

			// オーディオボタンを更新
			audioButton.AudioType = audioType;

			if(menuControl.Enabled) {
				// 早送り/巻き戻しメニューの有効/無効を取得
				rewindButton.Enabled  = menuRewind.Enabled;
				forwardButton.Enabled = menuForward.Enabled;

				// 速度調整メニューの有効/無効を取得
				slowerButton.Enabled = menuRateHalf.Enabled;
				fasterButton.Enabled = menuRateDouble.Enabled;

				// コマ送り/戻しメニューの有効/無効を取得
				stepAheadButton.Enabled = menuStepAhead.Enabled;
				stepBackButton.Enabled	= menuStepBack.Enabled;
			} else {
				// 早送り/巻き戻しメニューの有効/無効を取得
				rewindButton.Enabled  = false;
				forwardButton.Enabled = false;

				// 速度調整メニューの有効/無効を取得
				slowerButton.Enabled = false;
				fasterButton.Enabled = false;

				// コマ送り/戻しメニューの有効/無効を取得
				stepAheadButton.Enabled = false;
				stepBackButton.Enabled	= false;
			}
		}

		/* Input devices listener */
		private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Shared by the form and every button and slider. KeyCode drops modifiers, so
			// Ctrl+Left forwarded by ProcessCmdKey lands on the same case as a plain Left.
			switch(e.KeyCode) {
				// Enter, ↑↓←→ Keys of Cursor ---------------------
				case Keys.Enter :
					menuFullScreen_Click(null, null);
					break;
				case Keys.Left :
					menuTrackPrevious_Click(null, null);
					break;
				case Keys.Right :
					menuTrackNext_Click(null, null);
					break;
				case Keys.Up :
					menuVolumeUp_Click(null, null);
					break;
				case Keys.Down :
					menuVolumeDown_Click(null, null);
					break;
				// PgUp PgDn Keys ---------------------------
				case Keys.PageUp :
					menuRateIncr_Click(null, null);
					break;
				case Keys.PageDown :
					menuRateDecr_Click(null, null);
					break;
				// .> ,< Keys for frame step ---------------
				case Keys.OemPeriod :
					menuStepAhead_Click(null, null);
					break;
				case Keys.Oemcomma :
					menuStepBack_Click(null, null);
					break;
				// 0 ~ 5 Screen size ---------------
				case Keys.D1 : 
					menuSizeHalf_Click(null, null);
					break;
				case Keys.D2 : 
					menuSizeThreeQ_Click(null, null);
					break;
				case Keys.D3 : 
					menuSizeNormal_Click(null, null);
					break;
				case Keys.D4 : 
					menuSizeFourT_Click(null, null);
					break;
				case Keys.D5 :
					menuSizeDouble_Click(null, null);
					break;
				case Keys.D0 : 
					menuSizeSet_Click(null, null);
					break;
				// Space Keys -----------------------------------------
				case Keys.Space :
					// Space does not pause and resume. It always pauses if running and hides the
					// window.
					Emergency();
					break;
			}			
		}

		/* Command keys : Ctrl+←→↑↓ , Alt+F4 */
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Mono では Ctrl+矢印キーでもフォーカスが移って KeyDown に届かず，Shortcut.AltF4 の
			// メニューも実行されないため，ここで処理する．
			switch(keyData) {
				case Keys.Control | Keys.Left :
				case Keys.Control | Keys.Right :
				case Keys.Control | Keys.Up :
				case Keys.Control | Keys.Down :
					OnKeyDown(this, new KeyEventArgs(keyData));
					// Returning true consumes the key, so it is not processed again as a
					// navigation key.
					return true;
				case Keys.Alt | Keys.F4 :
					menuExit_Click(null, null);
					return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Coordinates are relative to the control under the cursor. Because the window follows the
		/// cursor, the offset from mouseDownPoint stays small and each event moves only by the new
		/// distance.
		/// </summary>
		private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// マウスがクリックされている状態であれば移動
			if(isMouseDown) {
				Left += e.X - mouseDownPoint.X;
				Top += e.Y - mouseDownPoint.Y;
			}
		}

		private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// マウスボタンが話された状態に遷移する．
			if(isMouseDown) isMouseDown = false;
		}

		/* Appearance event handler */
		private void timeSliderBar_SliderChange(object sender, System.EventArgs e)
		{
			// 再生位置更新中フラグを設定
			if(playState == PlayState.Running) {
				// The graph is paused, but playState stays Running so that SliderChanging seeks
				// and SliderChanged resumes. Dragging while paused or stopped moves no position.
				mediaCtrl.Pause();
				sliderUpdateTimer.Enabled = false;
			}
		}

		private void timeSliderBar_SliderChanging(object sender, System.EventArgs e)
		{
			// ビデオ再生位置をスライドバーの位置に動かす
			if (playState == PlayState.Running) {
				// Seeks to every intermediate slider position while dragging.
				SetClipTime(timeSliderBar.Time);
			}
		}

		private void timeSliderBar_SliderChanged(object sender, System.EventArgs e)
		{
			// ビデオ再生位置をスライドバーの位置に動かした後開放
			timeSliderBar_SliderChanging(null, null);
			// The final seek runs first, then the graph and the slider timer resume.
			if(playState == PlayState.Running) {
				mediaCtrl.Run();
				sliderUpdateTimer.Enabled = true;
			}
		}

		/* ContextMenu event handler */
		/* FILE メニュー */
		private void menuFileOpen_Click(object sender, System.EventArgs e)
		{
			// ファイル オープン ダイアログ設定
			OpenFileDialog ofd = new OpenFileDialog();
			// The filter shares FILE_FILTER with directory scanning. Multiple selection lets one
			// dialog fill the playlist.
			ofd.Filter		= FILE_FILTER;									// ファイルフィルタ
			ofd.Multiselect	= true;											// ファイル多重選択可能に設定
			ofd.Title		= "ファイルを開く";								// 開くダイアログのタイトル

			// ダイアログを表示してユーザがファイルを指定
			if(ofd.ShowDialog(this) == DialogResult.OK) {
				// 規定クリップを停止して再生対象情報をクリア
				menuFileClose_Click(null, null);

				// ファイルリストに指定ファイル追加
				if(fileManager.AddFile(ofd.FileNames) > -1) {
					// 再生
					menuPlay_Click(null, null);
				} else {
					// The playlist was already cleared above, so a failed add leaves nothing
					// loaded.
					MessageBox.Show(this, "ファイルが存在しないか読み取れませんでした。", "Open Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Full reset: stop, release the graph, empty the playlist, zero the slider, refresh the
		/// commands, then restore the idle window. PlayClip failures come through here too, via
		/// menuPlay_Click.
		/// </summary>
		private void menuFileClose_Click(object sender, System.EventArgs e)
		{
			// 再生中であれば停止
			menuStop_Click(null, null);

			// インタフェースを破棄
			CloseInterfaces();

			// クリップタイプを初期化
			clipType = ClipType.None;

			// 再生ファイルを初期化
			trackIndex = 0;
			// With the list emptied, menuPlay_Click finds Count not above trackIndex and opens the
			// file dialog.
			fileManager.Clear();

			// 再生スライダを初期化
			timeSliderBar.Time = 0;
			timeSliderBar.MinTime = 0;
			timeSliderBar.MaxTime = 0;

			// Update commads
			UpdatePlaybackMenu();
			// Runs after UpdatePlaybackMenu because it copies the menu states.
			UpdateControlPanel();

			// 残っている プレイヤ ウィンドウを除去
			InitPlayerWindow();
			Refresh();

			// ガベージ コレクション実行
			GC.Collect();
		}

		/// <summary>
		/// Only files directly inside the chosen directory are queued, since GetFiles is called
		/// without a search option. For example, "Movie.AVI" gives ".avi", which matches "*.avi",
		/// while a ".txt" file is skipped.
		/// </summary>
		private void menuDirectoryOpen_Click(object sender, System.EventArgs e)
		{
			// フォルダブラウザ ダイアログ設定
			FolderBrowserDialog folder = new FolderBrowserDialog();
			folder.ShowNewFolderButton	= false;
			folder.Description			= "ディレクトリを選択してください。";

			// ディレクトリを指定してください
			if(folder.ShowDialog(this) == DialogResult.OK) {
				// 指定されたディレクトリのオブジェクトを作成
				DirectoryInfo dir = new DirectoryInfo(folder.SelectedPath);

				// ディレクトリ情報が取得できた場合
				if(dir.Exists) {
					// 規定クリップを停止して再生対象情報をクリア
					menuFileClose_Click(null, null);

					// 指定ディレクトリにあるファイルをすべて追加
					foreach(FileInfo file in dir.GetFiles()) {
						// The extension is compared, without regard to case, with those that the
						// filter's video part lists. A file with no extension is not queued.
						if(Array.IndexOf(MainForm.FILE_FILTER.Split('|')[1].Split(';'), "*" + file.Extension.ToLowerInvariant()) >= 0)
							// ファイルリストに追加
							fileManager.AddFile(file);
					}

					// ファイルが１つでもあれば再生
					if(fileManager.Count > 0) {
						menuPlay_Click(null, null);
					} else {
						// ファイルが無かったのでエラー
						MessageBox.Show(this, "サポートしているファイルが存在しないか読み取れませんでした。", "Open Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				} else {
					MessageBox.Show(this, "ディレクトリが存在しないか読み取れませんでした。", "Open Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			// Clearing the local reference only drops it. The dialog is not disposed here.
			folder = null;
		}

		/// <summary>
		/// The dialog receives the current playlist. On OK, the playlist is closed and refilled
		/// from the dialog's FileList, and playback restarts at track 0.
		/// </summary>
		private void menuListEdit_Click(object sender, System.EventArgs e)
		{
			// ファイル リスト編集ダイアログ設定
			ListEditDialog list = new ListEditDialog();
			list.FileList = fileManager;

			// OK のときのみ設定かえ
			if(list.ShowDialog(this) == DialogResult.OK) {
				// 規定クリップを停止して再生対象情報をクリア
				menuFileClose_Click(null, null);
				
				// ファイルリストに追加
				foreach(FileInfo file in list.FileList) {
					fileManager.AddFile(file);
				}

				// １つでもファイルがあった場合は再生開始
				if(fileManager.Count > 0) menuPlay_Click(null, null);
			}
			list = null;
		}

		/* PLAY-BACK メニュー */
		private void menuPlay_Click(object sender, System.EventArgs e)
		{
			// ドラッグによるカウントを消去
			rfTime = 0; 

			// Count not above trackIndex means nothing to play, so the open dialog is shown
			// instead.
			if(fileManager.Count > trackIndex) {
				// Only Init builds a graph, so the track handlers set Init to force the clip at
				// the new index to load.
				if(playState == PlayState.Init) {
					// 指定ファイルの再生を試みる
					videoPanel.BackgroundImage = null;	// バックグラウンドは不要なので NUL
					if(PlayClip()) {
						// PLAY ボタンを PAUSE ボタンに変更
						playButton.Type = PlayerButton.ShapType.Pause;
					} else {
						// 再生できなかった場合は初期化
						menuFileClose_Click(null, null);
					}

					// The rate display is reset to normal because a fresh graph plays at rate 1.0.
					UpdatePlaybackMenu();
					UpdateControlPanel();
					UpdateRateMenu(1.0d);
				} else {
					// Run and Pause change playState only when they return 0 (S_OK). The button
					// and slider timer switch in either case. Resuming from Stopped plays from the
					// start, where menuStop_Click left the position.
					if(mediaCtrl != null) {
						
						// 動作状態で場合分け
						if(playState == PlayState.Paused || playState == PlayState.Stopped) {
							// PAUSE から RUN に戻す
							if(mediaCtrl.Run() == 0)
								playState = PlayState.Running;

							// PLAY シンボルに変更
							playButton.Type = PlayerButton.ShapType.Pause;

							// タイム スライダ 更新開始
							sliderUpdateTimer.Enabled = true;
						} else if(playState == PlayState.Running) {
							// RUN から PAUSE に切り替え
							if(mediaCtrl.Pause() == 0)
								playState = PlayState.Paused;

							// PAUSE シンボルに変更
							playButton.Type = PlayerButton.ShapType.Play;

							// タイム スライダ 更新停止
							sliderUpdateTimer.Enabled = false;
						}

					}
				}
			} else {
				// ファイルが存在しない場合はオープン ダイアログへ
				menuFileOpen_Click(null, null);
			}
		}

		/// <summary>
		/// Keeps the graph loaded: it stops, seeks to 0 and pauses so the first frame shows. The
		/// next play press then resumes without rebuilding. It has no effect without a graph or
		/// from Init.
		/// </summary>
		private void menuStop_Click(object sender, System.EventArgs e)
		{
			// ドラッグによるカウントを消去
			rfTime = 0; 

			if(mediaCtrl != null && mediaSeek != null) {
				if(playState == PlayState.Running || playState == PlayState.Paused) {
					// 再生ウィンドウを閉じずにメモリに再生バッファを持ったまま停止する．
					mediaCtrl.Stop();

					// ビデオ再生位置を初期化
					DsOptInt64	timeChunk = new DsOptInt64(0);
					// The stop time is kept by NoPositioning, and only the start moves to 0.
					mediaSeek.SetPositions(timeChunk, SeekingFlags.AbsolutePositioning
						, null, SeekingFlags.NoPositioning);

					// 画像の乱れ解消
					mediaCtrl.Pause();

					// スライドバーの更新を止める．
					sliderUpdateTimer.Enabled = false;

					// Play/Pause ボタンのシンボルを更新する．
					playButton.Type = PlayerButton.ShapType.Play;

					// ビデオ再生状態設定
					playState = PlayState.Stopped;
				}
			}
		}

		private void menuStepAhead_Click(object sender, System.EventArgs e)
		{
			// Zeroing rfTime ends fast-forward or rewind; clipFRTimer_Tick turns itself off on its
			// next tick.
			rfTime = 0; 
			ClipFrameStep(1);
		}

		private void menuStepBack_Click(object sender, System.EventArgs e)
		{
			rfTime = 0; 
			ClipFrameStep(-1);
		}

		private void menuRateDouble_Click(object sender, System.EventArgs e)
		{
			UpdateRateMenu(SetClipRate(2.0d));
		}

		private void menuRateNormal_Click(object sender, System.EventArgs e)
		{
			UpdateRateMenu(SetClipRate(1.0d));
		}

		private void menuRateHalf_Click(object sender, System.EventArgs e)
		{
			UpdateRateMenu(SetClipRate(0.5d));
		}

		/// <summary>
		/// Reached from PageUp as well as the menu. Each press adds 0.1 to the rate the graph
		/// currently reports.
		/// </summary>
		private void menuRateIncr_Click(object sender, System.EventArgs e)
		{
			UpdateRateMenu(ModifyClipRate(0.1d));
		}

		private void menuRateDecr_Click(object sender, System.EventArgs e)
		{
			UpdateRateMenu(ModifyClipRate(-0.1d));
		}

		/// <summary>
		/// Pressing again leaves fast-forward. From rewind, rfTime is -10 and not &gt; 0, so it
		/// switches straight to +10. Playback is paused first, and the timer then jumps 10 s every
		/// 1000 ms tick.
		/// </summary>
		private void menuForward_Click(object sender, System.EventArgs e)
		{
			// 早送り/巻き戻しモードから抜ける．
			if(rfTime > 0) {	// 既に早送りモードであれば早送りモードから標準モードへ復帰	
				rfTime = 0;									//タイマ停止
				clipFRTimer.Enabled = false;
			} else {			// 早送り/巻き戻しモードへの移行設定
				// 再生中の場合はメニューから再生モードから一時停止モードに切り替え
				if(playState == PlayState.Running) 
					menuPlay_Click(null, null);

				// タイマ開始
				rfTime = 10;
				clipFRTimer.Enabled = true;
			}
		}

		/// <summary>
		/// Mirror of menuForward_Click: -10 s per tick, and pressing while already rewinding turns
		/// it off.
		/// </summary>
		private void menuRewind_Click(object sender, System.EventArgs e)
		{
			// 早送り/巻き戻しモードから抜ける．
			if(rfTime < 0) {	// 既に巻き戻しモードであれば巻き戻しモードから標準モードへ復帰		
				rfTime = 0;									//タイマ停止
				clipFRTimer.Enabled = false;
			} else {			// 早送り/巻き戻しモードへの移行設定
				// 再生中の場合はメニューから再生モードから一時停止モードに切り替え
				if(playState == PlayState.Running) 
					menuPlay_Click(null, null);

				// タイマ開始
				rfTime = -10;
				clipFRTimer.Enabled = true;
			}
		}

		/// <summary>
		/// Setting Init makes menuPlay_Click build a new graph, and PlayClip closes the old one
		/// first. For example, with 3 tracks at index 2, repeat wraps to 0; otherwise playback
		/// stops.
		/// </summary>
		private void menuTrackNext_Click(object sender, System.EventArgs e)
		{
			// 再生状態を初期化
			if(trackIndex + 1 < fileManager.Count) {
				// 次のトラック N+1 へ
				playState = PlayState.Init;
				trackIndex++;
				menuPlay_Click(null, null);
			} else {
				// 先頭トラックに戻る
				if(isRepeat) {
					playState = PlayState.Init;
					trackIndex = 0;
					menuPlay_Click(null, null);
				}
				// 再生停止する．
				else {
					menuStop_Click(null, null);
				}
			}
		}

		/// <summary>
		/// Wraps to the last track only when isRepeat is set and the list is not empty. Otherwise
		/// the current clip is stopped.
		/// </summary>
		private void menuTrackPrevious_Click(object sender, System.EventArgs e)
		{
			if(trackIndex > 0) {
				// 前のトラック N-1 へ
				playState = PlayState.Init;
				trackIndex--;
				menuPlay_Click(null, null);
			} else {
				// 末尾トラックへ戻る (再生リストが空のときは戻らない)
				if(isRepeat && fileManager.Count > 0) {
					playState = PlayState.Init;
					trackIndex = fileManager.Count - 1;
					menuPlay_Click(null, null);
				}
				// 再生停止する．
				else {
					menuStop_Click(null, null);
				}
			}
		}

		/// <summary>
		/// The preset handlers reapply the new factor to the stored videoSize, so a fixed or
		/// corrected size keeps its shape.
		/// </summary>
		private void menuSizeDouble_Click(object sender, System.EventArgs e)
		{
			// サイズを拡大
			magnification  = 2.0f;
			SetVideoWindow(videoSize);
			UpdateContextMenu();
		}

		private void menuSizeFourT_Click(object sender, System.EventArgs e)
		{
			// サイズを標準以上 2倍以下に拡大
			magnification  = 1.25f;
			SetVideoWindow(videoSize);
			UpdateContextMenu();
		}

		private void menuSizeNormal_Click(object sender, System.EventArgs e)
		{
			// サイズを通常
			magnification = 1.0f;
			// Unlike the other presets, 100% re-reads the native size through SetVideoWindow().
			// This discards any fixed size chosen from the ratio menu and reapplies auto
			// correction when enabled.
			SetVideoWindow();
			UpdateContextMenu();
		}

		private void menuSizeThreeQ_Click(object sender, System.EventArgs e)
		{
			// サイズを標準以下 半分以上に縮小
			magnification = 0.75f;
			SetVideoWindow(videoSize);
			UpdateContextMenu();
		}

		private void menuSizeHalf_Click(object sender, System.EventArgs e)
		{
			// サイズを縮小
			magnification  = 0.5f;
			SetVideoWindow(videoSize);
			UpdateContextMenu();
		}

		/// <summary>
		/// The dialog opens with the current factor, and only OK applies the value it returns.
		/// </summary>
		private void menuSizeSet_Click(object sender, System.EventArgs e)
		{
			MagnificationDialog dialog = new MagnificationDialog();
			dialog.Description = "拡大 / 縮小する倍率を設定してください。";
			dialog.Magnification = magnification;

			// OK のときのみ設定かえ
			if(dialog.ShowDialog(this) == DialogResult.OK) {
				magnification = dialog.Magnification;
				SetVideoWindow(videoSize);
				UpdateContextMenu();
			}
			dialog = null;
		}

		/// <summary>
		/// Re-reads the native size, with ratio correction if enabled, and keeps the current
		/// magnification.
		/// </summary>
		private void menuRatioOriginal_Click(object sender, System.EventArgs e)
		{
			//　とりあえず元サイズ
			SetVideoWindow();
		}

		/// <summary>
		/// The fixed sizes become videoSize, so magnification and the screen limits still apply to
		/// them. For example, 320x240 at 2.0 becomes 640x480.
		/// </summary>
		private void menuRatioVCD_Click(object sender, System.EventArgs e)
		{
			//　VCD 2^n, 4:3 
			SetVideoWindow(new Size(320, 240));
		}

		private void menuRatioSVCD_Click(object sender, System.EventArgs e)
		{
			//　SVCD 1.5 * 2^n, 4:3
			SetVideoWindow(new Size(480, 360));
		}

		private void menuRatioDVD_Click(object sender, System.EventArgs e)
		{
			//　DVD-like = VGA, Emotion，未確定
			SetVideoWindow(new Size(640, 480));
		}

		private void menuRatioDVDb_Click(object sender, System.EventArgs e)
		{
			//　DVD-like = WVGA, Emotion 16:9，未確定
			SetVideoWindow(new Size(852, 480));
		}

		private void menuRatioVista_Click(object sender, System.EventArgs e)
		{
			//　ビスタサイズ
			SetVideoWindow(new Size(640, 360));
		}

		private void menuRatioScop_Click(object sender, System.EventArgs e)
		{
			//　シネマスコープサイズ
			SetVideoWindow(new Size(852, 360));
		}

		private void menuRatioD2_Click(object sender, System.EventArgs e)
		{
			//　D2 VGA, MPEG May
			SetVideoWindow(new Size(640, 480));
		}

		private void menuRatioD2b_Click(object sender, System.EventArgs e)
		{
			//　D2 WVGA, MPEG May 16:9
			SetVideoWindow(new Size(852, 480));
		}

		private void menuRatioD4_Click(object sender, System.EventArgs e)
		{
			//　D4 720p, MPEG June
			SetVideoWindow(new Size(1280, 720));
		}

		private void menuRatioD5_Click(object sender, System.EventArgs e)
		{
			//　D5 Full-HDTV, MPEG October
			SetVideoWindow(new Size(1920, 1080));
		}
		
		/// <summary>
		/// The dialog starts from the current unmagnified size, and the result goes through the
		/// same scaling and clamping.
		/// </summary>
		private void menuRatioSet_Click(object sender, System.EventArgs e)
		{
			// 固定サイズ入力画面
			SizeDialog dialog = new SizeDialog();
			dialog.Description = "映像サイズを設定してください。";
			dialog.VideoSize = videoSize;

			// OK のときのみ設定かえ
			if(dialog.ShowDialog(this) == DialogResult.OK) {
				SetVideoWindow(dialog.VideoSize);
			}
			dialog = null;
		}

		private void menuRatioAuto_Click(object sender, System.EventArgs e)
		{
			// The new state is taken from the item's tick, which UpdateContextMenu keeps equal to
			// isRatioAuto, and the video is then re-fitted.
			isRatioAuto = !menuRatioAuto.Checked;
			SetVideoWindow();
			UpdateContextMenu();
		}

		/// <summary>
		/// Clicking the active mode returns to Stereo. Clicking another mode switches directly, for
		/// example from L only straight to Mute.
		/// </summary>
		private void menuVolumeMute_Click(object sender, System.EventArgs e)
		{
			// 消音に切り替え
			if(audioType == AudioType.Mute) {
				audioType = AudioType.Stereo;
			} else {
				audioType = AudioType.Mute;
			}
			AudioSelect();
			UpdateContextMenu();
			UpdateControlPanel();
		}

		private void menuVolumeL_Click(object sender, System.EventArgs e)
		{
			// ステレオ or 左ch 出力のみ
			if(audioType == AudioType.LOnly) {
				audioType = AudioType.Stereo;
			} else {
				audioType = AudioType.LOnly;
			}
			AudioSelect();
			UpdateContextMenu();
			UpdateControlPanel();
		}

		private void menuVolumeR_Click(object sender, System.EventArgs e)
		{
			// ステレオ or 右ch 出力のみ
			if(audioType == AudioType.ROnly) {
				audioType = AudioType.Stereo;
			} else {
				audioType = AudioType.ROnly;
			}
			AudioSelect();
			UpdateContextMenu();
			UpdateControlPanel();
		}

		/// <summary>
		/// For example, -300 becomes 0, and 0 becomes 300, which is clamped back to 0. While muted,
		/// only the stored level and the slider change; AudioSelect applies the level when
		/// unmuting.
		/// </summary>
		private void menuVolumeUp_Click(object sender, System.EventArgs e)
		{
			// 音量を上げる．
			if(( audioVolume += 300 ) > 0) {
				audioVolume = 0;
			}
			volumeSliderBar.Volume = audioVolume;
			if(audioType != AudioType.Mute) {
				SetClipVolume(audioVolume);
			}
		}

		/// <summary>
		/// For example, -4800 becomes -5100, which is clamped to -5000.
		/// </summary>
		private void menuVolumeDown_Click(object sender, System.EventArgs e)
		{
			// 音量を下げる．
			if(( audioVolume -= 300 ) < -5000) {
				audioVolume = -5000;
			}
			volumeSliderBar.Volume = audioVolume;
			if(audioType != AudioType.Mute) {
				SetClipVolume(audioVolume);
			}
		}

		private void menuFullScreen_Click(object sender, System.EventArgs e)
		{
			// The tick is refreshed here because ToggleFullScreen changes isFullScreen only on
			// success.
			ToggleFullScreen();
			menuFullScreen.Checked = isFullScreen;
		}

		private void menuTopMost_Click(object sender, System.EventArgs e)
		{
			TopMost = !TopMost;
			UpdateContextMenu();
		}

		private void menuRepeat_Click(object sender, System.EventArgs e)
		{
			isRepeat = !isRepeat;
			UpdateContextMenu();
		}

		/// <summary>
		/// The dialog is filled with the current colours, panel visibility and tolerance, and only
		/// OK applies changes.
		/// </summary>
		private void menuConfig_Click(object sender, System.EventArgs e)
		{
			// 設定変更ダイアログ設定
			ConfigDialog dialog = new ConfigDialog();
			dialog.IsSliderPanel		= timeSliderBar.Visible;
			dialog.IsControlPanel		= controlPanel.Visible;
			dialog.ButtonBackColor		= BackColor;
			dialog.ButtonForeColor		= ForeColor;
			dialog.ButtonOverColor		= playButton.OverColor;
			dialog.SliderBackColor		= timeSliderBar.BackColor;
			dialog.SliderForeColor		= timeSliderBar.ForeColor;
			dialog.SliderTextColor		= timeSliderBar.TextColor;
			dialog.Permissible			= permissible;

			// OK のときのみ設定かえ
			if(dialog.ShowDialog(this) == DialogResult.OK) {
				// ボタン/スライダの色を設定
				BackColor = dialog.ButtonBackColor;
				ForeColor = dialog.ButtonForeColor;
				nextButton.OverColor
					=  forwardButton.OverColor
					=  ejectButton.OverColor
					=  fasterButton.OverColor
					=  slowerButton.OverColor
					=  stepAheadButton.OverColor
					=  stepBackButton.OverColor
					=  stopButton.OverColor
					=  playButton.OverColor
					=  rewindButton.OverColor
					=  previousButton.OverColor
					=  dialog.ButtonOverColor;
				timeSliderBar.BackColor = dialog.SliderBackColor;
				timeSliderBar.ForeColor = dialog.SliderForeColor;
				timeSliderBar.TextColor = dialog.SliderTextColor;

				// 比率補正の値を設定
				permissible = dialog.Permissible;

				// ウィンドウ外見を変更
				if(timeSliderBar.Visible != dialog.IsSliderPanel) {
					// The form height shrinks or grows by the panel's height before its visibility
					// flips, so the video area keeps its size. For example, hiding a 10 px slider
					// reduces Height by 10.
					if(timeSliderBar.Visible) Height -= timeSliderBar.Height;
					else					  Height += timeSliderBar.Height;
					timeSliderBar.Visible	= dialog.IsSliderPanel;
				}
				if(controlPanel.Visible != dialog.IsControlPanel) {
					if(controlPanel.Visible) Height -= controlPanel.Height;
					else					 Height += controlPanel.Height;
					controlPanel.Visible	= dialog.IsControlPanel;
				}
			}
			dialog  = null;
			GC.Collect();											// ガベージ コレクション実行
		}

		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			AboutDialog about = new AboutDialog();
			about.ShowDialog(this);
			about = null;
		}

		/// <summary>
		/// Order matters: close the clip, run Close so the Closing handler copies settings into
		/// appConfig, hide the tray icon, then save and exit.
		/// </summary>
		private void menuExit_Click(object sender, System.EventArgs e)
		{
			menuFileClose_Click(null, null);		// 規定クリップを停止して再生対象情報をクリア
			Close();								// ウィンドウクローズ
			notifyIcon.Visible = false;				// タスクトレイアイコンを削除
			appConfig.SaveAppConfig();				// コンフィグ情報をセーブ
			Application.Exit();						// プログラム終了
		}

		/* DragDrop event handler */
		private void OnDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// AllowDrop is set in the designer. Only file drops get the Copy cursor.
			if(e.Data.GetDataPresent(DataFormats.FileDrop)) {
				e.Effect = DragDropEffects.Copy;
			} else {
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// A drop replaces the playlist, and playback starts at the first accepted file.
		/// </summary>
		private void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// ファイル名配列を取得
			string[] dropFiles = (string[])e.Data.GetData(DataFormats.FileDrop);

			// 規定クリップを停止して再生対象情報をクリア
			menuFileClose_Click(null, null);
			
			// トラックをコントロール
			fileManager.AddFile(dropFiles);
			if(fileManager.Count > 0) {
				menuPlay_Click(null, null);
			}
		}

		/* TaskBar event handler */
		private void notifyIcon_Click(object sender, System.EventArgs e)
		{
			// A click only brings a normal-state window forward. A minimized window is left as it
			// is.
			if(this.WindowState == FormWindowState.Normal) Activate();
		}

		private void notifyIcon_DoubleClick(object sender, System.EventArgs e)
		{
			// A window hidden by Emergency reappears. If it was in full screen, it leaves full
			// screen and menuPlay_Click resumes the clip that Emergency paused.
			Visible = true;
			if (isFullScreen) {
				menuFullScreen_Click(null, null);
				menuPlay_Click(null, null);
			}
		}

		/* VolumeSliderBar event handler */
		private void volumeSliderBar_Change(object sender, System.EventArgs e)
		{
			// Both the Changing and Changed events land here. While muted, the level is only
			// stored.
			audioVolume = volumeSliderBar.Volume;
			if(audioType != AudioType.Mute) {
				SetClipVolume(audioVolume);
			}
		}

		private void audioButton_Click(object sender, System.EventArgs e)
		{
			// The mode cycles from Stereo to Mute, L only, R only and back: the R-only case calls
			// the R toggle, which returns to Stereo.
			switch(audioType) {
				case AudioType.Stereo:
					menuVolumeMute_Click(null, null);
					break;
				case AudioType.Mute:
					menuVolumeL_Click(null, null);
					break;
				case AudioType.LOnly:
					menuVolumeR_Click(null, null);
					break;
				case AudioType.ROnly:
					menuVolumeR_Click(null, null);
					break;
			}
		}

		/* Time-Slider event handler */
		private void sliderUpdateTimer_Tick(object sender, System.EventArgs e)
		{
			// 再生時間情報更新
			if(mediaPos != null) {
				double time;
				// A failed read leaves the slider where it is.
				if(mediaPos.get_CurrentPosition(out time) >= 0) {
					timeSliderBar.Time = time;
				}
			}
		}

		/* Forward/Rewind Timer */
		private void clipFRTimer_Tick(object sender, System.EventArgs e)
		{
			// タイマ イベントで同じ時間のイベントが発生することがあるため，
			// 1 次対策として，イベント開始時にイベントを除外．
			if(rfTime == 0) {
				// Once ModifyClipTime reports an edge, rfTime is zeroed and the next tick lands
				// here, so the timer stops about one second later.
				clipFRTimer.Enabled = false;
			} else {
				// 早送り または 巻き戻し の座標移動がクリップの外になった場合は，
				// 現在進めている値を破棄する．
				if(!ModifyClipTime(rfTime))
					rfTime = 0;
			}
		}

		/* Last - Screen size change check event */
		private void SystemEvents_DisplaySettingChanged(object sender, System.EventArgs e)
		{
			// Only a change in the working area triggers a re-fit. SetVideoWindow(videoSize)
			// re-clamps the video and does nothing when no video is loaded.
			Rectangle newScreen = Screen.GetWorkingArea(this);
			// 現在のモニタの表示範囲に変更があった場合のみ表示サイズを再計算
			if(!screen.Equals(newScreen)) {
				screen = newScreen;
				SetVideoWindow(videoSize);
			}
		}
	}
}
