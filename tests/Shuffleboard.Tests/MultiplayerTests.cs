/*
 * Drives turn-based matches through the in-memory MatchServer: a user signs in, mp opens or joins
 * a match, shots are played on the lane, and the turn is handed on when the pucks stop. Match and
 * Turn fetch the single stored match and decode its bytes back into a DataTurn with
 * ShuffleboardSerializer, so the tests can check players, puck states and recorded snapshots. The
 * round-end tests build a DataTurn by hand and hand it on to bob, so play starts from a known
 * position.
 */
using System.IO;
using System.Linq;
using ShuffleboardDataModel;
using UnityEngine;
using Xunit;

/// <summary>
/// Turn-based matches between two people, from the start: a lane chosen, signin, mp.
/// </summary>
public class MultiplayerTests
{
    private static MatchServer.Match Match()
    {
        // Single throws unless exactly one match is stored, so every call also checks that no
        // extra match was made.
        return MatchServer.Instance().matches.Single();
    }

    private static DataTurn Turn(MatchServer.Match match)
    {
        // With null as the target, a new DataTurn is built from the match's bytes.
        return (DataTurn)new ShuffleboardSerializer().Deserialize(new MemoryStream(match.data), null, typeof(DataTurn));
    }

    /// <summary>ann opens a new match and shoots; the turn is handed on when her puck stops.</summary>
    private static void AnnShoots()
    {
        Game.Start(2);
        Game.Run("click Instant_Tournament", "signin ann", "mp");
        Game.Run(Game.shot);
        Game.Until(() => MatchServer.Instance().matches.Count == 1);
    }

    [Fact]
    public void NewMatchIsPlayedLocallyAndHandedOnWhenThePucksStop()
    {
        Game.Start(2);
        // With no signed-in user, mp starts no match and leaves the player on the tournament
        // screen.
        Social.localUser.id = null;
        Game.Run("click Instant_Tournament", "mp");
        Assert.Equal("Tournament", Application.loadedLevelName);

        AnnShoots();

        Assert.Equal("Instant_Tournament", Application.loadedLevelName);
        Assert.True(Game.Get<PlayerCustom>("Player1").IsLocal());
        Assert.True(Game.Get<PlayerCustom>("Player2").IsRemote());
        Assert.Null(GameObject.Find("FlagPlayer1"));
        Assert.Equal("ann", Match().handedOnBy);
        DataTurn turn = Turn(Match());
        Assert.Equal("ann", turn.GetPlayers()[0].GetPId());
        Assert.False(turn.GetPlayers()[1].PlayerInfoOk());
        DataPuck state = turn.GetCurrentPuckStates().Single();
        Assert.Equal((3, true), (state.GetPoints(), state.IsInGame()));
        Assert.InRange(state.GetPositionY(), 55, 60);
        // The turn carries over a hundred snapshots of the shot; the first still has the puck at
        // its start y of 1.
        Assert.True(turn.GetSnapshots().Length > 100);
        Assert.Equal(1f, turn.GetSnapshots()[0].GetPucks()[0].GetPositionY());

        // Once the turn is handed on, ann's next shot does nothing: ten seconds later only her
        // first puck is on the lane.
        Game.Run(Game.shot, "wait 10");
        Assert.Single(Game.Pucks());
    }

    [Fact]
    public void ReceivedTurnReplaysTheShotThenTheOpponentPlaysOnFromWhereThePucksStopped()
    {
        AnnShoots();
        DataPuck stopped = Turn(Match()).GetCurrentPuckStates().Single();

        Game.Run("signin bob", "mp");
        // bob first watches ann's shot replayed from the snapshots: the puck starts at y 1 and,
        // one second in, is partway up the lane in ann's colour.
        Assert.True(MPHandler.Instance().IsMPShowSnapshots());
        GameObject replayed = Game.Pucks().Single();
        Assert.Equal(1f, replayed.transform.position.y);
        Game.Run("wait 1");
        Assert.Equal(MPManager.ToColor(stopped.GetColor()), replayed.GetComponent<SpriteRenderer>().color);
        Assert.InRange(replayed.transform.position.y, 10, 55);
        Game.Until(() => MPHandler.Instance().IsMPPlaying());
        Game.Run("wait 0.02");

        GameObject puck = Game.Pucks().Single();
        // Once live play starts, the puck sits exactly where the stored state left it and belongs
        // to Player1, ann's seat, which is now remote while bob plays Player2.
        Assert.Equal((stopped.GetPositionX(), stopped.GetPositionY()), (puck.transform.position.x, puck.transform.position.y));
        Assert.Equal(1, puck.GetComponent<Puck>().GetPlayerNo());
        Assert.Equal(MPManager.ToColor(Turn(Match()).GetPlayers()[0].GetColor()), puck.GetComponent<SpriteRenderer>().color);
        Assert.True(Game.Get<PlayerCustom>("Player1").IsRemote());
        Assert.True(Game.Get<PlayerCustom>("Player2").IsLocal());
        // Fixed rolls of 2000 and 100 put the first seat ahead; the serializer test also reads
        // 2000 as player 0's roll.
        Assert.Equal((2000, 100), (Game.Get<PlayerCustom>("Player1").roll, Game.Get<PlayerCustom>("Player2").roll));
        Game.Until(() => Game.Get<TextMesh>("ScorePlayer1").text == "(3)");

        Game.Run(Game.shot);
        Game.Until(() => Match().handedOnBy == "bob");
        DataTurn turn = Turn(Match());
        Assert.Equal("bob", turn.GetPlayers()[1].GetPId());
        // After bob's shot, the stored turn holds both pucks and his id in the second slot.
        Assert.Equal(2, turn.GetCurrentPuckStates().Length);

        // both seats are taken: a third user gets a new match of her own
        Game.Run("signin eve", "mp");
        // With both seats filled, eve's mp leaves the existing match unheld and puts her in the
        // first slot of a new one.
        Assert.Null(Match().heldBy);
        Assert.Equal("eve", MPHandler.Instance().GetPlayers()[0].GetPId());
    }

    /// <summary>Seven pucks on the lane, ann's four at 2 points each, and the eighth shot is bob's.</summary>
    private static void BobShootsTheRoundsLastPuck(int annPoints)
    {
        Game.Start(2);
        var turn = new DataTurn("Instant_Tournament");
        turn.GetPlayers()[0].TryUpdate("ann", "ann");
        turn.GetPlayers()[0].SetPoints(annPoints);
        turn.GetPlayers()[1].TryUpdate("bob", "bob");
        turn.GetPlayers()[1].SetPoints(10);
        // The seven pucks alternate ann, bob, ann, and so on, so ann has four (indices 0, 2, 4, 6)
        // and bob three, all at y 50, worth 2 and in c1.
        turn.SetCurrentPuckStates(Enumerable.Range(0, 7).Select(i => new DataPuck(i % 2 == 0 ? "ann" : "bob", i, 50, 2, true, turn.c1)).ToArray());
        var stream = new MemoryStream();
        new ShuffleboardSerializer().Serialize(stream, turn);
        // The turn is stored as handed on by ann, so bob's signin and mp pick it up and his shot
        // is the round's eighth.
        MatchServer.Instance().HandOn(-1, "ann", stream.ToArray(), false);
        Game.Run("signin bob", "mp", Game.shot);
        // Waits until the lane no longer shows eight pucks, that is, until the round has been
        // scored and cleared.
        Game.Until(() => Game.Pucks().Length != 8);
    }

    [Fact]
    public void RoundEndInAMatchStartsTheNextRoundAndFiftyEndsIt()
    {
        int interstitials = Monetizer.Instance().interstitialsRequested;
        BobShootsTheRoundsLastPuck(10);
        Assert.Equal("Instant_Tournament", Application.loadedLevelName);
        // ann's 10 plus four pucks at 2 gives 18; bob's 10 plus three at 2 and his shot's 3 gives
        // 19.
        Assert.Equal((18, 19), (Game.Get<PlayerCustom>("Player1").GetPointsFromOtherRounds(), Game.Get<PlayerCustom>("Player2").GetPointsFromOtherRounds()));
        Assert.Empty(Game.Get<Manager>("Manager").GetPucks());
        Assert.True(Game.IsTurnOf("Player2"));
        // Multiplayer rounds leave the tournament's saved score at 0 and request no interstitial.
        Assert.Equal(0, PlayerPrefs.GetInt(TurnamentHandler.keyPlayer1Score));
        Assert.Equal(interstitials, Monetizer.Instance().interstitialsRequested);

        BobShootsTheRoundsLastPuck(45);
        Game.Run("wait 0.02");
        Assert.Equal("MatchResult", Application.loadedLevelName);
        Assert.True(Match().finished);
        // 45 plus ann's 8 gives 53, past fifty, so the match is finished and the result scene
        // shows ann's side winning.
        Assert.Equal(53, Turn(Match()).GetPlayers()[0].GetPoints());
        Assert.True(GameObject.Find("WinLooseParticles1").transform.FindChild("Confetti1").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(GameObject.Find("WinLooseParticles2").transform.FindChild("Brocolli").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt(TurnamentHandler.keyPlayer2Score));
        Game.Run("click Continue", "signin ann", "mp");
        // After the finished match, ann's mp does not hold it again, and her lane is empty.
        Assert.Null(Match().heldBy);
        Assert.Empty(Game.Pucks());
    }
}
