/*
 * Records the screen and an audio device as two separate ffmpeg child processes, each run by its
 * own thread, and later joins the pieces into one AVI file. BeginRecord starts both threads, and
 * EndRecord asks each live process to quit by writing "q" to its standard input. Each start adds a
 * segment file, so repeated BeginRecord/EndRecord pairs pile up segments until ConcatFile is
 * called. ConcatFile joins the video segments with mencoder and the audio segments with a binary
 * cmd copy, then muxes the two results with ffmpeg into FileName. The threads share _errorStop and
 * _isManualStop, so a device error seen on one stream makes the other send "q" before its next
 * read. RecordState goes from Stoped to Running, then to Paused on a manual stop or back to Stoped
 * on an error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CYTAVIO.Utility;

namespace CYTAVIO.Video
{
	/// <summary>
	/// 使用FFMPEG来启动进程录制视频
	/// </summary>
	public class VideoRecordFFMPEG
	{
		#region 静态常量
		/// <summary>
		/// 获取设备的参数
		/// </summary>
		private const string GetDevice = "-f dshow -list_devices true -i dummy";

		/// <summary>
		/// 录视频与音频的参数
		/// </summary>
		private const string RecordVideoAndAudio = "-f dshow -y -i audio=\"{0}\":video=\"{1}\" " +
																									" -ab 32k -ac 1 -ar 22050 -qscale 6 -r 15 -f avi \"{2}\"";
		/// <summary>
		/// 单录视频的参数
		/// </summary>
		private const string RecordVideo = "-f dshow -y -i video=\"{0}\" " +
																				" -qscale 6 -r 15 -f avi \"{1}\"";

		/// <summary>
		/// 只录制音频的参数
		/// </summary>
		private const string RecordAudio = "-f dshow -y -i audio=\"{0}\" " +
																				" -ab 64k -ac 2 -ar 44100 -f mp3 \"{1}\"";

		/// <summary>
		/// 拼接视频参数
		/// </summary>
		private const string ConcatVideoArgs = "{1} -ovc copy -o \"{0}\"";

		/// <summary>
		/// 拼接音频参数
		/// </summary>
		private const string ConcatAudioArgs = "/c copy /b {0} \"{1}\"";

		/// <summary>
		/// 视频与音频拼接参数
		/// </summary>
		private const string ConcatVideoAndAudioArgs = "-y -i \"{0}\" -i \"{1}\" -f avi -vcodec copy -acodec copy \"{2}\"";
		#endregion

		#region 公共字段
		/// <summary>
		/// 当前录制时间标记
		/// </summary>
		private readonly string _rndFileName = DateTime.Now.ToString("yyyyMMddHHmmssfff");
		/// <summary>
		/// 文件列表
		/// </summary>
		private readonly List<string> _files = new List<string>();
		/// <summary>
		/// Segment paths in recording order, one added each time a recorder process starts;
		/// ConcatVideo and ConcatAudio read and clear them.
		/// </summary>
		private readonly List<string> _videoFiles = new List<string>();
		private readonly List<string> _audioFiles = new List<string>();
		#endregion

		#region 私有属性
		/// <summary>
		/// 录制进程
		/// </summary>
		private Process _process;
		/// <summary>
		/// Set by the recorder threads and reset to null when they finish, so EndRecord writes "q"
		/// only to a process that may still be running.
		/// </summary>
		private Process _processVideo;
		private Process _processAudio;
		/// <summary>
		/// 录制计时器
		/// </summary>
		private Stopwatch _watch;
		/// <summary>
		/// 是否是手工停止
		/// </summary>
		private bool _isManualStop;
		/// <summary>
		/// 录制错误停止
		/// </summary>
		private bool _errorStop;
		/// <summary>
		/// 录制状态
		/// </summary>
		private RecordStates _recordstate = RecordStates.Stoped;
		/// <summary>
		/// Backing delegate for RecordStateChanged; it is invoked only from the RecordState setter.
		/// </summary>
		private RecordStateChangedHandler _recordStateChanged;

		/// <summary>
		/// 录制遇到的问题
		/// </summary>
		private RecordErrorHandler _recordError;
		/// <summary>
		/// 录制设备
		/// </summary>
		private string _audioDevice;
		/// <summary>
		/// 保存文件夹
		/// </summary>
		private string _savePath;
		/// <summary>
		/// 文件名
		/// </summary>
		private string _fileName;
		/// <summary>
		/// 随机数产生器
		/// </summary>
		private Random rnd = new Random();
		#endregion

		#region 公共事件
		/// <summary>
		/// 录制状态发生了变化
		/// </summary>
		public event RecordStateChangedHandler RecordStateChanged
		{
			add { _recordStateChanged += value; }
			remove { _recordStateChanged -= value; }
		}

		/// <summary>
		/// 录制过程中产生的错误
		/// </summary>
		public event RecordErrorHandler RecordError
		{
			add { _recordError += value; }
			remove { _recordError -= value; }
		} 
		#endregion

		#region 公共属性
		/// <summary>
		/// 音频录制设备
		/// </summary>
		public string AudioDevice
		{
			get { return _audioDevice; }
			set { _audioDevice = value; }
		}

		/// <summary>
		/// 录制文件保存的位置
		/// </summary>
		public string SavePath
		{
			get { return _savePath; }
			set { _savePath = value; }
		}

		/// <summary>
		/// 最终存储的文件名
		/// </summary>
		public string FileName
		{
			get { return _fileName; }
			private set { _fileName = value; }
		}

		/// <summary>
		/// 录制时间
		/// </summary>
		public int RecordTime
		{
			// Truncates to whole seconds, so 12.9 s reads as 12. Because a paused recording
			// resumes the same stopwatch, the time keeps adding up across segments. It reads 0
			// before the first recording.
			get
			{
				if (_watch != null)
					return (int)_watch.Elapsed.TotalSeconds;
				return 0;
			}
		}

		/// <summary>
		/// 录制状态
		/// </summary>
		public RecordStates RecordState
		{
			get
			{
				return _recordstate;
			}
			set
			{
				// Handlers are notified only on a real change, so setting Running twice raises one
				// event. They run on the setting thread, which for Running, Paused and error
				// states is the video thread.
				if (_recordstate != value)
				{
					_recordstate = value;
					//通知录制状态的改变
					if (_recordStateChanged != null)
					{
						_recordStateChanged(value);
					} 
				}
			}
		}

		#endregion

		#region private 方法
		/// <summary>
		/// 启动执行进程
		/// </summary>
		/// <param name="executePath">执行命令的文件位置</param>
		/// <param name="arguments">参数</param>
		/// <param name="readOutput">读取输出流的程序</param>
		/// <param name="isReadOutput">是否读取输入出</param>
		/// <returns>进程正常结束(退出码为0)时返回true</returns>
		private bool StartProcess(string executePath, string arguments, Action<StreamReader> readOutput, bool isReadOutput)
		{
			// Runs the program hidden and waits for it to exit. When output is redirected, only
			// StandardError is handed to readOutput, because ffmpeg writes its log there. It
			// returns true only for exit code 0, and false if Start fails.
			Process process = new Process
			{
				StartInfo =
				{
					FileName = executePath,
					Arguments = arguments,
					//不启用外壳程序执行
					UseShellExecute = false,
					RedirectStandardOutput = isReadOutput,
					RedirectStandardError = isReadOutput,
					//不建立窗口
					CreateNoWindow = true,
				}
			};
			bool succeeded = false;
			if (process.Start())
			{
				if (isReadOutput && readOutput != null)
					readOutput(process.StandardError);
				process.WaitForExit();
				succeeded = process.ExitCode == 0;
			}
			process.Close();
			return succeeded;
		}
		#endregion

		#region public 方法
		/// <summary>
		/// 开始录制
		/// </summary>
		public void BeginRecord()
		{
			//录制中的错误设为否
			_errorStop = false;
			//视频录制线程
			Thread threadVideo = new Thread(InternalBeginRecordVideo);
			//声音录制线程
			Thread threadAudio = new Thread(InternalBeginRecordAudio);
			//开始录制声音
			threadAudio.Start(); 
			//开始录制视频
			threadVideo.Start(); 
		}
		/// <summary>
		/// Thread body for the screen stream: it records the dshow device "UScreenCapture" into a
		/// new segment until ffmpeg exits, then picks the next state from how it stopped.
		/// </summary>
		private void InternalBeginRecordVideo()
		{
			// The .cytavio extension does not matter, because the format is forced by "-f avi" or
			// "-f mp3" in the arguments.
			string fileVideo = SavePath + "\\" + GetNewRandFileName(".cytavio");
			//视频文件路径
			string argsVideo = string.Format(RecordVideo, "UScreenCapture", fileVideo);
			//初始化进程
			_processVideo = new Process
			{
				StartInfo =
				{
					FileName = AppDomain.CurrentDomain.BaseDirectory + "\\res\\ffmpeg.exe",
					Arguments = argsVideo,
					//不启用外壳程序执行
					UseShellExecute = false,
					RedirectStandardOutput = true,
					RedirectStandardError = true,
					CreateNoWindow = true,
					RedirectStandardInput = true,
				}
			};
			//输出状态
			bool status = false;
			try
			{
				// Cleared at the start of each segment; both threads write it, and EndRecord sets
				// it before sending "q".
				_isManualStop = false;
				//开始计时
				if (RecordState == RecordStates.Stoped)
				{
					// A new stopwatch only when starting from Stoped; from Paused the old one
					// resumes, so RecordTime continues. StartNew already runs it, so the extra
					// Start has no effect.
					_watch = Stopwatch.StartNew();
					_watch.Start();
				}
				else
				{
					_watch.Start();
				}
				if (_processVideo.Start())
				{
					// The segment is listed only once its process has really started.
					_videoFiles.Add(fileVideo);
					StreamReader reader = _processVideo.StandardError;
					//错误文本
					string errortext = "未指定的错误";

					RecordState = RecordStates.Running;
					// Reads ffmpeg's log until the process closes it. Before each read it checks
					// the shared error flag and sends "q" once, with status stopping repeats.
					while (!reader.EndOfStream)
					{
						if (_errorStop && !status)
						{
							_processVideo.StandardInput.WriteLine("q");
							status = true;
						}
						string readline = reader.ReadLine();

						// A missing screen device sets _errorStop, which also stops the audio
						// thread at its next read.
						if (readline != null && readline.Contains("Could not find video device"))
						{
							//设视频录制时间错误
							_errorStop = true;
							errortext = "无法找到录屏虚拟设备";
						}
						Console.WriteLine("Video : " + readline);
					}
					// When ffmpeg exits, a stop asked for by EndRecord becomes Paused. Any other
					// exit is an error: the state goes to Stoped and RecordError is raised, with
					// the default text if no known message was seen.
					_processVideo.WaitForExit();
					//如果是手工停止
					if (_isManualStop)
					{
						//进入暂停状态
						if (RecordState == RecordStates.Running)
							RecordState = RecordStates.Paused;
					}
					else //错误停止的
					{
						_errorStop = true;
						RecordState = RecordStates.Stoped;
						//引发错误
						if (_recordError != null)
							_recordError(errortext);
					}
				}
				// Runs on both paths. Nulling _processVideo makes EndRecord skip this finished
				// process.
				_watch.Stop();
				_processVideo.Close();
				_processVideo = null;
			}
			catch (Exception ex)
			{
				// An exception only sets the shared error flag and logs; RecordState is left as it
				// was.
				_errorStop = true;
				Console.WriteLine(ex.ToString());
			}
		}
		/// <summary>
		/// Thread body for the audio stream; it mirrors the video thread but records AudioDevice to
		/// MP3 and never touches the stopwatch or RecordState.
		/// </summary>
		private void InternalBeginRecordAudio()
		{
			string fileAudio = SavePath + "\\" + GetNewRandFileName(".cytavio");
			//音频文件路径
			string argsAudio = string.Format(RecordAudio, AudioDevice, fileAudio);
			//初始化进程
			_processAudio = new Process
			{
				StartInfo =
				{
					FileName = AppDomain.CurrentDomain.BaseDirectory + "\\res\\ffmpeg.exe",
					Arguments = argsAudio,
					//不启用外壳程序执行
					UseShellExecute = false,
					RedirectStandardOutput = true,
					RedirectStandardError = true,
					CreateNoWindow = true,
					RedirectStandardInput = true,
				}
			};
			//输出状态
			bool status = false;
			try
			{
				_isManualStop = false;
				if (_processAudio.Start())
				{
					_audioFiles.Add(fileAudio);
					StreamReader reader = _processAudio.StandardError;

					//错误文本
					string errortext = string.Empty;
					while (!reader.EndOfStream)
					{
						if (_errorStop && !status)
						{
							_processAudio.StandardInput.WriteLine("q");
							status = true;
						}
						string readline = reader.ReadLine();
						
						if (readline != null && readline.Contains("Could not find audio device"))
						{
							//设音频录制时间错误
							_errorStop = true;
							errortext = "无法找到音频设备";
						}
						Console.WriteLine("Audio : " + readline);
					}
					_processAudio.WaitForExit();
					//如果是手工停止
					if (_isManualStop)
					{
					}
					else //错误停止的
					{
						_errorStop = true;
						//引发错误
						if (_recordError != null && errortext != string.Empty)
							_recordError(errortext);
					}
				}
				_processAudio.Close();
				_processAudio = null;
			}
			catch (Exception ex)
			{
				_errorStop = true;
				Console.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// 终止录制
		/// </summary>
		public void EndRecord()
		{
			// _isManualStop is set before "q" so the thread sees a manual stop when ffmpeg exits.
			// Each process has its own try, so a failure on one still lets the others be stopped.
			try
			{
				if (_process != null)
				{
					_isManualStop = true;
					_process.StandardInput.WriteLine("q");
				}
			}
			catch { }
			
			try
			{
				if (_processVideo != null)
				{
					_isManualStop = true;
					_processVideo.StandardInput.WriteLine("q");
				}
			}
			catch { }

			try
			{
				if (_processAudio != null)
				{
					_isManualStop = true;
					_processAudio.StandardInput.WriteLine("q");
				}
			}
			catch { }
		}

		/// <summary>
		/// 对视频进行拼接
		/// </summary>
		public void ConcatFile()
		{
			//视频文件临时合位置
			string videoFileName =  ConcatVideo();
			//音频文件临时合位置
			string audioFileName = ConcatAudio();
			//拼接视频音频
			this.FileName = ConcatVideoAndAudio(videoFileName, audioFileName);
			// Called after EndRecord. The state goes back to Stoped so the next BeginRecord starts
			// a new stopwatch.
			RecordState = RecordStates.Stoped;
		}


		/// <summary>
		/// 拼接视频
		/// </summary>
		private string ConcatVideo()
		{
			// The output path is returned even if mencoder fails.
			string fileName = SavePath + "\\" + GetNewRandFileName(".avi");
			//拼接的文件列表
			string inputFiles = string.Empty;
			// Each path is quoted and followed by a space. For segments a and b the arguments
			// become "a" "b"  -ovc copy -o "out.avi".
			_videoFiles.ForEach(x => inputFiles = inputFiles + "\"" + x + "\" ");

			bool joined = StartProcess(AppDomain.CurrentDomain.BaseDirectory + "\\res\\mencoder.exe",
				string.Format(ConcatVideoArgs, fileName, inputFiles),
				//读取输出流
				null,
				false);
			// A segment that cannot be deleted is passed to AddTempFile so that concatenation
			// still finishes. A failed join keeps the segments.
			if (joined)
				_videoFiles.ForEach(filename => { try { File.Delete(filename); } catch { Utility.Utility.AddTempFile(filename); } });
			// Cleared whatever the outcome, so the next recording starts a new segment list.
			_videoFiles.Clear();
			return fileName;
		}
		/// <summary>
		/// 拼接音频
		/// </summary>
		private string ConcatAudio()
		{
			string fileName = SavePath + "\\" + GetNewRandFileName(".mp3");

			//拼接的文件列表
			string inputFiles = string.Empty, pluschar = "";
			// Paths are joined with '+' for cmd's copy /b, which appends the files byte by byte.
			// For a and b this gives /c copy /b "a"+"b" "out.mp3".
			_audioFiles.ForEach(x =>
			{
				inputFiles += pluschar + "\"" + x + "\"";
				pluschar = "+";
			});
			// Since isReadOutput is false, output is not redirected and the reader lambda is never
			// called.
			bool joined = StartProcess(Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\cmd.exe",
				string.Format(ConcatAudioArgs, inputFiles, fileName),
				//读取输出流
				reader =>
				{
					while (!reader.EndOfStream)
					{
						Console.Write(reader.ReadLine());
					}
				},
				false);
			if (joined)
				_audioFiles.ForEach(filename => { try { File.Delete(filename); } catch { Utility.Utility.AddTempFile(filename); } });
			_audioFiles.Clear();
			return fileName;
		}

		/// <summary>
		/// 将视频与音频拼接
		/// </summary>
		private string ConcatVideoAndAudio(string videoFileName, string audioFileName)
		{
			// Muxes with stream copy and no re-encoding. On failure it returns an empty string,
			// which ConcatFile stores as FileName.
			string outputFileName = SavePath + "\\" + GetNewRandFileName(".avi");
			if (!StartProcess(AppDomain.CurrentDomain.BaseDirectory + "\\res\\ffmpeg.exe",
				string.Format(ConcatVideoAndAudioArgs, videoFileName, audioFileName, outputFileName),
				//读取输出流
				reader =>
				{
					while (!reader.EndOfStream)
						Console.Write(reader.ReadLine());
				},
				true))
				// A failed merge keeps the video and the audio, and gives no file name.
				return string.Empty;
			//尝试删除文件
			try
			{
				File.Delete(videoFileName);
			}
			catch { Utility.Utility.AddTempFile(videoFileName); }
			//尝试删除文件
			try
			{
				File.Delete(audioFileName);
			}
			catch { Utility.Utility.AddTempFile(audioFileName); }
			return outputFileName;
		}

		/// <summary>
		/// 设备类型
		/// </summary>
		public enum DeviceType
		{
			/// <summary>
			/// 音频设备
			/// </summary>
			Audio,
			/// <summary>
			/// 视频设备
			/// </summary>
			Video
		}

		/// <summary>
		/// 录制状态
		/// </summary>
		public enum RecordStates
		{
			/// <summary>
			/// 已停止
			/// </summary>
			Stoped = 0,
			/// <summary>
			/// 录制中
			/// </summary>
			Running = 1,
			/// <summary>
			/// 已暂停
			/// </summary>
			Paused = 2
		}

		/// <summary>
		/// 设备信息
		/// </summary>
		public class Device
		{
			/// <summary>
			/// 获取设备名称
			/// </summary>
			public string DeviceName { get; set; }
			/// <summary>
			/// 获取设备类型
			/// </summary>
			public DeviceType DeviceType { get; set; }
		}

		/// <summary>
		/// 获取录制设备列表
		/// </summary>
		public List<Device> GetDeviceList()
		{
			// StartProcess's result is ignored; the list comes only from the parsed log lines.
			List<Device> lst = new List<Device>();
			StartProcess(AppDomain.CurrentDomain.BaseDirectory +"\\res\\ffmpeg.exe",
				GetDevice,
				//读取输出流
				reader =>
				{
					// Lines before the first "DirectShow ... devices" header are skipped. After a
					// header, each line holding a quoted name adds a device of that section's
					// type. For example, a line containing "Cam A" adds a Video device named Cam
					// A; a line with fewer than two quotes is skipped.
					DeviceType type = DeviceType.Audio; bool isStart = false;
					while (!reader.EndOfStream)
					{
						string line = reader.ReadLine();
						//判断是否是开始
						if (line != null && line.ToLower().Contains("directshow video devices"))
						{
							isStart = true; type = DeviceType.Video;
						}
						else if (line != null && line.ToLower().Contains("directshow audio devices"))
						{
							isStart = true; type = DeviceType.Audio;
						}
						//已经开始
						else if (isStart)
						{
							if (line != null)
							{
								int firstDbl = line.IndexOf('\"');
								if (firstDbl < 0) continue;
								int secondDbl = line.IndexOf('\"', firstDbl + 1);
								if (secondDbl < 0) continue;
								Device device = new Device
								{
									DeviceName = line.Substring(firstDbl + 1, secondDbl - firstDbl - 1),
									DeviceType = type
								};
								lst.Add(device);
							}
						}
					}
				},
				true);
			return lst;
		}

		/// <summary>
		/// 获取一个新得文件名
		/// </summary>
		private string GetNewRandFileName(string ext)
		{
			// Both recorder threads call this at the same time, so Random is locked. A name is a
			// millisecond timestamp, a random number from 1000 to 9998, then ext.
			lock (rnd)
				return DateTime.Now.ToString("yyyyMMddHHmmssfff") + rnd.Next(1000, 9999) + ext;
		}
		#endregion
	} 
}
