using UnityEngine;

/// <summary>
/// Plays out the bracket's other pairings: random results for finished matches, and each winner
/// moved into its slot of the next match.
/// </summary>
public class MatchResultGenerator : MonoBehaviour
{
    private const int scoreToReach = 50;

    private TurnamentHandler Handler()
    {
        return GetComponent<FlagSlotCreator>().tournamentHandler.GetComponent<TurnamentHandler>();
    }

    /// <summary>
    /// Forgets the stored results of every match of the bracket.
    /// </summary>
    public void ResetResults()
    {
        for (int match = 1; GetComponent<FlagSlotCreator>().FilterFlags(match).Length > 1; match++)
        {
            Handler().ResetMatch(match);
        }
    }

    /// <summary>
    /// Each pairing of a finished match without a result gets one: a random winner with 50 or more,
    /// the loser below 50.
    /// </summary>
    public void GenerateMissingResults()
    {
        for (int match = 1; match < Handler().GetMatchNumber(); match++)
        {
            GameObject[] flags = GetComponent<FlagSlotCreator>().FilterFlags(match);
            for (int i = 0; i + 1 < flags.Length; i += 2)
            {
                string nation1 = flags[i].GetComponent<TournamentFlag>().nationality;
                string nation2 = flags[i + 1].GetComponent<TournamentFlag>().nationality;
                if (Handler().GetMatchResult(match, nation1, nation2) != null)
                {
                    continue;
                }
                int winnerScore = Random.Range(scoreToReach, scoreToReach + 12);
                int loserScore = Random.Range(0, scoreToReach);
                if (Random.Range(0, 2) == 0)
                {
                    Handler().StoreMatchResult(match, nation1, nation2, winnerScore, loserScore);
                }
                else
                {
                    Handler().StoreMatchResult(match, nation1, nation2, loserScore, winnerScore);
                }
            }
        }
    }

    /// <summary>
    /// Each finished pairing's winner takes its slot in the next match.
    /// </summary>
    public void FillOutWinnerSlots()
    {
        for (int match = 1; match < Handler().GetMatchNumber(); match++)
        {
            GameObject[] flags = GetComponent<FlagSlotCreator>().FilterFlags(match);
            GameObject[] nextFlags = GetComponent<FlagSlotCreator>().FilterFlags(match + 1);
            for (int i = 0; i + 1 < flags.Length; i += 2)
            {
                string winner = Handler().GetMatchWinner(match, flags[i].GetComponent<TournamentFlag>().nationality, flags[i + 1].GetComponent<TournamentFlag>().nationality);
                nextFlags[i / 2].GetComponent<TournamentFlag>().SetFlag(Resources.Load<Sprite>(winner));
            }
        }
    }
}
