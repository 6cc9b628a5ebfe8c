/*
 * Previews a DirectShow video capture device inside a Windows Forms control and opens the device's
 * property dialogs. A caller lists devices with GetVideoList, stores the size and window owners
 * with SetupCapture, then calls ShowCapture. ShowCapture tears down any previous graph with
 * CloseCapture and builds a new one in VideoPreview: the device filter, an optional SmartTee, a
 * sample grabber limited to RGB24, and a default video renderer whose window is parented to the
 * control. The graph, the device filter and the chosen still or preview pin live in fields shared
 * by these methods, and CloseCapture or Dispose releases them together.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
	
namespace CYTAVIO.Video
{
    /// <summary>
    /// 摄像头捕获视频类
    /// </summary>
    public class Capture : IDisposable, DirectShowLib.ISampleGrabberCB
    {
        #region 事件
        /// <summary>
        /// 视频尺寸改变时触发
        /// </summary>
        public event VideoSizeChangedEventHandler VideoSizeChanged;
        /// <summary>
        /// 视频尺寸改变时触发
        /// </summary>
        /// <param name="width">宽</param>
        /// <param name="height">高</param>
        public delegate void VideoSizeChangedEventHandler(int width, int height);
        #endregion

        #region 外部方法
        /// <summary>
        /// Win32 block copy of Length bytes from Source to Destination; both are raw pointers, so
        /// the caller must guarantee that both spans are valid for that length.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "RtlMoveMemory")]
        private static extern void CopyMemory(IntPtr Destination, IntPtr Source, [MarshalAs(UnmanagedType.U4)] int Length);

        /// <summary>
        /// Shows the modal OLE property frame for the objects in ppUnk, using the cPages page
        /// CLSIDs at lpPageClsID, and returns an HRESULT that callers pass to
        /// DsError.ThrowExceptionForHR. Both callers here pass one object, a filter or a pin.
        /// </summary>
        [DllImport("oleaut32.dll", EntryPoint = "OleCreatePropertyFrame")]
        private static extern int OleCreatePropertyFrame(IntPtr hwndOwner, int x, int y, [MarshalAs(UnmanagedType.LPWStr)] string lpszCaption, int cObjects, [MarshalAs(UnmanagedType.Interface)] ref object ppUnk, int cPages, IntPtr lpPageClsID, int lcid, int dwReserved, IntPtr lpvReserved);
        #endregion

        #region 字段
        /// <summary>
        /// 视频捕捉的顶层容器
        /// </summary>
        private DirectShowLib.IFilterGraph2 m_FilterGraph = null;
        /// <summary>
        /// 视频流配置和描述的接口
        /// </summary>
        private DirectShowLib.IAMVideoControl m_VidControl = null;	
        /// <summary>
        /// 视频捕获设备的接口
        /// </summary>
        private DirectShowLib.IBaseFilter capFilter = null;

        /// <summary>
        /// Control that hosts the renderer's child window. SetupCapture must set it before
        /// ShowCapture, because VideoPreview reads its Handle, Width and Height.
        /// </summary>
        private Control VideoWindowOwner;
        /// <summary>
        /// Parent window handle for the property frames opened by DisplayPinPage and
        /// DisplayPropertyPage.
        /// </summary>
        private IntPtr hwnPropertyPageOwner;

        /// <summary>
        /// Device chosen by ShowCapture; VideoPreview reads its moniker and its name to add the
        /// source filter.
        /// </summary>
        private DirectShowLib.DsDevice theDevice;

        /// <summary>
        /// Requested height. A value of 0 or less leaves the device's current height unchanged in
        /// SetConfigParms.
        /// </summary>
        private int videoHeight;

        /// <summary>
        /// The device's Still pin, else its Preview pin, else the SmartTee's Preview output. It is
        /// held until CloseCapture releases it.
        /// </summary>
        private DirectShowLib.IPin m_pinStill;
        /// <summary>
        /// The graph manager viewed as IVideoWindow, used to embed and position the renderer's
        /// window.
        /// </summary>
        private DirectShowLib.IVideoWindow m_videoWindow;

        /// <summary>
        /// Requested width. SaveSizeInfo also multiplies it by bytes per pixel to get videoStride.
        /// </summary>
        private int videoWidth;    
        /// <summary>
        /// Row size in bytes, recomputed by SaveSizeInfo; as a short it holds at most 32767.
        /// </summary>
        private short videoStride = 15;
        #endregion

        #region 构造函数
        /// <summary>
        /// 摄像头视频捕获类构造函数
        /// </summary>
        public Capture()
        {
        }
        #endregion

        #region 公共成员
        /// <summary>
        /// 获得视频设备列表
        /// </summary>
        /// <returns>视频设备列表</returns>
        public List<Equipment> GetVideoList()
        {
            List<Equipment> eqmArrayList = new List<Equipment>();
            // Index is the position in this enumeration. ShowCapture repeats the same enumeration
            // to pick a device, so an index stays meaningful only while the set of attached
            // devices does not change.
            DirectShowLib.DsDevice[] capDevices = DirectShowLib.DsDevice.GetDevicesOfCat(DirectShowLib.FilterCategory.VideoInputDevice);
            for (int i = 0; i < capDevices.Length; i++)
            {
                eqmArrayList.Add(new Equipment()
                {
                    Index = i,
                    Name = capDevices[i].Name
                });
            }
            return eqmArrayList;
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="width">捕获视频的宽</param>
        /// <param name="height">捕获视频的高</param>
        /// <param name="videoControl">用于显示视频的容器</param>
        public void SetupCapture(int width, int height, Control videoControl, IntPtr OwnerHandle)
        {
            // Only stores the values; nothing is applied until the next ShowCapture, so call this
            // first. A width or height of 0 or less keeps the device default.
            this.videoWidth = width;
            this.videoHeight = height;
            this.VideoWindowOwner = videoControl;
            // OwnerHandle is the parent of the property dialogs, separate from videoControl, which
            // hosts the video itself.
            this.hwnPropertyPageOwner = OwnerHandle;
        }
        /// <summary>
        /// 根据视频设备索引显示视频及相关的属性
        /// </summary>
        /// <param name="capIndex">视频设备的索引</param>
        /// <param name="showPin"></param>
        public void ShowCapture(int capIndex, bool showPin)
        {
            // Any running graph is stopped and released first, so ShowCapture can be called again
            // to switch devices.
            CloseCapture();
            DirectShowLib.DsDevice[] capDevices = DirectShowLib.DsDevice.GetDevicesOfCat(DirectShowLib.FilterCategory.VideoInputDevice);
            // Example: with two devices, capIndex 2 fails the test 2 > 2 and a bare Exception is
            // thrown. A negative index passes the test, and the array access then throws
            // IndexOutOfRangeException.
            if (capDevices.Length > capIndex)
            {
                theDevice = capDevices[capIndex];
            }
            else
            {
                throw new Exception();
            }
            // When showPin is true, the modal pin property frame opens before the graph runs and
            // blocks until the user closes it.
            VideoPreview(showPin);
        }

        /// <summary>
        /// The routine used to connect and run the capture filter with all
        /// combinations of the SmartTee's preview and capture output pins
        /// </summary>
        private void VideoPreview(bool ShowPinProperty)
        {
            int hr;

            // These locals are released in finally. Filters added to the graph are not released
            // there; m_FilterGraph keeps its own references to them.
            DirectShowLib.ISampleGrabber sampGrabber = null;
            DirectShowLib.IPin iPinSample = null;
            DirectShowLib.IPin iPinRenderer = null;

            // The graph is stored in the field before any step can fail, so a later CloseCapture
            // can still release a half-built graph after an exception.
            m_FilterGraph = new DirectShowLib.FilterGraph() as DirectShowLib.IFilterGraph2;

            try
            {
                //Add the video device
                hr = m_FilterGraph.AddSourceFilterForMoniker(this.theDevice.Mon, null, theDevice.Name, out capFilter);
                DirectShowLib.DsError.ThrowExceptionForHR(hr);
                // Pins are searched in this order: the Still category, then the Preview category.
                // If the device has neither, a SmartTee below splits its capture stream instead.
                this.m_pinStill = DirectShowLib.DsFindPin.ByCategory(capFilter, DirectShowLib.PinCategory.Still, 0);
                if (this.m_pinStill == null)
                {
                    this.m_pinStill = DirectShowLib.DsFindPin.ByCategory(capFilter, DirectShowLib.PinCategory.Preview, 0);
                }
                // SmartTee path: the device's Capture pin (iPinIn) feeds the tee's input
                // (iPinOut). The tee's Preview output becomes m_pinStill and its Capture output
                // becomes iPinSample, which later feeds the renderer.
                if (this.m_pinStill == null)
                {
                    DirectShowLib.IPin iPinIn;
                    DirectShowLib.IPin iPinOut;
                    DirectShowLib.IBaseFilter iSmartTee;
                    iPinIn = null;
                    iPinOut = null;
                    this.m_VidControl = null;

                    iSmartTee = new DirectShowLib.SmartTee() as DirectShowLib.IBaseFilter;

                    try
                    {
                        hr = m_FilterGraph.AddFilter(iSmartTee, "SmartTee");
                        DirectShowLib.DsError.ThrowExceptionForHR(hr);
                        iPinIn = DirectShowLib.DsFindPin.ByCategory(capFilter, DirectShowLib.PinCategory.Capture, 0);
                        iPinOut = DirectShowLib.DsFindPin.ByDirection(iSmartTee, DirectShowLib.PinDirection.Input, 0);
                        hr = m_FilterGraph.Connect(iPinIn, iPinOut);
                        DirectShowLib.DsError.ThrowExceptionForHR(hr);
                        this.m_pinStill = DirectShowLib.DsFindPin.ByName(iSmartTee, "Preview");
                        iPinSample = DirectShowLib.DsFindPin.ByName(iSmartTee, "Capture");

                        // The requested size is applied to the device's capture pin, which by now
                        // is connected to the tee.
                        SetConfigParms(iPinIn, this.videoWidth, this.videoHeight);
                    }
                    finally
                    {
                        // These are local references only; after AddFilter the graph holds its own
                        // reference to the tee.
                        if (iPinIn != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(iPinIn);
                        }
                        if (iPinIn != iPinOut)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(iPinOut);
                        }
                        if (iPinIn != iSmartTee)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(iSmartTee);
                        }
                    }
                }
                else
                {
                    // m_VidControl is non-null only on this path, and only when the device filter
                    // exposes IAMVideoControl. It is capFilter's own wrapper, released with it.
                    this.m_VidControl = capFilter as DirectShowLib.IAMVideoControl;
                    // Device path: the device's Capture pin feeds the renderer, and the requested
                    // size is applied to the still or preview pin found above.
                    iPinSample = DirectShowLib.DsFindPin.ByCategory(capFilter, DirectShowLib.PinCategory.Capture, 0);
                    SetConfigParms(this.m_pinStill, this.videoWidth, this.videoHeight);
                }

                if (ShowPinProperty)
                {
                    // Opens a modal property frame for the pin that is about to be rendered, so
                    // the user can change its format before it connects. iPinSample must be
                    // non-null here, or DisplayPinPage fails.
                    DisplayPinPage(iPinSample);
                }

                // Setup the Sample Grabber
                sampGrabber = new DirectShowLib.SampleGrabber() as DirectShowLib.ISampleGrabber;
                DirectShowLib.IBaseFilter baseGrabFlt = sampGrabber as DirectShowLib.IBaseFilter;
                // The grabber accepts only RGB24 video, and once connected it calls BufferCB for
                // each frame.
                ConfigureSampleGrabber(sampGrabber);

                // Add the video renderer to the graph
                DirectShowLib.IBaseFilter renderer = new DirectShowLib.VideoRendererDefault() as DirectShowLib.IBaseFilter;
                hr = m_FilterGraph.AddFilter(renderer, "Renderer");
                DirectShowLib.DsError.ThrowExceptionForHR(hr);
                // The renderer's first input pin. IFilterGraph2.Connect can insert intermediate
                // filters, such as colour converters, when iPinSample's format does not match it
                // directly.
                iPinRenderer = DirectShowLib.DsFindPin.ByDirection(renderer, DirectShowLib.PinDirection.Input, 0);
                // Add the sample grabber to the graph
                hr = m_FilterGraph.AddFilter(baseGrabFlt, "Ds.NET Grabber");
                DirectShowLib.DsError.ThrowExceptionForHR(hr);
            
                if (this.m_VidControl == null)
                {
                    // Render the capture pin so that the user can see something
                    hr = m_FilterGraph.Connect(iPinSample, iPinRenderer);
                    DirectShowLib.DsError.ThrowExceptionForHR(hr);
                }
                else
                {
                    hr = m_FilterGraph.Connect(iPinSample, iPinRenderer);
                    DirectShowLib.DsError.ThrowExceptionForHR(hr);
                }

                // The filter graph manager exposes IVideoWindow and forwards these calls to the
                // connected renderer, so they only work after the Connect above.
                this.m_videoWindow = this.m_FilterGraph as DirectShowLib.IVideoWindow;

                // Making the control the owner embeds the video in it rather than opening a
                // separate top-level window.
                hr = this.m_videoWindow.put_Owner(this.VideoWindowOwner.Handle);
                DirectShowLib.DsError.ThrowExceptionForHR(hr);

                // Child style is what lets the window live inside the owner. ClipSiblings and
                // ClipChildren keep it from painting over neighbouring windows.
                hr = this.m_videoWindow.put_WindowStyle(
                    DirectShowLib.WindowStyle.Child |
                    DirectShowLib.WindowStyle.ClipSiblings |
                    DirectShowLib.WindowStyle.ClipChildren);
                DirectShowLib.DsError.ThrowExceptionForHR(hr);

                hr = this.m_videoWindow.put_Visible(DirectShowLib.OABool.True);
                DirectShowLib.DsError.ThrowExceptionForHR(hr);

                // Coordinates are relative to the owner, so the video fills the control at its
                // size at this moment.
                hr = this.m_videoWindow.SetWindowPosition(0, 0, this.VideoWindowOwner.Width, this.VideoWindowOwner.Height);
                DirectShowLib.DsError.ThrowExceptionForHR(hr);
                // Start the graph
                DirectShowLib.IMediaControl mediaCtrl = this.m_FilterGraph as DirectShowLib.IMediaControl;
                // Run starts streaming. If it fails, the exception propagates but the graph stays
                // in m_FilterGraph for CloseCapture to release.
                hr = mediaCtrl.Run();
                DirectShowLib.DsError.ThrowExceptionForHR(hr);
            }
            finally
            {
                // Only these locals are released here; capFilter, m_pinStill and the graph stay
                // alive for CloseCapture.
                if (sampGrabber != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(sampGrabber); sampGrabber = null;
                }
                if (iPinSample != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(iPinSample); iPinSample = null;
                }
                if (iPinRenderer != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(iPinRenderer); iPinRenderer = null;
                }
            }
        }

        /// <summary>
        /// 关闭视频设备
        /// </summary>
        public void CloseCapture()
        {
            // Each field is checked for null and then cleared, so repeated calls, or a call before
            // any ShowCapture, release nothing twice.
            try
            {
                if (this.m_FilterGraph != null)
                {
                    DirectShowLib.IMediaControl mediaCtrl = this.m_FilterGraph as DirectShowLib.IMediaControl;
                    // StopWhenReady lets filters finish cueing and then stops the graph. Any error
                    // is swallowed so that releasing still proceeds.
                    mediaCtrl.StopWhenReady();
                }
            }
            catch { }
            if (this.m_videoWindow != null)
            {
                // The window is hidden and detached from its owner before release, so it does not
                // linger as a child of the form. It is the graph's own wrapper, released with the
                // graph below.
                this.m_videoWindow.put_Visible(DirectShowLib.OABool.False);
                this.m_videoWindow.put_Owner(IntPtr.Zero);
                this.m_videoWindow = null;
            }
            if (this.m_FilterGraph != null)
            {
                // The graph is released here, while capFilter and m_pinStill are released
                // separately below because VideoPreview stored its own references to them in
                // fields.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_FilterGraph);
                this.m_FilterGraph = null;
            }
            if (this.theDevice != null)
            {
                // Only the reference is dropped; the DsDevice is not disposed here.
                this.theDevice = null;
            }
            if (this.capFilter != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.capFilter);
                this.capFilter = null;
            }
            if (this.m_VidControl != null)
            {
                this.m_VidControl = null;
            }
            if (this.m_pinStill != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_pinStill);
                this.m_pinStill = null;
            }
        }

        /// <summary>
        /// 显示视频的属性
        /// </summary>
        public void ShowVideoPropertyPage()
        {
            // capFilter is null until ShowCapture has built a graph. DisplayPropertyPage then
            // finds neither dialog interface and shows nothing.
            DisplayPropertyPage(this.capFilter);
        }
        #endregion

        #region 私有成员
        /// <summary>
        /// 显示Pin属性
        /// </summary>
        /// <param name="pin">Pin</param>
        private void DisplayPinPage(DirectShowLib.IPin pin)
        {
            DirectShowLib.PinInfo pinInfo;
            // pinInfo.name supplies the caption of the frame.
            pin.QueryPinInfo(out pinInfo);
            int hr;
            // spc is null when the pin lacks ISpecifyPropertyPages, and the GetPages call then
            // throws NullReferenceException.
            DirectShowLib.ISpecifyPropertyPages spc = pin as DirectShowLib.ISpecifyPropertyPages;
            DirectShowLib.DsCAUUID cauuid;
            hr = spc.GetPages(out cauuid);
            DirectShowLib.DsError.ThrowExceptionForHR(hr);
            object pinObj = pin;
            // Blocks until the user closes the modal frame.
            hr = OleCreatePropertyFrame(this.hwnPropertyPageOwner, 0, 0, pinInfo.name, 1, ref pinObj, cauuid.cElems, cauuid.pElems, 0, 0, IntPtr.Zero);
            DirectShowLib.DsError.ThrowExceptionForHR(hr);
            // GetPages allocated the CLSID array with CoTaskMemAlloc, so it is freed with
            // FreeCoTaskMem.
            Marshal.FreeCoTaskMem(cauuid.pElems);
            Marshal.ReleaseComObject(spc);
        }

        /// <summary>
        /// 显示属性
        /// </summary>
        /// <param name="dev">视频捕获设备的接口</param>
        private void DisplayPropertyPage(DirectShowLib.IBaseFilter dev)
        {
            // Get the ISpecifyPropertyPages for the filter
            DirectShowLib.ISpecifyPropertyPages pProp = dev as DirectShowLib.ISpecifyPropertyPages;
            int hr = 0;
            // If the filter offers neither ISpecifyPropertyPages nor IAMVfwCompressDialogs,
            // nothing is shown and no error is raised.
            if (pProp == null)
            {
                // If the filter doesn't implement ISpecifyPropertyPages, try displaying IAMVfwCompressDialogs instead!
                DirectShowLib.IAMVfwCompressDialogs compDialog = dev as DirectShowLib.IAMVfwCompressDialogs;
                if (compDialog != null)
                {
                    hr = compDialog.ShowDialog(DirectShowLib.VfwCompressDialogs.Config, IntPtr.Zero);
                    DirectShowLib.DsError.ThrowExceptionForHR(hr);
                }
            }
            else
            {
                // Get the name of the filter from the FilterInfo struct
                DirectShowLib.FilterInfo filterInfo;
                // FilterInfo also carries a counted reference to the owning graph, which is
                // released at the end.
                hr = dev.QueryFilterInfo(out filterInfo);
                DirectShowLib.DsError.ThrowExceptionForHR(hr);
                // Get the propertypages from the property bag
                DirectShowLib.DsCAUUID caGUID;
                hr = pProp.GetPages(out caGUID);
                DirectShowLib.DsError.ThrowExceptionForHR(hr);
                // Create and display the OlePropertyFrame
                object oDevice = dev;
                hr = OleCreatePropertyFrame(this.hwnPropertyPageOwner, 0, 0, filterInfo.achName, 1, ref oDevice, caGUID.cElems, caGUID.pElems, 0, 0, IntPtr.Zero);
                DirectShowLib.DsError.ThrowExceptionForHR(hr);
                // Release COM objects
                Marshal.FreeCoTaskMem(caGUID.pElems);
                Marshal.ReleaseComObject(pProp);
                // pGraph is null for a filter that is not in any graph.
                if (filterInfo.pGraph != null)
                {
                    Marshal.ReleaseComObject(filterInfo.pGraph);
                }
            }
        }

        /// <summary>
        /// 设置更改预览的宽度和高度
        /// </summary>
        /// <param name="pStill">视频流配置和描述的接口</param>
        /// <param name="iWidth">所捕获视频的宽</param>
        /// <param name="iHeight">所捕获视频的高</param>
        private void SetConfigParms(DirectShowLib.IPin pStill, int iWidth, int iHeight)
        {
            int hr;
            DirectShowLib.AMMediaType media;
            // The pin must implement IAMStreamConfig. GetFormat allocates a media type for the
            // caller, which the finally block frees.
            DirectShowLib.IAMStreamConfig videoStreamConfig = pStill as DirectShowLib.IAMStreamConfig;

            // Get the existing format block
            hr = videoStreamConfig.GetFormat(out media);
            DirectShowLib.DsError.ThrowExceptionForHR(hr);
            try
            {
                // copy out the videoinfoheader
                DirectShowLib.VideoInfoHeader v = new DirectShowLib.VideoInfoHeader();
                // formatPtr is read with the VideoInfoHeader layout.
                Marshal.PtrToStructure(media.formatPtr, v);
                // if overriding the width, set the width
                if (iWidth > 0)
                {
                    // Example: iWidth 640 and iHeight 0 change only the width, so a device running
                    // at 1280x720 is asked for 640x720. SetFormat throws if the pin rejects that
                    // format.
                    v.BmiHeader.Width = iWidth;
                }
                // if overriding the Height, set the Height
                if (iHeight > 0)
                {
                    v.BmiHeader.Height = iHeight;
                }

                // Copy the media structure back
                Marshal.StructureToPtr(v, media.formatPtr, false);

                // Set the new format
                hr = videoStreamConfig.SetFormat(media);
                DirectShowLib.DsError.ThrowExceptionForHR(hr);
            }
            finally
            {
                // Runs whether or not SetFormat succeeded.
                DirectShowLib.DsUtils.FreeAMMediaType(media);
                media = null;
            }
        }

        /// <summary>
        /// 绑定SampleGrabber
        /// </summary>
        /// <param name="sampGrabber">样本抓取器</param>
        private void ConfigureSampleGrabber(DirectShowLib.ISampleGrabber sampGrabber)
        {
            int hr;
            DirectShowLib.AMMediaType media = new DirectShowLib.AMMediaType();
            // Set the media type to Video/RBG24
            media.majorType = DirectShowLib.MediaType.Video;
            media.subType = DirectShowLib.MediaSubType.RGB24;
            media.formatType = DirectShowLib.FormatType.VideoInfo;

            // Only the major type, subtype and format type are set, so the grabber accepts RGB24
            // video of any size.
            hr = sampGrabber.SetMediaType(media);
            DirectShowLib.DsError.ThrowExceptionForHR(hr);
            // SetMediaType keeps its own copy, so the local media type can be freed right away.
            DirectShowLib.DsUtils.FreeAMMediaType(media);
            media = null;
            // Configure the samplegrabber callback
            hr = sampGrabber.SetCallback(this, 1);
            // Passing 1 to SetCallback selects BufferCB, which receives a copy of each frame's
            // buffer; passing 0 would select SampleCB instead.
            DirectShowLib.DsError.ThrowExceptionForHR(hr);
        }

        /// <summary>
        /// 保存图像大小信息
        /// </summary>
        /// <param name="sampGrabber">样本抓取器</param>
        private void SaveSizeInfo(DirectShowLib.ISampleGrabber sampGrabber)
        {
            int hr;
            // GetConnectedMediaType needs a grabber that is already connected. Before that it
            // returns an error HRESULT, and the next check throws.
            DirectShowLib.AMMediaType media = new DirectShowLib.AMMediaType();

            // Get the media type from the SampleGrabber
            hr = sampGrabber.GetConnectedMediaType(media);
            DirectShowLib.DsError.ThrowExceptionForHR(hr);
            // Only VideoInfo formats are decoded; any other format raises NotSupportedException
            // before the event fires.
            if ((media.formatType != DirectShowLib.FormatType.VideoInfo) || (media.formatPtr == IntPtr.Zero))
            {
                throw new NotSupportedException("Unknown Grabber Media Format");
            }

            // Grab the size info
            DirectShowLib.VideoInfoHeader videoInfoHeader = (DirectShowLib.VideoInfoHeader)Marshal.PtrToStructure(media.formatPtr, typeof(DirectShowLib.VideoInfoHeader));
            // The stored videoWidth is combined with the header's bit depth. Example: 640 × (24 /
            // 8) = 1920 bytes. Results above 32767 wrap when cast to short, so 12000 × 3 = 36000
            // becomes -29536.
            this.videoStride = (short)(this.videoWidth * (videoInfoHeader.BmiHeader.BitCount / 8));

            // Listeners receive the connected size from the header, which can differ from the
            // requested videoWidth and videoHeight.
            if (this.VideoSizeChanged != null)
                this.VideoSizeChanged(videoInfoHeader.BmiHeader.Width, videoInfoHeader.BmiHeader.Height);

            DirectShowLib.DsUtils.FreeAMMediaType(media);
            media = null;
        }
        #endregion

        #region IDisposable 成员
        /// <summary>
        /// 释放系统资源
        /// </summary>
        public void Dispose()
        {
            // Same as CloseCapture. Because SetupCapture's values are kept, the instance can show
            // video again by calling ShowCapture.
            CloseCapture();
        }
        #endregion 

        #region ISampleGrabberCB 成员
        /// <summary>
        /// 回调缓冲区数据
        /// </summary>
        /// <param name="SampleTime"></param>
        /// <param name="pBuffer"></param>
        /// <param name="BufferLen"></param>
        /// <returns></returns>
        public int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen)
        {
            // Returns 0 (S_OK) without reading pBuffer, so frames pass on unchanged. The grabber
            // calls it on a DirectShow streaming thread, not the UI thread.
            return 0;
        }
        /// <summary>
        /// 回调多媒体采样
        /// </summary>
        /// <param name="SampleTime">获取第一个样本的时间</param>
        /// <param name="pSample">数据流</param>
        /// <returns></returns>
        public int SampleCB(double SampleTime, DirectShowLib.IMediaSample pSample)
        {
            // Not selected by the callback mode set in ConfigureSampleGrabber; returns 0.
            return 0;
        }
        #endregion

    }
}
