/*
 * Converts documents with external tools: PDF to SWF through a bundled pdf2swf executable, and
 * Word or PowerPoint files to PDF or PNG through Office COM automation. Registry checks read the
 * registered Office version so callers can decide whether a conversion is possible. Each Office
 * method starts and quits its own application instance and shows a message box on failure, so the
 * methods expect to run where UI is allowed.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using CYTAVIO.Utility;
using Microsoft.Win32;
using Microsoft.Office.Core;
using System.Runtime.InteropServices;
using Word = Microsoft.Office.Interop.Word;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace CYTAVIO.Video
{
    /// <summary>
    /// 文件转换工具
    /// </summary>
    public static class FileConvert
    {
        /// <summary>
        /// 异步PDF 转换成 SWF
        /// </summary>
        /// <param name="pdfPath">pdf文件路径</param>
        /// <param name="savePath">转换pdf的保存路径</param>
        /// <param name="callback">转换完成后的异步回调方法，非null参数为swf文件路径</param>
        public static void Pdf2Swf(string pdfPath, string savePath, Action<string> callback)
        {
            // Each call runs on its own foreground thread, which keeps the process alive until the
            // conversion ends. The callback runs on that thread, so UI callers must marshal back
            // themselves.
            var th = new Thread(() =>
            {
                // Without a callback, nothing is converted at all.
                if (callback == null)
                    return;
                try
                {
                    var time = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    // savePath is joined without a separator, so it must end with one: savePath
                    // @"D:\tmp\" gives D:\tmp\ followed by a 17-digit timestamp and .swf. Two
                    // calls in the same millisecond produce the same name, and the second
                    // conversion returns false because the file already exists.
                    var tempPath = string.Format("{0}{1}.swf", savePath, time);
                    Utility.Utility.AddTempFile(tempPath); //加入临时文件清理
                    //进行文件转换
                    if (FileConvert.Pdf2Swf(pdfPath, tempPath))
                    {
                        // Hands back the same path as tempPath.
                        callback(savePath + time + ".swf");
                    }
                    else
                    {
                        callback(string.Empty);
                    }
                }
                catch
                {
                    // An exception thrown by the callback itself also lands here, so the callback
                    // can be called a second time, with an empty string.
                    callback(string.Empty);
                }
            });
            th.Start();
        }

        /// <summary>
        /// pdf 转换成 swf
        /// </summary>
        /// <param name="pdfPath"></param>
        /// <param name="swfPath"></param>
        /// <returns></returns>
        static bool Pdf2Swf(string pdfPath, string swfPath)
        {
            // The tool is looked up in the res folder under the application base directory.
            var flashPath = System.AppDomain.CurrentDomain.BaseDirectory + @"res\pdf2swf.exe";
            // Returns false at once when the tool or the input is missing, when the output file
            // already exists, or when swfPath contains a quote, because each path is wrapped in
            // quotes in the arguments.
            if (!File.Exists(flashPath) || !File.Exists(pdfPath) || File.Exists(swfPath) || swfPath.IndexOf('"') >= 0)
                return false;
            StringBuilder sb = new StringBuilder();
            sb.Append(" \"" + pdfPath + "\"");
            sb.Append(" -o \"" + swfPath + "\"");
            // The full argument string is: "input" -o "output" -s flashversion=9.
            sb.Append(" -s flashversion=9");
            Process p = new Process
            {
                StartInfo =
                {
                    FileName = flashPath,
                    Arguments = sb.ToString(),
                    WorkingDirectory = System.AppDomain.CurrentDomain.BaseDirectory,
                    UseShellExecute = false,
                    CreateNoWindow = true
                }
            };
            if (p.Start())
            {
                // Blocks the calling thread until the tool exits.
                p.WaitForExit();
            }
            // Success needs both exit code 0 and the output file; either alone is not enough.
            bool converted = p.ExitCode == 0 && File.Exists(swfPath);
            p.Close();
            return converted;
        }

        /// <summary>
        /// 是否安装word2007或以上版本
        /// </summary>
        /// <returns></returns>
        public static bool CheckWord2007()
        {
            try
            {
                // CurVer's default value names the registered version. For "Word.Application.12",
                // the text after the last dot gives 12, which passes the >= 12 test. A missing key
                // or value returns false, and a non-numeric suffix makes int.Parse throw, which is
                // caught and returns false.
                RegistryKey regVersion = Registry.ClassesRoot.OpenSubKey(@"Word.Application\CurVer");
                if (regVersion == null) return false;
                string version = regVersion.GetValue("", "") as string;
                if (version == null) return false;
                int number = int.Parse(version.Substring(version.LastIndexOf('.') + 1));
                return number >= 12;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 是否安装ppt2007或以上版本
        /// </summary>
        /// <returns></returns>
        public static bool CheckPpt2007()
        {
            try
            {
                // Same parsing as CheckWord2007, applied to PowerPoint's ProgID.
                RegistryKey regVersion = Registry.ClassesRoot.OpenSubKey(@"PowerPoint.Application\CurVer");
                if (regVersion == null) return false;
                string version = regVersion.GetValue("", "") as string;
                if (version == null) return false;
                int number = int.Parse(version.Substring(version.LastIndexOf('.') + 1));
                return number >= 12;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 是否安装ppt2003或以上版本
        /// </summary>
        /// <returns></returns>
        public static bool CheckPpt2003()
        {
            try
            {
                // Same as CheckPpt2007 but with the lower bound 11, so a suffix of 11 passes here
                // and fails CheckPpt2007.
                RegistryKey regVersion = Registry.ClassesRoot.OpenSubKey(@"PowerPoint.Application\CurVer");
                if (regVersion == null) return false;
                string version = regVersion.GetValue("", "") as string;
                if (version == null) return false;
                int number = int.Parse(version.Substring(version.LastIndexOf('.') + 1));
                return number >= 11;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// word文件转换成pdf文件
        /// </summary>
        /// <param name="docPath">word文件路径</param>
        /// <param name="pdfPath">pdf文件路径</param>
        /// <returns>转换成功返回true，否则返回false</returns>
        public static bool Word2Pdf(string docPath, string pdfPath)
        {
            Word.Application application = null;
            Word.Document document = null;
            object filePath, format;
            object MissingType = System.Reflection.Missing.Value;
            try
            {
                // Each call launches its own Word instance, which the finally block quits whether
                // or not saving succeeded.
                application = new Word.ApplicationClass();
                Word.Documents documents = application.Documents;
                filePath = docPath;
                // Only the file name is given; every other Open option takes Word's default
                // through Missing.
                document = documents.Open(ref filePath,
                                          MissingType,
                                          MissingType,
                                          MissingType,
                                          MissingType,
                                          MissingType,
                                          MissingType,
                                          MissingType,
                                          MissingType,
                                          MissingType,
                                          MissingType,
                                          MissingType,
                                          MissingType,
                                          MissingType,
                                          MissingType,
                                          MissingType);
                filePath = pdfPath;
                // wdFormatPDF makes SaveAs export a PDF rather than save a Word document.
                format = Word.WdSaveFormat.wdFormatPDF;
                document.SaveAs(ref filePath, ref format, ref MissingType,
                                ref MissingType, ref MissingType, ref MissingType,
                                ref MissingType, ref MissingType, ref MissingType,
                                ref MissingType, ref MissingType, ref MissingType,
                                ref MissingType, ref MissingType, ref MissingType,
                                ref MissingType);
                return true;
            }
            catch (Exception)
            {
                // Every exception, whatever its cause, leads to the same prompt about the PDF
                // export add-in. Choosing OK opens a download page through Utility.ShellExecute.
                if (MessageBox.Show("保存失败！您可能没有安装Office导出到pdf的插件。\r\n\r\n点击\"确定\"下载该插件",
                                      "提示",
                                      MessageBoxButtons.OKCancel,
                                      MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    Utility.Utility.ShellExecute(@"http://www.microsoft.com/zh-cn/download/details.aspx?id=7");
                }
                return false;
            }
            finally
            {
                // The document is closed before Word quits. document stays null when Open failed,
                // and then only Quit runs.
                if (document != null)
                    document.Close(ref MissingType, ref MissingType, ref MissingType);
                if (application != null)
                    application.Quit(ref MissingType, ref MissingType, ref MissingType);
            }
        }

        /// <summary>
        ///PPT文件转换为pdf
        /// </summary>
        /// <param name="pptpath">ppt文件路径</param>
        /// <param name="pdfPath">pdf文件路径</param>
        /// <returns>转换成功返回true，否则返回false</returns>
        public static bool Ppt2Pdf(string pptpath, string pdfPath)
        {
            PowerPoint.Application application = null;
            PowerPoint.Presentations presentations = null;
            PowerPoint.Presentation presentation = null;
            try
            {
                // PowerPoint is started visible, one instance per call.
                application = new PowerPoint.ApplicationClass { Visible = MsoTriState.msoTrue };
                presentations = application.Presentations;
                // The flags passed are ReadOnly false, Untitled false and WithWindow true.
                presentation = presentations.Open(pptpath, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
                // msoTriStateMixed is passed as the font-embedding argument.
                presentation.SaveAs(pdfPath, PowerPoint.PpSaveAsFileType.ppSaveAsPDF, MsoTriState.msoTriStateMixed);
                return true;
            }
            catch (Exception)
            {
                if (MessageBox.Show("保存失败！您可能没有安装Office导出到pdf的插件。\r\n\r\n点击\"确定\"下载该插件",
                                      "提示",
                                      MessageBoxButtons.OKCancel,
                                      MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    Utility.Utility.ShellExecute(@"http://www.microsoft.com/zh-cn/download/details.aspx?id=7");
                }
                return false;
            }
            finally
            {
                // Released from the innermost object outward: the presentation, then the
                // Presentations collection, then the application after Quit.
                if (presentation != null)
                {
                    presentation.Close();
                    Marshal.ReleaseComObject(presentation);
                }
                if (presentations != null)
                {
                    Marshal.ReleaseComObject(presentations);
                }
                if (application != null)
                {
                    application.Quit();
                    Marshal.ReleaseComObject(application);
                }
            }
        }

        /// <summary>
        /// PPT文件转换为图片
        /// </summary>
        /// <param name="pptPath">ppt文件路径</param>
        /// <param name="imgPath">图片文件路径</param>
        /// <returns>转换成功返回true，否则返回false</returns>
        public static bool Ppt2Img(string pptPath, string imgPath)
        {
            PowerPoint.Application application = null;
            PowerPoint.Presentations presentations = null;
            PowerPoint.Presentation presentation = null;
            try
            {
                application = new PowerPoint.ApplicationClass { Visible = MsoTriState.msoTrue };
                presentations = application.Presentations;
                presentation = presentations.Open(pptPath, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
                // The trace lines record how far the conversion got.
                Trace.WriteLine("打开ppt成功");
                // Same sequence as Ppt2Pdf but with PNG as the save format; imgPath is passed to
                // PowerPoint unchanged.
                presentation.SaveAs(imgPath, PowerPoint.PpSaveAsFileType.ppSaveAsPNG, MsoTriState.msoTriStateMixed);
                Trace.WriteLine("保存ppt成功");
                return true;
            }
            catch (Exception e)
            {
                // The exception message is appended so the user sees the actual cause.
                MessageBox.Show("文件转换失败,可能的原因有：\r\n1.您的PPT文件无法用PowerPoint打开；\r\n2.您的PowerPoint软件损坏。\r\n" +
                                "请检查以上两项没有问题后再试！\r\n\r\n错误信息:\r\n" + e.Message, "提示");
                return false;
            }
            finally
            {
                // Cleanup is the same as in Ppt2Pdf.
                if (presentation != null)
                {
                    presentation.Close();
                    Marshal.ReleaseComObject(presentation);
                }
                if (presentations != null)
                {
                    Marshal.ReleaseComObject(presentations);
                }
                if (application != null)
                {
                    application.Quit();
                    Marshal.ReleaseComObject(application);
                }
            }
        }
    }
}
