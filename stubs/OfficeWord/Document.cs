// Plain stand-in for Word's interop assembly (Microsoft.Office.Interop.Word), which no registry serves:
// Word itself is a host program and is not rebuilt. It holds only what CFP's WebBrowserDlg calls on the
// Word document that a web browser control shows: saving it. Word implements it; nothing here does.
namespace Microsoft.Office.Interop.Word
{
    public interface Document
    {
        void Save();
    }
}
