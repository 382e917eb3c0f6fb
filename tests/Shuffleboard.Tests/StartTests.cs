/*
 * Checks how the game starts through Host: the main menu's listing, a tournament draw kept in a
 * prefs file across a restart with another seed, and the timing of the menu eye's blink.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    private static string Bracket()
    {
        // Keeps only the lines of Host.Show's listing for the bracket slots and the player flag,
        // so two runs can be compared.
        return string.Join("\n", Host.Show().Split('\n').Where(l => l.StartsWith("  Slot") || l.StartsWith("  TournamentFlagPlayer ")));
    }

    [Fact]
    public void StartShowsTheMenuAndATournamentSurvivesARestartWithItsPrefsFile()
    {
        string prefs = Path.GetTempFileName();
        Game.Start(1, prefs);
        Assert.StartsWith("level MainMenu\n  TournamentHandler (0.00, 0.00)\n  Instant_Tournament", Host.Show());
        Game.Run("click Instant_Tournament", "click Slot4");
        Assert.Equal("Tournament", Application.loadedLevelName);
        string bracket = Bracket();
        Assert.Contains("Slot4 (0.00, 4.50) sprite=", bracket);

        // A different seed with the same prefs file must still show the same bracket.
        Game.Start(2, prefs);
        Game.Run("click Tournament");

        Assert.Equal(bracket, Bracket());
        File.Delete(prefs);
    }

    [Fact]
    public void TheMenusEyeBlinks()
    {
        Game.Start();
        SpriteRenderer eye = Game.Get<SpriteRenderer>("Eye");
        SpriteRenderer closed = Game.Get<SpriteRenderer>("EyeClosed");
        SpriteRenderer pupil = Game.Get<SpriteRenderer>("Pupil");
        Assert.Equal((true, false, false), (closed.enabled, eye.enabled, pupil.enabled));

        // The eye opens within one second and closes again within seven.
        Game.Until(() => eye.enabled, "wait 0.02", 1);
        Assert.Equal((false, true), (closed.enabled, pupil.enabled));
        Game.Until(() => closed.enabled, "wait 0.02", 7);
    }
}
