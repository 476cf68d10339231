/*
 * Wraps a COM document-viewer control so a Windows Forms host can use it as an ordinary control,
 * forwarding properties and method calls to the control's dispatch interface. AttachInterfaces
 * stores the live interface in the ocx field, and every forwarding member depends on that field
 * being non-null. CreateSink hooks an AxdocumentWindowEventMulticaster to the control's event
 * interface through a connection-point cookie, and DetachSink releases that cookie. Incoming COM
 * events then flow from the multicaster into the Raise methods of AxdocumentWindow, which invoke
 * the handler lists kept by the three public events.
 */
namespace AxSumatraPdfOcxLib {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using SumatraPdfOcxLib;
    /// <summary>
    /// The CLSID in ClsidAttribute and the string passed to the base constructor must name the same
    /// class. DefaultEvent makes PageChanged the event a designer wires up when the control is
    /// double-clicked.
    /// </summary>
    [DefaultEvent("PageChanged")]
    [DesignTimeVisibleAttribute(true)]
    [System.Windows.Forms.AxHost.ClsidAttribute("{88be175e-ecc7-4c96-b6f8-3db02dc45ff6}")]
    public class AxdocumentWindow : AxHost {
        
        /// <summary>
        /// The typed interface of the hosted control, set only in AttachInterfaces. While it is
        /// null, the guarded members throw InvalidActiveXStateException and the ambient properties
        /// report the base AxHost values.
        /// </summary>
        private SumatraPdfOcxLib.IDocumentWindow ocx;
        
        /// <summary>
        /// The sink object the control calls back into. It is kept in a field so it stays
        /// referenced for as long as the connection is open.
        /// </summary>
        private AxdocumentWindowEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Handle for the event connection opened in CreateSink, used by DetachSink to disconnect
        /// it.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// Handler lists behind the three public events. They are changed only through
        /// compare-exchange loops and are null when no handler is attached.
        /// </summary>
        private _IDocumentWindowEvents_PageChangedEventHandler
                onPageChangedEvent;
        
        private _IDocumentWindowEvents_PageDoubleClickedEventHandler
                onPageDoubleClickedEvent;
        
        private _IDocumentWindowEvents_PageClickedEventHandler
                onPageClickedEvent;
        
        /// <summary>
        /// Hands the CLSID to AxHost, which creates the COM object from it and later calls
        /// AttachInterfaces and CreateSink.
        /// </summary>
        public AxdocumentWindow() : 
                base("88be175e-ecc7-4c96-b6f8-3db02dc45ff6") {
        }
        
        [DispId(-501)]
        [ComAliasName("System.UInt32")]
        [Bindable(BindableSupport.Yes)]
        [Browsable(true)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Color BackColor {
            // Reads from the control only when PropsValid() reports that its properties can be
            // read. Otherwise it returns the color AxHost keeps, so reading during design or
            // before creation does not throw.
            get {
                if ((ocx != null) 
                            && PropsValid()) {
                    return GetColorFromOleColor(this.ocx.BackColor);
                }
                return base.BackColor;
            }
            set {
                // The base value is written first, so AxHost holds the color even when the control
                // does not exist yet and the call to the control is skipped.
                base.BackColor = value;
                if ((ocx != null)) {
                    // GetOleColorFromColor packs the color as an OLE color with red in the low
                    // byte: Color.Red (255, 0, 0) becomes 0x000000FF. That is why the property
                    // carries a UInt32 alias.
                    this.ocx.BackColor = GetOleColorFromColor(value);
                }
            }
        }
        
        [DispId(-502)]
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int BackStyle {
            // Unlike the ambient properties, this and the other plain properties have no fallback,
            // so reading or writing them before the control is attached throws.
            get {
                if ((ocx == null)) {
                    throw new InvalidActiveXStateException("BackStyle", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BackStyle;
            }
            set {
                if ((ocx == null)) {
                    throw new InvalidActiveXStateException("BackStyle", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BackStyle = value;
            }
        }
        
        [DispId(-503)]
        [ComAliasName("System.UInt32")]
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual System.Drawing.Color BorderColor {
            get {
                if ((ocx == null)) {
                    throw new InvalidActiveXStateException("BorderColor", ActiveXInvokeKind.PropertyGet);
                }
                // Converts the OLE color number from the control back into a Color. An OLE value
                // of 0x000000FF yields red.
                return GetColorFromOleColor(this.ocx.BorderColor);
            }
            set {
                if ((ocx == null)) {
                    throw new InvalidActiveXStateException("BorderColor", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BorderColor = GetOleColorFromColor(value);
            }
        }
        
        [DispId(-504)]
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int BorderStyle {
            get {
                if ((ocx == null)) {
                    throw new InvalidActiveXStateException("BorderStyle", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BorderStyle;
            }
            set {
                if ((ocx == null)) {
                    throw new InvalidActiveXStateException("BorderStyle", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BorderStyle = value;
            }
        }
        
        [DispId(-505)]
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int BorderWidth {
            get {
                if ((ocx == null)) {
                    throw new InvalidActiveXStateException("BorderWidth", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BorderWidth;
            }
            set {
                if ((ocx == null)) {
                    throw new InvalidActiveXStateException("BorderWidth", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BorderWidth = value;
            }
        }
        
        [DispId(-512)]
        [ComAliasName("stdole.IFontDisp")]
        [Bindable(BindableSupport.Yes)]
        [Browsable(true)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Font Font {
            // Same fallback as BackColor: the font comes from the control only when ocx is set and
            // its properties are valid. Otherwise AxHost's own font is returned.
            get {
                if ((ocx != null) 
                            && PropsValid()) {
                    return GetFontFromIFont(this.ocx.Font);
                }
                return base.Font;
            }
            set {
                base.Font = value;
                if ((ocx != null)) {
                    // GetIFontFromFont builds an OLE font object from the managed Font, and the
                    // cast is needed because the control's Font property is typed as IFontDisp.
                    this.ocx.Font = ((stdole.IFontDisp)(GetIFontFromFont(value)));
                }
            }
        }
        
        [DispId(-513)]
        [ComAliasName("System.UInt32")]
        [Bindable(BindableSupport.Yes)]
        [Browsable(true)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Color ForeColor {
            get {
                if ((ocx != null) 
                            && PropsValid()) {
                    return GetColorFromOleColor(this.ocx.ForeColor);
                }
                return base.ForeColor;
            }
            set {
                base.ForeColor = value;
                if ((ocx != null)) {
                    this.ocx.ForeColor = GetOleColorFromColor(value);
                }
            }
        }
        
        /// <summary>
        /// Read-only and hidden from the property grid. The value is whatever integer the control
        /// reports, passed through unchanged.
        /// </summary>
        [Browsable(false)]
        [DispId(-515)]
        [ComAliasName("System.Int32")]
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int HWND {
            get {
                if ((ocx == null)) {
                    throw new InvalidActiveXStateException("HWND", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.HWND;
            }
        }
        
        [DispId(-518)]
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string Caption {
            get {
                if ((ocx == null)) {
                    throw new InvalidActiveXStateException("Caption", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Caption;
            }
            set {
                if ((ocx == null)) {
                    throw new InvalidActiveXStateException("Caption", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Caption = value;
            }
        }
        
        [DispId(-519)]
        [Bindable(BindableSupport.Yes)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool BorderVisible {
            get {
                if ((ocx == null)) {
                    throw new InvalidActiveXStateException("BorderVisible", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BorderVisible;
            }
            set {
                if ((ocx == null)) {
                    throw new InvalidActiveXStateException("BorderVisible", ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BorderVisible = value;
            }
        }
        
        /// <summary>
        /// Read-only pass-through of an integer the control exposes, with no interpretation on this
        /// side.
        /// </summary>
        [DispId(1)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int InternalPointer {
            get {
                if ((ocx == null)) {
                    throw new InvalidActiveXStateException("InternalPointer", ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.InternalPointer;
            }
        }
        
        public event _IDocumentWindowEvents_PageChangedEventHandler PageChanged {
            add {
                _IDocumentWindowEvents_PageChangedEventHandler oldEventHandler;
                _IDocumentWindowEvents_PageChangedEventHandler combinedEventHandler;
                // Lock-free subscribe: snapshot the current list, build a combined delegate, and
                // publish it only if the field still holds the snapshot. If another thread changed
                // the field in between, CompareExchange returns that newer value, the comparison
                // fails and the loop retries on the fresh list. With no prior handlers,
                // Combine(null, value) simply yields value.
                do {
                    oldEventHandler = this.onPageChangedEvent;
                    combinedEventHandler = ((_IDocumentWindowEvents_PageChangedEventHandler)(Delegate.Combine(oldEventHandler, value)));
                } 
                while ((Interlocked.CompareExchange(ref this.onPageChangedEvent, combinedEventHandler, oldEventHandler) 
                            != oldEventHandler));
            }
            remove {
                _IDocumentWindowEvents_PageChangedEventHandler oldEventHandler;
                _IDocumentWindowEvents_PageChangedEventHandler removedEventHandler;
                do {
                    oldEventHandler = this.onPageChangedEvent;
                    // Mirror of add. Delegate.Remove drops the last matching occurrence, leaves
                    // the list unchanged if the handler was never added, and yields null when the
                    // last handler is removed.
                    removedEventHandler = ((_IDocumentWindowEvents_PageChangedEventHandler)(Delegate.Remove(oldEventHandler, value)));
                } 
                while ((Interlocked.CompareExchange(ref this.onPageChangedEvent, removedEventHandler, oldEventHandler) 
                            != oldEventHandler));
            }
        }
        
        /// <summary>
        /// Same compare-exchange pattern as PageChanged, applied to the double-click handler list.
        /// </summary>
        public event _IDocumentWindowEvents_PageDoubleClickedEventHandler PageDoubleClicked {
            add {
                _IDocumentWindowEvents_PageDoubleClickedEventHandler oldEventHandler;
                _IDocumentWindowEvents_PageDoubleClickedEventHandler combinedEventHandler;
                do {
                    oldEventHandler = this.onPageDoubleClickedEvent;
                    combinedEventHandler = ((_IDocumentWindowEvents_PageDoubleClickedEventHandler)(Delegate.Combine(oldEventHandler, value)));
                } 
                while ((Interlocked.CompareExchange(ref this.onPageDoubleClickedEvent, combinedEventHandler, oldEventHandler) 
                            != oldEventHandler));
            }
            remove {
                _IDocumentWindowEvents_PageDoubleClickedEventHandler oldEventHandler;
                _IDocumentWindowEvents_PageDoubleClickedEventHandler removedEventHandler;
                do {
                    oldEventHandler = this.onPageDoubleClickedEvent;
                    removedEventHandler = ((_IDocumentWindowEvents_PageDoubleClickedEventHandler)(Delegate.Remove(oldEventHandler, value)));
                } 
                while ((Interlocked.CompareExchange(ref this.onPageDoubleClickedEvent, removedEventHandler, oldEventHandler) 
                            != oldEventHandler));
            }
        }
        
        /// <summary>
        /// Same compare-exchange pattern, applied to the single-click handler list.
        /// </summary>
        public event _IDocumentWindowEvents_PageClickedEventHandler PageClicked {
            add {
                _IDocumentWindowEvents_PageClickedEventHandler oldEventHandler;
                _IDocumentWindowEvents_PageClickedEventHandler combinedEventHandler;
                do {
                    oldEventHandler = this.onPageClickedEvent;
                    combinedEventHandler = ((_IDocumentWindowEvents_PageClickedEventHandler)(Delegate.Combine(oldEventHandler, value)));
                } 
                while ((Interlocked.CompareExchange(ref this.onPageClickedEvent, combinedEventHandler, oldEventHandler) 
                            != oldEventHandler));
            }
            remove {
                _IDocumentWindowEvents_PageClickedEventHandler oldEventHandler;
                _IDocumentWindowEvents_PageClickedEventHandler removedEventHandler;
                do {
                    oldEventHandler = this.onPageClickedEvent;
                    removedEventHandler = ((_IDocumentWindowEvents_PageClickedEventHandler)(Delegate.Remove(oldEventHandler, value)));
                } 
                while ((Interlocked.CompareExchange(ref this.onPageClickedEvent, removedEventHandler, oldEventHandler) 
                            != oldEventHandler));
            }
        }
        
        /// <summary>
        /// Passes the path and title straight to the control. Any checks on the path or failures
        /// while opening happen inside the control and reach the caller as COM exceptions.
        /// </summary>
        public virtual void LoadDocument(string filePath, string title) {
            if ((ocx == null)) {
                throw new InvalidActiveXStateException("LoadDocument", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LoadDocument(filePath, title);
        }
        
        /// <summary>
        /// The stream is typed as object and passed untouched, so the control decides which stream
        /// kinds it accepts.
        /// </summary>
        public virtual void LoadDocumentStream(object fileStream, string title) {
            if ((ocx == null)) {
                throw new InvalidActiveXStateException("LoadDocumentStream", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.LoadDocumentStream(fileStream, title);
        }
        
        /// <summary>
        /// The integer is forwarded as given. Its meaning is defined by the control, not checked
        /// here.
        /// </summary>
        public virtual void GotoPage(int pageType) {
            if ((ocx == null)) {
                throw new InvalidActiveXStateException("GotoPage", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GotoPage(pageType);
        }
        
        /// <summary>
        /// Forwards the double unchanged, so any range checking happens in the control.
        /// </summary>
        public virtual void Zoom(double zoomType) {
            if ((ocx == null)) {
                throw new InvalidActiveXStateException("Zoom", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Zoom(zoomType);
        }
        
        /// <summary>
        /// Forwards the integer unchanged to the control's Rotate.
        /// </summary>
        public virtual void Rotate(int rotateType) {
            if ((ocx == null)) {
                throw new InvalidActiveXStateException("Rotate", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Rotate(rotateType);
        }
        
        /// <summary>
        /// Like every method here, it throws InvalidActiveXStateException if called before
        /// AttachInterfaces has set ocx or after it has been cleared.
        /// </summary>
        public virtual void UnloadDocument() {
            if ((ocx == null)) {
                throw new InvalidActiveXStateException("UnloadDocument", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.UnloadDocument();
        }
        
        /// <summary>
        /// Pure forwarding to the control's Reset. No state in this wrapper is cleared.
        /// </summary>
        public virtual void Reset() {
            if ((ocx == null)) {
                throw new InvalidActiveXStateException("Reset", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Reset();
        }
        
        /// <summary>
        /// Both values are sent in one call, so brightness and contrast change together. The
        /// wrapper does not validate either number.
        /// </summary>
        public virtual void SetBrightnessContrast(double brightness, double contrast) {
            if ((ocx == null)) {
                throw new InvalidActiveXStateException("SetBrightnessContrast", ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetBrightnessContrast(brightness, contrast);
        }
        
        /// <summary>
        /// Called by AxHost once the control exists. It needs ocx to be set already, because the
        /// connection point is looked up on that object.
        /// </summary>
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxdocumentWindowEventMulticaster(this);
                // Opens a connection from the control's _IDocumentWindowEvents source to the
                // multicaster. Any exception is swallowed, and then no page events are raised,
                // though the control itself keeps working.
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(SumatraPdfOcxLib._IDocumentWindowEvents));
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// Disconnecting stops the control from calling the multicaster. Any exception thrown while
        /// disconnecting is swallowed.
        /// </summary>
        protected override void DetachSink() {
            try {
                this.cookie.Disconnect();
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// If GetOcx() fails or returns an object without IDocumentWindow, the exception is
        /// swallowed and ocx stays null, so later calls fail at the null checks rather than here.
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                this.ocx = ((SumatraPdfOcxLib.IDocumentWindow)(this.GetOcx()));
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// Invokes every attached handler in order, with the sender and arguments it was given. If
        /// no handler is attached, the call does nothing.
        /// </summary>
        internal void RaiseOnPageChanged(object sender, _IDocumentWindowEvents_PageChangedEvent e) {
            if ((this.onPageChangedEvent != null)) {
                this.onPageChangedEvent(sender, e);
            }
        }
        
        internal void RaiseOnPageDoubleClicked(object sender, _IDocumentWindowEvents_PageDoubleClickedEvent e) {
            if ((this.onPageDoubleClickedEvent != null)) {
                this.onPageDoubleClickedEvent(sender, e);
            }
        }
        
        internal void RaiseOnPageClicked(object sender, _IDocumentWindowEvents_PageClickedEvent e) {
            if ((this.onPageClickedEvent != null)) {
                this.onPageClickedEvent(sender, e);
            }
        }
    }

    /// <summary>
    /// Carries the two integers exactly as the control reported them, with no range checks or
    /// conversion.
    /// </summary>
    public class _IDocumentWindowEvents_PageChangedEvent {
        public int pageNumber;
        public int pageCount;
        public _IDocumentWindowEvents_PageChangedEvent(int pageNumber, int pageCount) {
            this.pageNumber = pageNumber;
            this.pageCount = pageCount;
        }
    }
    
    /// <summary>
    /// Holds the button code the control sent with the double-click, unmapped to any Windows Forms
    /// MouseButtons value.
    /// </summary>
    public class _IDocumentWindowEvents_PageDoubleClickedEvent {
        public int button;
        public _IDocumentWindowEvents_PageDoubleClickedEvent(int button) {
            this.button = button;
        }
    }
    
    /// <summary>
    /// Holds the button code sent with a single click, again passed through unmapped.
    /// </summary>
    public class _IDocumentWindowEvents_PageClickedEvent {
        public int button;
        public _IDocumentWindowEvents_PageClickedEvent(int button) {
            this.button = button;
        }
    }
    
    [ClassInterface(ClassInterfaceType.None)]
    public class AxdocumentWindowEventMulticaster : SumatraPdfOcxLib._IDocumentWindowEvents {
        private AxdocumentWindow parent;
        public AxdocumentWindowEventMulticaster(AxdocumentWindow parent) {
            this.parent = parent;
        }
        
        /// <summary>
        /// Wraps the raw arguments in an event object and passes the parent as sender, so handlers
        /// receive the AxdocumentWindow rather than this multicaster.
        /// </summary>
        public virtual void PageChanged(int pageNumber, int pageCount) {
            _IDocumentWindowEvents_PageChangedEvent e = new _IDocumentWindowEvents_PageChangedEvent(pageNumber, pageCount);
            this.parent.RaiseOnPageChanged(parent, e);
        }
        
        /// <summary>
        /// Same wrap-and-forward step for a double-click. The button code is copied without change.
        /// </summary>
        public virtual void PageDoubleClicked(int button) {
            _IDocumentWindowEvents_PageDoubleClickedEvent e = new _IDocumentWindowEvents_PageDoubleClickedEvent(button);
            this.parent.RaiseOnPageDoubleClicked(parent, e);
        }
        
        /// <summary>
        /// Same wrap-and-forward step for a single click.
        /// </summary>
        public virtual void PageClicked(int button) {
            _IDocumentWindowEvents_PageClickedEvent e = new _IDocumentWindowEvents_PageClickedEvent(button);
            this.parent.RaiseOnPageClicked(parent, e);
        }
    }

    /// <summary>
    /// Each delegate takes the sender plus one argument object, in the shape the Raise methods use.
    /// </summary>
    public delegate void _IDocumentWindowEvents_PageChangedEventHandler(object sender, _IDocumentWindowEvents_PageChangedEvent e);
    
    public delegate void _IDocumentWindowEvents_PageClickedEventHandler(object sender, _IDocumentWindowEvents_PageClickedEvent e);
    
    public delegate void _IDocumentWindowEvents_PageDoubleClickedEventHandler(object sender, _IDocumentWindowEvents_PageDoubleClickedEvent e);
}
