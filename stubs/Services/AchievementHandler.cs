// Stand-in for the achievements service, not the service: each report is logged and recorded.
using System.Collections.Generic;
using UnityEngine;

public class AchievementHandler : MonoBehaviour
{
    /// <summary>Every report since the program started, kept across levels.</summary>
    public static readonly List<string> reported = new List<string>();

    private void Report(string achievement)
    {
        reported.Add(achievement);
        Debug.Log("AchievementHandler stand-in: " + achievement);
    }

    public void MatchOver()
    {
        Report("MatchOver");
    }

    public void PucksAreDoneSliding()
    {
        Report("PucksAreDoneSliding");
    }

    public void ThisPuckWillSlide(GameObject puck)
    {
        Report("ThisPuckWillSlide " + puck.name);
    }

    public void TournamentWon()
    {
        Report("TournamentWon");
    }

    public void NationChosen(string nation)
    {
        Report("NationChosen " + nation);
    }
}
