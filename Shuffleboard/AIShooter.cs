/*
 * Plays the computer opponent's turn. Shoot waits one second, then hands the Manager's Shoot a
 * random angle, a random thrust and a start point. The start point is drawn on each axis between
 * two scene markers that Start looks up. The angle and thrust ranges are inspector fields.
 */
using UnityEngine;
using System.Collections;

public class AIShooter : MonoBehaviour
{
    private GameObject manager;
    private Vector3 positionMin;
    private Vector3 positionMax;

    public float angleMin = -7f;
    public float angleMax = 7f;

    public float thrustMin = 0.4f;
    public float thrustMax = 0.8f;

    Vector3 GenerateStartPosition()
    {
        return new Vector3(Random.Range(positionMin.x,positionMax.x), Random.Range(positionMin.y, positionMax.y), Random.Range(positionMin.z, positionMax.z));
    }

    float GenerateAngle()
    {
        return Random.Range(angleMin, angleMax);
    }

    float GenerateThrust()
    {
        return Random.Range(thrustMin, thrustMax);
    }

    IEnumerator ShootLater(float secs)
    {
        yield return new WaitForSeconds(secs);
        if (manager == null)
        {
            // If the coroutine runs before Start has filled manager, the scene lookups happen
            // here, so the call below has a target.
            Start();
        }
		manager.GetComponent<Manager>().Shoot(GenerateAngle(), GenerateThrust(), GenerateStartPosition());
    }

    public void Shoot()
    {
        StartCoroutine(ShootLater(1.0f));
    }

	// Use this for initialization
    void Start()
    {
        manager = GameObject.Find("Manager");
        positionMax = GameObject.Find("AIShooterPositionMax").transform.position;
        positionMin = GameObject.Find("AIShooterPositionMin").transform.position;
    }
	
	// Update is called once per frame
	void Update()
    {
	
    }
    
}
