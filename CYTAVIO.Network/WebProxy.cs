/*
 * Sends HTTP requests to a remote live-class service and turns the text, XML, HTML or JSON replies
 * into values or callbacks. The requests cover login, logging room entry and exit, video recording
 * control, uploading and listing handouts, posting and fetching questions, clearing the board and
 * online users, and looking up push addresses. Most methods create a WebProxyClient or WebClient
 * for a single call. The Async variants register a completion handler that passes the parsed
 * result to a caller-supplied delegate, falling back to 0, false, an empty string, an empty
 * document or null when the reply can't be read. Many requests are signed by joining a Unix
 * timestamp, some request fields and the Key constant, then hashing the result with Md5.Compute
 * and lower-casing it. The only shared state is the web field, which SendRoomMode and
 * GetPushUrlPath release through Dispose and then replace before each request.
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using CYTAVIO.Utility;
using Newtonsoft.Json;

#endregion

namespace CYTAVIO.Network
{
	public class WebProxy
	{
		#region Const

		/// <summary>
		/// Used only by ExecuteLoginAsync, where it is appended after the user name, password and
		/// timestamp before hashing.
		/// </summary>
		private const string Md5Salt = "YOUR_MD5_SALT";

		/// <summary>
		/// Signing secret that is appended last to the timestamped strings hashed in
		/// GetSavedServerIp, UploadHandOutImg, UploadHandOutAsync, ClearBoard, ClearOnline,
		/// UploadQuestion, UpdateDocState and SendRoomMode.
		/// </summary>
		private const string Key = "YOUR_SIGN_KEY";

		private const string LoginUrl = "http://www.live-classroom.example/op/api/client/userlogin.shtm";

		private const string GetServerTimeUrl = "http://www.live-classroom.example/zbapi/api/live/getcurtime.shtm";

		private const string EnterRoomUrl = "http://www.live-classroom.example/live/api/enterHome/enterHomeApi.shtm";

		private const string LeaveRoomUrl = "http://www.live-classroom.example/live/api/leaveHome/leaveHomeApi.shtm";

		private const string TeacherEnterUrl = "http://www.live-classroom.example/live/api/roomInfo/roomInfoApi.shtm";

		private const string GetLiveCourseUrl = "http://www.live-classroom.example/op/api/live/getLiveCourseNew.shtm";

		/// <summary>
		/// The {0} slot takes the server type passed to GetFmsipAsync, which defaults to "0".
		/// </summary>
		private const string GetFmsIpUrl = "http://www.live-classroom.example/zbapi/api/live/getfmsserver.shtm?stype={0}";

		private const string CheckTeacherOnlineUrl = "http://www.live-classroom.example/zbapi/api/live/checkteacher.shtm?coursecode={0}";

		private const string UploadQuestionUrl = "http://www.live-classroom.example/zbapi/api/live/updatequestion.shtm";

		/// <summary>
		/// Format slots in order: docname, bookurl, millisecond timestamp, signature, course code.
		/// UpdateDocState fills them in that order.
		/// </summary>
		private const string UpdateDocStateUrl =
			"http://www.live-classroom.example/zbapi/api/live/updateroom.shtm?act=1&id=1&pagenum=1&curpage=1&bookid=0&docname={0}&bookurl={1}&nowtime={2}&key={3}&coursecode={4}";

		private const string ClearClassBoardUrl =
			"http://www.live-classroom.example/zbapi/api/live/updateroomdraw.shtm?coursecode={0}&nowtime={1}&key={2}";

		private const string ClearClassOnlineUrl =
			"http://www.live-classroom.example/zbapi/api/live/delonlineroomuser.shtm?coursecode={0}&nowtime={1}&key={2}";

		private const string GetUserVideoIpUrl =
			"http://www.live-classroom.example/zbapi/api/live/getuservideoip.shtm?username={0}&nowtime={1}&key={2}";

		private const string GetUserDomainUrl = "http://www.live-classroom.example/pub/member/doMainlist.shtm?username={0}";

		private const string GetSortFromWareUrl = "http://www.live-classroom.example/op/api/live/getSortByWareId.shtm?wareID={0}";

		/// <summary>
		/// Slots: {0} is the course code used as the stream name, {1} is the storage path and {2}
		/// is the file name, to which ".mp4" is appended.
		/// </summary>
		private const string StartRecordUrl =
			"http://203.0.113.10/recorde?action=start&audio=notrans&app=videochat&stream={0}&storage={1}&name={2}.mp4";

		private const string StopRecordUrl = "http://203.0.113.10/recorde?action=stop&app=videochat&stream={0}";

		/// <summary>
		/// Client shared between calls. SendRoomMode and GetPushUrlPath call Dispose on it and then
		/// assign a fresh instance, so at most one of these clients is held by the class at a time.
		/// </summary>
		private WebProxyClient web;

		#endregion

		#region RecordVideo

		/// <summary>
		/// Starts recording by issuing a blocking GET. Any exception, including an HTTP error, is
		/// only traced, so the caller can't tell whether recording actually started.
		/// </summary>
		public void StartRecordVideo(string courseCode, string recordPath, string videoName)
		{
			using (var client = new WebProxyClient())
			{
				try
				{
					string url = string.Format(StartRecordUrl, courseCode, recordPath, videoName);
					Trace.WriteLine(url);
					// The reply body is decoded as UTF-8 only for the trace.
					byte[] b = client.DownloadData(url);
					Trace.WriteLine("StartRecordVideo:" + Encoding.UTF8.GetString(b));
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex);
				}
			}
		}

		/// <summary>
		/// Blocking GET that stops the recording for the stream named by the course code. Like
		/// StartRecordVideo, it only traces failures.
		/// </summary>
		public void StopRecordVideo(string courseCode)
		{
			using (var client = new WebProxyClient())
			{
				try
				{
					string url = string.Format(StopRecordUrl, courseCode);
					byte[] b = client.DownloadData(url);
					Trace.WriteLine(url);
					Trace.WriteLine("StopRecordVideo:" + Encoding.UTF8.GetString(b));
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex);
				}
			}
		}

		#endregion

		#region LiveVideo

		/// <summary>
		/// Posts a replay log entry with videoLen "0". UpdateLiveVideoLen later sets the real
		/// length for the same videoName. Exceptions from the post are not caught here and reach
		/// the caller.
		/// </summary>
		public void AddLiveVideoLog(string courseCode, string userName, string videoName, string name)
		{
			var postValues = new NameValueCollection
			{
				{ "courseCode", courseCode },
				{ "userName", userName },
				{ "videoName", videoName },
				{ "videoLen", "0" },
				{ "type", "2" },
				{ "pushType", "1" },
				{ "name", name }
			};
			using (var client = new WebProxyClient())
			{
				var byteResult = client.UploadValues("http://www.live-classroom.example/live/api/liveRePlay/addLiveVideoLog.shtm", postValues);
				Trace.WriteLine("AddLiveVideoLog:" + Encoding.UTF8.GetString(byteResult));
			}
		}

		/// <summary>
		/// Sends the final length for the log entry created by AddLiveVideoLog, matched by
		/// videoName. The length is formatted with the invariant culture so the server always gets
		/// plain digits.
		/// </summary>
		public void UpdateLiveVideoLen(string videoName, int len)
		{
			var postValues = new NameValueCollection
			{
				{ "videoName", videoName },
				{ "videoLen", len.ToString(CultureInfo.InvariantCulture) }
			};
			using (var client = new WebProxyClient())
			{
				var byteResult = client.UploadValues("http://www.live-classroom.example/live/api/liveRePlay/updateLiveVideoLog.shtm", postValues);
				Trace.WriteLine("UpdateLiveVideoLen:" + Encoding.UTF8.GetString(byteResult));
			}
		}

		#endregion

		#region GetSortFromWare

		/// <summary>
		/// Sends a POST with an empty body, passing the ware id in the query string, and reads the
		/// reply as an integer. A reply such as "12" yields 12. A non-numeric or empty reply yields
		/// 0. Network errors are not caught.
		/// </summary>
		public int GetSortFromWare(int wareId)
		{
			using (var client = new WebProxyClient())
			{
				string url = string.Format(GetSortFromWareUrl, wareId);
				var postValues = new NameValueCollection();
				byte[] bValues = client.UploadValues(url, "POST", postValues);
				string result = Encoding.UTF8.GetString(bValues);
				int sortId = 0;
				sortId = int.TryParse(result, out sortId) ? sortId : 0;
				return sortId;
			}
		}

		#endregion

		#region GetServerDateTime

		/// <summary>
		/// Converts the server's millisecond Unix timestamp into a DateTime shifted 8 hours ahead
		/// of UTC. For example, a reply of "0" gives 1970-01-01 08:00.
		/// </summary>
		public DateTime GetServerDateTime()
		{
			using (var client = new WebProxyClient())
			{
				try
				{
					var postValues = new NameValueCollection();
					byte[] bValues = client.UploadValues(GetServerTimeUrl, "POST", postValues);
					// Decoded with the system default encoding rather than UTF-8. The reply is
					// expected to be plain digits.
					string svrTime = Encoding.Default.GetString(bValues);
					return new DateTime(1970, 1, 1).AddMilliseconds(long.Parse(svrTime)).AddHours(8);
				}
				catch
				{
					// On any failure, including a non-numeric reply, falls back to the local clock
					// converted to UTC plus the same 8-hour shift, so callers always get a usable
					// time.
					return DateTime.Now.ToUniversalTime().AddHours(8);
				}
			}
		}

		#endregion

		#region GetServerDateTimeStamp

		/// <summary>
		/// Returns the raw millisecond timestamp from the same endpoint as GetServerDateTime.
		/// Failures yield 0 instead of the local time. GetPushUrlPath depends on this value.
		/// </summary>
		public long GetServerDateTimeStamp()
		{
			using (var client = new WebProxyClient())
			{
				try
				{
					var postValues = new NameValueCollection();
					byte[] bValues = client.UploadValues(GetServerTimeUrl, "POST", postValues);
					string svrTime = Encoding.Default.GetString(bValues);
					return long.Parse(svrTime);
				}
				catch (Exception)
				{
					Trace.WriteLine(@"获取时间值有问题:http://www.live-classroom.example/zbapi/api/live/getcurtime.shtm");
					return 0;
				}
			}
		}

		#endregion

		#region Login

		/// <summary>
		/// Signs the credentials and posts them asynchronously, then maps the reply to an authority
		/// code and a message for the callback.
		/// </summary>
		public void ExecuteLoginAsync(string userName, string password, LoginCallback callBack)
		{
			using (var client = new WebProxyClient())
			{
				// The timestamp is UTC plus 8 hours, formatted to the second. It is sent as
				// KeyTime and also hashed, so both values must use this same string.
				DateTime time = DateTime.Now.ToUniversalTime().AddHours(8);
				string timestamp = time.ToString("yyyy-MM-dd HH:mm:ss");
				string key = Md5.Compute(userName + password + timestamp + Md5Salt);
				// Keeps 16 characters starting at index 8 of the hash and upper-cases them, so
				// Md5.Compute must return at least 24 characters or Substring throws.
				key = key.Substring(8, 16).ToUpper();
				var postValues = new NameValueCollection
				{
					{ "UserName", userName },
					{ "PassWord", password },
					{ "KeyTime", timestamp },
					{ "Key", key }
				};
				client.UploadValuesCompleted += delegate (object o, UploadValuesCompletedEventArgs e)
				{
					if (callBack != null)
					{
						try
						{
							var rBytes = e.Result;
							string result = Encoding.UTF8.GetString(rBytes).Trim();
							// Only the text before the first space is parsed. For example, "5 ok"
							// becomes "5" and then authority 5.
							if (result.Contains(" "))
							{
								result = result.Substring(0, result.IndexOf(" ", StringComparison.Ordinal));
							}
							var authority = 0;
							// A non-numeric reply becomes 0. That falls through to the final else
							// branch, which reports 0 with an empty message.
							authority = int.TryParse(result, out authority) ? authority : 0;
							// -1 and -4 report a general login failure, -2 and -3 report a wrong
							// user name or password, and -5 reports missing real-name
							// verification. Any other value, including 0, is passed on as the
							// authority.
							if (authority == -1)
							{
								callBack(0, "登录失败");
							}
							else if (authority == -2 || authority == -3)
							{
								callBack(0, "用户名或密码错误");
							}
							else if (authority == -4)
							{
								callBack(0, "登录失败");
							}
							else if (authority == -5)
							{
								callBack(0, "您没有通过实名认证");
							}
							else
							{
								callBack(authority, string.Empty);
							}
						}
						catch
						{
							callBack(0, "登录失败");
						}
					}
				};
				client.UploadValuesAsync(new Uri(LoginUrl), postValues);
			}
		}

		#endregion

		#region TeacherCreateRoom

		/// <summary>
		/// Posts the room details with run=insert. Numeric fields are formatted with the invariant
		/// culture. The openTime and closeTime strings are sent exactly as given.
		/// </summary>
		public void TeacherCreateRoomAsync(int userId, string roomName, string roomInfo, int maxMember, int courseId,
			string coursecode, string webSite, string openTime, string closeTime, int liveType,
			CreateRoomCallBack callback)
		{
			using (var client = new WebProxyClient())
			{
				var postValues = new NameValueCollection
				{
					{ "run", "insert" },
					{ "userId", userId.ToString(CultureInfo.InvariantCulture) },
					{ "roomName", roomName },
					{ "roomInfo", roomInfo },
					{ "maxMember", maxMember.ToString(CultureInfo.InvariantCulture) },
					{ "courseId", courseId.ToString(CultureInfo.InvariantCulture) },
					{ "coursecode", coursecode },
					{ "webSite", webSite },
					{ "openTime", openTime },
					{ "closeTime", closeTime },
					{ "liveType", liveType.ToString(CultureInfo.InvariantCulture) },
					{ "channel", "1" }
				};
				client.UploadValuesCompleted += delegate (object o, UploadValuesCompletedEventArgs e)
				{
					if (callback != null)
					{
						try
						{
							// The reply content is traced but not inspected. The callback gets
							// true whenever a reply body could be read, and false only when the
							// request itself failed.
							string result = Encoding.UTF8.GetString(e.Result).Trim();
							Trace.WriteLine(result);
							callback(true);
						}
						catch
						{
							callback(false);
						}
					}
				};
				client.UploadValuesAsync(new Uri(TeacherEnterUrl), postValues);
			}
		}

		#endregion

		#region GetLiveCourse

		/// <summary>
		/// Posts the course code and gives the callback the reply parsed as XML.
		/// </summary>
		public void GetLiveCourseAsync(string coursecode, GetLiveCourseCallback callback)
		{
			using (var client = new WebProxyClient())
			{
				var postValues = new NameValueCollection { { "coursecode", coursecode } };
				client.UploadValuesCompleted += delegate (object o, UploadValuesCompletedEventArgs e)
				{
					if (callback != null)
					{
						try
						{
							string result = Encoding.UTF8.GetString(e.Result).Trim();
							var xmlDoc = new XmlDocument();
							xmlDoc.LoadXml(result);
							callback(xmlDoc);
						}
						catch
						{
							var xmlDoc = new XmlDocument();
							xmlDoc.LoadXml(@"<?xml version=""1.0"" encoding=""UTF-8"" ?><root></root>");
							callback(xmlDoc);
						}
					}
				};
				client.UploadValuesAsync(new Uri(GetLiveCourseUrl), postValues);
			}
		}

		#endregion

		#region 记录业务

		/// <summary>
		/// Logs a room entry and returns the server's entry id through the callback. That id is the
		/// enterId that RecordLeaveRoomAsync expects later.
		/// </summary>
		public void RecordEnterRoomAsync(int userId, int courseId, string courseCode, string webSite, string userName,
			EnterRoomCallback callback)
		{
			using (var client = new WebProxyClient())
			{
				var postValues = new NameValueCollection
				{
					{ "run", "insert" },
					{ "userId", userId.ToString(CultureInfo.InvariantCulture) },
					{ "courseId", courseId.ToString(CultureInfo.InvariantCulture) },
					{ "coursecode", courseCode },
					{ "webSite", webSite },
					{ "userName", userName },
					{ "enterType", "1" }
				};
				client.UploadValuesCompleted += delegate (object o, UploadValuesCompletedEventArgs e)
				{
					if (callback != null)
					{
						try
						{
							string result = Encoding.UTF8.GetString(e.Result).Trim();
							var enterId = 0;
							// A non-numeric reply or a failed request both produce 0, which
							// callers can treat as no entry recorded.
							enterId = int.TryParse(result, out enterId) ? enterId : 0;

							callback(enterId);
						}
						catch
						{
							callback(0);
						}
					}
				};
				client.UploadValuesAsync(new Uri(EnterRoomUrl), postValues);
			}
		}

		/// <summary>
		/// Logs leaving the room for the given enterId. The callback takes no arguments and is
		/// called whether or not the request succeeded.
		/// </summary>
		public void RecordLeaveRoomAsync(int enterId, int userId, int courseId, string courseCode, string webSite,
			string userName, LeaveRoomCallback callback)
		{
			using (var client = new WebProxyClient())
			{
				var postValues = new NameValueCollection
				{
					{ "run", "insert" },
					{ "enterId", enterId.ToString(CultureInfo.InvariantCulture) },
					{ "userId", userId.ToString(CultureInfo.InvariantCulture) },
					{ "courseId", courseId.ToString(CultureInfo.InvariantCulture) },
					{ "coursecode", courseCode },
					{ "webSite", webSite },
					{ "userName", userName }
				};
				client.UploadValuesCompleted += delegate (object o, UploadValuesCompletedEventArgs e)
				{
					if (callback != null)
					{
						try
						{
							string result = Encoding.UTF8.GetString(e.Result).Trim();
							Trace.WriteLine(result);
							callback();
						}
						catch
						{
							callback();
						}
					}
				};
				client.UploadValuesAsync(new Uri(LeaveRoomUrl), postValues);
			}
		}

		#endregion

		#region GetFmsip

		/// <summary>
		/// Fetches a server address as plain text. The callback receives the trimmed string, or an
		/// empty string if the download failed.
		/// </summary>
		public void GetFmsipAsync(GetFmsipCallback callback, string servertype = "0")
		{
			using (var client = new WebProxyClient())
			{
				client.DownloadStringCompleted += delegate (object o, DownloadStringCompletedEventArgs e)
				{
					if (callback != null)
					{
						try
						{
							callback(e.Result.Trim());
						}
						catch
						{
							callback(string.Empty);
						}
					}
				};
				client.DownloadStringAsync(new Uri(string.Format(GetFmsIpUrl, servertype)));
			}
		}

		#endregion

		#region GetSavedServerIp

		/// <summary>
		/// Blocking GET that returns the trimmed video server address for a user, or an empty
		/// string on any error.
		/// </summary>
		public string GetSavedServerIp(string username)
		{
			// Subtracting the tick count of 1970-01-01 and dividing by TicksPerSecond gives whole
			// Unix seconds. The same arithmetic is used for every seconds-based signature in this
			// class.
			long ticks = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / TimeSpan.TicksPerSecond;
			// Only the part before the first '@' is used, so "abc@def" becomes "abc". The trimmed
			// name is the one that is both signed and sent.
			if (username.IndexOf('@') >= 0)
				username = username.Substring(0, username.IndexOf('@'));
			// The signature is the lower-cased hash of name + seconds + Key, and it must match the
			// nowtime and username sent in the URL.
			string s = string.Concat(username, ticks, Key);
			s = Md5.Compute(s).ToLower();
			using (var client = new WebProxyClient())
			{
				try
				{
					return client.DownloadString(new Uri(string.Format(GetUserVideoIpUrl, username, ticks, s))).Trim();
				}
				catch
				{
					return string.Empty;
				}
			}
		}

		#endregion

		#region CheckTeacherOnline

		public void CheckTeacherOnlineAsync(string courseCode, CheckTeacherOnlineCallback callback)
		{
			using (var client = new WebProxyClient())
			{
				client.DownloadDataCompleted += delegate (object o, DownloadDataCompletedEventArgs e)
				{
					if (callback == null)
						return;
					try
					{
						string result = Encoding.UTF8.GetString(e.Result).Trim();
						var doc = new XmlDocument();
						doc.LoadXml(result);
						var node = doc.SelectSingleNode("checkteacherxml/status");
						callback(node.InnerText.Trim() == "1");
					}
					catch
					{
						callback(false);
					}
				};
				client.DownloadDataAsync(new Uri(string.Format(CheckTeacherOnlineUrl, courseCode)), new NameValueCollection());
			}
		}

		#endregion

		#region UploadHandOutImg

		/// <summary>
		/// Uploads one image file with a blocking call and returns the URL the server reports. It
		/// makes up to 100 attempts and returns an empty string if none succeeds.
		/// </summary>
		public string UploadHandOutImg(string userName, string fileName, string handoutName, string coursecode,
			string dirName, bool isLast)
		{
			var client = new WebClient();
			int i = 0;
			// The handout name is sent as uppercase hex of its bytes in the system default
			// encoding, with the dashes removed. For example, "AB" becomes "4142".
			// GetByteArrayFromHexString reverses this when the list is read back.
			handoutName = BitConverter.ToString(Encoding.Default.GetBytes(handoutName)).Replace("-", string.Empty);
			while (i < 100)
			{
				// The timestamp and signature are recomputed on every attempt, so a retry sent in
				// a later second carries a fresh key.
				long ticks = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / TimeSpan.TicksPerSecond;
				// This signature also covers dirName and the save flag ("1" for the last file, "0"
				// otherwise), and the same flag value is sent as saveflag.
				string tmp = string.Concat(userName, ticks, dirName, isLast ? "1" : "0", Key);
				tmp = Md5.Compute(tmp).ToLower();
				try
				{
					byte[] arrRe = client.UploadFile(new Uri("http://www.live-classroom.example/zbapi/api/live/uploadfilesave.shtm?username=" +
																userName + "&nowtime=" + ticks + "&key=" + tmp + "&filename=" + handoutName + "&coursecode=" +
																coursecode + "&filedir=" + dirName + "&saveflag=" + (isLast ? "1" : "0")),
						fileName);
					var xmlDoc = new XmlDocument();
					xmlDoc.LoadXml(Encoding.UTF8.GetString(arrRe));
					Trace.WriteLine(xmlDoc.OuterXml);
					var xmlNode = xmlDoc.SelectSingleNode("uploadfilexml/status");
					if (xmlNode.InnerText == "1")
					{
						xmlNode = xmlDoc.SelectSingleNode("uploadfilexml/errorstring");
						var path = xmlNode.InnerText;
						path = path.Substring(path.IndexOf("http://", StringComparison.Ordinal));
						// The client is created without using, so it is disposed here on success
						// and after the loop when every attempt has failed.
						client.Dispose();
						return path;
					}
					i++;
				}
				catch
				{
					i++;
				}
			}
			client.Dispose();
			return string.Empty;
		}

		#endregion

		#region UploadHandOut

		/// <summary>
		/// Starts an asynchronous file upload. It reports progress as a fraction from 0 to 1, and
		/// on completion reports the stored file's URL, or an empty string.
		/// </summary>
		public void UploadHandOutAsync(string username, string fileName, string handoutName, string courseCode,
			Action<double> progCallback, Action<string> completeCallBack)
		{
			var client = new WebClient();
			client.UploadProgressChanged += delegate (object o, UploadProgressChangedEventArgs e)
			{
				if (progCallback != null)
				{
					// Progress is reported only when the total size is known, which also avoids
					// dividing by zero. For example, 512 of 2048 bytes sent gives 0.25.
					if (e.TotalBytesToSend > 0)
						progCallback((double)e.BytesSent / e.TotalBytesToSend);
				}
			};
			client.UploadFileCompleted += delegate (object o, UploadFileCompletedEventArgs e)
			{
				if (completeCallBack != null)
				{
					try
					{
						var xmlDoc = new XmlDocument();
						xmlDoc.LoadXml(Encoding.UTF8.GetString(e.Result));
						var xmlNode = xmlDoc.SelectSingleNode("uploadfilexml/status");
						if (xmlNode.InnerText == "1")
						{
							xmlNode = xmlDoc.SelectSingleNode("uploadfilexml/errorstring");
							var path = xmlNode.InnerText;
							path = path.Substring(path.IndexOf("http://", StringComparison.Ordinal));
							completeCallBack(path);
						}
						else
						{
							completeCallBack(string.Empty);
						}
					}
					catch
					{
						completeCallBack(string.Empty);
					}
				}
			};
			long ticks = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / TimeSpan.TicksPerSecond;
			// This signature covers only the user name, seconds and Key, with no directory or save
			// flag, and the request sends neither filedir nor saveflag.
			string s = string.Concat(username, ticks, Key);
			s = Md5.Compute(s).ToLower();
			handoutName = BitConverter.ToString(Encoding.Default.GetBytes(handoutName)).Replace("-", string.Empty);

			client.UploadFileAsync(
				new Uri("http://www.live-classroom.example/zbapi/api/live/uploadfilesave.shtm?username=" + username + "&nowtime=" + ticks + "&key=" +
						s + "&filename=" + handoutName + "&coursecode=" + courseCode), fileName);
		}

		#endregion

		#region GetHandoutList

		/// <summary>
		/// Downloads the room's file list as XML. The callback always receives a list, which is
		/// empty when the request fails, the status is not "1", or there are no entries.
		/// </summary>
		public void GetHandoutListAsync(string courseCode, Action<List<HandoutFile>> callBack)
		{
			using (var client = new WebProxyClient())
			{
				client.DownloadDataCompleted += delegate (object o, DownloadDataCompletedEventArgs e)
				{
					if (callBack != null)
					{
						var files = new List<HandoutFile>();
						try
						{
							string result = Encoding.UTF8.GetString(e.Result);
							var doc = new XmlDocument();
							doc.LoadXml(result);
							var xmlNode = doc.SelectSingleNode("roomfilexml/status");
							if (xmlNode.InnerText.Trim() == "1")
							{
								XmlNodeList nodes = doc.SelectNodes("roomfilexml/fileinfo");
								foreach (XmlNode node in nodes)
								{
									try
									{
										// Each fileinfo entry is expected to be "hexname|url|id".
										// An entry with fewer than three fields throws and is
										// skipped without affecting the others.
										string[] info = node.InnerText.Trim().Split('|');
										var file = new HandoutFile { FileName = info[0], FileUrl = info[1], FileId = info[2] };
										// Reverses the hex encoding applied at upload, turning a
										// name such as "4142" back into "AB" using the system
										// default encoding.
										file.FileName = Encoding.Default.GetString(GetByteArrayFromHexString(file.FileName));
										files.Add(file);
									}
									catch (Exception ex)
									{
										Trace.WriteLine(ex);
									}
								}
							}
						}
						catch (Exception ex)
						{
							Trace.WriteLine(ex);
						}
						callBack(files);
					}
				};
				client.DownloadDataAsync(
					new Uri("http://www.live-classroom.example/zbapi/api/live/getfilesforroomid.shtm?coursecode=" + courseCode));
			}
		}

		#endregion

		#region ToByteArray

		/// <summary>
		/// Turns each pair of hex digits into a byte, so "4142" becomes {0x41, 0x42}. With an
		/// odd-length input the last character is ignored, and a non-hex pair throws
		/// FormatException.
		/// </summary>
		private byte[] GetByteArrayFromHexString(string source)
		{
			int length = source.Length / 2;
			var buffer = new byte[length];
			for (int i = 0; i < length; i++)
			{
				buffer[i] = byte.Parse(source.Substring(i * 2, 2), NumberStyles.HexNumber);
			}
			return buffer;
		}

		#endregion

		#region ClearBoard

		/// <summary>
		/// Blocking request that clears the board for a course. The signed request and either the
		/// reply or the error are appended to log.log in the application's base directory.
		/// </summary>
		public void ClearBoard(string courseCode)
		{
			long ticks = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / TimeSpan.TicksPerSecond;
			string s = string.Concat(courseCode, ticks, Key);
			s = Md5.Compute(s).ToLower();
			using (var client = new WebProxyClient())
			{
				try
				{
					byte[] result = client.DownloadData(string.Format(ClearClassBoardUrl, courseCode, ticks, s));
					string returnValue = Encoding.UTF8.GetString(result);
					var sb = new StringBuilder();
					// Each log entry holds the local time, the Unix seconds, the course code and
					// the signature, followed by the reply or error and then a separator line.
					sb.Append(DateTime.Now + "|" + ticks + "|" + courseCode + "|" + s);
					sb.AppendLine();
					sb.AppendLine("返回值：" + returnValue);
					sb.AppendLine("---------------------------------------");
					File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "log.log", sb.ToString());
				}
				catch (Exception ex)
				{
					var sb = new StringBuilder();
					sb.Append(DateTime.Now + "|" + ticks + "|" + courseCode + "|" + s);
					sb.AppendLine();
					sb.AppendLine("错误：" + ex);
					sb.AppendLine("---------------------------------------");
					File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "log.log", sb.ToString());
				}
			}
		}

		#endregion

		#region ClearOnline

		/// <summary>
		/// Fire-and-forget request that clears the online user list for a course. The outcome is
		/// only traced, and the callback always receives null, even when the request fails.
		/// </summary>
		public void ClearOnline(string courseCode, Action<object> callback)
		{
			long ticks = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / TimeSpan.TicksPerSecond;
			string s = string.Concat(courseCode, ticks, Key);
			s = Md5.Compute(s).ToLower();
			var client = new WebProxyClient();
			client.DownloadDataCompleted += delegate (object o, DownloadDataCompletedEventArgs e)
			{
				Trace.WriteLine(e.Error == null ? Encoding.UTF8.GetString(e.Result) : e.Error.ToString());
				if (callback != null)
					callback(null);
			};
			client.DownloadDataAsync(new Uri(string.Format(ClearClassOnlineUrl, courseCode, ticks, s)));
		}

		#endregion

		#region UploadScreen

		/// <summary>
		/// Blocking upload of a screen capture for a course. Failures are traced and not reported
		/// to the caller.
		/// </summary>
		public void UploadScreen(string fileName, string courseCode)
		{
			try
			{
				using (var client = new WebClient())
					client.UploadFile("http://www.live-classroom.example/live/servlet/FileUploadServlet?coursecode=" + courseCode, fileName);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
			}
		}

		#endregion

		#region SendQuestionMsg

		/// <summary>
		/// Posts a question, signed over user name + course code + seconds + Key. The callback gets
		/// true when a reply body was read and false when the request failed.
		/// </summary>
		public void UploadQuestion(string userName, string courseCode, string content, Action<bool> callBack)
		{
			var postValues = new NameValueCollection
			{
				{ "coursecode", courseCode },
				{ "content", content },
				{ "username", userName }
			};
			var client = new WebProxyClient();
			client.UploadValuesCompleted += delegate (object o, UploadValuesCompletedEventArgs e)
			{
				try
				{
					string result = Encoding.UTF8.GetString(e.Result);
					Trace.WriteLine(result);
					callBack(true);
				}
				catch
				{
					callBack(false);
				}
			};
			long ticks = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / TimeSpan.TicksPerSecond;
			string s = string.Concat(userName, courseCode, ticks, Key);
			s = Md5.Compute(s).ToLower();
			// Added after the collection was built, so the nowtime and key sent are the values the
			// signature was computed from.
			postValues.Add("nowtime", ticks.ToString(CultureInfo.InvariantCulture));
			postValues.Add("key", s);
			client.UploadValuesAsync(new Uri(UploadQuestionUrl), postValues);
		}

		#endregion

		#region GetNewQuestion

		/// <summary>
		/// Fetches the course's question text asynchronously. The callback gets the raw UTF-8
		/// reply, or an empty string when the request fails.
		/// </summary>
		public void GetNewQuestion(string courseCode, Action<string> callback)
		{
			var client = new WebProxyClient();
			client.DownloadDataCompleted += delegate (object o, DownloadDataCompletedEventArgs e)
			{
				try
				{
					string result = Encoding.UTF8.GetString(e.Result);
					callback(result);
				}
				catch
				{
					callback(string.Empty);
				}
			};
			client.DownloadDataAsync(new Uri("http://www.live-classroom.example/zbapi/api/live/getquestion.shtm?coursecode=" + courseCode));
		}

		#endregion

		#region UpdateDocState

		/// <summary>
		/// Sends a blocking GET to update the room's document state and traces the reply.
		/// </summary>
		public void UpdateDocState(string courseCode, string url, string docName)
		{
			// Unlike the other signatures, this one divides by TicksPerMillisecond, so nowtime is
			// in Unix milliseconds. The hash covers "11" + milliseconds + Key.
			long ticks = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / TimeSpan.TicksPerMillisecond;
			string s = string.Concat("11", ticks, Key);
			s = Md5.Compute(s).ToLower();
			var client = new WebProxyClient();
			client.DownloadDataCompleted += delegate (object o, DownloadDataCompletedEventArgs e)
			{
				try
				{
					string result = Encoding.UTF8.GetString(e.Result);
					Trace.WriteLine(result);
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex);
				}
			};
			string u = string.Format(UpdateDocStateUrl, string.Empty, string.Empty, ticks, s, courseCode);
			byte[] b;
			// DownloadData is synchronous, so the completed handler attached above is not what
			// produces this result. The reply is read directly into b.
			using (client)
				b = client.DownloadData(new Uri(u));
			string result2 = Encoding.UTF8.GetString(b);
			Trace.WriteLine(result2);
		}

		#endregion

		#region GetUserDomain

		/// <summary>
		/// Fetches an HTML list of the user's domains and parses each li element into a
		/// SchoolDomain.
		/// </summary>
		public void GetUserDomain(string userName, Action<List<SchoolDomain>> callback)
		{
			using (var client = new WebProxyClient())
			{
				client.DownloadDataCompleted += delegate (object o, DownloadDataCompletedEventArgs e)
				{
					if (callback != null)
					{
						string result;
						try
						{
							result = Encoding.UTF8.GetString(e.Result).Trim();
							// A reply of "nomsg", in any letter case, means no domains and is
							// reported as null rather than as an empty list.
							if (result.ToLower() == "nomsg")
							{
								callback(null);
							}
							else
							{
								var ds = new List<SchoolDomain>();
								// Matches li elements whose title starts with '@'. For example,
								// <li title="@abc">Name</li> gives Domain "@abc", with the '@'
								// kept, and SchoolName "Name".
								var regex = new Regex("<li.*?title=\"(@.*?)\".*?>(.*?)</li>",
									RegexOptions.IgnoreCase | RegexOptions.Singleline);
								MatchCollection matches = regex.Matches(result);
								foreach (Match match in matches)
								{
									try
									{
										ds.Add(new SchoolDomain { Domain = match.Groups[1].Value, SchoolName = match.Groups[2].Value });
									}
									catch (Exception ex)
									{
										Trace.WriteLine(ex);
									}
								}
								callback(ds);
							}
						}
						catch (Exception ex)
						{
							Trace.WriteLine(ex);
							callback(null);
						}
					}
				};
				client.DownloadDataAsync(new Uri(string.Format(GetUserDomainUrl, userName)));
			}
		}

		#endregion

		#region SendRoomMode

		/// <summary>
		/// Blocking request that sends a room mode, signed over course code + seconds + user name +
		/// Key. It returns true when the trimmed reply starts with '1'.
		/// </summary>
		public bool SendRoomMode(string coursecode, string roomMode, string username)
		{
			long ticks = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / TimeSpan.TicksPerSecond;
			string key = string.Concat(coursecode, ticks, username, Key);
			key = Md5.Compute(key).ToLower();
			string url = "http://www.live-classroom.example/zbapi/api/live/sendroommode.shtm?coursecode={0}&roommode={1}&ssouid={2}&nowtime={3}&key={4}&usertype=3";
			string httpUrl = string.Format(url, coursecode, roomMode, username, ticks, key);
			// Disposes the previously shared client before replacing it, so this call and
			// GetPushUrlPath never hold two clients in the web field.
			Dispose();
			web = new WebProxyClient();
			try
			{
				byte[] bResult = web.DownloadData(httpUrl);
				string result = Encoding.UTF8.GetString(bResult).Trim();
				Trace.WriteLine("sendmode:" + result);
				// An empty reply makes result[0] throw IndexOutOfRangeException. The general catch
				// below turns that into false.
				return result[0] == '1';
			}
			catch (WebException wex)
			{
				Trace.WriteLine("sendmode error");
				Trace.WriteLine(wex);
				try
				{
					// For HTTP error statuses the response body is still available. It is read
					// only so that it can be traced.
					var response = wex.Response as HttpWebResponse;
					if (response != null)
					{
						Stream s = response.GetResponseStream();
						using (s)
						{
							var buffer = new byte[65536];
							// A single Read of at most 65536 bytes, so only the first chunk of a
							// longer body is traced.
							int len = s.Read(buffer, 0, 65536);
							var bValues = new byte[len];
							Buffer.BlockCopy(buffer, 0, bValues, 0, len);
							string result = Encoding.UTF8.GetString(bValues);
							Trace.WriteLine(result);
						}
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex);
				}
				return false;
			}
			catch (Exception ex)
			{
				Trace.WriteLine("sendmode error");
				Trace.WriteLine(ex);
				return false;
			}
		}

		#endregion

		#region 释放

		/// <summary>
		/// Releases the shared web client if one exists. The field keeps its reference, so calling
		/// this again disposes the same instance again.
		/// </summary>
		public void Dispose()
		{
			if (web != null)
			{
				web.Dispose();
			}
		}

		#endregion

		#region GetPushUrlPath

		//根据传递的参数获取推流的地址
		public string GetPushUrlPath(int mode, string courseCode,
			 string userName, string type = "rtmp",
			string serverType = "1", string userType = "20", string byteRate = "hd")
		{
			string pushurl = string.Empty;
			// Server milliseconds are divided by 1000 to get seconds. If the time request fails,
			// GetServerDateTimeStamp returns 0, so the signature is built with 0.
			long ticks = GetServerDateTimeStamp() / 1000;//获取时间戳
			const string key = "YOUR_PUSH_KEY";
			// The hash input order is seconds, type, mode, serverType, userType, the local key,
			// courseCode and userName. The URL carries the same values so the server can check the
			// signature.
			string keytmp = Md5.Compute(ticks.ToString() + type + mode.ToString()
				+ serverType + userType + key + courseCode + userName).ToLower();
			string url = string.Format("http://www.live-classroom.example/zbapi/api/live/services/getPushUrlPath.shtm?mode={0}&serverType={1}&courseCode={2}&userType={3}&time={4}&type={5}&key={6}&userName={7}",
				mode, serverType, courseCode, userType, ticks, type, keytmp, userName);
			Dispose();
			web = new WebProxyClient();
			try
			{

				byte[] bResult = web.DownloadData(url);
				string result = Encoding.UTF8.GetString(bResult).Trim();
				// The reply is JSON followed by "}=". The JSON is kept up to and including the
				// '}'. If "}=" is absent, IndexOf gives -1, the slice is empty, and the null
				// deserialisation result throws when ResultCode is read, which ends up as an empty
				// address.
				string jsonresult = result.Substring(0, result.IndexOf("}=") + 1);
				ReturnItem item = JsonConvert.DeserializeObject<ReturnItem>(jsonresult);
				// Only result code "200" yields an address, which comes from decrypting Desc with
				// DescCrypto. Any other code returns an empty string.
				if (item.ResultCode == "200")
				{
					pushurl = DescCrypto.Decrypt(item.Desc, "YOUR_DES_KEY");
					Trace.WriteLine("解密后的视频路径:" + pushurl);
				}
				Trace.WriteLine("获取推流地址:" + url);
			}
			catch (Exception ex)
			{
				Trace.WriteLine("GetPushUrlPath方法中:" + ex.Message + "\r\n" + ex.StackTrace);
				pushurl = string.Empty;
			}
			return pushurl;
		}

		#endregion

	}
}
