using System.Collections.Generic;
using ShuffleboardDataModel;
using UnityEngine;

/// <summary>
/// Shows the opponent's last shot from its snapshots, then loads the lane again to go on from the
/// turn's puck states.
/// </summary>
public class MPPlayback : MonoBehaviour
{
    private DataSnapshot[] snapshots;
    private readonly List<GameObject> pucks = new List<GameObject>();
    private float time;

    public void PlayBack(DataSnapshot[] snapshots)
    {
        this.snapshots = snapshots;
        GameObject.Find("StartArea").GetComponent<StartArea>().SetLocalPlayerEnabled(false);
        foreach (DataPuck state in snapshots[0].GetPucks())
        {
            pucks.Add(GetComponent<MPManager>().PuckFromState(state));
        }
    }

    void Update()
    {
        if (snapshots == null)
        {
            return;
        }
        time += Time.deltaTime;
        DataSnapshot shown = snapshots[0];
        foreach (DataSnapshot snapshot in snapshots)
        {
            if (snapshot.GetTimeStamp() <= time * 1000)
            {
                shown = snapshot;
            }
        }
        DataPuck[] states = shown.GetPucks();
        for (int i = 0; i < pucks.Count && i < states.Length; i++)
        {
            pucks[i].transform.position = new Vector3(states[i].GetPositionX(), states[i].GetPositionY(), 0);
            // Each frame, since a puck takes its owner's colour at its Start.
            pucks[i].GetComponent<SpriteRenderer>().color = MPManager.ToColor(states[i].GetColor());
        }
        if (shown == snapshots[snapshots.Length - 1])
        {
            snapshots = null;
            MPHandler.Instance().EndShowSnapshots();
            Application.LoadLevel(MPHandler.Instance().GetTurn().GetLaneName());
        }
    }
}
