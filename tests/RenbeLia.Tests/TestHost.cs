/*
 * What the RenbeLia tests share: a copy of the broker's data per test, the desktop session on it
 * with message boxes answered unattended, the device registry stand-in with RenbeLia's settings
 * pointed at it, ImplantContainer hosted in a window as the desktop does, a UI thread per test,
 * and answering modal dialogs the forms open from inside their event handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Broker;
using DeviceRegistry;
using RenbeLia;
using RenbeLia.Views;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace RenbeLia.Tests
{
    public sealed class TestHost : IDisposable
    {
        private static RegistryServer registry;
        private static Exception dialogFailure;
        private readonly Form window = new Form();

        /// <summary>Texts the desktop would have shown in message boxes (Confirm answers yes).</summary>
        public List<string> Messages { get; } = new List<string>();

        public ImplantContainer Container { get; }

        /// <summary>Fresh broker data, the desktop session on patient dfn, and the form hosted and shown.</summary>
        public TestHost(int dfn = 1)
        {
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            string data = Path.Combine(Path.GetTempPath(), "renbelia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            foreach (string file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(data, Path.GetFileName(file)));
            RpcServer.DataFolder = data;
            Desktop.Session.Reset();
            Desktop.Session.Reply = text => { Messages.Add(text); return true; };
            Desktop.Session.Current.SelectPatient(dfn);
            if (registry == null)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                registry = new RegistryServer(port, Path.Combine(source, "devices.json"));
            }
            Constants.GUDIDAddress = Constants.UTSLoginAddress = registry.BaseAddress;
            Constants.UMLS_TGT = string.Empty;
            Container = new ImplantContainer { Dock = DockStyle.Fill };
            window.Controls.Add(Container);
            window.Show();
        }

        public PatientImplants List => Field<PatientImplants>(Container, "pd");

        public Telerik.WinControls.UI.RadGridView Grid => Field<Telerik.WinControls.UI.RadGridView>(List, "grdPatientImplantList");

        /// <summary>Descriptions of the rows the grid shows, in their order.</summary>
        public string[] Shown => Grid.MasterTemplate.ChildRows.Select(r => (string)r.Cells["Description"].Value).ToArray();

        public static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>Runs the test body on its own STA thread with a message loop for modal dialogs.</summary>
        public static void OnUi(Action body)
        {
            Exception error = null;
            dialogFailure = null;
            Thread thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(60)))
                throw new TimeoutException("UI test did not finish");
            error = dialogFailure ?? error;
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>When a T is shown (a modal dialog), runs act on it; a failure closes it and fails the test.</summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Stop();
                timer.Dispose();
                try { act(form); }
                catch (Exception ex) { dialogFailure = dialogFailure ?? ex; form.Close(); }
            };
            timer.Start();
        }

        public void Dispose()
        {
            window.Close();
            window.Dispose();
            Desktop.Session.Reply = null;
        }
    }
}
