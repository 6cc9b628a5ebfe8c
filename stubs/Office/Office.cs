// Stand-in for the Office interop assemblies (Microsoft.Office.Core, PowerPoint, Word): Office is a host
// program that is not rebuilt here. Only the types and members FileConvert.cs uses stand here; creating
// an application throws, so the callers' own "conversion failed" paths run.
using System;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoTriStateMixed = -2
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    using Microsoft.Office.Core;

    public enum PpSaveAsFileType
    {
        ppSaveAsPNG = 18,
        ppSaveAsPDF = 32
    }

    public interface Application
    {
        MsoTriState Visible { get; set; }

        Presentations Presentations { get; }

        void Quit();
    }

    public interface Presentations
    {
        Presentation Open(string fileName, MsoTriState readOnly, MsoTriState untitled, MsoTriState withWindow);
    }

    public interface Presentation
    {
        void SaveAs(string fileName, PpSaveAsFileType fileFormat, MsoTriState embedTrueTypeFonts);

        void Close();
    }

    public class ApplicationClass : Application
    {
        /// <summary>
        /// Throws at once, unlike the interop class, which starts PowerPoint through COM; so no
        /// caller of this stub ever gets a presentation.
        /// </summary>
        public ApplicationClass() { throw new NotSupportedException("PowerPoint is not installed on this machine"); }

        public MsoTriState Visible { get; set; }

        public Presentations Presentations { get { return null; } }

        public void Quit() { }
    }
}

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatPDF = 17
    }

    public interface Application
    {
        Documents Documents { get; }

        void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument);
    }

    public interface Documents
    {
        Document Open(ref object fileName, object confirmConversions, object readOnly, object addToRecentFiles,
            object passwordDocument, object passwordTemplate, object revert, object writePasswordDocument,
            object writePasswordTemplate, object format, object encoding, object visible, object openAndRepair,
            object documentDirection, object noEncodingDialog, object xmlTransform);
    }

    public interface Document
    {
        void SaveAs(ref object fileName, ref object fileFormat, ref object lockComments, ref object password,
            ref object addToRecentFiles, ref object writePassword, ref object readOnlyRecommended,
            ref object embedTrueTypeFonts, ref object saveNativePictureFormat, ref object saveFormsData,
            ref object saveAsAoceLetter, ref object encoding, ref object insertLineBreaks, ref object allowSubstitutions,
            ref object lineEnding, ref object addBiDiMarks);

        void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument);
    }

    public class ApplicationClass : Application
    {
        /// <summary>
        /// Throws at once, unlike the interop class, which starts Word through COM; so no caller of
        /// this stub ever opens a document.
        /// </summary>
        public ApplicationClass() { throw new NotSupportedException("Word is not installed on this machine"); }

        public Documents Documents { get { return null; } }

        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument) { }
    }
}
