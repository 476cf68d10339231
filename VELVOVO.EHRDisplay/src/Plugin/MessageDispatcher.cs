/*
 * Connects the plug-in to the records desktop session over COM and turns report and note
 * selections into entity descriptors for subscribers, all through one shared instance. A
 * listener's message reaches OnReportSelected, which checks for a selected patient and
 * CanProcessCPRSMessage, then SetCPRSMessageCurrent marks it current and queues it. A background
 * consumer started in StartMessageProcessor skips queued messages that are no longer current,
 * cancels and awaits the previous display task, and starts a new one that checks the security key,
 * loads patient and exam or note details over RPC, optionally remaps image paths and raises
 * EntitySelectedEvent. Retain must run before messages arrive, since it creates Session and
 * Patient and loads descriptors and settings; Release counts down and tears them down.
 */
namespace VELVOVO.EHRDisplay.Plugin
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Threading.Tasks;
    using VELVOVO.EHRDisplay.Common;
    using VELVOVO.EHRDisplay.Plugin.CPRS;

    /// <summary>
    /// Implements the session and patient event sinks the desktop calls back into, and IRPCClient
    /// so RPCClient instances built with this object send their calls through Session.
    /// </summary>
    internal class MessageDispatcher : CSS_Patient.ICSS_PatientEvents, CIA_CSS.ICSS_SessionEvents, VELVOVO.EHRDisplay.Common.IRPCClient
    {
        /// <summary>
        /// Guards _ProcessQueueTask so concurrent Start and Stop calls see one consumer task at
        /// most.
        /// </summary>
        private object _ProcessQueueTaskLock = new object();
        /// <summary>
        /// Volatile so the double-checked read in Instance sees a fully built object; syncRoot also
        /// guards RefCount in Retain and Release.
        /// </summary>
        private static volatile MessageDispatcher instance;
        private static object syncRoot = new Object();
        private static object syncAbstractDisplay = new Object();

        /// <summary>
        /// Holds messages from SetCPRSMessageCurrent for the consumer loop; replaced by a new
        /// collection after StopMessageProcessor completes it, because a completed collection
        /// rejects further adds.
        /// </summary>
        private BlockingCollection<CPRSMessage> _MessageQueue = new BlockingCollection<CPRSMessage>();
        private object _CurrentCPRSMessageLock = new object();
        private object _PreviousCPRSMessageLock = new object();
        private Action<string> _DebugOutputEvent;
        private Action<EHREntityDescriptor, CancellationToken> _EntitySelectedEvent;
        private Action<CPRSMessage> _PatientSelectedEvent;
        private Action<bool> _ApplicationLockedEvent;
        private Action<Filter> _ContextChangedEvent;
        private CIA_CSS.ICSS_Session Session;
        private CSS_Patient.ICSS_Patient Patient;
        /// <summary>
        /// Handle of an outstanding asynchronous RPC; Committed aborts it when non-zero and both
        /// RPC callbacks reset it to 0.
        /// </summary>
        private int RPCHandle;
        private SessionDescriptor SessionDescriptor = null;
        /// <summary>
        /// Overwritten by every display task and cleared by Committed; each entity descriptor keeps
        /// the reference it held when the task built it.
        /// </summary>
        private PatientDescriptor PatientDescriptor = null;
        private UserDescriptor UserDescriptor = null;
        private MsgListener MsgListener = null;
        /// <summary>
        /// Loaded once in Retain; HasSecurityKey treats null as having no keys.
        /// </summary>
        private List<string> UserSecurityKeys = null;
        private bool Initialized = false;
        /// <summary>
        /// Counts Retain calls not yet matched by Release; COM objects are freed only when it falls
        /// to zero or below.
        /// </summary>
        private int RefCount = 0;
        private CancellationTokenSource CancellationTokenSource = null;
        private Task AbstractDisplayTask = null;
        private Controller ViewerController = null;
        private Task _ProcessQueueTask = null;
        /// <summary>
        /// The newest message queued for display; only a queued message with this UID passes
        /// IsCPRSMessageCurrent.
        /// </summary>
        private CPRSMessage _CurrentCPRSMessage = null;
        /// <summary>
        /// The last message handed to EntitySelectedEvent, used by CanProcessCPRSMessage to skip
        /// repeated imageless selections.
        /// </summary>
        private CPRSMessage _PreviousCPRSMessage = null;

        private bool RemapImagesShareFolder { get; set; }
        private string AlternateImageFolder { get; set; }

        /// <summary>
        /// Each accessor adds or removes a handler without a lock: it builds the new delegate from
        /// the value it read, and CompareExchange stores it only if the field still holds that
        /// value, otherwise the loop retries with the value another thread stored.
        /// </summary>
        public event Action<string> DebugOutputEvent
        {
            add
            {
                Action<string> action = this._DebugOutputEvent;
                Action<string> comparand;
                do
                {
                    comparand = action;
                    Action<string> combined = comparand + value;
                    action = Interlocked.CompareExchange(ref this._DebugOutputEvent, combined, comparand);
                }
                while (action != comparand);
            }
            remove
            {
                Action<string> action = this._DebugOutputEvent;
                Action<string> comparand;
                do
                {
                    comparand = action;
                    Action<string> remaining = (Action<string>)Delegate.Remove(comparand, value);
                    action = Interlocked.CompareExchange(ref _DebugOutputEvent, remaining, comparand);
                }
                while (action != comparand);
            }
        }

        /// <summary>
        /// Raised from the display task with the finished entity and that task's token, so a
        /// handler can stop when a newer message cancels it.
        /// </summary>
        public event Action<EHREntityDescriptor, CancellationToken> EntitySelectedEvent
        {
            add
            {
                Action<EHREntityDescriptor, CancellationToken> action = _EntitySelectedEvent;
                Action<EHREntityDescriptor, CancellationToken> comparand;
                do
                {
                    comparand = action;
                    Action<EHREntityDescriptor, CancellationToken> combined = comparand + value;
                    action = Interlocked.CompareExchange(ref _EntitySelectedEvent, combined, comparand);
                }
                while (action != comparand);
            }
            remove
            {
                Action<EHREntityDescriptor, CancellationToken> action = _EntitySelectedEvent;
                Action<EHREntityDescriptor, CancellationToken> comparand;
                do
                {
                    comparand = action;
                    Action<EHREntityDescriptor, CancellationToken> remaining = (Action<EHREntityDescriptor, CancellationToken>)Delegate.Remove(comparand, value);
                    action = Interlocked.CompareExchange(ref _EntitySelectedEvent, remaining, comparand);
                }
                while (action != comparand);
            }
        }

        /// <summary>
        /// Raised on a pool thread after the viewer is closed, when the listener reports a patient
        /// change.
        /// </summary>
        public event Action<CPRSMessage> PatientSelectedEvent
        {
            add
            {
                Action<CPRSMessage> action = _PatientSelectedEvent;
                Action<CPRSMessage> comparand;
                do
                {
                    comparand = action;
                    Action<CPRSMessage> combined = comparand + value;
                    action = Interlocked.CompareExchange(ref _PatientSelectedEvent, combined, comparand);
                }
                while (action != comparand);
            }
            remove
            {
                Action<CPRSMessage> action = _PatientSelectedEvent;
                Action<CPRSMessage> comparand;
                do
                {
                    comparand = action;
                    Action<CPRSMessage> remaining = (Action<CPRSMessage>)Delegate.Remove(comparand, value);
                    action = Interlocked.CompareExchange(ref _PatientSelectedEvent, remaining, comparand);
                }
                while (action != comparand);
            }
        }

        /// <summary>
        /// Raised from EventCallback for the LOCK session event with true when locked.
        /// </summary>
        public event Action<bool> ApplicationLockedEvent
        {
            add
            {
                Action<bool> action = this._ApplicationLockedEvent;
                Action<bool> comparand;
                do
                {
                    comparand = action;
                    Action<bool> combined = comparand + value;
                    action = Interlocked.CompareExchange(ref _ApplicationLockedEvent, combined, comparand);
                }
                while (action != comparand);
            }
            remove
            {
                Action<bool> action = _ApplicationLockedEvent;
                Action<bool> comparand;
                do
                {
                    comparand = action;
                    Action<bool> remaining = (Action<bool>)Delegate.Remove(comparand, value);
                    action = Interlocked.CompareExchange(ref _ApplicationLockedEvent, remaining, comparand);
                }
                while (action != comparand);
            }
        }

        /// <summary>
        /// Raised from EventCallback for the MAG session event with the tab context found in the
        /// event text.
        /// </summary>
        public event Action<Filter> ContextChangedEvent
        {
            add
            {
                Action<Filter> action = this._ContextChangedEvent;
                Action<Filter> comparand;
                do
                {
                    comparand = action;
                    Action<Filter> combined = comparand + value;
                    action = Interlocked.CompareExchange(ref _ContextChangedEvent, combined, comparand);
                }
                while (action != comparand);
            }
            remove
            {
                Action<Filter> action = _ContextChangedEvent;
                Action<Filter> comparand;
                do
                {
                    comparand = action;
                    Action<Filter> remaining = (Action<Filter>)Delegate.Remove(comparand, value);
                    action = Interlocked.CompareExchange(ref _ContextChangedEvent, remaining, comparand);
                }
                while (action != comparand);
            }
        }

        /// <summary>
        /// Gives the viewer controller an RPC client bound to this dispatcher and wires controller,
        /// listener and settings events; no COM work happens until Retain.
        /// </summary>
        public MessageDispatcher()
        {
            ViewerController = new Controller();
            ViewerController.RPCClient = new RPCClient(this);
            ViewerController.StatusEvent += MsgListener_StatusEvent;
            this.MsgListener = new MsgListener();
            this.MsgListener.CPRSMessageReceived += MsgListener_CPRSMessageReceived;
            this.MsgListener.StatusEvent += MsgListener_StatusEvent;
            Settings.Instance.SettingsChanged += Instance_SettingsChanged;
        }

        private void MsgListener_StatusEvent(string status)
        {
            if (Globals.IsLoggingEnabled)
            {
                this.DisplayStatus(status);
            }
        }

        /// <summary>
        /// Report and note messages only go through filtering and queueing here; a patient message
        /// closes the viewer and raises PatientSelectedEvent on a pool thread rather than the
        /// listener's thread.
        /// </summary>
        private void MsgListener_CPRSMessageReceived(CPRSMessage message)
        {
            if (message.Type == CPRSMessageType.RadiologyReport || message.Type == CPRSMessageType.TIUNote)
            {
                this.OnReportSelected(message);
            }
            else if (message.Type == CPRSMessageType.Patient)
            {
                ThreadPool.QueueUserWorkItem((obj) =>
                {
                    this.ViewerController.CloseViewer();
                    if (_PatientSelectedEvent != null)
                    {
                        this._PatientSelectedEvent(message);
                    }
                });
            }
        }

        /// <summary>
        /// Re-derives the remap fields from the changed settings, then writes the whole settings
        /// content back to the server.
        /// </summary>
        private void Instance_SettingsChanged(object sender, EventArgs e)
        {
            this.InitSettings();
            this.SaveSettings();
        }

        /// <summary>
        /// Double-checked locking: the outer check skips the lock once the instance exists, the
        /// inner one stops two threads that both saw null from creating two instances.
        /// </summary>
        public static MessageDispatcher Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new MessageDispatcher();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Writes a named parameter on the session for the next RPC; this and the two calls below
        /// need Session, so they work only between Retain and the final Release.
        /// </summary>
        void VELVOVO.EHRDisplay.Common.IRPCClient.SetParam(string name, string value)
        {
            this.Session[name] = value;
        }

        string VELVOVO.EHRDisplay.Common.IRPCClient.CallRPCText(string RPCName, object Param)
        {
            return this.Session.CallRPCText(RPCName, Param);
        }

        string VELVOVO.EHRDisplay.Common.IRPCClient.CallRPCList(string RPCName, object Param)
        {
            return this.Session.CallRPCList(RPCName, Param);
        }

        void VELVOVO.EHRDisplay.Common.IRPCClient.DisplayResponse(string Response)
        {
        }

        public void Canceled()
        {
        }

        /// <summary>
        /// Aborts any outstanding asynchronous RPC and drops the cached patient details.
        /// </summary>
        public void Committed()
        {
            if (RPCHandle != 0)
            {
                this.Session.CallRPCAbort(RPCHandle);
            }
            this.PatientDescriptor = null;
        }

        public string Pending(bool Silent)
        {
            return "";
        }

        /// <summary>
        /// Session event sink. For LOCK the stub "1" means locked and any other stub unlocked. For
        /// MAG the stub is searched case-insensitively, "progress notes" first, so a stub naming
        /// both yields Notes; a stub with "Imaging" only yields Radiology, and one with neither
        /// still raises the event with Undefined.
        /// </summary>
        public void EventCallback(string EventType, string EventStub)
        {
            if (EventType == "LOCK")
            {
                bool locked = EventStub == "1";
                if (_ApplicationLockedEvent != null)
                {
                    _ApplicationLockedEvent(locked);
                }
            }
            else if (EventType == "MAG")
            {
                Filter context = Filter.Undefined;
                if (EventStub.IndexOf("progress notes", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    context = Filter.Notes;
                }
                else if (EventStub.IndexOf("imaging", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    context = Filter.Radiology;
                }
                if (_ContextChangedEvent != null)
                {
                    _ContextChangedEvent(context);
                }
            }
        }

        /// <summary>
        /// Both RPC callbacks only mark that no RPC is outstanding; the returned data and errors
        /// are not used.
        /// </summary>
        public void RPCCallback(int Handle, string Data)
        {
            RPCHandle = 0;
        }

        public void RPCCallbackError(int Handle, int ErrorCode, string ErrorText)
        {
            RPCHandle = 0;
        }

        /// <summary>
        /// Increments the count, then creates what is still missing. The COM server is created from
        /// its class ID only while Session is null, and this object subscribes as the sink for
        /// three session events. The one-time block routes logger output into DisplayStatus, loads
        /// session, user and security-key data over RPC, copies image server credentials into the
        /// ImageServer instance, and reads server settings before InitSettings so the derived
        /// fields see them. Initialized stays true after Release, so a later Retain recreates
        /// Session without reloading this data.
        /// </summary>
        public void Retain()
        {
            lock (syncRoot)
            {
                RefCount++;
            }
            if (this.Session == null)
            {
                Type type = Marshal.GetTypeFromCLSID(new Guid("8C061A95-8FCE-41A7-A806-66B02E5CE6EF"));
                CIA_CSS.CSS_Server Server = (CIA_CSS.CSS_Server)Activator.CreateInstance(type);
                Session = Server.Session;

                this.Session.EventSubscribe("LOCK", this);
                this.Session.EventSubscribe("MAG", this);
                this.Session.EventSubscribe("IMAGE VIEWER", this);
            }
            if (this.Patient == null)
            {
                this.Patient = this.Session.FindServiceByProgID("CSS_Patient.Patient") as CSS_Patient.ICSS_Patient;
            }
            if (!Initialized)
            {
                Logger.Instance.SetAppender((string message, string eventName) =>
                {
                    DisplayStatus(message, eventName);
                });
                RPCClient client = new RPCClient(this);
                SessionDescriptor = client.GetSessionDescriptor();
                UserDescriptor = client.GetUserDescriptor();
                UserSecurityKeys = client.GetUserSecurityKeys();
                Common.ImageServer.Instance.UserName = this.SessionDescriptor.ImageServerUsername;
                Common.ImageServer.Instance.DomainName = this.SessionDescriptor.ImageServerDomainName;
                Common.ImageServer.Instance.EncryptedPassword = this.SessionDescriptor.ImageServerPassword;
                Common.ImageServer.Instance.LogEvent = (message) =>
                {
                    this.DisplayStatus(message);
                };
                ReadSettings();
                InitSettings();
                Initialized = true;
            }
            // Starting the consumer is idempotent, so every Retain can call it.
            StartMessageProcessor();
        }

        /// <summary>
        /// Every call closes the viewer and drops UNC access, even while other holders remain; only
        /// when the count reaches zero does it stop the consumer and free the COM objects.
        /// </summary>
        public void Release()
        {
            lock (syncRoot)
            {
                RefCount--;
                this.ViewerController.CloseViewer();
                Common.ImageServer.Instance.DisconnectUNCAccess();
                if (RefCount <= 0)
                {
                    // Stopped before Session is freed, because the consumer loop still calls
                    // DisplayStatus, which uses Session.
                    StopMessageProcessor();
                    if (Session != null)
                    {
                        Marshal.ReleaseComObject(Session);
                        Session = null;
                    }
                    if (Patient != null)
                    {
                        Marshal.ReleaseComObject(Patient);
                        Patient = null;
                    }
                }
            }
        }

        /// <summary>
        /// Any event name other than "STATUS" is fired as "IMAGE VIEWER", so callers can pick only
        /// between these two; the event is fired locally on the session, which must exist.
        /// </summary>
        public void DisplayStatus(string text, string eventName = "STATUS")
        {
            if (eventName != "STATUS")
            {
                eventName = "IMAGE VIEWER";
            }
            Session.EventFireLocal(eventName, "Image Viewer: " + text);
        }

        private void AppendOutput(string text)
        {
            if (_DebugOutputEvent != null)
            {
                _DebugOutputEvent(text);
            }
        }

        /// <summary>
        /// Rewrites the three file paths of every image in place; an entity with no image
        /// collection is left unchanged.
        /// </summary>
        private void RemapImageFilePaths(EHREntityDescriptor entity)
        {
            if (entity.ImageCollection == null)
            {
                return;
            }
            foreach (ImageDescriptor item in entity.ImageCollection)
            {
                item.ImageFilePath = RemapImageFilePath(item.ImageFilePath);
                item.TextFilePath = RemapImageFilePath(item.TextFilePath);
                item.AbstractFilePath = RemapImageFilePath(item.AbstractFilePath);
            }
        }

        /// <summary>
        /// Drops the path root and puts AlternateImageFolder in its place, with no separator added.
        /// Example: "\\srv\share\img\a.dcm" has root "\\srv\share", leaving "\img\a.dcm", so with
        /// "D:\images" the result is "D:\images\img\a.dcm". A null path stays null.
        /// </summary>
        private string RemapImageFilePath(string FilePath)
        {
            if (FilePath != null)
            {
                string folder = FilePath.Substring(Path.GetPathRoot(FilePath).Length);
                return string.Format(@"{0}{1}", this.AlternateImageFolder, folder);
            }
            return null;
        }

        /// <summary>
        /// Runs on a pool thread so the caller does not wait for the viewer to start; the entity is
        /// displayed only if LaunchViewer returns true.
        /// </summary>
        public void ViewEntity(EHREntityDescriptor Entity)
        {
            ThreadPool.QueueUserWorkItem((obj) =>
            {
                if (this.ViewerController.LaunchViewer())
                {
                    this.ViewerController.Display(Entity);
                }
            });
        }

        /// <summary>
        /// Serialises all settings and stores them under the shared key, so other sessions reading
        /// that key get the same values.
        /// </summary>
        private void SaveSettings()
        {
            string content = Settings.Instance.Save();
            RPCClient client = new RPCClient(this);
            client.SaveLargeValue("GARRALIN.AbstractViewer.Common", content);
        }

        /// <summary>
        /// A failed or empty read leaves the current settings as they are.
        /// </summary>
        private void ReadSettings()
        {
            string largeValue = null;
            try
            {
                RPCClient client = new RPCClient(this);
                largeValue = client.ReadLargeValue("GARRALIN.AbstractViewer.Common");
            }
            catch (Exception)
            { }
            if (!string.IsNullOrEmpty(largeValue))
            {
                Settings.Instance.Read(largeValue);
            }
        }

        /// <summary>
        /// Debug settings decide remapping first; only when they leave it off can a non-empty
        /// environment variable turn it on and supply the folder. Example: setting false and
        /// variable "E:\img" give remap on with folder "E:\img"; setting true keeps the configured
        /// folder whatever the variable holds.
        /// </summary>
        private void InitSettings()
        {
            Settings settings = Settings.Instance;
            this.RemapImagesShareFolder = settings.GetBoolValue("General.Debug.RemapImagesShareFolder", false);
            this.AlternateImageFolder = settings.GetStringValue("General.Debug.AlternateImageFolder", null);
            if (!this.RemapImagesShareFolder)
            {
                string alternateImageFolder = Environment.GetEnvironmentVariable("EHR_VUECENTRIC_IMG_PATH");
                if (!string.IsNullOrEmpty(alternateImageFolder))
                {
                    this.RemapImagesShareFolder = true;
                    this.AlternateImageFolder = alternateImageFolder;
                }
            }
        }

        /// <summary>
        /// Starts one long-running consumer. The cancellation source and task variables live
        /// outside the loop, so each message that passes the current check cancels and awaits the
        /// task started for the one before it before its own task begins.
        /// </summary>
        private void StartMessageProcessor()
        {
            lock (_ProcessQueueTaskLock)
            {
                if (_ProcessQueueTask == null)
                {
                    _ProcessQueueTask = Task.Factory.StartNew(() =>
                    {
                        CancellationTokenSource cancellationTokenSource = null;
                        Task task = null;
                        
                        // Blocks until a message arrives; the loop ends once CompleteAdding is
                        // called and the queue is empty.
                        foreach (CPRSMessage message in _MessageQueue.GetConsumingEnumerable())
                        {
                            // Skips messages superseded while queued. Example: A and B are queued
                            // quickly; B is current, so A is skipped and only B is processed.
                            if (!IsCPRSMessageCurrent(message))
                            {
                                if (Globals.IsLoggingEnabled)
                                {
                                    this.DisplayStatus(string.Format("MessageDispatcher - CPRS Message {0} is ignored. Message is not current.", message.UID));
                                }
                                continue;
                            }
                            try
                            {
                                if (Globals.IsLoggingEnabled)
                                {
                                    this.DisplayStatus(string.Format("MessageDispatcher - Processing CPRS Message {0}.", message.UID));
                                }

                                if (task != null)
                                {
                                    cancellationTokenSource.Cancel();                                   
                                    try {
                                        if (Globals.IsLoggingEnabled)
                                        {
                                            this.DisplayStatus("MessageDispatcher - Cancelling task...");
                                        }
                                        // A task ended by ThrowIfCancellationRequested makes
                                        // WaitAll throw, which is caught here so the loop goes on
                                        // to the new message.
                                        Task.WaitAll(task);
                                        if (Globals.IsLoggingEnabled)
                                        {
                                            this.DisplayStatus("MessageDispatcher - Task cancelled.");
                                        }
                                    } catch (Exception e) {}
                                    task = null;
                                }

                                cancellationTokenSource = new CancellationTokenSource();
                                CancellationToken token = cancellationTokenSource.Token;
                            
                                // Cancellation is checked only at the start, after the patient
                                // details and before raising the event; an RPC already running is
                                // not interrupted, so a cancelled task still finishes its current
                                // call.
                                task = new Task(() =>
                                {
                                    if (token.IsCancellationRequested)
                                    {
                                        token.ThrowIfCancellationRequested();
                                    }
                                    // Without the display security key nothing is loaded or raised
                                    // and only a status line is written.
                                    if (this.HasSecurityKey("MAGDISP CLIN"))
                                    {
                                        RPCClient client = new RPCClient(this);
                                        try
                                        {
                                            // Patient details are loaded only for messages with
                                            // images; otherwise the entity gets an empty
                                            // descriptor.
                                            PatientDescriptor = new PatientDescriptor();

                                            if (message.HasImages)
                                            {
                                                client.FillPatientDetails(PatientDescriptor, Patient.Handle);
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            if (Globals.IsLoggingEnabled)
                                            {
                                                this.DisplayStatus(string.Format("Failed to fill patient details. {0}", e.Message));
                                            }
                                            // A failed patient lookup ends the task without
                                            // raising the event.
                                            return;
                                        }
                                        if (token.IsCancellationRequested)
                                        {
                                            token.ThrowIfCancellationRequested();
                                        }
                                        EHREntityDescriptor item = new EHREntityDescriptor();
                                        item.UID = message.Identifier;
                                        item.PatientDescriptor = PatientDescriptor;
                                        item.SessionDescriptor = SessionDescriptor;
                                        // Only reports and notes get past CanProcessCPRSMessage,
                                        // so one of the first two types is chosen here.
                                        item.EntityType = message.Type == CPRSMessageType.RadiologyReport ? EHREntityType.RadiologyReport : (message.Type == CPRSMessageType.TIUNote ? EHREntityType.TIUNote : EHREntityType.Unknown);

                                        try {
                                            if (message.HasImages)
                                            {
                                                if (message.Type == CPRSMessageType.RadiologyReport)
                                                {
                                                    if (Globals.IsLoggingEnabled)
                                                    {
                                                        this.DisplayStatus(string.Format("Radiology report selected. {0}", message.Identifier));
                                                    }
                                                    // Exam or note details are fetched only when the
                                                    // message has images; an imageless message still
                                                    // produces an entity with just its UID, patient and
                                                    // session.
                                                    client.FillRadExamDetailsV2(item);
                                                }
                                                else if (message.Type == CPRSMessageType.TIUNote)
                                                {
                                                    if (Globals.IsLoggingEnabled)
                                                    {
                                                        this.DisplayStatus(string.Format("TIU Note selected. {0}", message.Identifier));
                                                    }
                                                    client.FillNoteDetails(item);
                                                }
                                            }
                                        } catch (Exception e)
                                        {
                                            if (Globals.IsLoggingEnabled)
                                            {
                                                this.DisplayStatus(string.Format("Failed to parse {0} message. {1}", message.Type == CPRSMessageType.RadiologyReport ? "report" : "note", e.Message));
                                            }
                                            return;
                                        }

                                        if (Globals.IsLoggingEnabled)
                                        {
                                            this.DisplayStatus(string.Format("Displaying entity {0}", item.DisplayName));
                                        }
                                        // Paths are rewritten after the details have been filled,
                                        // since those calls set them.
                                        if (RemapImagesShareFolder)
                                        {
                                            RemapImageFilePaths(item);
                                        }
                                        if (token.IsCancellationRequested)
                                        {
                                            token.ThrowIfCancellationRequested();
                                        }
                                        if (_EntitySelectedEvent != null)
                                        {
                                            // The message counts as previous only when a
                                            // subscriber receives it; set before the handler runs,
                                            // so later selections are filtered against it.
                                            this.SetCPRSMessagePrevious(message);
                                            this._EntitySelectedEvent(item, token);
                                        }
                                    }
                                    else
                                    {
                                        if (Globals.IsLoggingEnabled)
                                        {
                                            this.DisplayStatus("User does not have the security key for display.");
                                        }
                                    }
                                    if (Globals.IsLoggingEnabled)
                                    {
                                        this.DisplayStatus(string.Format("MessageDispatcher - CPRS Message {0} processed.", message.UID));
                                    }

                                }, token);
                                task.Start();
                                if (Globals.IsLoggingEnabled)
                                {
                                    this.DisplayStatus(string.Format("Message {0} handled.", message.UID));
                                }
                            }
                            catch (Exception ex)
                            {
                                if (Globals.IsLoggingEnabled)
                                {
                                    this.DisplayStatus(string.Format("Error displaying abstracts. {0}", ex.Message));
                                }
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the keys loaded in Retain; false when none were
        /// loaded.
        /// </summary>
        private bool HasSecurityKey(string securityKey = "MAGDISP CLIN")
        {
            if (UserSecurityKeys == null)
            {
                return false;
            }
            return UserSecurityKeys.Exists((item) =>
            {
                return item == securityKey;
            });
        }

        /// <summary>
        /// CompleteAdding lets the loop finish the queued messages and return, and Wait blocks
        /// until it has; the last display task it started is not awaited. The queue is replaced
        /// because a completed collection cannot take new messages.
        /// </summary>
        private void StopMessageProcessor()
        {
            lock (_ProcessQueueTaskLock)
            {
                if (_ProcessQueueTask != null)
                {
                    _MessageQueue.CompleteAdding();
                    _ProcessQueueTask.Wait();
                    _ProcessQueueTask = null;
                    _MessageQueue = new BlockingCollection<CPRSMessage>();
                }
            }
        }

        /// <summary>
        /// A null current message means nothing newer has been queued, so the message is accepted.
        /// </summary>
        private bool IsCPRSMessageCurrent(CPRSMessage message)
        {
            lock (_CurrentCPRSMessageLock)
            {
                return _CurrentCPRSMessage == null || _CurrentCPRSMessage.UID == message.UID;
            }
        }

        /// <summary>
        /// Passes only reports and notes, and skips a message when both it and the last displayed
        /// one lack images. Example: previous note without images and new note without images is
        /// skipped; if either has images it is processed. With no previous message everything of
        /// the right type passes.
        /// </summary>
        private bool CanProcessCPRSMessage(CPRSMessage message)
        {
            if (message.Type != CPRSMessageType.RadiologyReport && message.Type != CPRSMessageType.TIUNote)
            {
                if (Globals.IsLoggingEnabled)
                {
                    this.DisplayStatus(string.Format("MessageDispatcher - CPRS Message {0} ignored. Not a report or note.", message.UID));
                }
                return false;
            }
            lock (_PreviousCPRSMessageLock)
            {
                if (_PreviousCPRSMessage != null && !message.HasImages && !_PreviousCPRSMessage.HasImages)
                {
                    if (Globals.IsLoggingEnabled)
                    {
                        this.DisplayStatus(string.Format("MessageDispatcher - CPRS Message {0} ignored. No images present.", message.UID));
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Marks the message current before queueing it, so by the time the consumer reads it any
        /// older queued message already fails the current check.
        /// </summary>
        private void SetCPRSMessageCurrent(CPRSMessage message)
        {
            lock (_CurrentCPRSMessageLock)
            {
                if (Globals.IsLoggingEnabled)
                {
                    this.DisplayStatus(string.Format("MessageDispatcher - CPRS Message {0} is set as current.", message.UID));
                }
                this._CurrentCPRSMessage = message;
            }
            if (Globals.IsLoggingEnabled)
            {
                this.DisplayStatus(string.Format("MessageDispatcher - Adding CPRS Message {0} to message queue.", message.UID));
            }
            _MessageQueue.Add(message);
        }

        private void SetCPRSMessagePrevious(CPRSMessage message)
        {
            lock (_PreviousCPRSMessageLock)
            {
                if (Globals.IsLoggingEnabled)
                {
                    this.DisplayStatus(string.Format("MessageDispatcher - CPRS Message {0} is set as previous.", message.UID));
                }
                _PreviousCPRSMessage = message;
            }
        }

        /// <summary>
        /// Returns the current message and clears it in one locked step, so two callers cannot both
        /// get it.
        /// </summary>
        private CPRSMessage GetCPRSMessageCurrent()
        {
            CPRSMessage message = null;
            lock (_CurrentCPRSMessageLock)
            {
                message = _CurrentCPRSMessage;
                _CurrentCPRSMessage = null;
            }
            return message;
        }

        /// <summary>
        /// Selections made while no patient is selected are dropped without queueing.
        /// </summary>
        private void OnReportSelected(CPRSMessage msg)
        {
            if (Globals.IsLoggingEnabled)
            {
                this.DisplayStatus(string.Format("MessageDispatcher - Processing CPRS Message {0}.", msg.UID));
            }
            if (Patient == null || Patient.Handle == 0)
            {
                return;
            }
            if (this.CanProcessCPRSMessage(msg))
            {
                this.SetCPRSMessageCurrent(msg);
            }
        }

        public bool IsPatientValid { get { return Patient != null && Patient.Handle != 0; } }
    }
}
