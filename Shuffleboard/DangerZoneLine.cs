/*
 * Tells each object tagged Puck that enters this 2D trigger that it has left the safe zone; other
 * objects are ignored.
 */
using UnityEngine;

public class DangerZoneLine : MonoBehaviour
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D coll) 
    {
        if (!coll.gameObject.tag.Equals("Puck"))
        {
            return;
        }
        coll.gameObject.GetComponent<Puck>().SafeZoneExited();
    }
}
