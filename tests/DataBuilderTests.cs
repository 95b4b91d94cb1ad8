/*
 * Checks DataBuilder, which writes the Data classes as protobuf messages and reads them back into
 * a new object or one that is given. Save writes to a MemoryStream and returns its bytes, and Load
 * reads them back as T. NewLevel and NewPackage fill every field with a value that is not the
 * default, so a field that is lost or mixed up shows. AssertLevel compares the scalar fields, the
 * first path's points and both cell lists.
 */
using System;
using System.IO;
using Data;
using Xunit;

public class DataBuilderTests
{
    static readonly DataBuilder model = new DataBuilder();

    static byte[] Save(object value)
    {
        var stream = new MemoryStream();
        model.Serialize(stream, value);
        return stream.ToArray();
    }

    /// <summary>
    /// With into null DataBuilder makes a new T; otherwise it reads into that object and returns
    /// it.
    /// </summary>
    static T Load<T>(byte[] data, T into = null) where T : class
    {
        return (T)model.Deserialize(new MemoryStream(data), into, typeof(T));
    }

    static Level NewLevel(string key)
    {
        return new Level {
            width = 7, height = 9, LvDetour = 1.5F, LvFree = 2.5F, deviation = 3.5F, bending = 4.5F,
            difficulty = 5.5F, num = 3, isRotate = true, rotationAngle = 90F, key = key, author = "kim",
            paths = new[] { new Data.Path { points = new[] { new byte[] { 1, 2 }, new byte[] { 3 } } } },
            deActiveCells = new Data.Path { points = new[] { new byte[] { 4 } } },
            blockCells = new Data.Path { points = new[] { new byte[] { 5, 6 } } },
        };
    }

    static void AssertLevel(Level expected, Level actual)
    {
        Assert.Equal(new object[] { expected.width, expected.height, expected.LvDetour, expected.LvFree, expected.deviation,
                expected.bending, expected.difficulty, expected.num, expected.isRotate, expected.rotationAngle, expected.key, expected.author },
            new object[] { actual.width, actual.height, actual.LvDetour, actual.LvFree, actual.deviation,
                actual.bending, actual.difficulty, actual.num, actual.isRotate, actual.rotationAngle, actual.key, actual.author });
        Assert.Equal(expected.paths[0].points, actual.paths[0].points);
        Assert.Equal(expected.deActiveCells.points, actual.deActiveCells.points);
        Assert.Equal(expected.blockCells.points, actual.blockCells.points);
    }

    static Package NewPackage(string name)
    {
        return new Package {
            name = name, display = "Display", description = "Desc", color = "#fff", isCommingSoon = true, isNew = true,
            packageGroupName = "group", needForUnlockStarCount = 12, lockedDescription = "locked",
            isShowBoardSize = true, isRotateAnimation = true, isDisplay = true, key = name + ".key",
            levels = new[] { NewLevel(name + "/1"), NewLevel(name + "/2") },
        };
    }

    [Fact]
    public void SaveWritesTheRootAsProtobufFields()
    {
        // Key bytes are field << 3 | wire type: 0x0A is field 1 and 0x12 field 2, both
        // length-delimited; 0xA2 0x06 is the varint 802 = 100 << 3 | 2; 0x08 is field 1 as a
        // varint; and fields left at default add no bytes.
        var root = new Root {
            gameData = new GameData { key = "g" },
            packageTables = new[] { new Package { name = "p", levels = new[] { new Level { width = 2 } } } },
        };

        // field 1 { field 100 "g" }, field 2 { field 2 "p", field 10 { field 1 = 2 } }
        Assert.Equal(new byte[] { 0x0A, 4, 0xA2, 0x06, 1, (byte)'g', 0x12, 7, 0x12, 1, (byte)'p', 0x52, 2, 0x08, 2 }, Save(root));
    }

    [Fact]
    public void LoadReadsBackEveryFieldOfTheRoot()
    {
        var root = new Root {
            gameData = new GameData { key = "game" },
            packageTables = new[] { NewPackage("forest"), NewPackage("sea") },
            editorLevels = new[] { NewPackage("editor") },
            tutorialLevels = new[] { NewLevel("tutorial") },
            dailyPuzzleStages = new[] { new Stage { num = 4, key = "daily", levels = new[] { NewLevel("daily/1") } } },
        };

        // Every array and nested message of the Root goes through one save and load.
        var loaded = Load<Root>(Save(root));

        Assert.Equal("game", loaded.gameData.key);
        Assert.Equal(2, loaded.packageTables.Length);
        // Compares the second pack and the editor pack field by field, each with two levels.
        foreach (var pair in new[] { (root.packageTables[1], loaded.packageTables[1]), (root.editorLevels[0], loaded.editorLevels[0]) })
        {
            var (expected, actual) = pair;
            Assert.Equal(new object[] { expected.name, expected.display, expected.description, expected.color, expected.isCommingSoon, expected.isNew,
                    expected.packageGroupName, expected.needForUnlockStarCount, expected.lockedDescription, expected.isShowBoardSize,
                    expected.isRotateAnimation, expected.isDisplay, expected.key },
                new object[] { actual.name, actual.display, actual.description, actual.color, actual.isCommingSoon, actual.isNew,
                    actual.packageGroupName, actual.needForUnlockStarCount, actual.lockedDescription, actual.isShowBoardSize,
                    actual.isRotateAnimation, actual.isDisplay, actual.key });
            Assert.Equal(2, actual.levels.Length);
            AssertLevel(expected.levels[1], actual.levels[1]);
        }
        AssertLevel(root.tutorialLevels[0], Assert.Single(loaded.tutorialLevels));
        var stage = Assert.Single(loaded.dailyPuzzleStages);
        Assert.Equal((4, "daily"), (stage.num, stage.key));
        AssertLevel(root.dailyPuzzleStages[0].levels[0], Assert.Single(stage.levels));
    }

    [Fact]
    public void OtherKnownTypesSaveAndLoadAsMessagesOfTheirOwn()
    {
        // Records have no fields, yet each reads back as a non-null object, so the count of 3
        // survives.
        var records = Load<LevelRecords>(Save(new LevelRecords {
            key = "records", records = new[] { new LevelRecords.Record(), new LevelRecords.Record(), new LevelRecords.Record() } }));
        Assert.Equal("records", records.key);
        Assert.Equal(3, records.records.Length);
        Assert.All(records.records, Assert.NotNull);

        // Each Data type also saves and loads as a top-level message.
        AssertLevel(NewLevel("level"), Load<Level>(Save(NewLevel("level"))));
        var package = Load<Package>(Save(NewPackage("pack")));
        Assert.Equal(("pack", 2), (package.name, package.levels.Length));
        var stage = Load<Stage>(Save(new Stage { num = 8, key = "s", levels = new[] { NewLevel("s/1") } }));
        Assert.Equal((8, "s", "s/1"), (stage.num, stage.key, stage.levels[0].key));
        Assert.Equal(new[] { new byte[] { 9, 8 } }, Load<Data.Path>(Save(new Data.Path { points = new[] { new byte[] { 9, 8 } } })).points);
        Assert.Equal("gd", Load<GameData>(Save(new GameData { key = "gd" })).key);
    }

    [Fact]
    public void DefaultValuesAreNotWrittenSoAnExistingObjectKeepsItsValues()
    {
        var written = Save(new Level { height = 3 });
        // Only height is written: 0x10 is field 2 as a varint with value 3, and zero, false and
        // null fields add no bytes.
        Assert.Equal(new byte[] { 0x10, 3 }, written);

        var existing = new Level { width = 5, LvFree = 1.25F, isRotate = true, key = "kept", paths = new Data.Path[0] };
        // Only height is in the data, so width, LvFree, isRotate and key keep the values of
        // existing.
        var loaded = Load(written, existing);

        Assert.Same(existing, loaded);
        Assert.Equal((5, 3, 1.25F, true, "kept"), (loaded.width, loaded.height, loaded.LvFree, loaded.isRotate, loaded.key));
    }

    [Fact]
    public void ReadingIntoAnExistingObjectAppendsRepeatedFieldsAndMergesGameData()
    {
        var point = new[] { new byte[] { 1 } };
        var level = new Level { paths = new[] { new Data.Path { points = point }, new Data.Path { points = point } } };
        var read = new Level { paths = new[] { new Data.Path(), new Data.Path { points = point }, new Data.Path() } };

        // The two existing paths plus the three read give 5: repeated fields are appended, not
        // replaced.
        Assert.Equal(5, Load(Save(read), level).paths.Length);

        var gameData = new GameData { key = "old" };
        var root = new Root { gameData = gameData, tutorialLevels = new[] { new Level { num = 1 } } };
        var loaded = Load(Save(new Root { gameData = new GameData { key = "new" }, tutorialLevels = new[] { new Level { num = 2 } } }), root);

        // The existing nested GameData is reused and its key overwritten, not replaced by a new
        // object.
        Assert.Same(gameData, loaded.gameData);
        Assert.Equal("new", gameData.key);
        // The read level is appended after the existing one.
        Assert.Equal(new[] { 1, 2 }, Array.ConvertAll(loaded.tutorialLevels, l => l.num));
    }

    [Fact]
    public void NullArrayElementsAreSkippedAndReadBackWithoutGaps()
    {
        var package = new Package { levels = new[] { new Level { num = 1 }, null, new Level { num = 3 } } };
        var path = new Data.Path { points = new[] { null, new byte[] { 7 }, null } };

        // The null level is not written, so the loaded array has no gap: nums 1 and 3.
        Assert.Equal(new[] { 1, 3 }, Array.ConvertAll(Load<Package>(Save(package)).levels, l => l.num));
        Assert.Equal(new[] { new byte[] { 7 } }, Load<Data.Path>(Save(path)).points);
    }

    [Fact]
    public void UnknownFieldNumbersAreSkipped()
    {
        // field 50 (varint 1), field 1 of a Package (string "x"), then the known field 100 "k"
        var data = new byte[] { 0x90, 0x03, 1, 0x0A, 1, (byte)'x', 0xA2, 0x06, 1, (byte)'k' };

        // GameData knows neither field 50 nor field 1 and skips both to reach its key.
        Assert.Equal("k", Load<GameData>(data).key);
        // Package reads the same bytes to the same key, so its key is field 100 as well.
        Assert.Equal("k", Load<Package>(data).key);
    }

    /// <summary>
    /// Derives from Package with nothing added.
    /// </summary>
    class SubPackage : Package
    {
    }

    [Fact]
    public void ASubclassOfADataTypeIsRefusedByTheExactTypeCheck()
    {
        var root = new Root { packageTables = new Package[] { new SubPackage() } };

        // DataBuilder matches exact types, so a subclass in a Package array throws an error naming
        // it.
        var error = Assert.Throws<InvalidOperationException>(() => Save(root));
        Assert.Contains("SubPackage", error.Message);
    }
}
