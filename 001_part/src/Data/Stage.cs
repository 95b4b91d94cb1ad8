/*
 * A numbered, keyed group of levels, used for the daily puzzle stages.
 */
namespace Data
{
    public class Stage
    {
        public class Record
        {
        }

        public int num;
        public Level[] levels;
        public string key;
    }
}
