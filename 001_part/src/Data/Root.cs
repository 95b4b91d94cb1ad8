/*
 * Top of the saved data; gameData is field 1 and packageTables field 2.
 */
namespace Data
{
    public class Root
    {
        public GameData gameData;
        public Package[] packageTables;
        public Package[] editorLevels;
        public Level[] tutorialLevels;
        public Stage[] dailyPuzzleStages;
    }
}
