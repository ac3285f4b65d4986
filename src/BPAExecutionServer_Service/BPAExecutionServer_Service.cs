/*
 * Hosts an execution server as a Windows service or, when given command-line arguments, starts it
 * directly. OnStart reports start-pending, checks the licence, then builds a communication bridge,
 * a data manager, and a WCF service instance with its host, and passes them all to
 * ExecutionServer. The server then starts on a background task and the service reports running.
 * Any exception during setup is written to the event log under the source name set in the
 * constructor, then handed to the exception manager.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using AutoMate.Utilities.v11;
using AutoMate.BPAServer.DataManager.v11;
using AutoMate.BPAServer;
using AutoMate.Communications.Server;
using System.Threading.Tasks;
using System.ComponentModel;
using AutoMate.BPAServer.Execution.Service.Properties;



namespace AutoMate.BPAServer.Execution.Service
{
    public class BPAExecutionServer_Service : AutoMateServiceBase
    {
        /// <summary>
        /// Created in InitializeComponent and disposed only when Dispose runs with disposing true.
        /// </summary>
        private IContainer components = null;

        public BPAExecutionServer_Service()
        {
            m_EventLogSourceName = "Automate Execution Server 2022";
            InitializeComponent();
            // ServiceName is set after InitializeComponent, which assigns a placeholder name that
            // would otherwise remain.
            this.ServiceName = "Automate Execution Server 2022";
        }

        protected override void OnStart(string[] args)
        {
            // Update the service state to Start Pending.
            IntPtr serviceHandle = ServiceHandle;

            myServiceStatus.currentState = (int)ServiceState.SERVICE_START_PENDING;
            SetServiceStatus(serviceHandle, ref myServiceStatus);

            // This call is outside the try, so an exception here skips the event-log handling
            // below.
            CheckBetaLicense();

            try
            {
                RemoteCommunicationBridge cb = new RemoteCommunicationBridge();
                cb.ServerType = ServerType.ExecutionServer;           
                // ServerType must be set first because the data manager is built from
                // cb.ServerType.
                IBPAServerDataManager iServerModel = new BPAServerDataManager(cb.ServerType);
                iServerModel.EventLogSourceName = m_EventLogSourceName;
                BPAExecutionServerWCFServer compoundExecutionServiceInstance = new BPAExecutionServerWCFServer();
                BPAExecutionServerWCFServerHost compoundExecutionServerHost = new BPAExecutionServerWCFServerHost();
                // The host and ExecutionServer share this one service instance.
                compoundExecutionServerHost.ServiceInstance = compoundExecutionServiceInstance;
                if (args.Length > 0)
                {
                    // The optional first start argument replaces the static config path before the
                    // server is constructed.
                    ServerBase.ServerConfigPath = args[0];
                }
                m_Server = new ExecutionServer(iServerModel, compoundExecutionServiceInstance, compoundExecutionServerHost, cb);
                if (m_Server.ShuttingDown)
                {
                    //If the server is shutting down, just exit out of the process.
                    Process.GetCurrentProcess().Kill();
                    return;
                }
                // Start is not awaited, so OnStart returns promptly, and exceptions thrown inside
                // Start never reach the catch below.
                Task.Factory.StartNew(() => m_Server.Start());
                
                // Update the service state to Running.
                myServiceStatus.currentState = (int)ServiceState.SERVICE_RUNNING;
                // Running is reported once Start is queued, not when it completes.
                SetServiceStatus(serviceHandle, ref myServiceStatus);
            }
            catch (Exception ex)
            {
                string msg = String.Format(Resources.FailedToStartBecauseOfAnUnknownErrorWhileStarting, "Automate Execution Server 2022");
                StringManager.GuardedWriteToEventLog(m_EventLogSourceName,
                    msg
                , EventLogEntryType.Error);
                ExceptionManager.HandleServerException(m_EventLogSourceName, ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }
    }

    static class Program
    {
        static void Main(String[] args)
        {
            // Under the service control manager, no command-line arguments are present, so the
            // service is run normally.
            if (args.Length == 0)
            {
                ServiceBase[] servicesToRun = new ServiceBase[]{
                new BPAExecutionServer_Service()
                };
                // Run blocks until the hosted services stop.
                ServiceBase.Run(servicesToRun);
                return;
            }
            BPAExecutionServer_Service svc = new BPAExecutionServer_Service();
            svc.Start(args);
        }

    }
}
