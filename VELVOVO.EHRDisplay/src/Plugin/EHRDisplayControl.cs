/*
 * The class the records desktop loads: a COM-visible WinForms control that hosts the abstract view
 * (EntityView with its EntityViewModel) and joins it to the shared MessageDispatcher. Retain starts
 * the dispatcher's session work and message processing; each selected entity is shown by the view,
 * and a load request from the view opens it in the viewer. A patient change, or the desktop being
 * locked, clears the view; a tab context change sets its filter. The desktop's patient-change calls
 * (Pending, Committed, Canceled) go on to the dispatcher, and its Mode property sets how the view
 * shows an entity. Disposing detaches the handlers and calls Release.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using VELVOVO.EHRDisplay.Common;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.View;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel;
using VELVOVO.EHRDisplay.Plugin.CPRS;

namespace VELVOVO.EHRDisplay.Plugin
{
    [Guid("5B0D7C3E-2F61-4C8A-9E4B-7A1D3F6C8B25")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("VELVOVO.EHRDisplay.Plugin")]
    [ComVisible(true)]
    public class EHRDisplayControl : UserControl, CSS_Patient.ICSS_PatientEvents
    {
        private readonly MessageDispatcher Dispatcher = MessageDispatcher.Instance;
        private readonly EntityViewModel ViewModel;
        private readonly EntityView EntityView;

        /// <summary>
        /// Built on the desktop's UI thread, so the view model's dispatcher is that thread's; the
        /// handlers are attached before Retain starts message processing.
        /// </summary>
        public EHRDisplayControl()
        {
            ViewModel = new EntityViewModel();
            EntityView = new EntityView { DataContext = ViewModel };
            EntityView.LogEvent = EntityView_LogEvent;
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = EntityView });

            Dispatcher.EntitySelectedEvent += EntityView.Display;
            EntityView.LoadEntityEvent += Dispatcher.ViewEntity;
            Dispatcher.PatientSelectedEvent += Dispatcher_PatientSelectedEvent;
            Dispatcher.ApplicationLockedEvent += Dispatcher_ApplicationLockedEvent;
            Dispatcher.ContextChangedEvent += Dispatcher_ContextChangedEvent;
            Dispatcher.Retain();
        }

        /// <summary>
        /// Detailed (the thumbnail list) or Compact (a line whose list opens in a popup).
        /// </summary>
        public Mode Mode
        {
            get { return ViewModel.Mode; }
            set { ViewModel.Mode = value; }
        }

        public string Pending(bool Silent)
        {
            return Dispatcher.Pending(Silent);
        }

        public void Committed()
        {
            Dispatcher.Committed();
        }

        public void Canceled()
        {
            Dispatcher.Canceled();
        }

        private void EntityView_LogEvent(string message)
        {
            if (Globals.IsLoggingEnabled)
            {
                Dispatcher.DisplayStatus(message);
            }
        }

        /// <summary>
        /// The dispatcher raises these off the UI thread, so the view model is changed through the
        /// view's dispatcher.
        /// </summary>
        private void OnViewThread(Action action)
        {
            EntityView.Dispatcher.BeginInvoke(action);
        }

        private void ClearView()
        {
            ViewModel.EHREntityDescriptor = null;
            ViewModel.LoadAbstracts();
        }

        private void Dispatcher_PatientSelectedEvent(CPRSMessage message)
        {
            OnViewThread(ClearView);
        }

        private void Dispatcher_ApplicationLockedEvent(bool locked)
        {
            if (locked)
            {
                OnViewThread(ClearView);
            }
        }

        private void Dispatcher_ContextChangedEvent(Filter context)
        {
            OnViewThread(() => ViewModel.Filter = context);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dispatcher.EntitySelectedEvent -= EntityView.Display;
                EntityView.LoadEntityEvent -= Dispatcher.ViewEntity;
                Dispatcher.PatientSelectedEvent -= Dispatcher_PatientSelectedEvent;
                Dispatcher.ApplicationLockedEvent -= Dispatcher_ApplicationLockedEvent;
                Dispatcher.ContextChangedEvent -= Dispatcher_ContextChangedEvent;
                Dispatcher.Release();
            }
            base.Dispose(disposing);
        }
    }
}
