/*
 * Stand-in for the Steamworks leaderboard API: a leaderboard that records each score it is asked
 * to send, so a blocked upload can be told from a real one. No network is used.
 */
using System.Threading.Tasks;

namespace Steamworks.Data
{
    public class Leaderboard
    {
        public static int scoresSent;

        public Task<int?> SubmitScoreAsync(int score) { scoresSent++; return Task.FromResult<int?>(score); }
        public Task<int?> ReplaceScore(int score) { scoresSent++; return Task.FromResult<int?>(score); }
    }
}
