/*
 * Drives the two analytics senders through the simulated engine and captured console. The DART
 * tests share one static sender, reset the PlayerPrefs queue before and after each test, and
 * switch Application.platform and reachability to choose between a real HTTP GET, offline
 * queueing, and the desktop path that prints flushed logs. The GameAnalytics test checks that each
 * known command reaches the SDK with its arguments and that an unknown one logs an error.
 */
using System;
using System.Threading.Tasks;
using System.Net;
using System.Net.Sockets;
using PriveLio.Analytics;
using UnityEngine;
using Xunit;

public class LogSenderTests : IDisposable
{
    // One sender for the whole run, so one queue flusher runs.
    static readonly PriveLio.Analytics.DART.LogSender dart = new PriveLio.Analytics.DART.LogSender();

    public LogSenderTests()
    {
        PlayerPrefs.SetString("DWATTLogQueue", string.Empty);
    }

    public void Dispose()
    {
        // Platform and reachability are static engine state shared by every test, so they are put
        // back to a reachable desktop player.
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        PlayerPrefs.SetString("DWATTLogQueue", string.Empty);
    }

    /// <summary>
    /// Entries end in '|', so "q0|q1|" splits into three parts and counts 2, and an empty queue
    /// splits into one part and counts 0.
    /// </summary>
    static int QueueCount => PlayerPrefs.GetString("DWATTLogQueue").Split('|').Length - 1;

    [Fact]
    public async Task DartSendsAGetOfTheLogOnMobileWhenReachable()
    {
        // Binding port 0 picks a free loopback port; the listener is stopped so HttpListener can
        // take the same port.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
        port.Stop();
        using (var listener = new HttpListener())
        using (var console = new ConsoleCapture())
        {
            listener.Prefixes.Add(url);
            listener.Start();
            var request = listener.GetContextAsync();
            Application.platform = RuntimePlatform.Android;

            dart.SendLog(url, "e=tap&v1=a", false);
            EngineHost.Step(0.1f);

            var context = await request.WaitAsync(TimeSpan.FromSeconds(10));
            // The sender requests log.xlg under the given base URL, with the parameters as the
            // query string.
            Assert.Equal("/log.xlg?e=tap&v1=a", context.Request.RawUrl);
            context.Response.Close();
            Assert.Equal(0, QueueCount);
        }
    }

    [Fact]
    public void DartQueuesOfflineLogsUpToTheCapAndSendsOneEveryOneAndAHalfSeconds()
    {
        using (var console = new ConsoleCapture())
        {
            Application.platform = RuntimePlatform.IPhonePlayer;
            Application.internetReachability = NetworkReachability.NotReachable;
            for (int i = 0; i < 120; i++)
            {
                dart.SendLog(DARTLogger.analyticsLogURL, "q" + i, true);
            }
            dart.SendLog(DARTLogger.analyticsLogURL, "unqueued", false);
            EngineHost.Step(0.1f);

            // Of the 120 logs queued while unreachable, only the first 99 are kept, and the log
            // sent with writeQueue false is not stored at all.
            Assert.Equal(99, QueueCount);
            Assert.StartsWith("q0|q1|", PlayerPrefs.GetString("DWATTLogQueue"));
            Assert.DoesNotContain("unqueued", PlayerPrefs.GetString("DWATTLogQueue"));

            // Reachable again, on a desktop platform, where the flushed logs are printed and dropped.
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            // The flusher's phase is unknown, so step up to 1.8 s until the first entry leaves.
            for (int i = 0; i < 3 && QueueCount == 99; i++)
            {
                EngineHost.Step(0.6f);
            }
            Assert.Equal(98, QueueCount);
            // One second after a flush no other entry leaves; 0.6 s more, 1.6 s in all, sends the
            // next.
            EngineHost.Step(1.0f);
            Assert.Equal(98, QueueCount);
            EngineHost.Step(0.6f);
            Assert.Equal(97, QueueCount);
            Assert.StartsWith("q2|", PlayerPrefs.GetString("DWATTLogQueue"));
            Assert.Contains("DART REAL URL:" + DARTLogger.analyticsLogURL + " param:q0 writeQueue:True", console.Text);

            // Two like entries are two logs: sending one keeps the other.
            PlayerPrefs.SetString("DWATTLogQueue", "e=session|e=session|");
            EngineHost.Step(1.0f);
            EngineHost.Step(0.6f);
            Assert.Equal("e=session|", PlayerPrefs.GetString("DWATTLogQueue"));
        }
    }

    [Fact]
    public void GameAnalyticsSenderCallsTheSdkForEachCommandAndReportsUnknownOnes()
    {
        using (var console = new ConsoleCapture())
        {
            var ga = new PriveLio.Analytics.GA.LogSender();
            ga.NewEvent("SetCustomDimension01", "b");
            ga.NewEvent("NewProgressionEvent", GameAnalyticsSDK.GAProgressionStatus.Start, "p", "s");
            ga.NewEvent("NewProgressionEvent", GameAnalyticsSDK.GAProgressionStatus.Complete, "p", "s", 30);
            ga.NewEvent("NewResourceEvent", GameAnalyticsSDK.GAResourceFlowType.Source, "EA", 2, "coin", "shop");
            ga.NewEvent("Missing", 1);

            Assert.Equal(string.Join(Environment.NewLine, "GameAnalytics SetCustomDimension01 b", "GameAnalytics NewProgressionEvent Start p s",
                "GameAnalytics NewProgressionEvent Complete p s 30", "GameAnalytics NewResourceEvent Source EA 2 coin shop",
                "Error: Unknown cmd : Missing", ""), console.Text);
        }
    }
}
