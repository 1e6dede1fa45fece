using UnityEngine;
public class TargetManager : MonoBehaviour {

	public static TargetManager insta;
	public Transform path;
	public ParticleSystem fireWorks;
 	private Vector3[] points;
	[HideInInspector]
	public Vector3 currentTarget;
	[HideInInspector]
	public Vector3 nextTarget;
	[HideInInspector]
	public bool targetFinished = false;
	int i = 0;
	int j =0;
	bool isPathAsigned = true;
	void Awake()
	{
		insta = this;
		try
		{
		   // Inactive waypoints are detached from the path, so childCount and points cover only
		   // the active ones. The walk goes from the last child so a detach shifts none still to come.
		   for(int k = path.childCount - 1; k >= 0; k--)
		   {
			  Transform child = path.GetChild(k);
			  if(!child.gameObject.activeSelf)
			  {
					print(child.name);
					child.parent = null;
			  }
		   }
		   points = new Vector3[path.childCount];
		}
		catch(UnassignedReferenceException)
		{
			// Without a path, points is empty and Start copies nothing.
			points = new Vector3[0];
			isPathAsigned = false;
		}
		if(fireWorks != null)
		fireWorks.Clear();
	} // fun;

	// Use this for initialization
	void Start () 
	{
		if(isPathAsigned)
		{
			for(int i =0; i < path.childCount; i++)
			{
				points[i].x = path.GetChild(i).position.x;
				points[i].y = path.GetChild(i).position.y;
				points[i].z = path.GetChild(i).position.z;
			} // for
		} // if
	} // fun

	/// <summary>
	/// Each call advances i and returns points[i-1]. Past the end it finishes the level and returns
	/// the last target. It plays fireworks only if the level is completed. With no points it
	/// returns Vector3.up.
	/// </summary>
	public Vector3 SetCurrentTarget()
	{
		if(points.Length > 0)
		{
			i++;
			if(points.Length > (i-1))
			{
				currentTarget = points[i-1];
				return currentTarget;
			} 
			else
			{
				targetFinished = true;
				LevelManager.insta.SavingUnlockedStars();
	            AnimationManager.insta.Idle();
                AnimationManager.insta.anim.SetBool(AnimationManager.insta.runHash, false);
				AnimationManager.insta.anim.SetBool("LevelC", true);
				if(fireWorks != null)
				{
					if(LevelManager.insta.IsLevelCompleted())
					fireWorks.Play();
				}
	           return currentTarget;
			} // else
			
		} 
		return Vector3.up;
	} // fun

    /// <summary>
    /// j runs one ahead of i: the first calls give points[0] and points[1]. Past the end this
    /// returns Vector3.zero.
    /// </summary>
    public Vector3 SetNextTarget()
	{
		if(points.Length > 0)
		{
			j++;
			if(points.Length > j)
			{
				nextTarget = points[j];
				return nextTarget;
			}

			 
		}
		return Vector3.zero;
	} // fun	
	/// <summary>
	/// Re-reads the waypoint positions, then zeroes both indices so the next targets start at the
	/// first point.
	/// </summary>
	public void OnRestart()
	{
		Start();
		targetFinished = false;
		i = 0;
		j = 0;
	} // fun
} // class
