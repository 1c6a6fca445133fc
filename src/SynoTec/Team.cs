/*
 * A serializable record of a team's name, per-round scores, games won and total score. Copy builds
 * a new Team with its own list of round scores, so changing the copy's list leaves the original
 * untouched.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SynoTec
{
    [System.Serializable]
    public class Team
    {
        public string teamName;
        public List<int> currentRoundsScore;
        public int wonGames;
        public int totalScore;

        public Team(string _teamName, int _wonGames, int _totalScore)
        {
            teamName = _teamName;
            currentRoundsScore = new List<int>();
            wonGames = _wonGames;
            totalScore = _totalScore;
        }

        public Team Copy()
        {
            List<int> _copyOfCurrentRoundsScore = new List<int>();
            foreach (var roundScore in currentRoundsScore)
            {
                _copyOfCurrentRoundsScore.Add(roundScore);
            }

            return new Team(teamName, wonGames, totalScore)
            {
                currentRoundsScore = _copyOfCurrentRoundsScore
            };
        }

        public void UpdateName(string _name)
        {
            teamName = _name;
        }

        /// <summary>
        /// The given list is stored as is, so later changes the caller makes to it also appear in
        /// this team.
        /// </summary>
        public void UpdateCurrentRoundsScore(List<int> _currentRoundsScore)
        {
            currentRoundsScore = _currentRoundsScore;
        }

        /// <summary>
        /// Both counters add to their current values, so passing 2 to a total of 10 gives 12.
        /// Negative amounts lower them.
        /// </summary>
        public void UpdateWonGames(int _amount)
        {
            wonGames += _amount;
        }

        public void UpdateTotalScore(int _amount)
        {
            totalScore += _amount;
        }
    }
}
