namespace CYTAVIO.Video
{
	/// <summary>
	/// 教师录制视频设备启动时处理程序
	/// </summary>
	/// <param name="fileName">文件名</param>
	public delegate void BoardcastVideoStartHandler(string fileName);
	/// <summary>
	/// 教师录制视频设备停止时处理程序 
	/// </summary>
	/// <param name="fileName">文件名</param>
	public delegate void BoardcastVideoStopHandler(string fileName);
	/// <summary>
	/// 录制状态改变时的处理程序
	/// </summary>
	/// <param name="status">录制设备的状态</param>
	public delegate void RecordStateChangedHandler(VideoRecordFFMPEG.RecordStates status);
	/// <summary>
	/// 教师录制视频设备启动时出现错误的处理程序
	/// </summary>
	/// <param name="message">错误描述</param>
	public delegate void BoardcastVideoErrorHandler(string message);
	/// <summary>
	/// 录制视频出现错误时的处理程序
	/// </summary>
	/// <param name="errorMessage">错误描述</param>
	public delegate void RecordErrorHandler(string errorMessage);
	/// <summary>
	/// 教师录制视频设备启动时出现错误处理方法
	/// </summary>
	public delegate bool BoardcastVideoErrorFunc();

	/// <summary>
	/// 在界面线程上执行的方法(Control.Invoke)
	/// </summary>
	public delegate void InvokeDelegate();
	/// <summary>
	/// 音频设备改变时的处理程序
	/// </summary>
	/// <param name="device">新的音频设备名称</param>
	public delegate void OnAudioDeviceChanged(string device);

}
