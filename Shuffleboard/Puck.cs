using UnityEngine;

/// <summary>
/// A shot puck: its owner, and whether it is still in the safe zone. A puck that left it is out of
/// play: it explodes once, is hidden and scores 0, but still counts among the round's pucks.
/// </summary>
public class Puck : MonoBehaviour
{
    private GameObject player;
    private bool inSafeZone = true;
    private bool exploded;

    public void InitFromPlayer(GameObject player, float linDrag)
    {
        this.player = player;
        GetComponent<Rigidbody2D>().drag = linDrag;
        GetComponent<SpriteRenderer>().color = player.GetComponent<PlayerCustom>().puckColor;
    }

    /// <summary>
    /// Takes the owner's colour again once the round has started: restored pucks are made before
    /// the round sets the players' colours.
    /// </summary>
    void Start()
    {
        GetComponent<SpriteRenderer>().color = player.GetComponent<PlayerCustom>().puckColor;
    }

    public int GetPlayerNo()
    {
        return player.GetComponent<PlayerCustom>().GetPlayerNumber();
    }

    public void SafeZoneExited()
    {
        inSafeZone = false;
    }

    public int GetSafeZoneAsInt()
    {
        return inSafeZone ? 1 : 0;
    }

    public void SetSafeZoneFromInt(int value)
    {
        inSafeZone = value == 1;
    }

    public void CheckSafeZone()
    {
        if (inSafeZone || exploded)
        {
            return;
        }
        exploded = true;
        GetComponent<ExplodePuck>().Explode();
        GetComponent<SpriteRenderer>().enabled = false;
    }

    /// <summary>
    /// Gives the puck's points to its owner and takes it off the lane; untagged at once, so that the
    /// pucks still tagged are the ones in play.
    /// </summary>
    public void CleanUpAfterRound()
    {
        player.GetComponent<PlayerCustom>().AddPoints(GetComponentInChildren<PuckPoints>().GetPoints());
        gameObject.tag = "Untagged";
        Destroy(gameObject);
    }
}
