/// <summary>
/// The global scopes are 0 to 2, and FriendsAllTime follows as 3.
/// </summary>
public enum LeaderboardScope
{
	/// Load global leaderboard data.
	GlobalAllTime = 0,
	GlobalWeek,
	GlobalDay,
	
	/// Load score data for friends only.
	FriendsAllTime,
}
