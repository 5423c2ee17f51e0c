namespace Common
{
    /// <summary>
    /// Every level in the order they open. A level's index within its own game is its place among
    /// the levels with the same scene.
    /// </summary>
    public class LevelList
    {
        public class Level
        {
            /// <summary>
            /// The scene that plays the level.
            /// </summary>
            public string path;
            /// <summary>
            /// The BottleList index that winning the level awards.
            /// </summary>
            public int bottleId;
            /// <summary>
            /// Potion levels only.
            /// </summary>
            public Recipe recipe;

            public Level(string path, int bottleId)
            {
                this.path = path;
                this.bottleId = bottleId;
            }

            /// <summary>
            /// A potion level awards the potion it brews.
            /// </summary>
            public Level(Recipe recipe) : this(Witchcraft, recipe.result)
            {
                this.recipe = recipe;
            }
        }

        const string Box = "Scenes/Box";
        const string Constellation = "Scenes/Constellation";
        const string Transfusion = "Scenes/Transfusion";
        const string Witchcraft = "Scenes/Witchcraft";
        const string SquarePuzzle = "Scenes/SquarePuzzle";
        const string ElectricChain = "Scenes/ElectricChain";

        /// <summary>
        /// A recipe comes after the levels that award its ingredients.
        /// </summary>
        static Level[] levels =
        {
            new Level(Box, 0),
            new Level(Constellation, 1),
            new Level(Transfusion, 2),
            new Level(Constellation, 3),
            new Level(SquarePuzzle, 4),
            new Level(new Recipe(25, 0, 2)),
            new Level(Constellation, 5),
            new Level(Box, 6),
            new Level(Transfusion, 7),
            new Level(ElectricChain, 8),
            new Level(Constellation, 9),
            new Level(Transfusion, 10),
            new Level(new Recipe(28, 1, 7, 10)),
            new Level(Box, 11),
            new Level(Constellation, 12),
            new Level(Transfusion, 13),
            new Level(ElectricChain, 14),
            new Level(Constellation, 15),
            new Level(Transfusion, 16),
            new Level(Box, 17),
            new Level(Constellation, 18),
            new Level(Transfusion, 19),
            new Level(new Recipe(31, 15, 16, 17, 18)),
            new Level(Constellation, 20),
            new Level(Transfusion, 21),
            new Level(ElectricChain, 22),
            new Level(Constellation, 23),
            new Level(Transfusion, 24),
            new Level(Box, 26),
            new Level(Constellation, 27),
            new Level(Transfusion, 29),
            new Level(Constellation, 30),
            new Level(Transfusion, 32),
            new Level(Constellation, 3),
            new Level(Transfusion, 6),
            new Level(Constellation, 9),
            new Level(Transfusion, 12),
            new Level(Constellation, 19),
            new Level(Constellation, 24)
        };

        public static Level[] Levels()
        {
            return levels;
        }

        public static Level Levels(int i)
        {
            return levels[i];
        }

        /// <summary>
        /// The name of the level button's sprite under LevelButtons/: the scene's name, such as
        /// "Box" for "Scenes/Box".
        /// </summary>
        public static string levelNameToButtonName(string path)
        {
            return path.Substring(path.LastIndexOf('/') + 1);
        }
    }
}
