/*
 * Keeps a fixed pool of inactive bullets, made in Awake as children, and hands them out round
 * robin: with 3 loaded, the order is 0, 1, 2, 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmmunitionManager : MonoBehaviour
{
	public BulletVarObject bulletVar;
	List<GameObject> pool = new List<GameObject>();
	int index;

	void Awake()
	{
		for (int i = 0; i < bulletVar.loadedBullets; i++)
		{
			GameObject bullet = Instantiate(bulletVar.bullet, transform.position, Quaternion.identity);
			bullet.transform.parent = transform;
			bullet.SetActive(false);
			pool.Add(bullet);
		}
	}

	public GameObject GetPooledAmmo()
	{
		GameObject bullet = pool[index];
		index = (index + 1) % pool.Count;
		return bullet;
	}
}
