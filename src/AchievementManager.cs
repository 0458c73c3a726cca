using UnityEngine;

/// <summary>
/// Reports each achievement the finished run has met to the signed-in platform. Player_Script calls it
/// once per run at game over.
/// </summary>
public static class AchievementManager {

	public static void CheckAchievements()
	{
		Player_Script player = Player_Script.instance;
		if (player.getScore () >= 10)
			unlock ("YOUR_ACHIEVEMENT_ID_SCORE");
		if (player.getMidObstacle () >= 10)
			unlock ("YOUR_ACHIEVEMENT_ID_MID");
		if (player.getSideObstacle () >= 10)
			unlock ("YOUR_ACHIEVEMENT_ID_SIDE");
		if (player.getLastObstacleHit ().Equals ("Triangle_Small(Clone)"))
			unlock ("YOUR_ACHIEVEMENT_ID_SMALL_TRIANGLE");
	}

	static void unlock(string achievementId)
	{
		Social.ReportProgress (achievementId, 100.0, success => {
			Debug.Log ("achievement " + achievementId + " reported: " + success);
		});
	}
}
