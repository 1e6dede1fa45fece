/// <summary>
/// Serializable run state: death and revive flags, immunity, durations, revive keys and star
/// counts.
/// </summary>
[System.Serializable]
public class HealthVar
{
	public bool dead;
	public bool ifRevived;
	public bool doNotKillPlayer;
	public float immuneTime = 3f;
	public float flyTime = 3f;
	public float timeScale = 0.5f;
	public int reviveKeysForLevel = 2;
	public int allReviveKeys = 5;
	public int currentStars;
	public int allStarsTillNow;
}
