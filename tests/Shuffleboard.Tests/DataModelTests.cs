/*
 * Exercises the data model directly, without the game running: a new DataTurn's two player slots
 * filled through TryUpdate, the leader chosen by points, puck ownership found by player id, and
 * how TryUpdate treats blank arguments.
 */
using ShuffleboardDataModel;
using Xunit;

public class DataModelTests
{
    [Fact]
    public void NewMatchFillsPlayersOnceAndFindsLeaderAndOwners()
    {
        var turn = new DataTurn("Instant_Tournament");
        Assert.Equal(2, turn.GetPlayers().Length);
        // Both slots start unfilled, so the turn reports its player info as incomplete.
        Assert.False(turn.PlayerInfoOk());

        DataPlayer ann = turn.GetPlayers()[0];
        DataPlayer bob = turn.GetPlayers()[1];
        Assert.True(ann.TryUpdate("Ann", "ann"));
        Assert.True(bob.TryUpdate("Bob", "bob"));
        Assert.True(turn.PlayerInfoOk());
        // A slot that is already filled refuses a second update, and its id stays ann.
        Assert.False(ann.TryUpdate("Eve", "eve"));
        Assert.Equal("ann", ann.GetPId());
        Assert.True(turn.IsPlayerAttached("bob"));
        Assert.False(turn.IsPlayerAttached("eve"));

        // At 0 to 0 no one is ahead, at 7 to 7 the first slot is returned, and bob's extra point
        // moves the lead to him.
        Assert.Null(turn.PlayerAhead());
        ann.AddPoints(7);
        bob.AddPoints(7);
        Assert.Same(ann, turn.PlayerAhead());
        bob.AddPoints(1);
        Assert.Same(bob, turn.PlayerAhead());

        var puck = new DataPuck("bob", 1, 2, 3, true, bob.GetColor());
        Assert.Same(bob, puck.PlayerFromPId(turn.GetPlayers()));
        Assert.Null(new DataPuck("eve", 0, 0, 0, true, null).PlayerFromPId(turn.GetPlayers()));
    }

    [Fact]
    public void TryUpdateKeepsFieldsThatAreNotGiven()
    {
        var player = new DataPlayer();
        // An id of only spaces leaves the player incomplete; a later empty name keeps "Ann" while
        // the id is filled in.
        Assert.True(player.TryUpdate("Ann", "  "));
        Assert.False(player.PlayerInfoOk());
        Assert.True(player.TryUpdate("", "ann"));
        Assert.Equal("Ann", player.GetDisplayname());
        Assert.True(player.PlayerInfoOk());
    }
}
