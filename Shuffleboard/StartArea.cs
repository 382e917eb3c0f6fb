using UnityEngine;

/// <summary>
/// The local player's shot: press in the area, drag and release. The press point is the start, the
/// drag's direction the angle and its length the thrust.
/// </summary>
public class StartArea : MonoBehaviour
{
    /// <summary>The drag length that gives full thrust.</summary>
    public float fullPowerLength = 10f;
    private bool localPlayerEnabled = true;
    private bool pressed;
    private Vector3 pressPosition;

    public void SetLocalPlayerEnabled(bool value)
    {
        localPlayerEnabled = value;
    }

    void OnMouseDown()
    {
        pressed = localPlayerEnabled;
        pressPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    void OnMouseUp()
    {
        if (!pressed || !localPlayerEnabled)
        {
            return;
        }
        pressed = false;
        Vector3 drag = Camera.main.ScreenToWorldPoint(Input.mousePosition) - pressPosition;
        // Degrees from straight up, positive to the left, as Manager.Shoot reads them.
        float angle = Mathf.Atan2(-drag.x, drag.y) * Mathf.Rad2Deg;
        float thrust = Mathf.Min(drag.magnitude / fullPowerLength, 1f);
        SetLocalPlayerEnabled(false);
        GameObject.Find("Manager").GetComponent<Manager>().Shoot(angle, thrust, pressPosition);
    }
}
