/*
 * Builds a one-pack Root and round-trips it through DataBuilder in memory. It then registers the
 * five analytics handlers with Analog and sends properties, a stage, a purchase and a session
 * event through it. Properties set after registration reach every handler at once, and
 * registration also replays any set earlier.
 */
using System;
using System.IO;
using System.Linq;
using PriveLio.Analytics;
using UnityEngine;

// Saves and loads game data, starts Facebook and the analytics handlers, plays one stage, then
// steps frames for two seconds so that the coroutines run.
var root = new Data.Root {
    packageTables = new[] {
        new Data.Package {
            name = "forest",
            levels = new[] {
                new Data.Level { key = "forest/1", width = 5, height = 5, paths = new[] { new Data.Path { points = new[] { new byte[] { 0, 0 }, new byte[] { 0, 1 } } } } },
                new Data.Level { key = "forest/2", width = 6, height = 7, paths = new[] { new Data.Path { points = new[] { new byte[] { 2, 3 } } } } },
            },
        },
    },
};
var stream = new MemoryStream();
new DataBuilder().Serialize(stream, root);
// Without the rewind, reading would begin at the end of what Serialize just wrote.
stream.Position = 0;
// The null target makes DataBuilder create a new Root; a non-null object would be filled in place
// and returned.
var loaded = (Data.Root)new DataBuilder().Deserialize(stream, null, typeof(Data.Root));
var package = loaded.packageTables[0];
Console.WriteLine("Loaded package " + package.name + " (" + stream.Length + " bytes)");
foreach (var level in package.levels) {
    // Sum counts points over all paths, so forest/1 prints 2 and forest/2 prints 1.
    Console.WriteLine("  level " + level.key + " " + level.width + "x" + level.height + ", path points: " + level.paths.Sum(p => p.points.Length));
}

var facebook = new GameObject("Facebook").AddComponent<FacebookContext>();
facebook.onCompleteFacebookInit = () => Console.WriteLine("Facebook initialized");

// Analog takes one handler per type; a second of the same type returns false.
Analog.RegisterLogHandler(new DARTLogger());
Analog.RegisterLogHandler(new FirebaseLogger());
Analog.RegisterLogHandler(new FlurryLogger());
Analog.RegisterLogHandler(new GameAnalyticsLogger());
Analog.RegisterLogHandler(new CrashlyticsLogger());
Analog.SetProperty("aid", "player-1");
Analog.SetProperty("ver", "1.0");
Analog.SetProperty("dataSet", "a");
// Profile splits this at the first '/' into package forest and stage 1.
Analog.StartStageEvent("forest/1");
// true becomes result 1 and 300 the score; Profile adds the whole seconds since the start, here 0.
Analog.EndStageEvent(true, 300);
// The first purchase of the process also stores first_buy as Unix seconds in PlayerPrefs.
Analog.LogItemBuy("hint", 1, 3, "shop");
// DART queues session events, while Firebase and Flurry leave them out.
Analog.LogEvent("session", "start");

// Twenty steps of 0.1 s move EngineHost's clock 2 s forward, so waits up to that long and finished
// web requests resume.
for (int frame = 0; frame < 20; frame++) {
    EngineHost.Step(0.1f);
}
