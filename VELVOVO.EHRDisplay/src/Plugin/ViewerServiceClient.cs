/*
 * Duplex client for the viewer process, reached over a local named pipe. All instances share one
 * static callback object. Each public method forwards one service call, and the controller calls
 * Connect first and then SetOptions.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml;
using VELVOVO.EHRDisplay.Bridge.Viewer;
using VELVOVO.EHRDisplay.Common;

namespace VELVOVO.EHRDisplay.Plugin
{
    public class ViewerServiceClient : DuplexClientBase<IViewerService>
    {
        private static readonly ViewerServiceClientCallback clientCallback = new ViewerServiceClientCallback();

        public ViewerServiceClient()
            : base(new InstanceContext(clientCallback), CreateEndPoint("net.pipe://localhost/EHRDisplayService/ISIEHRDisplayViewerService"))
        {
        }

        /// <summary>
        /// Sizes, quotas and timeouts are all raised to their maximum values, so large settings
        /// strings and entity descriptors are not rejected and a long idle connection does not time
        /// out.
        /// </summary>
        private static ServiceEndpoint CreateEndPoint(string uri)
        {
            return new ServiceEndpoint(
                ContractDescription.GetContract(typeof(IViewerService)),
                new NetNamedPipeBinding
                {
                    MaxReceivedMessageSize = int.MaxValue,
                    MaxBufferSize = int.MaxValue,
                    SendTimeout = TimeSpan.MaxValue,
                    ReceiveTimeout = TimeSpan.MaxValue,
                    CloseTimeout = TimeSpan.MaxValue,
                    ReaderQuotas = new XmlDictionaryReaderQuotas
                    {
                        MaxArrayLength = int.MaxValue,
                        MaxBytesPerRead = int.MaxValue,
                        MaxDepth = int.MaxValue,
                        MaxNameTableCharCount = int.MaxValue,
                        MaxStringContentLength = int.MaxValue
                    }
                },
                new EndpointAddress(uri));
        }

        public void Connect()
        {
            Channel.Connect();
        }

        public void SetOptions(string Options)
        {
            Channel.SetOptions(Options);
        }

        public void Display(EHREntityDescriptor Entity)
        {
            Channel.Display(Entity);
        }

        /// <summary>
        /// Hides the base client's Close: it calls the service's Close operation rather than
        /// closing this client's own channel.
        /// </summary>
        public void Close()
        {
            Channel.Close();
        }
    }
}
