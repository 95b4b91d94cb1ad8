/*
 * Checks that adding a FacebookContext component registers it as Context.Facebook, logs the init
 * at once, marks it initialized and fires onCompleteFacebookInit within 0.1 s, and logs
 * ActivateApp only later.
 */
using PriveLio;
using UnityEngine;
using Xunit;

public class FacebookContextTests
{
    [Fact]
    public void FacebookContextStartsTheSdkAndActivatesTheAppHalfASecondLater()
    {
        using (var console = new ConsoleCapture())
        {
            var facebook = new GameObject("Facebook").AddComponent<FacebookContext>();
            bool reported = false;
            facebook.onCompleteFacebookInit = () => reported = true;

            Assert.Same(facebook, Context.Facebook);
            Assert.Contains("Facebook Init", console.Text);
            EngineHost.Step(0.1f);
            Assert.True(facebook.Initialized);
            Assert.True(reported);
            // At 0.5 s total the activation has not logged yet; by 0.7 s total it has.
            EngineHost.Step(0.4f);
            Assert.DoesNotContain("Facebook ActivateApp", console.Text);
            EngineHost.Step(0.2f);
            Assert.Contains("Facebook ActivateApp", console.Text);
        }
    }
}
