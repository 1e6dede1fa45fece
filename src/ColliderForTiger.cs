/*
 * SetPosition moves this object to a random coordinate between minPosZ and maxPosZ, on world X
 * when useRandomAtX is set and on world Z otherwise, keeping the other axes unchanged; TagThis
 * stores one of three collTag values.
 */
using UnityEngine;

public class ColliderForTiger : MonoBehaviour
{
    public enum collTag
    {
        leftColl, rightColl, middle
    }
    public collTag TagThis;
    public float minPosZ;
    public float maxPosZ;
    public bool useRandomAtX;
   
    public void SetPosition()
    {
        if (useRandomAtX)
        {
            transform.position = new Vector3(Random.Range(minPosZ,maxPosZ), transform.position.y, transform.position.z);          
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, Random.Range(minPosZ, maxPosZ));          
        }
    }
  
}
