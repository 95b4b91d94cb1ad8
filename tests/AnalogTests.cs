/*
 * Checks with xunit how Analog fans properties and events out to the five registered handlers, and
 * how each handler renames, filters and reshapes them. Most tests call Handlers.Start, which
 * clears the recorded DART and GameAnalytics calls and captures the console. The assertions then
 * read those recordings and the lines the SDK classes print. Analog, Profile and PlayerPrefs are
 * shared by the whole process, so properties and the last stage path carry from one test to the
 * next, and the tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriveLio.Analytics;
using UnityEngine;
using Xunit;

public class AnalogTests
{
    /// <summary>
    /// Returns the one output line that begins with start, without its trailing carriage return;
    /// Single throws if there are none or several.
    /// </summary>
    static string Line(string output, string start) => output.Split('\n').Select(l => l.TrimEnd('\r')).Single(l => l.StartsWith(start));

    [Fact]
    public void RegisterLogHandlerTakesOneHandlerPerTypeAndReplaysThePropertiesSetBefore()
    {
        // Set before the probe exists, so its arrival in probe.log shows that registering replays
        // earlier properties.
        Analog.SetProperty("aid", "replayed-user");
        var probe = new ProbeHandler();

        Assert.True(Analog.RegisterLogHandler(probe));
        Assert.Contains("aid=replayed-user", probe.log);
        Assert.True(Analog.HasLogHandler(typeof(ProbeHandler)));
        // A second instance of an already registered type is refused.
        Assert.False(Analog.RegisterLogHandler(new ProbeHandler()));
    }

    [Fact]
    public void SetPropertyReachesEveryHandlerAsItMapsIt()
    {
        using (var console = Handlers.Start())
        {
            Analog.SetProperty("aid", "u1");
            Analog.SetProperty("iver", "3");
            Analog.SetProperty("fbid", "fb9");
            // Crashlytics gets the raw locale, DART gets it escaped as lc=ko+KR, and Firebase and
            // Flurry leave it out.
            Analog.SetProperty("locale", "ko KR");
            Analog.SetProperty("ver", "1.2");
            // DART joins ver and dataSet into one field, v=1.2.b.
            Analog.SetProperty("dataSet", "b");
            Analog.LogEvent("tap", "x");

            // The query starts with the event and f=2; the other fields may come in any order,
            // hence the subset check.
            Assert.StartsWith("e=tap&f=2&", Handlers.LastDartQuery);
            Assert.Subset(Handlers.LastDartQuery.Split('&').ToHashSet(), new[] { "aid=u1", "iv=3", "fbid=fb9", "lc=ko+KR", "v=1.2.b" }.ToHashSet());
            var output = console.Text;
            Assert.Contains("Firebase SetUserId u1", output);
            Assert.Contains("Firebase SetUserProperty iver=3", output);
            Assert.Contains("Firebase SetUserProperty fbid=fb9", output);
            Assert.DoesNotContain("Firebase SetUserProperty locale", output);
            Assert.Contains("Flurry setUserID u1", output);
            Assert.Contains(" iver=3 ", Line(output, "Flurry logEvent tap "));
            Assert.DoesNotContain("locale", Line(output, "Flurry logEvent tap "));
            // GameAnalytics gets calls only for aid, fbid and dataSet, in the order set; iver,
            // locale and ver make none.
            Assert.Equal(new[] { "SetCustomId u1", "SetFacebookId fb9", "SetCustomDimension01 b" }, Handlers.ga);
            Assert.Contains("Crashlytics SetUserIdentifier u1", output);
            Assert.Contains("Crashlytics SetKeyValue locale=ko KR", output);
        }
    }

    [Fact]
    public void LogEventReachesEveryHandlerAndDartQueuesOnlySessions()
    {
        using (var console = Handlers.Start())
        {
            // Only session is queued at DART (writeQueue true), and Firebase and Flurry drop it.
            Analog.LogEvent("session", "s1");
            Analog.LogEvent("tap.button", "ok go");

            Assert.Equal(2, Handlers.dart.Count);
            Assert.Equal((DARTLogger.analyticsLogURL, true), (Handlers.dart[0].url, Handlers.dart[0].writeQueue));
            Assert.StartsWith("e=session&", Handlers.dart[0].param);
            Assert.EndsWith("&v1=s1", Handlers.dart[0].param);
            Assert.False(Handlers.dart[1].writeQueue);
            Assert.EndsWith("&v1=ok+go", Handlers.dart[1].param);
            var output = console.Text;
            Assert.DoesNotContain("Firebase LogEvent session", output);
            Assert.DoesNotContain("Flurry logEvent session", output);
            // Firebase turns '.' into '_' and numbers the values v1, v2 and on; its printed values
            // are unescaped, while DART escapes the space as '+'.
            Assert.Contains("Firebase LogEvent tap_button v1=ok go", output);
            Assert.EndsWith(" v1=ok go timed=False", Line(output, "Flurry logEvent tap.button "));
            // Crashlytics numbers values from 1 after ' : ' and escapes them, so ok go shows as
            // ok+go.
            Assert.Contains("Crashlytics Log session :  1=s1", output);
            Assert.Contains("Crashlytics Log tap.button :  1=ok+go", output);
            // Plain events cause no GameAnalytics call.
            Assert.Empty(Handlers.ga);
        }
    }

    [Fact]
    public void StageEventsGoThroughProfileToEveryHandler()
    {
        using (var console = Handlers.Start())
        {
            // Split at the first '/' only, giving package forest and stage 3/b.
            Analog.StartStageEvent("forest/3/b");
            Analog.EndStageEvent(true, 120);

            Assert.Equal(("forest", "3/b"), (Profile.LastStagePath.package, Profile.LastStagePath.stage));
            Assert.Equal(new[] { "NewProgressionEvent Start forest 3/b", "NewProgressionEvent Complete forest 3/b 120" }, Handlers.ga);
            // DART sends nothing for the start and one clearinfo event for the end.
            Assert.StartsWith("e=clearinfo&", Assert.Single(Handlers.dart).param);
            // v1 is playtime 0, v2 score 120, v3 package and stage joined with '_' and escaped
            // (3/b becomes 3%2Fb), v4 result 1 for true.
            Assert.EndsWith("&v1=0&v2=120&v3=forest_3%2Fb&v4=1", Handlers.LastDartQuery);
            var output = console.Text;
            Assert.Contains("GameAnalytics NewProgressionEvent Complete forest 3/b 120", output);
            // Firebase skips stage.begin but sends stage_end with package, stage, result, playtime
            // and score.
            Assert.DoesNotContain("Firebase LogEvent stage_begin", output);
            Assert.Contains("Firebase LogEvent stage_end v1=forest v2=3/b v3=1 v4=0 v5=120", output);
            Assert.EndsWith(" v1=forest v2=3/b timed=False", Line(output, "Flurry logEvent stage.begin "));
            Assert.Contains("Crashlytics Log stage.end :  1=forest 2=3%2Fb 3=1 4=0 5=120", output);
        }
    }

    [Fact]
    public void GameAnalyticsCountsMinusOneAndZeroAsFail()
    {
        using (Handlers.Start())
        {
            Analog.StartStageEvent("sea/1");
            // Called directly with -1 to show GameAnalytics counts that as Fail, just as the false
            // (0) below.
            Profile.OnEndStage(-1, 5);
            Analog.EndStageEvent(false, 7);

            Assert.Equal(new[] { "NewProgressionEvent Start sea 1", "NewProgressionEvent Fail sea 1 5", "NewProgressionEvent Fail sea 1 7" }, Handlers.ga);
            // DART records false as result 0.
            Assert.EndsWith("&v4=0", Handlers.LastDartQuery);
        }
    }

    [Fact]
    public void ItemEventsCarryTheLastStagePathAndTheFirstBuyIsKept()
    {
        // Clears first_buy so the buy below counts as the first; PlayerPrefs here is in memory and
        // kept for the whole process.
        PlayerPrefs.SetString("first_buy", string.Empty);
        using (var console = Handlers.Start())
        {
            Analog.StartStageEvent("sea/7");
            Analog.LogItemBuy("hint", 3, 10, "shop");
            // Read between the two buys, so the second must leave it unchanged.
            string firstBuy = PlayerPrefs.GetString("first_buy");
            Analog.LogItemEarn("coin", 5, 15, "reward");
            Analog.LogItemUse("hint", 1, 9, "board");
            Analog.LogItemBuy("gem", 1, 1, "shop");

            // The stored value is Unix seconds taken within the last five seconds.
            Assert.InRange(long.Parse(firstBuy), DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 5, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            Assert.Equal(firstBuy, PlayerPrefs.GetString("first_buy"));
            // Buys and uses are Sink, earns Source, all in currency EA, with the place as item id;
            // the stage start comes first.
            Assert.Equal(new[] { "NewProgressionEvent Start sea 7", "NewResourceEvent Sink EA 3 hint shop",
                "NewResourceEvent Source EA 5 coin reward", "NewResourceEvent Sink EA 1 hint board", "NewResourceEvent Sink EA 1 gem shop" }, Handlers.ga);
            Assert.StartsWith("e=UncleBill.Buy&", Handlers.dart[0].param);
            // DART carries the first purchase time as fbts.
            Assert.Contains("&fbts=" + firstBuy + "&", Handlers.dart[0].param);
            // DART merges package and stage into v4 as sea_7, while Firebase keeps them as v4 and
            // v5 and shifts the place to v6.
            Assert.EndsWith("&v1=hint&v2=3&v3=10&v4=sea_7&v5=shop", Handlers.dart[0].param);
            Assert.EndsWith("&v1=coin&v2=5&v3=15&v4=sea_7&v5=reward", Handlers.dart[1].param);
            var output = console.Text;
            // Exactly one line: the second buy sets no property again.
            Assert.Single(output.Split('\n'), l => l.StartsWith("Firebase SetUserProperty first_buy=" + firstBuy));
            Assert.Contains("Firebase LogEvent UncleBill_Buy v1=hint v2=3 v3=10 v4=sea v5=7 v6=shop", output);
            // Flurry adds first_buy to its event values once it is set.
            Assert.Contains(" first_buy=" + firstBuy + " ", Line(output, "Flurry logEvent UncleBill.Earn "));
        }
    }

    [Fact]
    public void AGooglePlayPurchaseIsABusinessEventInCents()
    {
        using (var console = Handlers.Start())
        {
            // The price text $1.99 is read as 199 in USD, with Consumable as item type and iap as
            // cart type.
            Analog.LogEvent("UncleBill.Buy.GooglePlayStoreAPI", "gem_pack", "$1.99", true, "receipt", "signature");

            Assert.Equal(new[] { "NewBusinessEventGooglePlay USD 199 Consumable gem_pack iap receipt signature" }, Handlers.ga);
            Assert.Contains("GameAnalytics NewBusinessEventGooglePlay USD 199 Consumable gem_pack iap receipt signature", console.Text);
        }
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        try
        {
            // Under German culture, where ',' is the decimal mark, the price must still read as
            // 199, so its parsing does not follow the current culture.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            using (Handlers.Start())
            {
                Analog.LogEvent("UncleBill.Buy.GooglePlayStoreAPI", "gem_pack", "$1.99", true, "receipt", "signature");

                Assert.Equal(new[] { "NewBusinessEventGooglePlay USD 199 Consumable gem_pack iap receipt signature" }, Handlers.ga);
            }
        }
        finally
        {
            // Restored in finally so that later tests run under the original culture.
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void AStageWithoutPackageMergesIntoDartWithoutTheSeparator()
    {
        using (Handlers.Start())
        {
            // No '/', so the package is empty.
            Analog.StartStageEvent("solo");
            Analog.LogItemUse("hint", 1, 2, null);

            Assert.Equal(("", "solo"), (Profile.LastStagePath.package, Profile.LastStagePath.stage));
            // With an empty package v4 is just solo with no '_', and the null place gives an empty
            // v5.
            Assert.EndsWith("&v1=hint&v2=1&v3=2&v4=solo&v5=", Handlers.LastDartQuery);
            // The null place prints as nothing at the end of the GameAnalytics call.
            Assert.Equal("NewResourceEvent Sink EA 1 hint ", Handlers.ga.Last());
        }
    }

    [Fact]
    public void AnEmptyDataSetLeavesDartsVersionAlone()
    {
        using (Handlers.Start())
        {
            Analog.SetProperty("ver", "2.0");
            Analog.SetProperty("dataSet", "c");
            Analog.LogEvent("tap");
            // The appended '&' lets the match work when v is the last field.
            Assert.Contains("&v=2.0.c&", Handlers.LastDartQuery + "&");

            // With an empty dataSet v is ver alone, without the dot.
            Analog.SetProperty("dataSet", string.Empty);
            Analog.LogEvent("tap");
            Assert.Contains("&v=2.0&", Handlers.LastDartQuery + "&");
        }
    }

    [Fact]
    public void EventMapsDropRenameOrPassAndNullsBecomeEmptyStrings()
    {
        var probe = new ProbeHandler();
        // A null converter drops the event.
        probe.Map("dropped", null);
        // A converter that returns a null name silences the event.
        probe.Map("silenced", (e, v) => new KeyValuePair<string, object[]>(null, v));
        probe.Map("renamed", (e, v) => new KeyValuePair<string, object[]>("new", v));
        // Joins values 0 and 1 with '_', but a null second value becomes empty and the result is
        // just a, with no separator.
        probe.Map("merged", probe.Merge(0, 1, "_"));
        var values = new object[] { "a", null };

        probe.LogEvent("dropped", 1);
        probe.LogEvent("silenced", 2);
        probe.LogEvent("renamed", 3);
        // Unmapped events pass unchanged, except that the null becomes an empty string inside the
        // caller's array.
        probe.LogEvent("plain", values);
        probe.LogEvent("merged", values);

        // dropped and silenced leave nothing, and renamed arrives under its new name with its
        // values.
        Assert.Equal(new[] { "new:3", "plain:a,", "merged:a" }, probe.log);
        // LogEvent rewrote the caller's array in place.
        Assert.Equal(new object[] { "a", "" }, values);
    }

    [Fact]
    public void FirebaseTurnsDotsToUnderscoresAndKeepsToItsWhiteList()
    {
        var firebase = new FirebaseLogger();
        using (var console = new ConsoleCapture())
        {
            // The name keeps its value but '.' becomes '_'; only listed properties are sent, so
            // locale below prints nothing.
            firebase.SetProperty("first.buy", 9);
            firebase.SetProperty("locale", "ko");
            firebase.LogEvent("stage.end", "a");

            // The final empty entry follows the last newline, so exactly two lines were printed.
            Assert.Equal(new[] { "Firebase SetUserProperty first_buy=9", "Firebase LogEvent stage_end v1=a", "" }, console.Text.Split(Environment.NewLine));
        }
    }

    [Fact]
    public void FlurrySendsASceneUnderItsFirstValueWithTheWhiteListedProperties()
    {
        var flurry = new FlurryLogger();
        using (var console = new ConsoleCapture())
        {
            flurry.SetProperty("adrev", "0.5");
            flurry.SetProperty("locale", "ko");
            // For scene, Flurry uses the first value, Lobby, as the event name, adds the listed
            // properties (adrev, not locale) and numbers the rest.
            flurry.LogEvent("scene", "Lobby", "from", "menu");

            Assert.Equal("Flurry logEvent Lobby adrev=0.5 v1=from v2=menu timed=False" + Environment.NewLine, console.Text);
        }
    }
}
