using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace CYTAVIO.Video
{
	/// <summary>
	/// 使用FFMPEG向视频服务器推送桌面或视频文件
	/// </summary>
	public class Boardcast
	{
		#region 静态常量
		/// <summary>
		/// 桌面与麦克风的输入参数
		/// </summary>
		private const string DesktopInput = "-f dshow -i audio=\"{0}\":video=\"UScreenCapture\" ";

		/// <summary>
		/// 视频文件的输入参数，按文件自身的速度从指定秒数开始读取
		/// </summary>
		private const string FileInput = "-re -ss {0} -i \"{1}\" ";

		/// <summary>
		/// 编码为 flv 并输出的参数
		/// </summary>
		private const string FlvOutput = "-vcodec libx264 -preset ultrafast -tune zerolatency -pix_fmt yuv420p -r 15 -g 30 " +
																		 "-acodec aac -ab 64k -ac 1 -ar 44100 -f flv \"{0}\" ";

		/// <summary>
		/// 推流地址：rtmp://服务器/videochat/课程代码
		/// </summary>
		private const string PushUrl = "rtmp://{0}/videochat/{1}?username={2}";
		#endregion

		#region 私有字段
		/// <summary>
		/// 桌面推送进程，手工停止时置空
		/// </summary>
		private Process _desktop;
		/// <summary>
		/// 文件推送进程，手工停止时置空
		/// </summary>
		private Process _file;
		/// <summary>
		/// 文件推送开始的秒数与计时，用于重新推送时接着播放
		/// </summary>
		private int _fileStart;
		private readonly Stopwatch _fileWatch = new Stopwatch();
		#endregion

		#region 公共属性与事件
		public string CourseCode { get; set; }

		public string UserName { get; set; }

		public string BoardCastServerIp { get; set; }

		/// <summary>
		/// 麦克风名称
		/// </summary>
		public string AudioName { get; set; }

		/// <summary>
		/// 要推送的视频文件
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// 本地录制路径(相对程序目录，不含扩展名)，为空时不录制
		/// </summary>
		public string RecordPath { get; set; }

		public event BoardcastVideoStartHandler BoardcastVideoStart;

		public event BoardcastVideoStopHandler BoardcastVideoStop;

		/// <summary>
		/// 桌面推送意外中断；返回 true 时重新推送
		/// </summary>
		public event BoardcastVideoErrorFunc SendVideoError;
		#endregion

		#region 桌面推送
		public void DesktopStart(ref string err)
		{
			if (string.IsNullOrEmpty(BoardCastServerIp))
			{
				err = "未能获取视频服务器地址";
				return;
			}
			if (string.IsNullOrEmpty(AudioName))
			{
				err = "未能找到音频设备";
				return;
			}
			string args = string.Format(DesktopInput, AudioName) + string.Format(FlvOutput, GetPushUrl());
			if (!string.IsNullOrEmpty(RecordPath))
			{
				// The local copy is encoded as a second output, so it keeps recording on its own file.
				Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RecordPath)));
				args += string.Format(FlvOutput, RecordPath + ".flv");
			}
			Process process = StartProcess("-y " + args);
			if (process == null)
			{
				err = "无法启动视频推送";
				return;
			}
			_desktop = process;
			new Thread(() => WatchDesktop(process)) { IsBackground = true }.Start();
		}

		public void RestartDesktop()
		{
			StopDesktop();
			string err = string.Empty;
			DesktopStart(ref err);
		}

		public void StopDesktop()
		{
			Process process = _desktop;
			_desktop = null;
			Quit(process);
		}

		private void WatchDesktop(Process process)
		{
			WaitForExit(process);
			// A push that was stopped or restarted has already been replaced; only an unexpected end
			// is reported.
			if (_desktop != process)
				return;
			_desktop = null;
			if (SendVideoError != null && SendVideoError())
			{
				string err = string.Empty;
				DesktopStart(ref err);
			}
		}
		#endregion

		#region 文件推送
		public void BoardCastVideo(ref string err, int startTime)
		{
			StopVideo();
			if (string.IsNullOrEmpty(BoardCastServerIp))
			{
				err = "未能获取视频服务器地址";
				return;
			}
			if (string.IsNullOrEmpty(FileName) || !File.Exists(FileName))
			{
				err = "视频文件不存在";
				return;
			}
			Process process = StartProcess(string.Format(FileInput, startTime, FileName) + string.Format(FlvOutput, GetPushUrl()));
			if (process == null)
			{
				err = "无法启动视频推送";
				return;
			}
			_file = process;
			_fileStart = startTime;
			_fileWatch.Restart();
			string fileName = FileName;
			if (BoardcastVideoStart != null)
				BoardcastVideoStart(fileName);
			new Thread(() =>
			{
				WaitForExit(process);
				if (_file != process)
					return;
				_file = null;
				if (BoardcastVideoStop != null)
					BoardcastVideoStop(fileName);
			}) { IsBackground = true }.Start();
		}

		public void StopVideo()
		{
			Process process = _file;
			_file = null;
			Quit(process);
		}

		/// <summary>
		/// 向当前服务器重新推送当前文件，从已经播放到的位置继续
		/// </summary>
		public void ReplayVideo(ref string err)
		{
			if (_file == null)
				return;
			BoardCastVideo(ref err, _fileStart + (int)_fileWatch.Elapsed.TotalSeconds);
		}
		#endregion

		#region 私有方法
		private string GetPushUrl()
		{
			return string.Format(PushUrl, BoardCastServerIp, CourseCode, UserName);
		}

		private Process StartProcess(string arguments)
		{
			var process = new Process
			{
				StartInfo =
				{
					FileName = AppDomain.CurrentDomain.BaseDirectory + "\\res\\ffmpeg.exe",
					Arguments = arguments,
					WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
					UseShellExecute = false,
					RedirectStandardOutput = true,
					RedirectStandardError = true,
					RedirectStandardInput = true,
					CreateNoWindow = true,
				}
			};
			try
			{
				return process.Start() ? process : null;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
				return null;
			}
		}

		private static void WaitForExit(Process process)
		{
			// ffmpeg's progress goes to standard error; it is read to the end so the pipe never fills.
			StreamReader reader = process.StandardError;
			while (!reader.EndOfStream)
				Trace.WriteLine("Boardcast : " + reader.ReadLine());
			process.WaitForExit();
		}

		/// <summary>
		/// "q" on ffmpeg's input ends the push cleanly; one that does not end in time is killed.
		/// </summary>
		private static void Quit(Process process)
		{
			if (process == null)
				return;
			try
			{
				process.StandardInput.WriteLine("q");
				if (!process.WaitForExit(5000))
					process.Kill();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
			}
		}
		#endregion
	}
}
