using UnityEngine;

/// <summary>
/// Play Games service ids. These are const, so their values are copied into every assembly that
/// uses them, and this Plugins file builds into Unity's firstpass assembly. Changing a value means
/// rebuilding the scripts that use it. The swimming scene passes leaderboard_swimming.
/// </summary>
public static class GoogleConstans {

	/// <summary>
	/// Achievement "Complete 100 Races ". Completed 100 races in the game.
	/// </summary>
	public const string achievement_completed_100_races = "YOUR_ACHIEVEMENT_ID_COMPLETED_100_RACES";

	/// <summary>
	/// Achievement "Play 10 Minutes ". Played for 10 minutes in the game.
	/// </summary>
	public const string achievement_spent_10_minutes = "YOUR_ACHIEVEMENT_ID_SPENT_10_MINUTES";

	/// <summary>
	/// Achievement "First 110m Hurdle Race". Played 110m Hurdle Race the first time.
	/// </summary>
	public const string achievement_first_110m_hurdle_race = "YOUR_ACHIEVEMENT_ID_FIRST_110M_HURDLE_RACE";

	/// <summary>
	/// Achievement "Share 1 time on Facebook". Shared something to Facebook 1 time from the game.
	/// </summary>
	public const string achievement_shared_on_facebook = "YOUR_ACHIEVEMENT_ID_SHARED_ON_FACEBOOK";

	/// <summary>
	/// Achievement "Login to Facebook". Login to Facebook from the game.
	/// </summary>
	public const string achievement_login_to_facebook = "YOUR_ACHIEVEMENT_ID_LOGIN_TO_FACEBOOK";

	/// <summary>
	/// Achievement "Complete 10 Races". Complete 10 races in the game.
	/// </summary>
	public const string achievement_completed_10_races = "YOUR_ACHIEVEMENT_ID_COMPLETED_10_RACES";

	/// <summary>
	/// Achievement "1500 Meters Covered". Covered 1500 meters total in the game.
	/// </summary>
	public const string achievement_1500_meters_covered = "YOUR_ACHIEVEMENT_ID_1500_METERS_COVERED";

	/// <summary>
	/// Achievement "Lift 5 Tonnes". Lifted a total of 5 tonnes of weight in the game.
	/// </summary>
	public const string achievement_lifted_5_tonnes = "YOUR_ACHIEVEMENT_ID_LIFTED_5_TONNES";

	/// <summary>
	/// Achievement "Lifted 500 KG" Lifted 500 KG in the game.
	/// </summary>
	public const string achievement_lifted_500kg = "YOUR_ACHIEVEMENT_ID_LIFTED_500KG";

	/// <summary>
	/// Achievement "First 100 Meters Raced". Played 100 meters race the first time.
	/// </summary>
	public const string achievement_first_100_meters_raced = "YOUR_ACHIEVEMENT_ID_FIRST_100_METERS_RACED";

	/// <summary>
	/// Achievement "Signin To Google" Login to Google from the game.
	/// </summary>
	public const string achievement_signin_to_google = "YOUR_ACHIEVEMENT_ID_SIGNIN_TO_GOOGLE";


	/// <summary>
	/// Post achievement for using facebook for more than 10 times.
	/// </summary>
	public const string achievement_posting_10_times_on_facebook = "YOUR_ACHIEVEMENT_ID_POSTING_10_TIMES_ON_FACEBOOK";

	/// <summary>
	/// Leaderboard Name "Long Jump" for the leaderboard of the same name used in Long Jump event.
	/// </summary>
	public const string leaderboard_long_jump = "YOUR_LEADERBOARD_ID_LONG_JUMP";

	/// <summary>
	/// Leaderboard Name "Swimming" for the leaderboard of the same name used in Swimming event.
	/// </summary>
	public const string leaderboard_swimming = "YOUR_LEADERBOARD_ID_SWIMMING";

	/// <summary>
	/// Leaderboard Name "Weight Lifting" for the leaderboard of the same name used in weight lifting event.
	/// </summary>
	public const string leaderboard_weight_lifting = "YOUR_LEADERBOARD_ID_WEIGHT_LIFTING";

	/// <summary>
	/// Leaderboard Name "Discuss Throw" for the leaderboard of the same name used in discuss throw event.
	/// </summary>
	public const string leaderboard_discuss_throw = "YOUR_LEADERBOARD_ID_DISCUSS_THROW";

	/// <summary>
	/// Achievement id for playing every day for seven days; the service treats it only as an opaque
	/// key.
	/// </summary>
	public const string achievement_played_everyday_for_7_days = "YOUR_ACHIEVEMENT_ID_PLAYED_EVERYDAY_FOR_7_DAYS";

	/// <summary>
	/// Leaderboard Name "Javelin Throw" for the leaderboard of the same name used in javelin throw event.
	/// </summary>
	public const string leaderboard_javelin_throw = "YOUR_LEADERBOARD_ID_JAVELIN_THROW";

	/// <summary>
	/// Leaderboard Name "Race1" for the leaderboard of the same name used in 100 m race event.
	/// </summary>
	public const string leaderboard_100m_race = "YOUR_LEADERBOARD_ID_100M_RACE";

	/// <summary>
	/// Achievement id for ten multiplayer games; it must match the id registered with the service
	/// exactly.
	/// </summary>
	public const string achievement_played_multiplayer_10_times = "YOUR_ACHIEVEMENT_ID_PLAYED_MULTIPLAYER_10_TIMES";

	/// <summary>
	/// The member name and the string differ; callers use the name, while the service sees only the
	/// string.
	/// </summary>
	public const string achievement_played_blocky_athletics_100_times = "YOUR_ACHIEVEMENT_ID_PLAYED_100_TIMES";

	/// <summary>
	/// Leaderboard Name "Race5" for the leaderboard of the same name used in 110 Hurdle Race event.
	/// </summary>
	public const string leaderboard_110m_hurdle_race = "YOUR_LEADERBOARD_ID_110M_HURDLE_RACE";
}
