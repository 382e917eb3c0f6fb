/*
 * Plays single matches against the computer through Game's console commands, checking who shoots
 * first and in which colour, how a shot slides, scores or explodes, what happens when an
 * eight-puck round ends and at fifty points, and that leaving and coming back restores a
 * half-played round. Each test starts a fresh game with a fixed seed, which the class summary ties
 * to which side plays first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A match against the computer, from the start: Tournament, a nation chosen, Play. With seed 8 the
/// player, on Player1, plays first.
/// </summary>
public class MatchTests
{
    /// <summary>
    /// The puck colours that the tests compare: yellow for the side that plays first and blue for
    /// the other, as the assertions below expect.
    /// </summary>
    private static readonly Color blue = new Color(0, 0, 1, 1);
    private static readonly Color yellow = new Color(1, 1, 0, 1);

    [Fact]
    public void HigherRollPlaysFirstAndLowerRollIsBlue()
    {
        Game.Start(3);
        Game.PlayTournamentMatch("Slot2");

        PlayerCustom player1 = Game.Get<PlayerCustom>("Player1");
        PlayerCustom player2 = Game.Get<PlayerCustom>("Player2");
        Assert.Equal(PlayerCustom.PlayerType.ai, player1.playerType);
        Assert.Equal(PlayerCustom.PlayerType.localhuman, player2.playerType);
        Assert.Equal(Game.Handler().GetPlayer1Roll(), player1.roll);
        // The higher roll goes first; with seed 3 the computer sits on Player1, so this comparison
        // decides which flag is active and who gets yellow.
        bool first1 = player1.roll > player2.roll;
        Assert.Equal(first1, Game.IsTurnOf("Player1"));
        Assert.Equal(first1, Game.Get<Animator>("InfoPlayer1Container").bools["FlagActive"]);
        Assert.Equal(!first1, Game.Get<Animator>("InfoPlayer2Container").bools["FlagActive"]);
        Assert.Equal(first1 ? yellow : blue, player1.puckColor);
        Assert.Equal(first1 ? blue : yellow, player2.puckColor);
    }

    [Fact]
    public void LocalShotSlidesStopsScoresAndTheComputerShootsASecondLater()
    {
        Game.Start(8);
        Game.PlayTournamentMatch();
        Assert.True(Game.IsTurnOf("Player1"));

        // This drag differs from Game.shot in its third value, -0.5 instead of 0, and the puck is
        // later expected to stop left of x 0.
        Game.Run("drag StartArea 0 1 -0.5 8");
        GameObject puck = Game.Pucks().Single();
        Assert.Equal("Puck1*Player1", puck.name);
        Assert.Equal(yellow, puck.GetComponent<SpriteRenderer>().color);
        // The turn passes only once the puck has stopped, which the velocity check below confirms.
        Game.Until(() => Game.IsTurnOf("Player2"));

        Assert.True(puck.GetComponent<Rigidbody2D>().velocity.magnitude <= 0.05f);
        Assert.InRange(puck.transform.position.y, 55, 60);
        Assert.True(puck.transform.position.x < 0);
        Assert.NotNull(GameObject.Find("Cheer(Clone)"));
        Assert.True(Game.Get<Animator>("InfoPlayer2Container").bools["FlagActive"]);
        Assert.False(Game.Get<Animator>("InfoPlayer1Container").bools["FlagActive"]);
        // The local shot is sent during the computer's turn, and the count stays at one puck: the
        // computer's puck appears only between 0.86 and 1.06 s.
        Game.Run(Game.shot, "wait 0.86");
        Assert.Single(Game.Pucks());
        Game.Run("wait 0.2");
        Assert.Equal(2, Game.Pucks().Length);
        // The bracketed score text for Player1 reaches 3 from the first puck.
        Game.Until(() => Game.Get<TextMesh>("ScorePlayer1").text == "(3)");
    }

    [Fact]
    public void PuckPastTheDangerZoneLineExplodesAndScoresNothing()
    {
        Game.Start(8);
        Game.PlayTournamentMatch();

        // With 20 as the last drag value instead of 8, the puck ends beyond y 60.
        Game.Run("drag StartArea 0 1 0 20");
        GameObject puck = Game.Pucks().Single();
        Game.Until(() => Game.IsTurnOf("Player2"));

        Assert.True(puck.transform.position.y > 60);
        Assert.True(puck.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(puck.GetComponent<SpriteRenderer>().enabled);
        // An exploded puck stays in the Manager's list, hidden, playing its particles, and worth
        // zero points.
        Assert.Equal(0, puck.GetComponentInChildren<PuckPoints>().GetPoints());
        Assert.Contains(puck, Game.Get<Manager>("Manager").GetPucks());
        Assert.Equal("(0)", Game.Get<TextMesh>("ScorePlayer1").text);
    }

    [Fact]
    public void AfterEightPucksTheTotalsAreSavedAndTheOtherSideStartsTheNextRound()
    {
        Game.Start(8);
        Game.PlayTournamentMatch();
        int roll1 = Game.Handler().GetPlayer1Roll();
        int roll2 = Game.Handler().GetPlayer2Roll();
        int interstitials = Monetizer.Instance().interstitialsRequested;

        // Game.shot is sent every frame until an interstitial is requested, which marks the end of
        // the round; the count must rise by exactly one.
        Game.Until(() => Monetizer.Instance().interstitialsRequested > interstitials, Game.shot);

        Assert.Equal(interstitials + 1, Monetizer.Instance().interstitialsRequested);
        // 12 matches four local pucks at the 3 points Game.shot earns, now banked as the total
        // from earlier rounds and saved in the handler.
        Assert.Equal(12, Game.Get<PlayerCustom>("Player1").GetPointsFromOtherRounds());
        Assert.Equal(12, Game.Handler().GetPlayer1Score());
        Assert.Equal(Game.Get<PlayerCustom>("Player2").GetPointsFromOtherRounds(), Game.Handler().GetPlayer2Score());
        Assert.Empty(Game.Get<Manager>("Manager").GetPucks());
        // The rolls are swapped for the next round, so the side that played second now plays first
        // and Player1 turns blue.
        Assert.Equal((roll2, roll1), (Game.Handler().GetPlayer1Roll(), Game.Handler().GetPlayer2Roll()));
        Assert.True(Game.IsTurnOf("Player2"));
        Assert.Equal(blue, Game.Get<PlayerCustom>("Player1").puckColor);
    }

    [Fact]
    public void AtFiftyTheMatchIsOverAndTheSideAheadGetsConfetti()
    {
        Game.Start(8);
        Game.PlayTournamentMatch();
        Game.Run("key escape");
        // Player1 starts at 45, so the match ends after this round; 45 plus the round's 12 gives
        // the 57 checked below.
        Game.Handler().SetPlayer1Score(45);
        string nation1 = Game.Handler().GetMatchNation1();
        string nation2 = Game.Handler().GetMatchNation2();
        Game.Run("click Play");

        Game.PlayUntil(() => Application.loadedLevelName == "MatchResult");

        Transform winner = GameObject.Find("WinLooseParticles1").transform;
        Transform loser = GameObject.Find("WinLooseParticles2").transform;
        Assert.True(winner.FindChild("Confetti1").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(winner.FindChild("Brocolli").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(loser.FindChild("Brocolli").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(loser.FindChild("Confetti2").GetComponent<ParticleSystem>().isPlaying);
        Assert.Contains("MatchOver", AchievementHandler.reported);
        Game.Run("click Continue");
        // Continue moves the tournament on to match 2 and stores this match's result starting with
        // 57.
        Assert.Equal(2, Game.Handler().GetMatchNumber());
        Assert.StartsWith("57:", Game.Handler().GetMatchResult(1, nation1, nation2));
        Assert.False(Game.Handler().GetMatchInProgress());
    }

    [Fact]
    public void LeavingMidRoundAndPlayingAgainBringsBackPucksTotalsRollsAndTurn()
    {
        Game.Start(8);
        Game.PlayTournamentMatch();
        int interstitials = Monetizer.Instance().interstitialsRequested;
        // Waits until after the first round's interstitial, with one puck on the lane and Player1
        // to shoot, which leaves a half-played round to walk away from.
        Game.Until(() => Monetizer.Instance().interstitialsRequested > interstitials && Game.Pucks().Length == 1 && Game.IsTurnOf("Player1"), Game.shot);
        Vector3 position = Game.Pucks()[0].transform.position;
        int total2 = Game.Get<PlayerCustom>("Player2").GetPointsFromOtherRounds();
        int roll1 = Game.Get<PlayerCustom>("Player1").roll;

        // a multiplayer match in between leaves the tournament's round alone
        Game.Run("key escape", "signin ann", "mp", "drag StartArea 0 1 3 6");
        Game.Until(() => MatchServer.Instance().matches.Count == 1);
        // Play on the tournament screen reloads the lane, and one frame later the saved round is
        // expected back.
        Game.Run("key escape", "click Play", "wait 0.02");

        Assert.Equal("Instant_Tournament", Application.loadedLevelName);
        GameObject puck = Game.Pucks().Single();
        Assert.True((position - puck.transform.position).magnitude < 0.1f);
        // The restored puck belongs to Player2, who opened the second round, and its colour
        // follows the rolls.
        Assert.Equal(2, puck.GetComponent<Puck>().GetPlayerNo());
        Assert.Equal(roll1 > Game.Get<PlayerCustom>("Player2").roll ? blue : yellow, puck.GetComponent<SpriteRenderer>().color);
        Assert.Equal(12, Game.Get<PlayerCustom>("Player1").GetPointsFromOtherRounds());
        Assert.Equal(total2, Game.Get<PlayerCustom>("Player2").GetPointsFromOtherRounds());
        Assert.Equal(roll1, Game.Get<PlayerCustom>("Player1").roll);
        Assert.True(Game.IsTurnOf("Player1"));
    }
}
