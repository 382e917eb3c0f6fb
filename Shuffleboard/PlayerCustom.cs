using UnityEngine;

/// <summary>
/// One side of a match: who plays it, its roll for the turn order, its puck colour and its points
/// from finished rounds.
/// </summary>
public class PlayerCustom : MonoBehaviour
{
    public enum PlayerType
    {
        localhuman,
        ai,
        remote
    }

    public PlayerType playerType;
    public int roll;
    public Color puckColor;
    /// <summary>1 or 2, set in the level.</summary>
    public int playerNumber;
    private int pointsFromOtherRounds;

    public int GetPlayerNumber()
    {
        return playerNumber;
    }

    public bool IsLocal()
    {
        return playerType == PlayerType.localhuman;
    }

    public bool IsAI()
    {
        return playerType == PlayerType.ai;
    }

    public bool IsRemote()
    {
        return playerType == PlayerType.remote;
    }

    public void AddPoints(int points)
    {
        pointsFromOtherRounds += points;
    }

    public int GetPointsFromOtherRounds()
    {
        return pointsFromOtherRounds;
    }
}
