namespace HexaBeatz
{
    /// <summary>
    /// Keys and links shared by the key-and-coin level game.
    /// </summary>
    public static class Constents
    {
        public const string KeyTotalScore = "TotalScore";
        public const string KeyHighScore = "HighScore";
        public const string ReviewLink = "http://www.review.example/app";

        /// <summary>
        /// PlayerPrefs keys of the level game.
        /// </summary>
        public static class PlayerPrefsAlnovan
        {
            public const string KeyInputType = "InputType";
            public const string KeyCheckIndex = "KeyCheckIndex";
            public const string KeyReviewDone = "ReviewDone";
        }
    }
}
