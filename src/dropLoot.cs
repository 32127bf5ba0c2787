/*
 * Spawns a pickup 0.5 units above this object when drop is called. An assigned core is always
 * spawned and ends the call. Otherwise one random roll picks at most one of three circuit prefabs,
 * or nothing.
 */
using UnityEngine;

public class dropLoot : MonoBehaviour
{
    public GameObject core;
    public GameObject circuitl;
    public GameObject circuitm;
    public GameObject circuits;

    public void drop()
    {
        //drop core if reference is given
        if (core != null)
        {
            // Quaternion (0,0,0,1) is the identity rotation, so the pickup spawns upright whatever
            // way the enemy faces.
            Instantiate(core, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.5f, gameObject.transform.position.z), new Quaternion(0f, 0f, 0f, 1f));

            return;
        }

        //random drop if core reference is not given
        int rndDrop = Random.Range(1, 101);

        if (circuitl != null && rndDrop > 0 && rndDrop <= 2)
        {
            Instantiate(circuitl, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.5f, gameObject.transform.position.z), new Quaternion(0f, 0f, 0f, 1f));
        }

        if (circuitm != null && rndDrop > 2 && rndDrop <= 6)
        {
            Instantiate(circuitm, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.5f, gameObject.transform.position.z), new Quaternion(0f, 0f, 0f, 1f));
        }
        
        if (circuits != null && rndDrop > 6 && rndDrop <= 14)
        {
            Instantiate(circuits, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.5f, gameObject.transform.position.z), new Quaternion(0f, 0f, 0f, 1f));
        }
    }
}
