/*
 * Hosts one shared service object on a same-machine named pipe so a client process can connect,
 * set options, ask for an entity to be displayed, or close the viewer. Each incoming call records
 * the caller's callback channel and then raises a matching event on a thread-pool thread.
 * ViewerServiceHost owns that single ViewerService, relays its events through its own public
 * events, and opens and closes the pipe host. It also pushes BookmarkCreated out to every client
 * that has called in. StartService must run before clients can reach the pipe, and StopService
 * shuts it down.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.Threading;
using System.Runtime.InteropServices;
using VELVOVO.EHRDisplay.Common;

namespace VELVOVO.EHRDisplay.Bridge.Viewer
{
    #region IViewerService

    /// <summary>
    /// When nobody subscribes, the host's relay returns null in place of an options string, so
    /// callers must accept null.
    /// </summary>
    public delegate String GetOptionsHandler();
    public delegate bool ImageSetUpdationRequiredHandler(String[] imageList);
    /// <summary>
    /// A required session plus a callback contract gives each client its own duplex channel that
    /// the service can later call back on.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IViewerServiceCallback))]
    [ComVisible(false)]
    public interface IViewerService
    {
        #region OperationContract

        [OperationContract]
        void Connect();
        [OperationContract]
        void SetOptions(String Options);
        [OperationContract]
        void Display(EHREntityDescriptor Entity);
        [OperationContract]
        void Close();

        #endregion
    }

    #endregion

    #region IViewerServiceCallback

    [ComVisible(false)]
    public interface IViewerServiceCallback
    {
        #region OperationContract

        /// <summary>
        /// One-way, so the service sends the notice without waiting for the client to process it.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ExamLoadCompleted(Int64 examId);
        [OperationContract(IsOneWay = true)]
        void BookmarkCreated(object obj);

        #endregion
    }

    #endregion

    #region ViewerServiceHost

    [ComVisible(false)]
    public class ViewerServiceHost
    {
        #region Private Members

        /// <summary>
        /// Created by StartService and set back to null by StopService; null whenever the pipe is
        /// not open.
        /// </summary>
        ServiceHost _ViewerServiceHost;
        /// <summary>
        /// Built in the constructor so its events are already wired before any client can call;
        /// ServiceHost accepts this existing instance because ViewerService uses
        /// InstanceContextMode.Single.
        /// </summary>
        ViewerService Service;
        #endregion

        #region Public Interfaces

        public event Action<EHREntityDescriptor> DisplayEvent;
        public event Action<Boolean> CloseEvent;
        public event Action<String> SetOptionsEvent;
        public event GetOptionsHandler GetOptionsEvent;
        public event ImageSetUpdationRequiredHandler ImageSetUpdationRequiredEvent;

        public event Action<String[]> UpdateCurrentImageSetEvent;
        public event Action<bool,bool> ClearCurrentImageSetEvent;
        #endregion

        #region Constructor
        public ViewerServiceHost()
        {
            this.Service = new ViewerService();
            Service.DisplayEvent += new Action<EHREntityDescriptor>(Service_DisplayEvent);
            Service.CloseEvent += new Action<bool>(Service_CloseEvent);
            Service.SetOptionsEvent += new Action<string>(Service_SetOptionsEvent);
            Service.GetOptionsEvent += new GetOptionsHandler(Service_GetOptionsEvent);
            Service.ImageSetUpdationRequiredEvent += new ImageSetUpdationRequiredHandler(Service_ImageSetUpdationRequiredEvent);
            Service.UpdateCurrentImageSetEvent += new Action<string[]>(Service_UpdateCurrentImageSetEvent);
            Service.ClearCurrentImageSetEvent += new Action<bool, bool>(Service_ClearCurrentImageSetEvent);
        }
        #endregion
        
        #region Private Functions

        /// <summary>
        /// The host's public events are read at call time, so subscribers may attach before or
        /// after StartService.
        /// </summary>
        String Service_GetOptionsEvent()
        {
            if(GetOptionsEvent==null)return null;
            return GetOptionsEvent();
        }

        void Service_SetOptionsEvent(string options)
        {
            if (SetOptionsEvent != null)
                SetOptionsEvent(options);
        }

        void Service_DisplayEvent(EHREntityDescriptor Entity)
        {
            if (DisplayEvent != null)
                DisplayEvent(Entity);
        }

        void Service_CloseEvent(bool theFlag)
        {
            if (CloseEvent != null)
                CloseEvent(theFlag);
        }

        void Service_UpdateCurrentImageSetEvent(string[] obj)
        {
            if (UpdateCurrentImageSetEvent != null)
                UpdateCurrentImageSetEvent(obj);
        }

        /// <summary>
        /// With no subscriber this reports false, meaning no update is required.
        /// </summary>
        bool Service_ImageSetUpdationRequiredEvent(string[] obj)
        {
            if(ImageSetUpdationRequiredEvent==null)
                return false;
            return ImageSetUpdationRequiredEvent(obj);
        }

        void Service_ClearCurrentImageSetEvent(bool arg1,bool arg2)
        {
            if (ClearCurrentImageSetEvent != null)
                ClearCurrentImageSetEvent(arg1,arg2);
        }

        #endregion

        #region Public Functions
        public void StartService()
        {
            this._ViewerServiceHost = 
                new ServiceHost(this.Service,new Uri[] { new Uri("net.pipe://localhost/EHRDisplayService")});

            NetNamedPipeBinding binding = new NetNamedPipeBinding();
            // One-hour send and receive timeouts let a client session sit idle for up to an hour
            // before the channel gives up on it.
            binding.SendTimeout = new TimeSpan(1, 0, 0);
            binding.ReceiveTimeout = new TimeSpan(1, 0, 0);
            // Incoming messages over 20,000,000 bytes are rejected by the binding.
            binding.MaxReceivedMessageSize = 20000000;
            binding.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
            _ViewerServiceHost.AddServiceEndpoint(typeof(IViewerService), binding, "ISIEHRDisplayViewerService");

            ServiceMetadataBehavior smb = new ServiceMetadataBehavior();
            smb.HttpGetEnabled = false;
            this._ViewerServiceHost.Description.Behaviors.Add(smb);

            // ServiceHost normally adds a debug behavior itself, so it is updated when found and
            // added otherwise; either way, fault messages carry exception details to clients.
            ServiceDebugBehavior sdb = this._ViewerServiceHost.Description.Behaviors.Find<ServiceDebugBehavior>();
            if (sdb != null)
            {
                sdb.IncludeExceptionDetailInFaults = true;
            }
            else
            {
                this._ViewerServiceHost.Description.Behaviors.Add(new ServiceDebugBehavior() { IncludeExceptionDetailInFaults = true });
            }
            // Metadata is served over the pipe at the "mex" address only, since HTTP GET metadata
            // is turned off.
            _ViewerServiceHost.AddServiceEndpoint(typeof(IMetadataExchange), MetadataExchangeBindings.CreateMexNamedPipeBinding(), "mex");
            
            this._ViewerServiceHost.Open();
        }

        public void StopService()
        {
            // The null check lets StopService run before StartService or more than once without
            // error.
            if (this._ViewerServiceHost != null)
            {
                this._ViewerServiceHost.Close();
                this._ViewerServiceHost = null;
            }
        }
        /// <summary>
        /// Reaches only clients whose calls have registered a callback channel.
        /// </summary>
        public void BookmarkCreated(object obj)
        {
            Service.BookmarkCreated(obj);
        }

        #endregion
    }
    #endregion

    #region ViewerService

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    [ComVisible(false)]
    internal class ViewerService : IViewerService
    {
        #region Events
        public event Action<EHREntityDescriptor> DisplayEvent;
        public event Action<Boolean> CloseEvent;
        public event Action<String> SetOptionsEvent;
        public event GetOptionsHandler GetOptionsEvent;
        public event ImageSetUpdationRequiredHandler ImageSetUpdationRequiredEvent;
        public event Action<String[]> UpdateCurrentImageSetEvent;
        public event Action<bool, bool> ClearCurrentImageSetEvent;
        #endregion

        #region Add Callback

        /// <summary>
        /// Shared by all sessions because there is one service instance, so every use locks it; a
        /// channel whose call fails is removed, and its client's next call adds it again.
        /// </summary>
        List<IViewerServiceCallback> CallbackList = new List<IViewerServiceCallback>();

        void RegisterCallback()
        {
            
            // The channel belongs to the calling session, and the Contains check keeps one client
            // that makes several calls from being stored twice.
            IViewerServiceCallback callback = OperationContext.Current.GetCallbackChannel<IViewerServiceCallback>();
            lock (CallbackList)
            {
                if (callback != null && !CallbackList.Contains(callback))
                {
                    CallbackList.Add(callback);
                }
            }
        }

        #endregion

        #region IViewerService	
        public void Connect()
        {
            RegisterCallback();
        }
        public void Display(EHREntityDescriptor Entity)
        {
            RegisterCallback();
            // The work is queued so the call returns to the client at once instead of waiting on
            // the viewer's handler; Entity is captured by the delegate.
            ThreadPool.QueueUserWorkItem(delegate {
                if (this.DisplayEvent != null)
                    DisplayEvent(Entity);
            });

        }
        public void Close()
        {
            RegisterCallback();
            // CloseEvent always receives true from a client's Close request.
            ThreadPool.QueueUserWorkItem(delegate {
                if (this.CloseEvent != null)
                    CloseEvent(true);
            });
        }
        public void SetOptions(String Options)
        {
            RegisterCallback();
            ThreadPool.QueueUserWorkItem(delegate {
                if (this.SetOptionsEvent != null)
                    SetOptionsEvent(Options);
            });
        }
        #endregion

        #region public methods

        public void BookmarkCreated(object obj)
        {
            // A copy is enumerated, so clients calling in meanwhile can change the list. Each failing
            // call is caught and its channel dropped, so one closed or broken client channel does not
            // stop delivery to the remaining clients.
            IViewerServiceCallback[] callbacks;
            lock (CallbackList)
            {
                callbacks = CallbackList.ToArray();
            }
            foreach (IViewerServiceCallback callback in callbacks)
            {
                try
                {
                    callback.BookmarkCreated(obj);
                }
                catch (Exception)
                {
                    lock (CallbackList)
                    {
                        CallbackList.Remove(callback);
                    }
                }
            }
        }
        #endregion

    }
    #endregion
}
