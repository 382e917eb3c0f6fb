/*
 * Checks the tournament flow through console commands: lane buttons in the menu, the draw of
 * sixteen nations into slots, choosing a nation and Play, how the other pairings are scored after
 * a match, a lost tournament played out or a won one reported, and stopping it. Nations reads the
 * nation on each flag that FlagSlotCreator filters for a given match number.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TournamentTests
{
    private static string[] Nations(int match)
    {
        // Match 1 lists the sixteen drawn nations in slot order; higher numbers list the winner
        // slots of the following rounds.
        return Game.Get<FlagSlotCreator>("FlagSlotCreator").FilterFlags(match).Select(f => f.GetComponent<TournamentFlag>().nationality).ToArray();
    }

    [Fact]
    public void MenuShowsLaneButtonsUntilATournamentIsLiveAndEscapeGoesBackOrQuits()
    {
        Game.Start();
        Assert.NotNull(GameObject.Find("Instant_Tournament"));
        Assert.Null(GameObject.Find("Tournament"));

        Game.Run("click Swept_Tournament");
        Assert.Equal("Tournament", Application.loadedLevelName);
        Assert.Equal("Swept_Tournament", Game.Handler().GetLaneType());

        Game.Run("key escape");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Tournament"));
        Assert.Null(GameObject.Find("Swept_Tournament"));
        // Escape on the main menu is refused, so Host.Execute returns false.
        Assert.False(Host.Execute("key escape"));
    }

    [Fact]
    public void NewTournamentDrawsSixteenNationsAndBuildsTheWinnerSlots()
    {
        Game.Start();
        Game.Run("click Instant_Tournament");

        // The draw is a shuffle of Levels.nations, so the two are compared after sorting.
        Assert.Equal(Levels.nations, Nations(1).OrderBy(n => n));
        // The winner slots halve each round: 8, 4, 2, then the one champion.
        Assert.Equal(new[] { 8, 4, 2, 1 }, new[] { 2, 3, 4, 5 }.Select(m => Nations(m).Length));
        Vector3 winnerSlot = Game.Get<FlagSlotCreator>("FlagSlotCreator").FilterFlags(2)[0].transform.position;
        Assert.Equal((3f, 0.75f), (winnerSlot.x, winnerSlot.y));
        // Slot1's nation is saved in PlayerPrefs under 1_1.
        Assert.Equal(Game.Get<TournamentFlag>("Slot1").nationality, PlayerPrefs.GetString("1_1"));
        Assert.Null(GameObject.Find("Play"));
        Assert.DoesNotContain(Engine.ActiveObjects(), o => o.name == "Particles(Clone)");
    }

    [Fact]
    public void ChoosingANationBeforeTheFirstMatchShowsItAndPlay()
    {
        Game.Start();
        Game.Run("click Instant_Tournament", "click Slot5");
        string nation = Game.Get<TournamentFlag>("Slot5").nationality;

        Assert.Equal(nation, Game.Get<SpriteRenderer>("TournamentFlagPlayer").sprite.name);
        Assert.Equal(nation, Game.Handler().GetNationality());
        Assert.NotNull(GameObject.Find("Play"));
        Game.Run("key escape", "click Tournament");
        // Back on the tournament screen, particles are shown at y 6.
        Assert.Contains(Engine.ActiveObjects(), o => o.name == "Particles(Clone)" && o.transform.position.y == 6);

        // Once the first match has started, clicking another slot does not change the nation.
        Game.Run("click Play", "key escape", "click Slot6");
        Assert.Equal(nation, Game.Handler().GetNationality());
    }

    [Fact]
    public void PlayMeetsTheOtherFlagOfThePairingAndContinuesAMatchInProgress()
    {
        Game.Start();
        Game.Run("click Swept_Tournament", "click Slot4");
        string[] pairing = { Game.Get<TournamentFlag>("Slot3").nationality, Game.Get<TournamentFlag>("Slot4").nationality };

        Game.Run("click Play");
        Assert.Equal("Swept_Tournament", Application.loadedLevelName);
        TurnamentHandler handler = Game.Handler();
        // Slot4 meets Slot3, so the opponent's nation is Slot3's, and the match nations keep slot
        // order.
        Assert.Equal(pairing[0], handler.GetPlyr2Nationality());
        Assert.Equal(pairing, new[] { handler.GetMatchNation1(), handler.GetMatchNation2() });
        Assert.True(handler.GetMatchInProgress());
        int roll1 = handler.GetPlayer1Roll();
        int roll2 = handler.GetPlayer2Roll();

        Game.Run("key escape", "click Play");
        // Going back and pressing Play again continues the same match with the same rolls.
        Assert.Equal((roll1, roll2), (Game.Handler().GetPlayer1Roll(), Game.Handler().GetPlayer2Roll()));
    }

    [Fact]
    public void AfterAMatchTheOverviewShowsScoresPlaysTheOtherPairingsAndMovesWinnersOn()
    {
        Game.Start(2);
        Game.PlayTournamentMatch();
        string me = Game.Handler().GetNationality();

        // 45 plus a round of 12 gives the 57 shown in Slot1.
        Game.FinishMatch(45, 0, Game.shot);

        Assert.Equal("57", GameObject.Find("Slot1").GetComponentInChildren<TextMesh>().text);
        string[] first = Nations(1);
        string[] second = Nations(2);
        Assert.StartsWith("57:", Game.Handler().GetMatchResult(1, first[0], first[1]));
        for (int i = 0; i < first.Length; i += 2)
        {
            int[] scores = Game.Handler().GetMatchResult(1, first[i], first[i + 1]).Split(':').Select(int.Parse).ToArray();
            // The other pairings are played out so that each has one side at 50 or more and one
            // below, and each winner fills the next round's slot.
            Assert.True(scores.Max() >= 50 && scores.Min() < 50);
            Assert.Equal(Game.Handler().GetMatchWinner(1, first[i], first[i + 1]), second[i / 2]);
        }
        Assert.Equal(me, second[0]);
        Assert.NotNull(GameObject.Find("Play"));
    }

    [Fact]
    public void LostTournamentIsPlayedOutAndWinningTheFinalIsReported()
    {
        Game.Start(2);
        Game.PlayTournamentMatch();
        // With the other side at 49, a weak shot lets it pass fifty; the local nation loses, and
        // the remaining rounds are played out up to match 5.
        Game.FinishMatch(0, 49, "drag StartArea 0 1 0 2");
        Assert.True(Game.Handler().GetTournamentLost());
        Assert.Equal(5, Game.Handler().GetMatchNumber());
        Assert.DoesNotContain("", Nations(2).Concat(Nations(3)).Concat(Nations(4)).Concat(Nations(5)));
        Assert.Null(GameObject.Find("Play"));

        Game.Start(2);
        Game.PlayTournamentMatch();
        string me = Game.Handler().GetNationality();
        // Four wins take the player through the bracket, and TournamentWon must be reported only
        // after the last.
        for (int match = 1; match <= 4; match++)
        {
            Assert.DoesNotContain("TournamentWon", AchievementHandler.reported);
            Game.FinishMatch(45, 0, Game.shot);
            Game.Run("click Play");
        }
        Assert.Contains("TournamentWon", AchievementHandler.reported);
        Assert.Equal(me, Nations(5).Single());
    }

    [Fact]
    public void StoppingTheTournamentBringsBackTheLaneButtonsAndANewDraw()
    {
        Game.Start();
        Game.Run("click Instant_Tournament", "click Slot1");
        string[] draw = Nations(1);
        Game.Run("key escape");

        // StopTournament and a button refresh are sent by name to bring the menu back to its lane
        // buttons.
        Game.Run("send TournamentHandler StopTournament", "send MainMenuHud RefreshButtons");
        Assert.NotNull(GameObject.Find("Instant_Tournament"));
        Assert.Null(GameObject.Find("Tournament"));

        Game.Run("click Instant_Tournament");
        // A new tournament draws the nations again and starts with no nation chosen.
        Assert.NotEqual(draw, Nations(1));
        Assert.Equal("", Game.Handler().GetNationality());
        Assert.Null(GameObject.Find("Play"));
    }
}
