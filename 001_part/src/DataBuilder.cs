/*
 * Serializes and deserializes a tree of game data objects in the Protocol Buffers wire format by
 * subclassing protobuf-net's TypeModel. The class supplies one hand-coded Write and one Read
 * overload per type. The library asks GetKeyImpl for a type's index in knownTypes, then calls
 * Serialize or Deserialize with that index, and each switch sends the call to the matching
 * overload. Writers emit only non-default fields and recurse into nested messages between
 * StartSubItem and EndSubItem. Readers loop over field headers, create their target lazily, and
 * append repeated fields onto any existing arrays. The index order of knownTypes and the case
 * labels of both switches must stay in step.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;


/// <summary>
/// Declares no instance fields of its own; the only shared data is the static, read-only knownTypes
/// table, and every Write and Read overload is static.
/// </summary>
public sealed class DataBuilder : TypeModel
{
    /// <summary>
    /// Takes no arguments and sets nothing; all serialization behavior comes from the static
    /// overloads and the three overrides below.
    /// </summary>
    public DataBuilder()
    {
    }

    /// <summary>
    /// Position in this array is the integer key passed to Serialize and Deserialize: GameData is
    /// 0, Level is 1, and so on up to Stage.Record at 8. Inserting or reordering an entry shifts
    /// every later key, so the case labels in both switches must be renumbered to match.
    /// </summary>
    static readonly System.Type[] knownTypes = new Type[]
    {
        typeof(Data.GameData),
        typeof(Data.Level),
        typeof(Data.LevelRecords),
        typeof(Data.LevelRecords.Record),
        typeof(Data.Package),
        typeof(Data.Path),
        typeof(Data.Root),
        typeof(Data.Stage),
        typeof(Data.Stage.Record),
    };
    /// <summary>
    /// Writes only field 100 as a length-delimited string, so a GameData whose key is null produces
    /// no bytes and encodes as an empty message.
    /// </summary>
    static void Write(Data.GameData obj, ProtoWriter writer)
    {
        // Every Write overload starts with this exact-type check, because each overload knows only
        // the fields of its declared type and would drop any members a derived class adds. Callers
        // skip null references before calling, since GetType on null would throw.
        if (obj.GetType() != typeof(Data.GameData)) ThrowUnexpectedSubtype(typeof(Data.GameData), obj.GetType());
        {
            string tmp = obj.key;
            if (tmp != null)
            {
                // String fields use the String wire type, which is the length-delimited type also
                // used for byte arrays and nested messages below.
                ProtoWriter.WriteFieldHeader(100, WireType.String, writer);
                ProtoWriter.WriteString(tmp, writer);
            }
        }
    }
    /// <summary>
    /// Each Read takes an existing instance to merge into, or null to build a new one, and returns
    /// the populated object. It never returns null, because the final check creates an instance
    /// even when the message has no fields. Scalar fields overwrite what the instance held, so if a
    /// field number appears twice the last value wins.
    /// </summary>
    static Data.GameData Read(Data.GameData obj, ProtoReader reader)
    {
        int num;
        // ReadFieldHeader yields 0 at the end of the stream or of the current nested message,
        // which ends the loop. Inside a nested message, the limit set by StartSubItem is what
        // makes it return 0 at the right place.
        while ((num = reader.ReadFieldHeader()) > 0)
        switch (num)
        {
            case 100:
                // The instance is created on the first field seen and registered with the reader
                // by NoteObject right after construction, before any of its fields are filled in.
                if (obj == null) ProtoReader.NoteObject(obj = new Data.GameData(), reader);
                {
                    var tmp = reader.ReadString();
                    // A null result leaves the previous key in place rather than clearing it.
                    if (tmp != null) obj.key = tmp;
                }
                break;
            default:
                // Unknown field numbers are skipped according to their wire type instead of being
                // rejected, so data carrying extra fields still loads.
                if (obj == null) ProtoReader.NoteObject(obj = new Data.GameData(), reader);
                reader.SkipField();
                break;
        }
        // An empty message, such as an all-default GameData from Write, reaches this point with
        // obj still null and comes back as a fresh instance with its constructor defaults.
        if (obj == null) ProtoReader.NoteObject(obj = new Data.GameData(), reader);
        return obj;
    }
    /// <summary>
    /// Emits fields in ascending number order, 1 through 13 and then 100 and 101, matching the case
    /// labels in Read(Data.Level). Changing a number here without changing the matching case there
    /// would load the value into the wrong member or skip it.
    /// </summary>
    static void Write(Data.Level obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(Data.Level)) ThrowUnexpectedSubtype(typeof(Data.Level), obj.GetType());
        {
            int tmp = obj.width;
            // Zero is treated as absent and not written. On read, a missing field leaves the
            // member at whatever the constructor set, so a constructor default other than 0 would
            // turn a saved 0 into that default after a round trip.
            if (tmp != 0)
            {
                // Variant encodes the int as a base-128 varint, so small non-negative widths and
                // heights take one or two bytes.
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp, writer);
            }
            tmp = obj.height;
            if (tmp != 0)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            var array = obj.paths;
            if (array != null)
            {
                // A repeated field is written as one header-plus-item pair per element, all under
                // field number 3, with no count prefix. The reader relies on this when it gathers
                // consecutive entries.
                for (int i = 0; i < array.Length; ++i)
                {
                    var tmp = array[i];
                    // Null entries are dropped instead of encoded. An array [a, null, b] is
                    // written as two items and reads back as [a, b], with b moved from index 2 to
                    // index 1.
                    if (tmp == null) continue;
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    // StartSubItem opens a length-prefixed region for the nested message and
                    // returns a token that EndSubItem uses to close it. The nested Write must run
                    // between the two calls, and every Start needs its End, or the enclosing
                    // lengths come out wrong.
                    var token = ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        {
            float tmp = obj.LvDetour;
            // Floating-point equality is used here, so -0F also counts as zero and is skipped,
            // while NaN compares unequal to zero and is written.
            if (tmp != 0F)
            {
                // Fixed32 stores the float as four raw bytes, so each of these five fields costs
                // four bytes of payload when it is set.
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(tmp, writer);
            }
            tmp = obj.LvFree;
            if (tmp != 0F)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(tmp, writer);
            }
            tmp = obj.deviation;
            if (tmp != 0F)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(tmp, writer);
            }
            tmp = obj.bending;
            if (tmp != 0F)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(tmp, writer);
            }
            tmp = obj.difficulty;
            if (tmp != 0F)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        {
            // num at field 9 follows the same zero-means-absent rule as width and height.
            int tmp = obj.num;
            if (tmp != 0)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            bool tmp = obj.isRotate;
            // Booleans are written only when true, so false is the absent case, with the same
            // constructor-default caveat as the zero checks above.
            if (tmp == true)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(tmp, writer);
            }
        }
        {
            // rotationAngle is field 11, also Fixed32 and skipped at zero, so a rotation of
            // exactly 0 is stored as nothing.
            float tmp = obj.rotationAngle;
            if (tmp != 0F)
            {
                ProtoWriter.WriteFieldHeader(11, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        {
            // A single nested message is written once under its field number, unlike the arrays
            // above. The Write overload chosen is the one for the declared type of deActiveCells,
            // and the local is reused for blockCells, which therefore has to be assignable to that
            // same type.
            var tmp = obj.deActiveCells;
            if (tmp != null)
            {
                ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
                var token = ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            tmp = obj.blockCells;
            if (tmp != null)
            {
                ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
                var token = ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            // Key and author use the high numbers 100 and 101, well away from 1 to 13. Every type
            // in this class that writes a key puts it at 100.
            var tmp = obj.key;
            if (tmp != null)
            {
                ProtoWriter.WriteFieldHeader(100, WireType.String, writer);
                ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            var tmp = obj.author;
            if (tmp != null)
            {
                ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
                ProtoWriter.WriteString(tmp, writer);
            }
        }
    }
    /// <summary>
    /// Reads the same field numbers that Write(Data.Level) emits. When the caller passes an
    /// existing Level, any field absent from the stream keeps its current value instead of being
    /// reset.
    /// </summary>
    static Data.Level Read(Data.Level obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        switch (num)
        {
            case 1:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                obj.width = reader.ReadInt32();
                break;
            case 2:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                obj.height = reader.ReadInt32();
                break;
            case 3:
                {
                    if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                    // The paths array is extended, not replaced: existing elements are kept and
                    // the items read now are appended after them. For example, 2 existing paths
                    // plus 3 consecutive field-3 entries in the stream give a 5-element array with
                    // the old 2 first.
                    var oldValue = obj.paths;
                    List<Data.Path> newValue = new List<Data.Path>();
                    // The header just consumed is field 3. Saving its number lets
                    // TryReadFieldHeader accept only further field-3 headers and leave any other
                    // header for the outer loop.
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        // Each item is read into a fresh Path, because null is passed and old
                        // elements are never merged into. StartSubItem and EndSubItem bracket the
                        // read so the nested loop stops at the item's own length.
                        var token = ProtoReader.StartSubItem(reader);
                        var item = Read((Data.Path)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        newValue.Add(item);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    // Copying the old elements and then the new ones into a fresh array keeps
                    // their order. If field 3 appears in two separate runs split by another field,
                    // this case runs twice and each run appends, so nothing from the first run is
                    // lost.
                    int oldLength = oldValue == null ? 0 : oldValue.Length;
                    Data.Path[] merged = new Data.Path[oldLength + newValue.Count];
                    if (oldLength != 0) oldValue.CopyTo(merged, 0);
                    newValue.CopyTo(merged, oldLength);
                    obj.paths = merged;
                }
                break;
            case 4:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                obj.LvDetour = reader.ReadSingle();
                break;
            case 5:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                obj.LvFree = reader.ReadSingle();
                break;
            case 6:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                obj.deviation = reader.ReadSingle();
                break;
            case 7:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                obj.bending = reader.ReadSingle();
                break;
            case 8:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                obj.difficulty = reader.ReadSingle();
                break;
            case 9:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                obj.num = reader.ReadInt32();
                break;
            case 10:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                obj.isRotate = reader.ReadBoolean();
                break;
            case 11:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                obj.rotationAngle = reader.ReadSingle();
                break;
            case 12:
                {
                    if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                    // A single nested message is merged rather than appended: the current
                    // deActiveCells is passed to Read, so fields present in the stream update it
                    // while the others keep their values. A null current value makes Read build a
                    // new one.
                    var oldValue = obj.deActiveCells;
                    var token = ProtoReader.StartSubItem(reader);
                    var newValue = Read(oldValue, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if (newValue != null)
                    {
                        obj.deActiveCells = newValue;
                    }
                }
                break;
            case 13:
                {
                    if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                    // blockCells follows the same merge rule under field 13.
                    var oldValue = obj.blockCells;
                    var token = ProtoReader.StartSubItem(reader);
                    var newValue = Read(oldValue, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if (newValue != null)
                    {
                        obj.blockCells = newValue;
                    }
                }
                break;
            case 100:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                {
                    var tmp = reader.ReadString();
                    if (tmp != null) obj.key = tmp;
                }
                break;
            case 101:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                {
                    var tmp = reader.ReadString();
                    if (tmp != null) obj.author = tmp;
                }
                break;
            default:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
                reader.SkipField();
                break;
        }
        if (obj == null) ProtoReader.NoteObject(obj = new Data.Level(), reader);
        return obj;
    }
    /// <summary>
    /// Writes each non-null record as a separate field-1 nested message, then the key at 100.
    /// </summary>
    static void Write(Data.LevelRecords obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(Data.LevelRecords)) ThrowUnexpectedSubtype(typeof(Data.LevelRecords), obj.GetType());
        {
            var array = obj.records;
            if (array != null)
            {
                for (int i = 0; i < array.Length; ++i)
                {
                    var tmp = array[i];
                    if (tmp == null) continue;
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    // Each record body is written by Write(Data.LevelRecords.Record), which emits
                    // no fields, so every record takes only a header and a zero length on the
                    // wire.
                    var token = ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        {
            var tmp = obj.key;
            if (tmp != null)
            {
                ProtoWriter.WriteFieldHeader(100, WireType.String, writer);
                ProtoWriter.WriteString(tmp, writer);
            }
        }
    }
    /// <summary>
    /// Reads records with the same gather-and-append steps as Level.paths: consecutive field-1
    /// entries are collected, then appended after any records already present.
    /// </summary>
    static Data.LevelRecords Read(Data.LevelRecords obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        switch (num)
        {
            case 1:
                {
                    if (obj == null) ProtoReader.NoteObject(obj = new Data.LevelRecords(), reader);
                    var oldValue = obj.records;
                    List<Data.LevelRecords.Record> newValue = new List<Data.LevelRecords.Record>();
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        var token = ProtoReader.StartSubItem(reader);
                        var item = Read((Data.LevelRecords.Record)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        // Each record read here is an instance holding only constructor defaults,
                        // since Read(Data.LevelRecords.Record) skips every field.
                        newValue.Add(item);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int oldLength = oldValue == null ? 0 : oldValue.Length;
                    Data.LevelRecords.Record[] merged = new Data.LevelRecords.Record[oldLength + newValue.Count];
                    if (oldLength != 0) oldValue.CopyTo(merged, 0);
                    newValue.CopyTo(merged, oldLength);
                    obj.records = merged;
                }
                break;
            case 100:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.LevelRecords(), reader);
                {
                    var tmp = reader.ReadString();
                    if (tmp != null) obj.key = tmp;
                }
                break;
            default:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.LevelRecords(), reader);
                reader.SkipField();
                break;
        }
        if (obj == null) ProtoReader.NoteObject(obj = new Data.LevelRecords(), reader);
        return obj;
    }
    /// <summary>
    /// Record has no serialized members, so after the type check nothing is written and its encoded
    /// body is empty.
    /// </summary>
    static void Write(Data.LevelRecords.Record obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(Data.LevelRecords.Record)) ThrowUnexpectedSubtype(typeof(Data.LevelRecords.Record), obj.GetType());
    }
    /// <summary>
    /// With no case other than default, every field is skipped. The result is either a new instance
    /// with constructor defaults or the passed-in instance unchanged.
    /// </summary>
    static Data.LevelRecords.Record Read(Data.LevelRecords.Record obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        switch (num)
        {
            default:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.LevelRecords.Record(), reader);
                reader.SkipField();
                break;
        }
        if (obj == null) ProtoReader.NoteObject(obj = new Data.LevelRecords.Record(), reader);
        return obj;
    }
    /// <summary>
    /// Package starts at field 2 and neither writes nor reads a field 1; a field 1 found in the
    /// stream falls to the default case in Read and is skipped.
    /// </summary>
    static void Write(Data.Package obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(Data.Package)) ThrowUnexpectedSubtype(typeof(Data.Package), obj.GetType());
        {
            // The four string members share one local. Each is written only when non-null, so an
            // empty string is still written and reads back as empty, while null is omitted.
            var tmp = obj.name;
            if (tmp != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(tmp, writer);
            }
            tmp = obj.display;
            if (tmp != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                ProtoWriter.WriteString(tmp, writer);
            }
            tmp = obj.description;
            if (tmp != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                ProtoWriter.WriteString(tmp, writer);
            }
            tmp = obj.color;
            if (tmp != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            // isCommingSoon and isNew share one bool local and are written only when true. Read
            // assigns whatever value appears, so a stream may also carry an explicit false.
            bool tmp = obj.isCommingSoon;
            if (tmp == true)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(tmp, writer);
            }
            tmp = obj.isNew;
            if (tmp == true)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(tmp, writer);
            }
        }
        {
            var tmp = obj.packageGroupName;
            if (tmp != null)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            // needForUnlockStarCount is written only when nonzero, so a package needing 0 stars
            // and one whose count was never set look the same on the wire.
            int tmp = obj.needForUnlockStarCount;
            if (tmp != 0)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            // Levels are nested in full under field 10, so each Package carries complete Level
            // messages, including their paths.
            var array = obj.levels;
            if (array != null)
            {
                for (int i = 0; i < array.Length; ++i)
                {
                    var tmp = array[i];
                    if (tmp == null) continue;
                    ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
                    var token = ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        {
            var tmp = obj.lockedDescription;
            if (tmp != null)
            {
                ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
                ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            // The three display flags at 12, 13 and 14 follow the true-only rule and share one
            // local.
            bool tmp = obj.isShowBoardSize;
            if (tmp == true)
            {
                ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(tmp, writer);
            }
            tmp = obj.isRotateAnimation;
            if (tmp == true)
            {
                ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(tmp, writer);
            }
            tmp = obj.isDisplay;
            if (tmp == true)
            {
                ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(tmp, writer);
            }
        }
        {
            var tmp = obj.key;
            if (tmp != null)
            {
                ProtoWriter.WriteFieldHeader(100, WireType.String, writer);
                ProtoWriter.WriteString(tmp, writer);
            }
        }
    }
    /// <summary>
    /// Mirrors Write(Data.Package) field for field. Strings keep their old value when a null comes
    /// back, and booleans and ints are overwritten on each occurrence.
    /// </summary>
    static Data.Package Read(Data.Package obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        switch (num)
        {
            case 2:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                {
                    var tmp = reader.ReadString();
                    if (tmp != null) obj.name = tmp;
                }
                break;
            case 3:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                {
                    var tmp = reader.ReadString();
                    if (tmp != null) obj.display = tmp;
                }
                break;
            case 4:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                {
                    var tmp = reader.ReadString();
                    if (tmp != null) obj.description = tmp;
                }
                break;
            case 5:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                {
                    var tmp = reader.ReadString();
                    if (tmp != null) obj.color = tmp;
                }
                break;
            case 6:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                obj.isCommingSoon = reader.ReadBoolean();
                break;
            case 7:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                obj.isNew = reader.ReadBoolean();
                break;
            case 8:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                {
                    var tmp = reader.ReadString();
                    if (tmp != null) obj.packageGroupName = tmp;
                }
                break;
            case 9:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                obj.needForUnlockStarCount = reader.ReadInt32();
                break;
            // Appends to the existing levels with the same collect-then-merge steps as
            // Level.paths, using Read(Data.Level) for each item.
            case 10:
                {
                    if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                    var oldValue = obj.levels;
                    List<Data.Level> newValue = new List<Data.Level>();
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        var token = ProtoReader.StartSubItem(reader);
                        var item = Read((Data.Level)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        newValue.Add(item);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int oldLength = oldValue == null ? 0 : oldValue.Length;
                    Data.Level[] merged = new Data.Level[oldLength + newValue.Count];
                    if (oldLength != 0) oldValue.CopyTo(merged, 0);
                    newValue.CopyTo(merged, oldLength);
                    obj.levels = merged;
                }
                break;
            case 11:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                {
                    var tmp = reader.ReadString();
                    if (tmp != null) obj.lockedDescription = tmp;
                }
                break;
            case 12:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                obj.isShowBoardSize = reader.ReadBoolean();
                break;
            case 13:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                obj.isRotateAnimation = reader.ReadBoolean();
                break;
            case 14:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                obj.isDisplay = reader.ReadBoolean();
                break;
            case 100:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                {
                    var tmp = reader.ReadString();
                    if (tmp != null) obj.key = tmp;
                }
                break;
            default:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
                reader.SkipField();
                break;
        }
        if (obj == null) ProtoReader.NoteObject(obj = new Data.Package(), reader);
        return obj;
    }
    /// <summary>
    /// Each point is a raw byte array written directly as length-delimited field 1, not as a nested
    /// message, so no StartSubItem is needed and the bytes are written verbatim.
    /// </summary>
    static void Write(Data.Path obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(Data.Path)) ThrowUnexpectedSubtype(typeof(Data.Path), obj.GetType());
        {
            var array = obj.points;
            if (array != null)
            {
                for (int i = 0; i < array.Length; ++i)
                {
                    var tmp = array[i];
                    // A null point is dropped, so a points array with gaps reads back shorter, as
                    // with the other repeated fields.
                    if (tmp == null) continue;
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    ProtoWriter.WriteBytes(tmp, writer);
                }
            }
        }
    }
    /// <summary>
    /// Reads field 1 as a run of byte arrays and appends them after any existing points.
    /// </summary>
    static Data.Path Read(Data.Path obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        switch (num)
        {
            case 1:
                {
                    if (obj == null) ProtoReader.NoteObject(obj = new Data.Path(), reader);
                    var oldValue = obj.points;
                    List<byte[]> newValue = new List<byte[]>();
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        // Passing null to AppendBytes makes it return a new array for each entry
                        // instead of extending an existing one, so every point gets its own array.
                        newValue.Add(ProtoReader.AppendBytes(null, reader));
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int oldLength = oldValue == null ? 0 : oldValue.Length;
                    byte[][] merged = new byte[oldLength + newValue.Count][];
                    if (oldLength != 0) oldValue.CopyTo(merged, 0);
                    newValue.CopyTo(merged, oldLength);
                    obj.points = merged;
                }
                break;
            default:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Path(), reader);
                reader.SkipField();
                break;
        }
        if (obj == null) ProtoReader.NoteObject(obj = new Data.Path(), reader);
        return obj;
    }
    /// <summary>
    /// Root writes its children in field order 1, 2, 6, 7, 8. Numbers 3 to 5 are not written, and
    /// Read skips them if they appear.
    /// </summary>
    static void Write(Data.Root obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(Data.Root)) ThrowUnexpectedSubtype(typeof(Data.Root), obj.GetType());
        {
            // gameData is a single nested message; when it is null nothing is written, and a later
            // Read leaves that member as constructed.
            var tmp = obj.gameData;
            if (tmp != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                var token = ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            var array = obj.packageTables;
            if (array != null)
            {
                for (int i = 0; i < array.Length; ++i)
                {
                    var tmp = array[i];
                    if (tmp == null) continue;
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    var token = ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        {
            // editorLevels holds Package objects, written with Write(Data.Package) under field 6,
            // so each entry has the full Package layout, including its levels.
            var array = obj.editorLevels;
            if (array != null)
            {
                for (int i = 0; i < array.Length; ++i)
                {
                    var tmp = array[i];
                    if (tmp == null) continue;
                    ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                    var token = ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        {
            var array = obj.tutorialLevels;
            if (array != null)
            {
                for (int i = 0; i < array.Length; ++i)
                {
                    var tmp = array[i];
                    if (tmp == null) continue;
                    ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                    var token = ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        {
            // dailyPuzzleStages uses field 8 and the Stage overload, which in turn nests Level
            // messages under Stage field 2.
            var array = obj.dailyPuzzleStages;
            if (array != null)
            {
                for (int i = 0; i < array.Length; ++i)
                {
                    var tmp = array[i];
                    if (tmp == null) continue;
                    ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                    var token = ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
    }
    /// <summary>
    /// Reads the five fields that Write(Data.Root) emits. Because every array appends and gameData
    /// merges, deserializing into an existing Root with 3 packageTables from a stream holding 3
    /// more leaves it with 6.
    /// </summary>
    static Data.Root Read(Data.Root obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        switch (num)
        {
            case 1:
                {
                    if (obj == null) ProtoReader.NoteObject(obj = new Data.Root(), reader);
                    // gameData is merged into the existing instance, so a key already set survives
                    // when the nested message carries no field 100.
                    var oldValue = obj.gameData;
                    var token = ProtoReader.StartSubItem(reader);
                    var newValue = Read(oldValue, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if (newValue != null)
                    {
                        obj.gameData = newValue;
                    }
                }
                break;
            case 2:
                {
                    if (obj == null) ProtoReader.NoteObject(obj = new Data.Root(), reader);
                    var oldValue = obj.packageTables;
                    List<Data.Package> newValue = new List<Data.Package>();
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        var token = ProtoReader.StartSubItem(reader);
                        var item = Read((Data.Package)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        newValue.Add(item);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int oldLength = oldValue == null ? 0 : oldValue.Length;
                    Data.Package[] merged = new Data.Package[oldLength + newValue.Count];
                    if (oldLength != 0) oldValue.CopyTo(merged, 0);
                    newValue.CopyTo(merged, oldLength);
                    obj.packageTables = merged;
                }
                break;
            case 6:
                {
                    if (obj == null) ProtoReader.NoteObject(obj = new Data.Root(), reader);
                    var oldValue = obj.editorLevels;
                    // Field 6 is read with Read(Data.Package), matching how editorLevels is
                    // written; reading it with another overload without changing Write would
                    // misread the data.
                    List<Data.Package> newValue = new List<Data.Package>();
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        var token = ProtoReader.StartSubItem(reader);
                        var item = Read((Data.Package)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        newValue.Add(item);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int oldLength = oldValue == null ? 0 : oldValue.Length;
                    Data.Package[] merged = new Data.Package[oldLength + newValue.Count];
                    if (oldLength != 0) oldValue.CopyTo(merged, 0);
                    newValue.CopyTo(merged, oldLength);
                    obj.editorLevels = merged;
                }
                break;
            case 7:
                {
                    if (obj == null) ProtoReader.NoteObject(obj = new Data.Root(), reader);
                    var oldValue = obj.tutorialLevels;
                    List<Data.Level> newValue = new List<Data.Level>();
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        var token = ProtoReader.StartSubItem(reader);
                        var item = Read((Data.Level)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        newValue.Add(item);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int oldLength = oldValue == null ? 0 : oldValue.Length;
                    Data.Level[] merged = new Data.Level[oldLength + newValue.Count];
                    if (oldLength != 0) oldValue.CopyTo(merged, 0);
                    newValue.CopyTo(merged, oldLength);
                    obj.tutorialLevels = merged;
                }
                break;
            case 8:
                {
                    if (obj == null) ProtoReader.NoteObject(obj = new Data.Root(), reader);
                    var oldValue = obj.dailyPuzzleStages;
                    // Each daily stage is read in full, including its nested levels, and then
                    // appended.
                    List<Data.Stage> newValue = new List<Data.Stage>();
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        var token = ProtoReader.StartSubItem(reader);
                        var item = Read((Data.Stage)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        newValue.Add(item);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int oldLength = oldValue == null ? 0 : oldValue.Length;
                    Data.Stage[] merged = new Data.Stage[oldLength + newValue.Count];
                    if (oldLength != 0) oldValue.CopyTo(merged, 0);
                    newValue.CopyTo(merged, oldLength);
                    obj.dailyPuzzleStages = merged;
                }
                break;
            default:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Root(), reader);
                reader.SkipField();
                break;
        }
        if (obj == null) ProtoReader.NoteObject(obj = new Data.Root(), reader);
        return obj;
    }
    /// <summary>
    /// Stage writes num at field 1 only when nonzero, its levels at field 2 and its key at field
    /// 100.
    /// </summary>
    static void Write(Data.Stage obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(Data.Stage)) ThrowUnexpectedSubtype(typeof(Data.Stage), obj.GetType());
        {
            int tmp = obj.num;
            if (tmp != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            var array = obj.levels;
            if (array != null)
            {
                for (int i = 0; i < array.Length; ++i)
                {
                    var tmp = array[i];
                    if (tmp == null) continue;
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    var token = ProtoWriter.StartSubItem(tmp, writer);
                    Write(tmp, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        {
            var tmp = obj.key;
            if (tmp != null)
            {
                ProtoWriter.WriteFieldHeader(100, WireType.String, writer);
                ProtoWriter.WriteString(tmp, writer);
            }
        }
    }
    /// <summary>
    /// Each run of levels is appended to the existing levels. num and key are overwritten, the key
    /// only when a non-null string comes back.
    /// </summary>
    static Data.Stage Read(Data.Stage obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        switch (num)
        {
            case 1:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Stage(), reader);
                obj.num = reader.ReadInt32();
                break;
            case 2:
                {
                    if (obj == null) ProtoReader.NoteObject(obj = new Data.Stage(), reader);
                    var oldValue = obj.levels;
                    List<Data.Level> newValue = new List<Data.Level>();
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        var token = ProtoReader.StartSubItem(reader);
                        var item = Read((Data.Level)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        newValue.Add(item);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    int oldLength = oldValue == null ? 0 : oldValue.Length;
                    Data.Level[] merged = new Data.Level[oldLength + newValue.Count];
                    if (oldLength != 0) oldValue.CopyTo(merged, 0);
                    newValue.CopyTo(merged, oldLength);
                    obj.levels = merged;
                }
                break;
            case 100:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Stage(), reader);
                {
                    var tmp = reader.ReadString();
                    if (tmp != null) obj.key = tmp;
                }
                break;
            default:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Stage(), reader);
                reader.SkipField();
                break;
        }
        if (obj == null) ProtoReader.NoteObject(obj = new Data.Stage(), reader);
        return obj;
    }
    /// <summary>
    /// Like LevelRecords.Record, this writes nothing after the type check, so its body is empty.
    /// </summary>
    static void Write(Data.Stage.Record obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(Data.Stage.Record)) ThrowUnexpectedSubtype(typeof(Data.Stage.Record), obj.GetType());
    }
    /// <summary>
    /// Skips every field and returns the instance, whether new or passed in, with no members
    /// changed.
    /// </summary>
    static Data.Stage.Record Read(Data.Stage.Record obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        switch (num)
        {
            default:
                if (obj == null) ProtoReader.NoteObject(obj = new Data.Stage.Record(), reader);
                reader.SkipField();
                break;
        }
        if (obj == null) ProtoReader.NoteObject(obj = new Data.Stage.Record(), reader);
        return obj;
    }

    /// <summary>
    /// Maps a type to its knownTypes index. IndexOf finds only exact Type matches, so any type not
    /// in the table, including a type derived from a listed one, gets -1.
    /// </summary>
    protected override int GetKeyImpl(System.Type type)
    {
        return System.Array.IndexOf(knownTypes, type);
    }

    /// <summary>
    /// Uses the key from GetKeyImpl and casts value to the type at that index. A key outside 0 to 8
    /// matches no case and writes nothing, and a value of the wrong type fails the cast with an
    /// exception.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter writer)
    {
        switch (key)
        {
            case 0: Write((Data.GameData)value, writer); break;
            case 1: Write((Data.Level)value, writer); break;
            case 2: Write((Data.LevelRecords)value, writer); break;
            case 3: Write((Data.LevelRecords.Record)value, writer); break;
            case 4: Write((Data.Package)value, writer); break;
            case 5: Write((Data.Path)value, writer); break;
            case 6: Write((Data.Root)value, writer); break;
            case 7: Write((Data.Stage)value, writer); break;
            case 8: Write((Data.Stage.Record)value, writer); break;
        }
    }

    /// <summary>
    /// Passes the existing value, or null, to the matching Read and returns the object it built or
    /// merged into.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        switch (key)
        {
            case 0: return Read((Data.GameData)value, source);
            case 1: return Read((Data.Level)value, source);
            case 2: return Read((Data.LevelRecords)value, source);
            case 3: return Read((Data.LevelRecords.Record)value, source);
            case 4: return Read((Data.Package)value, source);
            case 5: return Read((Data.Path)value, source);
            case 6: return Read((Data.Root)value, source);
            case 7: return Read((Data.Stage)value, source);
            case 8: return Read((Data.Stage.Record)value, source);
            // Each Read returns a non-null object, so null comes back from this method only for a
            // key that matches no listed type.
            default: return null;
        }
    }
}
