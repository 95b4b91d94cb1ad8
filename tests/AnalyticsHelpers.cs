using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PriveLio.Analytics;
using Xunit;

// Analog, PlayerPrefs and the engine stand-in are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The five handlers, registered with Analog once for the whole run; DART and GameAnalytics get
/// recording senders, and the GameAnalytics one hands each event on to the real GA.LogSender.
/// </summary>
static class Handlers
{
    public static readonly List<(string url, string param, bool writeQueue)> dart = new List<(string, string, bool)>();
    public static readonly List<string> ga = new List<string>();

    class DartSender : PriveLio.Analytics.DART.ILogSender
    {
        public void SendLog(string URL, string param, bool writeQueue) => dart.Add((URL, param, writeQueue));
    }

    class GaSender : PriveLio.Analytics.GA.ILogSender
    {
        readonly PriveLio.Analytics.GA.LogSender real = new PriveLio.Analytics.GA.LogSender();

        public void NewEvent(string type, params object[] p)
        {
            ga.Add(type + " " + string.Join(" ", p));
            real.NewEvent(type, p);
        }
    }

    static Handlers()
    {
        Analog.RegisterLogHandler(new DARTLogger(new DartSender()));
        Analog.RegisterLogHandler(new FirebaseLogger());
        Analog.RegisterLogHandler(new FlurryLogger());
        Analog.RegisterLogHandler(new GameAnalyticsLogger(new GaSender()));
        Analog.RegisterLogHandler(new CrashlyticsLogger());
    }

    /// <summary>
    /// Clears the recordings and captures the console while the test runs.
    /// </summary>
    public static ConsoleCapture Start()
    {
        dart.Clear();
        ga.Clear();
        return new ConsoleCapture();
    }

    public static string LastDartQuery => dart.Last().param;
}

sealed class ConsoleCapture : IDisposable
{
    readonly TextWriter original = Console.Out;
    readonly StringWriter writer = new StringWriter();

    public ConsoleCapture()
    {
        Console.SetOut(writer);
    }

    public string Text => writer.ToString();

    public void Dispose()
    {
        Console.SetOut(original);
    }
}

/// <summary>
/// A handler of the test's own, to see what Analog and LogHandler hand on.
/// </summary>
class ProbeHandler : Analog.LogHandler
{
    public readonly List<string> log = new List<string>();

    public void Map(string eventId, Func<string, object[], KeyValuePair<string, object[]>> converter) => eventMap[eventId] = converter;

    public Func<string, object[], KeyValuePair<string, object[]>> Merge(int a, int b, string sep) => MergeParam(a, b, sep);

    protected override void OnSetProperty(string propertyId, object val) => log.Add(propertyId + "=" + val);

    protected override void OnLogEvent(string eventId, params object[] values) => log.Add(eventId + ":" + string.Join(",", values));
}
