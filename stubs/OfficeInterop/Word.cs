// Stand-in for Microsoft Word automation (Microsoft.Office.Interop.Word), only the members TextReader calls.
// No Word and no COM here, and no served package reads Word 97 .doc files: opening a document fails as on a
// machine without Word, and the caller's own error path runs.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatXMLDocument = 12 }

    public class _Application
    {
        public Documents Documents { get; } = new Documents();
        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument) { }
    }
    public class Application : _Application { }

    public class Documents
    {
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
            => throw new COMException("Microsoft Word is not available on this machine: " + FileName);
    }

    public class _Document
    {
        public Range Content { get; } = new Range();
        public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument) { }
        public void Convert() { }
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks) { }
    }
    public class Document : _Document { }

    public class Range
    {
        public string Text { get; set; }
    }
}
