/*
 * A level pack with display text, colour, unlock star count, flags and its levels; DataBuilder
 * saves name as field 2 and levels as field 10.
 */
namespace Data
{
    public class Package
    {
        public string name;
        public string display;
        public string description;
        public string color;
        public bool isCommingSoon;
        public bool isNew;
        public string packageGroupName;
        public int needForUnlockStarCount;
        public Level[] levels;
        public string lockedDescription;
        public bool isShowBoardSize;
        public bool isRotateAnimation;
        public bool isDisplay;
        public string key;
    }
}
