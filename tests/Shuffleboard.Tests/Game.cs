using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's start and its commands, as a user at the console would.
/// </summary>
public static class Game
{
    /// <summary>The local player's shot from the start area: thrust 0.7, up to y 59.3, 3 points.</summary>
    public const string shot = "drag StartArea 0 1 0 8";

    public static void Start(int seed = 1, string prefsFile = null)
    {
        MPHandler.Instance().ClearMP();
        MatchServer.Instance().matches.Clear();
        AchievementHandler.reported.Clear();
        Host.Start(prefsFile, seed);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.True(Host.Execute(command), command);
        }
    }

    public static T Get<T>(string name) where T : class
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static TurnamentHandler Handler()
    {
        return UnityEngine.Object.FindObjectOfType<TurnamentHandler>();
    }

    public static GameObject[] Pucks()
    {
        return GameObject.FindGameObjectsWithTag("Puck");
    }

    public static bool IsTurnOf(string player)
    {
        return Get<Manager>("Manager").IsCurrentPlayer(GameObject.Find(player));
    }

    /// <summary>Runs the command and frames of 0.02 s until the condition holds.</summary>
    public static void Until(Func<bool> done, string command = "wait 0.02", float seconds = 200)
    {
        for (float t = 0; !done(); t += Engine.frameTime)
        {
            Assert.True(t < seconds, "timed out");
            Run(command);
        }
    }

    /// <summary>A new tournament on the instant lane, the nation of the slot chosen, Play pressed.</summary>
    public static void PlayTournamentMatch(string slot = "Slot1")
    {
        Run("click Instant_Tournament", "click " + slot, "click Play");
    }

    /// <summary>Local shots whenever it is the local turn, until the condition holds.</summary>
    public static void PlayUntil(Func<bool> done, float seconds = 600)
    {
        for (float t = 0; !done(); t += 0.5f)
        {
            Assert.True(t < seconds, "timed out");
            Run(shot, "wait 0.5");
        }
    }

    /// <summary>
    /// From the lane: back to the tournament, the match's totals set as if rounds were played, Play,
    /// and the given shot until the match is over; then Continue and the tournament again.
    /// </summary>
    public static void FinishMatch(int localScore, int otherScore, string localShot)
    {
        Run("key escape");
        TurnamentHandler handler = Handler();
        bool local1 = handler.GetMatchNation1() == handler.GetNationality();
        handler.SetPlayer1Score(local1 ? localScore : otherScore);
        handler.SetPlayer2Score(local1 ? otherScore : localScore);
        Run("click Play");
        Until(() => Application.loadedLevelName == "MatchResult", localShot, 900);
        Run("click Continue", "click Tournament");
    }
}
