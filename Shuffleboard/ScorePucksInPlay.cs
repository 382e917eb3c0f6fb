/*
 * Shows one player's points from pucks on the lane, as a number in brackets. Refresh sums the
 * points of every tagged puck whose owner matches this player. Update eases the shown value toward
 * that sum until it rounds to it. ScoreFromPucksInPlay returns the sum at once, not the eased
 * value.
 */
using UnityEngine;

public class ScorePucksInPlay : MonoBehaviour
{
    public GameObject player;
    private float score;
    private int targetScore;
	
	// Use this for initialization
    void Start()
    {
        GetComponent<TextMesh>().text = "(" + Mathf.RoundToInt(score) + ")";
        GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerName = "HUD1";  //Setting the render order
    }
	
	// Update is called once per frame
    void Update()
    {
        if (Mathf.RoundToInt(score) == targetScore)
        {
            return;
        }

        // At 60 frames per second this closes about a twelfth of the remaining gap each frame.
        score = Mathf.Lerp(score, targetScore, Time.deltaTime * 5);
        GetComponent<TextMesh>().text = "(" + Mathf.RoundToInt(score) + ")";
    }

    public void Refresh()
    {
        GameObject[] pucks = GameObject.FindGameObjectsWithTag("Puck");
        int sumScore = 0;
        foreach (GameObject puck in pucks)
        {
            if (puck.GetComponent<Puck>().GetPlayerNo() == player.GetComponent<PlayerCustom>().GetPlayerNumber())
            {
                sumScore += puck.GetComponentInChildren<PuckPoints>().GetPoints();
            }
        }
        targetScore = sumScore;
    }

    public int ScoreFromPucksInPlay()
    {
        return targetScore;
    }

    public bool IsScoreLocalPlayer()
    {
        return player.GetComponent<PlayerCustom>().IsLocal();
    }
}
