/*
 * Stand-in for the interop assembly of the PDF viewer ActiveX control: the control's dispatch
 * interface and its event interface, with only the members AxSumatraPdfOcxLib.AxdocumentWindow
 * calls. The live object behind IDocumentWindow is the COM control that AxHost creates from its
 * CLSID; nothing here implements it, so on this machine (no COM) the wrapper's guarded members
 * report InvalidActiveXStateException as written.
 */
namespace SumatraPdfOcxLib
{
    /// <summary>
    /// Dispatch interface of the PDF control. Colours are OLE colours (red in the low byte).
    /// </summary>
    public interface IDocumentWindow
    {
        uint BackColor { get; set; }
        int BackStyle { get; set; }
        uint BorderColor { get; set; }
        int BorderStyle { get; set; }
        int BorderWidth { get; set; }
        stdole.IFontDisp Font { get; set; }
        uint ForeColor { get; set; }
        int HWND { get; }
        string Caption { get; set; }
        bool BorderVisible { get; set; }
        int InternalPointer { get; }

        void LoadDocument(string filePath, string title);
        void LoadDocumentStream(object fileStream, string title);
        void GotoPage(int pageType);
        void Zoom(double zoomType);
        void Rotate(int rotateType);
        void UnloadDocument();
        void Reset();
        void SetBrightnessContrast(double brightness, double contrast);
    }

    /// <summary>
    /// Source (event) interface of the PDF control, implemented by the wrapper's multicaster.
    /// </summary>
    public interface _IDocumentWindowEvents
    {
        void PageChanged(int pageNumber, int pageCount);
        void PageDoubleClicked(int button);
        void PageClicked(int button);
    }
}

namespace stdole
{
    /// <summary>
    /// Stand-in for the OLE font dispatch interface that the control's Font property is typed as;
    /// AxHost's GetIFontFromFont/GetFontFromIFont do the conversion.
    /// </summary>
    public interface IFontDisp
    {
    }
}
