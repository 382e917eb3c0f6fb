/*
 * Ties a lane to the multiplayer turn held by MPHandler, and does nothing unless a match is being
 * played rather than replayed. At Start it gives Player1 and Player2 their type, saved points and
 * colour from the turn's DataPlayers, and rebuilds the pucks left on the lane from the stored puck
 * states. From a shot until the pucks stop, it adds a timed snapshot every frame. It then writes
 * the snapshots and the final puck states into the turn, and OnTurnOver sends that turn to the
 * other player.
 */
using System.Collections.Generic;
using ShuffleboardDataModel;
using UnityEngine;

/// <summary>
/// The lane's part of a multiplayer match: sets up the players and pucks from the turn, records the
/// local shot as snapshots and hands the turn on. Outside a match it does nothing.
/// </summary>
public class MPManager : MonoBehaviour
{
    /// <summary>
    /// Player1 and Player2, in DataPlayer order. Only Start sets this, and only in a match, so
    /// LocalPlayer works only while a match runs on this lane.
    /// </summary>
    private GameObject[] players;
    private readonly List<DataSnapshot> snapshots = new List<DataSnapshot>();
    private bool recording;
    private float timeSinceShot;

    void Start()
    {
        if (!MPHandler.Instance().IsMPPlaying())
        {
            return;
        }
        players = new GameObject[] { GameObject.Find("Player1"), GameObject.Find("Player2") };
        DataPlayer[] dataPlayers = MPHandler.Instance().GetPlayers();
        for (int i = 0; i < players.Length; i++)
        {
            PlayerCustom player = players[i].GetComponent<PlayerCustom>();
            // The side whose pid equals the signed-in user's id is played here, and the other side
            // is played remotely.
            player.playerType = dataPlayers[i].GetPId().Equals(Social.localUser.id) ? PlayerCustom.PlayerType.localhuman : PlayerCustom.PlayerType.remote;
            player.AddPoints(dataPlayers[i].GetPoints());
            player.puckColor = ToColor(dataPlayers[i].GetColor());
        }

        DataPuck[] states = MPHandler.Instance().GetTurn().GetCurrentPuckStates();
        // With no stored puck states the lane starts empty, as in a new match.
        if (states == null)
        {
            return;
        }
        foreach (DataPuck state in states)
        {
            GameObject puck = PuckFromState(state);
            // Restores whether the puck was still in play: IsInGame true becomes 1, which keeps it
            // in the safe zone.
            puck.GetComponent<Puck>().SetSafeZoneFromInt(state.IsInGame() ? 1 : 0);
            GetComponent<Manager>().OnMPPuckAdded(puck);
        }
    }

    void Update()
    {
        if (!recording)
        {
            return;
        }
        // While recording, one snapshot is taken per frame, each stamped with the time since the
        // shot.
        timeSinceShot += Time.deltaTime;
        Snapshot();
    }

    /// <summary>
    /// A puck of the lane's prefab where the state says, owned by the player of its pid:
    /// DataPlayers[0] is Player1, [1] Player2.
    /// </summary>
    public GameObject PuckFromState(DataPuck state)
    {
        Manager manager = GetComponent<Manager>();
        DataPlayer[] dataPlayers = MPHandler.Instance().GetPlayers();
        // The owner is found by pid. Pucks of the first DataPlayer go to Player1, and any other
        // result of PlayerFromPId goes to Player2.
        GameObject owner = GameObject.Find(state.PlayerFromPId(dataPlayers) == dataPlayers[0] ? "Player1" : "Player2");
        GameObject puck = Instantiate(manager.puckPrefab, new Vector3(state.GetPositionX(), state.GetPositionY(), 0), Quaternion.identity) as GameObject;
        puck.GetComponent<Puck>().InitFromPlayer(owner, manager.linDrag);
        return puck;
    }

    public static Color ToColor(DataColor c)
    {
        return new Color(c.r, c.g, c.b, c.a);
    }

    public void OnShootPuck()
    {
        if (!MPHandler.Instance().IsMPPlaying())
        {
            return;
        }
        // A new shot starts a fresh recording at time 0. Its first snapshot is taken at once,
        // before any puck has moved.
        snapshots.Clear();
        timeSinceShot = 0;
        recording = true;
        Snapshot();
    }

    public void OnPucksStopped()
    {
        if (!MPHandler.Instance().IsMPPlaying())
        {
            return;
        }
        recording = false;
        // A last snapshot is taken at rest, so a replay ends where the puck states written next
        // place the pucks.
        Snapshot();
        MPHandler.Instance().GetTurn().SetSnapshots(snapshots.ToArray());
        MPHandler.Instance().GetTurn().SetCurrentPuckStates(PuckStates());
    }

    public void OnTurnOver()
    {
        if (!MPHandler.Instance().IsMPPlaying())
        {
            return;
        }
        MPHandler.Instance().HandOn();
        // The turn has been sent to the other player, so local input on the start area is turned
        // off.
        GameObject.Find("StartArea").GetComponent<StartArea>().SetLocalPlayerEnabled(false);
    }

    public GameObject LocalPlayer()
    {
        return players[0].GetComponent<PlayerCustom>().IsLocal() ? players[0] : players[1];
    }

    private void Snapshot()
    {
        // The time stamp is in milliseconds and truncated: 0.0167 s since the shot gives 16.
        snapshots.Add(new DataSnapshot((long)(timeSinceShot * 1000), PuckStates()));
    }

    private DataPuck[] PuckStates()
    {
        var states = new List<DataPuck>();
        foreach (GameObject puck in GetComponent<Manager>().GetPucks())
        {
            // Player number 1 or 2 maps to DataPlayer index 0 or 1, and that player's pid marks
            // the puck's owner.
            string pid = MPHandler.Instance().GetPlayers()[puck.GetComponent<Puck>().GetPlayerNo() - 1].GetPId();
            Color c = puck.GetComponent<SpriteRenderer>().color;
            // The in-game flag is true only while the puck is in the safe zone. Its points come
            // from the PuckPoints child and are 0 once it has left.
            states.Add(new DataPuck(pid, puck.transform.position.x, puck.transform.position.y,
                puck.GetComponentInChildren<PuckPoints>().GetPoints(), puck.GetComponent<Puck>().GetSafeZoneAsInt() == 1,
                new DataColor(c.r, c.g, c.b)));
        }
        return states.ToArray();
    }
}
