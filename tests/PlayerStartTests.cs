using System;
using System.Reflection;
using Xunit;

public class PlayerStartTests : Host
{
    [Fact]
    public void AwakeiOSSDKCallsTheNativeSDKOnIPhoneOnly()
    {
        // The test process has no native SDK, so reaching it surfaces as DllNotFoundException.
        var call = Assert.Throws<TargetInvocationException>(() => Run("player", "IPhonePlayer"));
        Assert.IsType<DllNotFoundException>(call.InnerException);

        Run("player", "Android");
    }
}
