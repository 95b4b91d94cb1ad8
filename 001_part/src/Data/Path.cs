/*
 * A list of points, each a byte array; null entries are not saved.
 */
namespace Data
{
    public class Path
    {
        public byte[][] points;
    }
}
