// Stand-in for the DShowNET interop library (not served by any package registry): the
// DirectShow declarations the player calls, and only those, in the forms it calls them.
// Each interface carries its DirectShow IID. On this machine the filter graph behind them is
// the stand-in in FilterGraph.cs.
using System;
using System.Runtime.InteropServices;

namespace DShowNET
{
	public class Clsid
	{
		public static readonly Guid FilterGraph = new Guid("e436ebb3-524f-11ce-9f53-0020af0ba770");

		// Runs before the player looks the CLSID up, so that a runtime with no COM activation
		// can create the filter graph.
		static Clsid()
		{
			DShowNET.FilterGraph.Register(FilterGraph);
		}
	}

	/// <summary>
	/// Only the completion code is defined here, while DirectShow defines many other event codes.
	/// </summary>
	public enum DsEvCode
	{
		Complete = 0x01		// EC_COMPLETE
	}

	[Flags]
	public enum SeekingFlags
	{
		NoPositioning = 0x00,
		AbsolutePositioning = 0x01
	}

	[StructLayout(LayoutKind.Sequential)]
	public class DsOptInt64
	{
		public long Value;

		public DsOptInt64(long value)
		{
			Value = value;
		}
	}

	[ComImport, Guid("56a868a9-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IGraphBuilder
	{
		[PreserveSig]
		int RenderFile([In, MarshalAs(UnmanagedType.LPWStr)] string lpcwstrFile, [In, MarshalAs(UnmanagedType.LPWStr)] string lpcwstrPlayList);
	}

	/// <summary>
	/// Only four of IMediaControl's methods are declared here. In DirectShow, GetState, RenderFile
	/// and others come before StopWhenReady, so these slots do not follow that interface's method
	/// order.
	/// </summary>
	[ComImport, Guid("56a868b1-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IMediaControl
	{
		[PreserveSig] int Run();
		[PreserveSig] int Pause();
		[PreserveSig] int Stop();
		[PreserveSig] int StopWhenReady();
	}

	[ComImport, Guid("56a868c0-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IMediaEventEx
	{
		[PreserveSig] int GetEvent(out DsEvCode lEventCode, out int lParam1, out int lParam2, int msTimeout);
		[PreserveSig] int FreeEventParams(DsEvCode lEvCode, int lParam1, int lParam2);
		[PreserveSig] int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData);
	}

	[ComImport, Guid("36b73880-c2c8-11cf-8b46-00805f6cef60"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IMediaSeeking
	{
		[PreserveSig]
		int SetPositions([In] DsOptInt64 pCurrent, SeekingFlags dwCurrentFlags, [In] DsOptInt64 pStop, SeekingFlags dwStopFlags);
	}

	[ComImport, Guid("56a868b2-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IMediaPosition
	{
		[PreserveSig] int get_Duration(out double pLength);
		[PreserveSig] int put_CurrentPosition(double llTime);
		[PreserveSig] int get_CurrentPosition(out double pllTime);
		[PreserveSig] int put_Rate(double dRate);
		[PreserveSig] int get_Rate(out double pdRate);
	}

	[ComImport, Guid("56a868b4-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IVideoWindow
	{
		[PreserveSig] int put_WindowStyle(int windowStyle);
		[PreserveSig] int put_Visible(int visible);
		[PreserveSig] int get_Visible(out int pVisible);
		[PreserveSig] int put_Owner(IntPtr owner);
		[PreserveSig] int put_MessageDrain(IntPtr drain);
		[PreserveSig] int get_FullScreenMode(out int fullScreenMode);
		[PreserveSig] int put_FullScreenMode(int fullScreenMode);
		[PreserveSig] int SetWindowPosition(int left, int top, int width, int height);
	}

	[ComImport, Guid("329bb360-f6ea-11d1-9038-00a0c9697298"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IBasicVideo2
	{
		[PreserveSig] int get_AvgTimePerFrame(out double pAvgTimePerFrame);
		[PreserveSig] int GetVideoSize(out int pWidth, out int pHeight);
	}

	[ComImport, Guid("56a868b3-0ad4-11ce-b03a-0020af0ba770"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IBasicAudio
	{
		[PreserveSig] int put_Volume(int lVolume);
		[PreserveSig] int put_Balance(int lBalance);
	}

	[ComImport, Guid("e46a9787-2b71-444d-a4b5-1fab7b708d6a"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IVideoFrameStep
	{
		[PreserveSig] int Step(int dwFrames, [In, MarshalAs(UnmanagedType.IUnknown)] object pStepObject);
		[PreserveSig] int CanStep(int bMultiple, [In, MarshalAs(UnmanagedType.IUnknown)] object pStepObject);
	}
}
