// Stand-in for DirectShowLib, the .NET wrapper of Windows DirectShow, which no registry here serves.
// It holds only the types and members that Capture.cs and EquipmentManager.cs use. The device lists
// are this machine's stand-in devices (the same names res/ffmpeg.exe answers for); there is no COM here,
// so creating a filter graph or a filter throws NotSupportedException.
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace DirectShowLib
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
        public static readonly Guid AudioInputDevice = new Guid("33D9A762-90C8-11d0-BD43-00A0C911CE86");
    }

    public class DsDevice
    {
        public const string ScreenCapture = "UScreenCapture";
        public const string Camera = "USB Camera";
        public const string Microphone = "Microphone (USB Audio)";

        private DsDevice(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Always null here, unlike DirectShowLib, where it is the device's moniker.
        /// </summary>
        public IMoniker Mon { get { return null; } }

        /// <summary>
        /// DirectShowLib enumerates installed devices through COM; this stub returns fixed devices
        /// and an empty array for other categories.
        /// </summary>
        public static DsDevice[] GetDevicesOfCat(Guid category)
        {
            if (category == FilterCategory.VideoInputDevice)
                return new[] { new DsDevice(ScreenCapture), new DsDevice(Camera) };
            if (category == FilterCategory.AudioInputDevice)
                return new[] { new DsDevice(Microphone) };
            return new DsDevice[0];
        }
    }

    public static class DsError
    {
        public static void ThrowExceptionForHR(int hr)
        {
            if (hr < 0) Marshal.ThrowExceptionForHR(hr);
        }
    }

    public static class DsUtils
    {
        public static void FreeAMMediaType(AMMediaType mediaType)
        {
            if (mediaType != null && mediaType.formatPtr != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(mediaType.formatPtr);
                mediaType.formatPtr = IntPtr.Zero;
            }
        }
    }

    /// <summary>Pins exist only inside a filter graph, which cannot be built here.</summary>
    public static class DsFindPin
    {
        /// <summary>
        /// Each finder here always returns null, unlike DirectShowLib, which returns the matching
        /// pin of the filter and null only when none matches.
        /// </summary>
        public static IPin ByCategory(IBaseFilter filter, Guid category, int index) { return null; }

        public static IPin ByDirection(IBaseFilter filter, PinDirection direction, int index) { return null; }

        public static IPin ByName(IBaseFilter filter, string name) { return null; }
    }

    public static class PinCategory
    {
        public static readonly Guid Capture = new Guid("fb6c4281-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid Preview = new Guid("fb6c4282-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid Still = new Guid("fb6c428a-0353-11d1-905f-0000c0cc16ba");
    }

    public static class MediaType
    {
        public static readonly Guid Video = new Guid("73646976-0000-0010-8000-00AA00389B71");
    }

    public static class MediaSubType
    {
        public static readonly Guid RGB24 = new Guid("e436eb7d-524f-11ce-9f53-0020af0ba770");
    }

    public static class FormatType
    {
        public static readonly Guid VideoInfo = new Guid("05589f80-c356-11ce-bf01-00aa0055595a");
    }

    public enum PinDirection { Input, Output }

    public enum OABool { False = 0, True = -1 }

    public enum VfwCompressDialogs { Config = 1 }

    [Flags]
    public enum WindowStyle
    {
        ClipChildren = 0x02000000,
        ClipSiblings = 0x04000000,
        Child = 0x40000000
    }

    public struct PinInfo
    {
        public string name;
    }

    public struct FilterInfo
    {
        public string achName;
        public IFilterGraph pGraph;
    }

    public struct DsCAUUID
    {
        public int cElems;
        public IntPtr pElems;
    }

    public class AMMediaType
    {
        public Guid majorType;
        public Guid subType;
        public Guid formatType;
        public IntPtr formatPtr;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BitmapInfoHeader
    {
        public int Size;
        public int Width;
        public int Height;
        public short Planes;
        public short BitCount;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class VideoInfoHeader
    {
        /// <summary>
        /// DirectShowLib's VideoInfoHeader has rectangles, bit rates and frame time before
        /// BmiHeader, so this layout doesn't match the native one.
        /// </summary>
        public BitmapInfoHeader BmiHeader;
    }

    public interface IFilterGraph
    {
        int AddFilter(IBaseFilter filter, string name);

        /// <summary>
        /// In DirectShowLib, Connect belongs to IGraphBuilder, which IFilterGraph2 extends; here it
        /// sits on IFilterGraph.
        /// </summary>
        int Connect(IPin output, IPin input);
    }

    public interface IFilterGraph2 : IFilterGraph
    {
        int AddSourceFilterForMoniker(IMoniker moniker, IBindCtx context, string name, out IBaseFilter filter);
    }

    public interface IBaseFilter
    {
        int QueryFilterInfo(out FilterInfo info);
    }

    public interface IPin
    {
        int QueryPinInfo(out PinInfo info);
    }

    public interface IMediaControl
    {
        int Run();

        int StopWhenReady();
    }

    public interface IVideoWindow
    {
        int put_Owner(IntPtr owner);

        int put_WindowStyle(WindowStyle style);

        int put_Visible(OABool visible);

        int SetWindowPosition(int left, int top, int width, int height);
    }

    public interface IAMVideoControl { }

    public interface IAMStreamConfig
    {
        int GetFormat(out AMMediaType mediaType);

        int SetFormat(AMMediaType mediaType);
    }

    public interface ISpecifyPropertyPages
    {
        int GetPages(out DsCAUUID pages);
    }

    public interface IAMVfwCompressDialogs
    {
        int ShowDialog(VfwCompressDialogs dialog, IntPtr owner);
    }

    public interface IMediaSample { }

    public interface ISampleGrabberCB
    {
        int SampleCB(double sampleTime, IMediaSample sample);

        int BufferCB(double sampleTime, IntPtr buffer, int bufferLength);
    }

    public interface ISampleGrabber
    {
        int SetMediaType(AMMediaType mediaType);

        int GetConnectedMediaType(AMMediaType mediaType);

        int SetCallback(ISampleGrabberCB callback, int whichMethod);
    }

    /// <summary>DirectShow's COM objects: none can be created on this machine.</summary>
    public class FilterGraph
    {
        /// <summary>
        /// Throws, as do the three constructors below, where DirectShowLib's classes create the COM
        /// objects.
        /// </summary>
        public FilterGraph() { throw new NotSupportedException("DirectShow is not available on this machine"); }
    }

    public class SmartTee
    {
        public SmartTee() { throw new NotSupportedException("DirectShow is not available on this machine"); }
    }

    public class SampleGrabber
    {
        public SampleGrabber() { throw new NotSupportedException("DirectShow is not available on this machine"); }
    }

    public class VideoRendererDefault
    {
        public VideoRendererDefault() { throw new NotSupportedException("DirectShow is not available on this machine"); }
    }
}
