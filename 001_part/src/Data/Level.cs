/*
 * One puzzle board: size, paths, deactivated and blocked cells as point lists, tuning floats and
 * rotation; DataBuilder saves width and height as fields 1 and 2.
 */
namespace Data
{
    public class Level
    {
        public int width;
        public int height;
        public Path[] paths;
        public float LvDetour;
        public float LvFree;
        public float deviation;
        public float bending;
        public float difficulty;
        public int num;
        public bool isRotate;
        public float rotationAngle;
        public Path deActiveCells;
        public Path blockCells;
        public string key;
        public string author;
    }
}
