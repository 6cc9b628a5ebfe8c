/*
 * Checks FileConvert.Pdf2Swf, which answers through a callback. A two-page PDF beside the test
 * assembly yields a non-empty file whose path begins with the save prefix. A missing file or a
 * cut-short PDF yields an empty string.
 */
using System;
using System.IO;
using CYTAVIO.Video;
using Xunit;

namespace CYTAVIO.Tests
{
    public class FileConvertTests
    {
        [Fact]
        public void PdfBecomesSwfAndAMissingOrDamagedPdfGivesNothing()
        {
            var save = Path.Combine(Path.GetTempPath(), "cytavio-handout-");
            var pdf = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "two-pages.pdf");
            var swf = Wait.For<string>(done => FileConvert.Pdf2Swf(pdf, save, done));
            Assert.StartsWith(save, swf);
            Assert.True(new FileInfo(swf).Length > 0);

            Assert.Equal(string.Empty, Wait.For<string>(done => FileConvert.Pdf2Swf(pdf + ".missing", save, done)));
            var damaged = Path.Combine(Path.GetTempPath(), "cytavio-damaged.pdf");
            // This text carries a PDF header but no body, so the file looks like a PDF yet cannot
            // be read.
            File.WriteAllText(damaged, "%PDF-1.4 cut short");
            Assert.Equal(string.Empty, Wait.For<string>(done => FileConvert.Pdf2Swf(damaged, save, done)));
        }
    }
}
