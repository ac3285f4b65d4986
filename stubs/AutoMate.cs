// Stand-ins for the AutoMate libraries, which are the maker's and can't be had here.
// The beta licence check always refuses. The execution server commands other machines and is not rebuilt,
// nor is Windows' service control manager.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using AutoMate.BPAServer;
using AutoMate.BPAServer.DataManager.v11;
using AutoMate.Communications.Server;

namespace AutoMate.Utilities.v11
{
    public enum ServiceState
    {
        SERVICE_START_PENDING = 2,
        SERVICE_RUNNING = 4
    }

    public struct ServiceStatus
    {
        public int currentState;
    }

    public class AutoMateServiceBase : ServiceBase
    {
        protected string m_EventLogSourceName;
        protected ServiceStatus myServiceStatus;
        protected ServerBase m_Server;

        protected static void SetServiceStatus(IntPtr handle, ref ServiceStatus serviceStatus)
        {
        }

        protected void CheckBetaLicense()
        {
            string msg = "The beta licence of " + m_EventLogSourceName + " was refused.";
            StringManager.GuardedWriteToEventLog(m_EventLogSourceName, msg, EventLogEntryType.Error);
            throw new LicenseException(GetType(), this, msg);
        }

        public void Start(string[] args)
        {
            OnStart(args);
        }
    }

    public static class StringManager
    {
        public static void GuardedWriteToEventLog(string source, string message, EventLogEntryType type)
        {
            try
            {
                EventLog.WriteEntry(source, message, type);
            }
            catch (Exception)
            {
            }
        }
    }

    public static class ExceptionManager
    {
        public static void HandleServerException(string source, Exception ex)
        {
            StringManager.GuardedWriteToEventLog(source, ex.ToString(), EventLogEntryType.Error);
        }
    }
}

namespace AutoMate.BPAServer
{
    public enum ServerType
    {
        ExecutionServer
    }

    public class ServerBase
    {
        public static string ServerConfigPath;
        public bool ShuttingDown;

        public void Start()
        {
        }
    }

    public class ExecutionServer : ServerBase
    {
        public ExecutionServer(IBPAServerDataManager dataManager, BPAExecutionServerWCFServer serviceInstance, BPAExecutionServerWCFServerHost serverHost, RemoteCommunicationBridge bridge)
        {
        }
    }
}

namespace AutoMate.BPAServer.DataManager.v11
{
    public interface IBPAServerDataManager
    {
        string EventLogSourceName { get; set; }
    }

    public class BPAServerDataManager : IBPAServerDataManager
    {
        public BPAServerDataManager(ServerType serverType)
        {
        }

        public string EventLogSourceName { get; set; }
    }
}

namespace AutoMate.Communications.Server
{
    public class BPAExecutionServerWCFServer
    {
    }

    public class BPAExecutionServerWCFServerHost
    {
        public BPAExecutionServerWCFServer ServiceInstance;
    }

    public class RemoteCommunicationBridge
    {
        public ServerType ServerType;
    }
}
