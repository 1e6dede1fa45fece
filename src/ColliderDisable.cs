/*
 * Two private methods that switch this object's BoxCollider on or off.
 */
using UnityEngine;

public class ColliderDisable : MonoBehaviour
{

    void Start()
    {

    }

    private void Disable()
    {
        GetComponent<BoxCollider>().enabled = false;
    }

    private void Enable()
    {
        GetComponent<BoxCollider>().enabled = true;
    }
}
