/*
 * A keyed array of empty Record objects, saved and loaded by DataBuilder.
 */
namespace Data
{
    public class LevelRecords
    {
        public class Record
        {
        }

        public Record[] records;
        public string key;
    }
}
