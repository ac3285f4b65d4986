using System.ComponentModel;
using System.Reflection;
using AutoMate.BPAServer.Execution.Service;
using Xunit;

public class BPAExecutionServer_ServiceTests
{
    [Fact]
    public void StartWithServerConfigPathIsRefusedByBetaLicenseCheck()
    {
        MethodInfo main = typeof(BPAExecutionServer_Service).Assembly.EntryPoint;
        TargetInvocationException ex = Assert.Throws<TargetInvocationException>(() => main.Invoke(null, new object[] { new[] { "Server.config" } }));
        Assert.IsType<LicenseException>(ex.InnerException);
    }
}
