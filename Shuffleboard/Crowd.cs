using UnityEngine;

/// <summary>
/// Cheers when the local player's pucks in play score more than the other side's, groans otherwise.
/// </summary>
public class Crowd : MonoBehaviour
{
    public GameObject cheer;
    public GameObject groan;

    public void OnScoreUpdated(int localScore, int otherScore)
    {
        GameObject sound = Instantiate(localScore > otherScore ? cheer : groan);
        sound.GetComponent<PlaySoundAndTerminate>().PlaySound();
    }
}
