using UnityEngine;

/// <summary>
/// The zone a puck lies in: the number of lane lines it has passed; 0 once it left the safe zone.
/// </summary>
public class PuckPoints : MonoBehaviour
{
    public int GetPoints()
    {
        if (transform.parent.GetComponent<Puck>().GetSafeZoneAsInt() == 0)
        {
            return 0;
        }
        int points = 0;
        foreach (LaneLine line in FindObjectsOfType<LaneLine>())
        {
            if (line.transform.position.y < transform.position.y)
            {
                points++;
            }
        }
        return points;
    }
}
