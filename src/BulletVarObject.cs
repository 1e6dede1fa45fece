/*
 * Editor-creatable asset storing a bullet GameObject and a loaded count.
 */
using UnityEngine;

[CreateAssetMenu]
public class BulletVarObject : ScriptableObject
{
	[Header("Bullets")]
	public GameObject bullet;
	/// <summary>
	/// Six is only the default for newly created assets.
	/// </summary>
	public int loadedBullets = 6;
}
