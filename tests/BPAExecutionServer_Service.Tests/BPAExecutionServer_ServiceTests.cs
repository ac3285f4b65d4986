/*
 * Both tests expect the beta licence check to stop the execution server service: once by calling
 * the assembly entry point through reflection, once by running the assembly under mono-service and
 * reading the refusal from the event log.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using AutoMate.BPAServer.Execution.Service;
using Xunit;

public class BPAExecutionServer_ServiceTests
{
    [Fact]
    public void StartWithServerConfigPathIsRefusedByBetaLicenseCheck()
    {
        MethodInfo main = typeof(BPAExecutionServer_Service).Assembly.EntryPoint;
        // Reflection wraps whatever the entry point throws, so the LicenseException is checked as
        // the inner exception.
        TargetInvocationException ex = Assert.Throws<TargetInvocationException>(() => main.Invoke(null, new object[] { new[] { "Server.config" } }));
        Assert.IsType<LicenseException>(ex.InnerException);
    }

    [Fact]
    public void RunAsServiceIsRefusedByBetaLicenseCheck()
    {
        string eventLog = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        ProcessStartInfo info = new ProcessStartInfo("mono-service", "--no-daemon \"" + typeof(BPAExecutionServer_Service).Assembly.Location + "\"");
        info.UseShellExecute = false;
        // The local: prefix makes Mono write event log entries as files under this temporary
        // directory, which is searched below.
        info.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + eventLog;
        Process service = Process.Start(info);
        Assert.True(service.WaitForExit(60000));
        Assert.NotEqual(0, service.ExitCode);
        string entry = File.ReadAllText(Directory.GetFiles(eventLog, "*.log", SearchOption.AllDirectories)[0]);
        Assert.Contains("beta licence of Automate Execution Server 2022 was refused", entry);
    }
}
