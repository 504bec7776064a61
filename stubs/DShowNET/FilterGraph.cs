// Stand-in for the DirectShow filter graph (a Windows renderer framework this machine lacks).
// It reads the headers of RIFF AVI files only, shows no picture and plays no sound: it keeps
// a clock, the window and audio settings it is handed, and signals the end of a clip as
// DirectShow does. Each call that changes its state is written to standard error as
// "DirectShow stand-in: Name(arguments)".
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DShowNET
{
	[ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	public class FilterGraph : IGraphBuilder, IMediaControl, IMediaEventEx, IMediaSeeking, IMediaPosition,
		IVideoWindow, IBasicVideo2, IBasicAudio, IVideoFrameStep
	{
		private const int S_OK = 0;
		private const int E_NOTIMPL = unchecked((int) 0x80004001);
		private const int E_NOINTERFACE = unchecked((int) 0x80004002);
		private const int E_ABORT = unchecked((int) 0x80004004);
		private const int E_INVALIDARG = unchecked((int) 0x80070057);
		private const int VFW_E_UNSUPPORTED_STREAM = unchecked((int) 0x80040265);

		/* The clip, from the AVI headers */
		private int microSecPerFrame;
		private int totalFrames;
		private int width, height;
		private bool hasVideo, hasAudio;

		/* The clock */
		private double position;			// seconds, at the moment 'since' was taken
		private DateTime since;
		private bool running;
		private double rate = 1.0;
		private bool completed;				// EC_COMPLETE already queued for this arrival at the end
		private Timer endTimer = new Timer();

		/* Events */
		private Queue events = new Queue();
		private IntPtr notifyWindow;
		private int notifyMessage;
		private IntPtr notifyInstance;

		/* Settings handed in */
		private int visible = -1, fullScreenMode, volume, balance;

		public FilterGraph()
		{
			endTimer.Interval = 50;
			endTimer.Tick += new EventHandler(endTimer_Tick);
		}

		/// <summary>
		/// Mono has no COM activation: Activator.CreateInstance on the CLSID's type asks
		/// ExtensibleClassFactory for a creation callback first, so one is registered there.
		/// A runtime that lacks that table (real COM) is left alone.
		/// </summary>
		internal static void Register(Guid clsid)
		{
			FieldInfo field = typeof(ExtensibleClassFactory).GetField("hashtable", BindingFlags.NonPublic | BindingFlags.Static);
			if(field == null) return;
			((Hashtable) field.GetValue(null))[Type.GetTypeFromCLSID(clsid)] = new ObjectCreationDelegate(Create);
		}

		private static IntPtr Create(IntPtr aggregator)
		{
			return Marshal.GetIUnknownForObject(new FilterGraph());
		}

		private static void Log(string name, params object[] args)
		{
			string[] text = new string[args.Length];
			for(int i = 0; i < args.Length; i++)
				text[i] = Convert.ToString(args[i], CultureInfo.InvariantCulture);
			Console.Error.WriteLine("DirectShow stand-in: " + name + "(" + string.Join(", ", text) + ")");
		}

		private double Duration
		{
			get { return (double) totalFrames * microSecPerFrame / 1000000.0; }
		}

		private double Position
		{
			get {
				if(!running) return position;
				return Math.Min(Duration, position + (DateTime.Now - since).TotalSeconds * rate);
			}
			set {
				position = Math.Max(0, Math.Min(Duration, value));
				since = DateTime.Now;
				if(position < Duration) completed = false;
			}
		}

		/* IGraphBuilder */
		public int RenderFile(string file, string playList)
		{
			Log("RenderFile", file);
			try {
				using(BinaryReader reader = new BinaryReader(File.OpenRead(file))) {
					if(FourCC(reader) != "RIFF") return VFW_E_UNSUPPORTED_STREAM;
					reader.ReadInt32();
					if(FourCC(reader) != "AVI ") return VFW_E_UNSUPPORTED_STREAM;
					ReadChunks(reader, reader.BaseStream.Length);
				}
			} catch(Exception) {
				return VFW_E_UNSUPPORTED_STREAM;
			}
			if(!hasVideo && !hasAudio) return VFW_E_UNSUPPORTED_STREAM;
			return S_OK;
		}

		private static string FourCC(BinaryReader reader)
		{
			return new string(reader.ReadChars(4));
		}

		// Walks the chunks up to 'end', entering the header lists ('hdrl', 'strl').
		private void ReadChunks(BinaryReader reader, long end)
		{
			while(reader.BaseStream.Position + 8 <= end) {
				string id = FourCC(reader);
				int size = reader.ReadInt32();
				long next = reader.BaseStream.Position + size + (size & 1);

				if(id == "LIST") {
					string type = FourCC(reader);
					if(type == "hdrl" || type == "strl") ReadChunks(reader, Math.Min(next, end));
				} else if(id == "avih") {
					microSecPerFrame = reader.ReadInt32();
					reader.BaseStream.Seek(12, SeekOrigin.Current);		// MaxBytesPerSec, PaddingGranularity, Flags
					totalFrames = reader.ReadInt32();
					reader.BaseStream.Seek(12, SeekOrigin.Current);		// InitialFrames, Streams, SuggestedBufferSize
					width = reader.ReadInt32();
					height = reader.ReadInt32();
				} else if(id == "strh") {
					string type = FourCC(reader);
					if(type == "vids") hasVideo = true;
					if(type == "auds") hasAudio = true;
				}
				reader.BaseStream.Position = next;
			}
		}

		/* IMediaControl */
		public int Run()
		{
			Log("Run");
			if(!running) {
				since = DateTime.Now;
				running = true;
				endTimer.Enabled = true;
			}
			return S_OK;
		}

		public int Pause()
		{
			Log("Pause");
			Freeze();
			return S_OK;
		}

		public int Stop()
		{
			Log("Stop");
			Freeze();
			return S_OK;
		}

		public int StopWhenReady()
		{
			Log("StopWhenReady");
			Freeze();
			return S_OK;
		}

		private void Freeze()
		{
			position = Position;
			running = false;
			endTimer.Enabled = false;
		}

		// While running, the end of the clip queues EC_COMPLETE once and posts the notify message.
		private void endTimer_Tick(object sender, EventArgs e)
		{
			if(!running || completed || Position < Duration) return;
			completed = true;
			events.Enqueue(DsEvCode.Complete);

			IntPtr hwnd = notifyWindow;
			Control control = Control.FromHandle(hwnd);
			if(control == null) return;
			int msg = notifyMessage;
			IntPtr instance = notifyInstance;
			// Delivered later on the window's thread, as PostMessage would, and an exception in
			// WndProc goes to the thread's exception handler, as it does from the message loop.
			control.BeginInvoke(new MethodInvoker(delegate {
				if(notifyWindow != hwnd) return;
				MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance,
					null, new Type[] { typeof(Message).MakeByRefType() }, null);
				try {
					wndProc.Invoke(control, new object[] { Message.Create(hwnd, msg, IntPtr.Zero, instance) });
				} catch(TargetInvocationException ex) {
					Application.OnThreadException(ex.InnerException);
				}
			}));
		}

		/* IMediaEventEx */
		public int GetEvent(out DsEvCode code, out int param1, out int param2, int msTimeout)
		{
			param1 = param2 = 0;
			if(events.Count == 0) {
				code = 0;
				return E_ABORT;
			}
			code = (DsEvCode) events.Dequeue();
			return S_OK;
		}

		public int FreeEventParams(DsEvCode code, int param1, int param2)
		{
			return S_OK;
		}

		public int SetNotifyWindow(IntPtr hwnd, int msg, IntPtr instance)
		{
			Log("SetNotifyWindow", hwnd, msg, instance);
			notifyWindow = hwnd;
			notifyMessage = msg;
			notifyInstance = instance;
			return S_OK;
		}

		/* IMediaSeeking */
		public int SetPositions(DsOptInt64 current, SeekingFlags currentFlags, DsOptInt64 stop, SeekingFlags stopFlags)
		{
			Log("SetPositions", current == null ? "null" : current.Value.ToString(), currentFlags);
			if((currentFlags & SeekingFlags.AbsolutePositioning) != 0 && current != null)
				Position = current.Value / 10000000.0;		// 100 ns units
			return S_OK;
		}

		/* IMediaPosition */
		public int get_Duration(out double length)
		{
			length = Duration;
			return S_OK;
		}

		public int put_CurrentPosition(double time)
		{
			Log("put_CurrentPosition", time);
			Position = time;
			return S_OK;
		}

		public int get_CurrentPosition(out double time)
		{
			time = Position;
			return S_OK;
		}

		public int put_Rate(double newRate)
		{
			Log("put_Rate", newRate);
			if(!(newRate > 0)) return E_INVALIDARG;
			Position = Position;
			rate = newRate;
			return S_OK;
		}

		public int get_Rate(out double currentRate)
		{
			currentRate = rate;
			return S_OK;
		}

		/* IVideoWindow */
		public int put_WindowStyle(int windowStyle)
		{
			Log("put_WindowStyle", windowStyle);
			return S_OK;
		}

		public int put_Visible(int newVisible)
		{
			Log("put_Visible", newVisible);
			visible = newVisible;
			return S_OK;
		}

		public int get_Visible(out int currentVisible)
		{
			currentVisible = visible;
			return hasVideo ? S_OK : E_NOINTERFACE;
		}

		public int put_Owner(IntPtr owner)
		{
			Log("put_Owner", owner);
			return S_OK;
		}

		public int put_MessageDrain(IntPtr drain)
		{
			Log("put_MessageDrain", drain);
			return S_OK;
		}

		public int get_FullScreenMode(out int mode)
		{
			mode = fullScreenMode;
			return S_OK;
		}

		public int put_FullScreenMode(int mode)
		{
			Log("put_FullScreenMode", mode);
			fullScreenMode = mode;
			return S_OK;
		}

		public int SetWindowPosition(int left, int top, int windowWidth, int windowHeight)
		{
			Log("SetWindowPosition", left, top, windowWidth, windowHeight);
			return S_OK;
		}

		/* IBasicVideo2 */
		public int get_AvgTimePerFrame(out double avgTimePerFrame)
		{
			avgTimePerFrame = microSecPerFrame / 1000000.0;
			return S_OK;
		}

		public int GetVideoSize(out int videoWidth, out int videoHeight)
		{
			videoWidth = width;
			videoHeight = height;
			return S_OK;
		}

		/* IBasicAudio */
		public int put_Volume(int newVolume)
		{
			Log("put_Volume", newVolume);
			volume = newVolume;
			return S_OK;
		}

		public int put_Balance(int newBalance)
		{
			Log("put_Balance", newBalance);
			balance = newBalance;
			return S_OK;
		}

		/* IVideoFrameStep */
		// The count is a DWORD, as in DirectShow: a negative one is a huge count forward.
		public int Step(int frames, object stepObject)
		{
			Log("Step", (uint) frames);
			Position = Position + (uint) frames * (double) microSecPerFrame / 1000000.0;
			return S_OK;
		}

		public int CanStep(int multiple, object stepObject)
		{
			return hasVideo ? S_OK : E_NOTIMPL;
		}
	}
}
