/*
 * Fires pooled arrows from a spawn point toward random targets. TriggerShoot sets the Animator's
 * Shoot bool; each ShootArrow takes ammo from the child AmmunitionManager, aims and releases it,
 * and after numberofArrows shots resets its count and clears Shoot.
 */
using UnityEngine;

public class EnemyShooter : MonoBehaviour
{
    AmmunitionManager amMana;
    public Transform spawnPoint;
    public Transform[] shootAt = new Transform[6];
    public int numberofArrows;
    GameObject tempArrow;

    Animator anim;

    int arrowsShot;
    // Use this for initialization
    void Awake()
    {
        anim = GetComponent<Animator>();
        amMana = GetComponentInChildren<AmmunitionManager>();

        // GetComponentInChildren returns this object's own Transform first, so this picks its
        // first child and overrides any Inspector value.
        spawnPoint = GetComponentInChildren<Transform>().GetChild(0).transform;
    }

    void ShootTwoTimes()
    {
        ShootArrow();
        ShootArrow();
    }
    void ShootArrow()
    {

        // Integer Random.Range excludes the upper bound, giving indices 0 to 5, so all six shootAt
        // slots must be filled.
        Transform t = shootAt[Random.Range(0,6)];
        tempArrow = amMana.GetPooledAmmo();
        tempArrow.transform.position = spawnPoint.position;
        tempArrow.transform.LookAt(t);
        tempArrow.transform.parent = null;

        tempArrow.SetActive(true);
        arrowsShot++;
        if (arrowsShot == numberofArrows)
        {
            arrowsShot = 0;
            anim.SetBool("Shoot", false);
        }

    }

    void TriggerShoot()
    {
        anim.SetBool("Shoot", true);
    }
}
