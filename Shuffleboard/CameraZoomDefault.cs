/*
 * Centres the main orthographic camera on the midpoint of two markers, keeping its own z, and sets
 * its size to half their vertical gap, so both markers lie on the screen edges.
 */
using UnityEngine;

public class CameraZoomDefault : MonoBehaviour
{
    private Transform fov1;
    private Transform fov2;

    // Use this for initialization
    void Start()
    {
        fov1 = GameObject.Find("CameraFOV1").transform;
        fov2 = GameObject.Find("CameraFOV2").transform;
        Vector3 pos = (fov1.position + fov2.position) / 2; 
        Camera.main.transform.position = new Vector3(pos.x, pos.y, Camera.main.transform.position.z);
        Camera.main.orthographicSize = Mathf.Abs(fov2.position.y - fov1.position.y) / 2;
    }

    void Update()
    {
    }
}
