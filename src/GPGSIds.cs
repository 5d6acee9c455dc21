 /// <summary>
 /// Holds the string IDs that the game passes to Social calls for achievements and the top-popper
 /// leaderboard, as compile-time constants; Tutorial reports achievement_complete_tutorial through
 /// Social.ReportProgress.
 /// </summary>
 public static class GPGSIds {
    /// <summary>
    /// Being const, each value is copied into the calling code at compile time, so changing one
    /// means rebuilding its callers.
    /// </summary>
    public const string achievement_number_popper = "ACHIEVEMENT_NUMBER_POPPER_ID";
    public const string achievement_animal_popper = "ACHIEVEMENT_ANIMAL_POPPER_ID";
    public const string achievement_candy_world_king = "ACHIEVEMENT_CANDY_WORLD_KING_ID";
    public const string achievement_toy_collector = "ACHIEVEMENT_TOY_COLLECTOR_ID";
    public const string achievement_theme_unlocker = "ACHIEVEMENT_THEME_UNLOCKER_ID";
    public const string achievement_red_blue_balloons = "ACHIEVEMENT_RED_BLUE_BALLOONS_ID";
    public const string achievement_all_themes_unlocked = "ACHIEVEMENT_ALL_THEMES_UNLOCKED_ID";
    /// <summary>
    /// Declaration order carries no meaning; callers use each constant by its name.
    /// </summary>
    public const string achievement_happy_halloween = "ACHIEVEMENT_HAPPY_HALLOWEEN_ID";
    public const string achievement_crazy_popper = "ACHIEVEMENT_CRAZY_POPPER_ID";
    /// <summary>
    /// The only leaderboard ID here; every other entry is an achievement.
    /// </summary>
    public const string leaderboard_top_popper = "LEADERBOARD_TOP_POPPER_ID";
    public const string achievement_merry_christmas = "ACHIEVEMENT_MERRY_CHRISTMAS_ID";
    public const string achievement_best_popper = "ACHIEVEMENT_BEST_POPPER_ID";
    public const string achievement_flower_popper = "ACHIEVEMENT_FLOWER_POPPER_ID";
    public const string achievement_star_popper = "ACHIEVEMENT_STAR_POPPER_ID";
    public const string achievement_pop_champion = "ACHIEVEMENT_POP_CHAMPION_ID";
    public const string achievement_green_popper = "ACHIEVEMENT_GREEN_POPPER_ID";
    public const string achievement_god_of_smilies = "ACHIEVEMENT_GOD_OF_SMILIES_ID";
    public const string achievement_hot_air_balloons_popper = "ACHIEVEMENT_HOT_AIR_BALLOONS_POPPER_ID";
    /// <summary>
    /// Tutorial.Complete reports this at 100 percent once the last target is popped.
    /// </summary>
    public const string achievement_complete_tutorial = "ACHIEVEMENT_COMPLETE_TUTORIAL_ID";
    public const string achievement_alphabets_popper = "ACHIEVEMENT_ALPHABETS_POPPER_ID";
    public const string achievement_pop_king = "ACHIEVEMENT_POP_KING_ID";
	
}
