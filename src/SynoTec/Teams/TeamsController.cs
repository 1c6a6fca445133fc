/*
 * Keeps the team list alive across scenes as one persistent object, starting each run with two
 * teams named from predefinedTeamsNames. On each scene load it picks up that scene's UITeams and
 * Game. Game calls MakeTeamsCopy to snapshot scores and raises the event that runs UpdateUI, which
 * redraws the board. SaveFinishedGameScores adds a finished game's totals into these persistent
 * teams.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

using SynoTec.UI;

using SynoTec.GameMode;

namespace SynoTec.Teams
{
    public class TeamsController : MonoBehaviour
    {
        public static TeamsController instance;

        /// <summary>
        /// AddTeam stops at this count, so predefinedTeamsNames needs at least this many names.
        /// </summary>
        public static int maximumAmountOfTeams = 6;

        public List<Team> teams = new List<Team>();

        public List<string> predefinedTeamsNames;

        private Game game;
        private UITeams uiTeams;

        /// <summary>
        /// A later copy destroys its own object, so the first controller and its teams survive
        /// scene loads.
        /// </summary>
        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                Destroy(gameObject);
            }

            DontDestroyOnLoad(gameObject);
        }

        private void Start()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;

            RestartTeams();
        }

        #region Restarting team
        public void RestartTeams()
        {
            teams = new List<Team>();
            
            for (int i = 0; i < 2; i++)
            {
                AddTeam();
            }
        }
        #endregion

        #region Control UI and Game in scene

        /// <summary>
        /// Runs on every scene load. Game.instance is set in Game.Awake and cleared by the game
        /// modes' OnDestroy, so the first score cell is highlighted only in a game scene.
        /// </summary>
        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            // Found UI Teams in Game scene
            uiTeams = UITeams.instance;

            // Found Game in Game Scene
            if (Game.instance != null)
            {
                game = Game.instance;

                uiTeams.UpdateScoreBoxFilling(0, 0, true);
            }
        }
        #endregion

        #region Allocating memory for teams
        /// <summary>
        /// Copies each team with Team.Copy into a new list, so adding or removing entries in the
        /// copy leaves the source list unchanged.
        /// </summary>
        public List<Team> MakeTeamsCopy(List<Team> _teams)
        {
            List<Team> copy = new List<Team>();

            foreach (Team team in _teams)
            {
                copy.Add(team.Copy());
            }

            return copy;
        }
        #endregion

        #region Getters
        public List<string> GetTeamsNames (List<Team> _teams)
        {
            List<string> names = new List<string>();

            foreach (Team team in _teams)
            {
                names.Add(team.teamName);
            }

            return names;
        }
        #endregion
        #region Manipulating and updating teams
        public void AddTeam()
        {
            if (teams.Count >= maximumAmountOfTeams)
            {
                return;
            }

            // The name is picked by the current count, so a third team gets
            // predefinedTeamsNames[2].
            Team team = new Team(predefinedTeamsNames[teams.Count], 0, 0);

            teams.Add(team);
        }

        public void RemoveTeam (Team _team)
        {
            if (!teams.Contains(_team))
            {
                return;
            }

            teams.Remove(_team);
        }

        public void RemoveTeam(int _teamIndex)
        {
            print(_teamIndex);

            // An index past the last team is ignored.
            if (_teamIndex > teams.Count - 1)
            {
                return;
            }

            teams.RemoveAt(_teamIndex);
        }

        /* Update teams */
        public void UpdateTeamName(Team _team, string _name)
        {
            teams[teams.IndexOf(_team)].UpdateName(_name);
        }

        /// <summary>
        /// Replaces the list only when it has the same count and the same names in the same order;
        /// any mismatch is ignored without notice.
        /// </summary>
        public void UpdateTeams(List<Team> _teams)
        {
            if (teams.Count != _teams.Count)
            {
                return;
            }

            for (int i = 0; i < teams.Count; i++)
            {
                if (teams[i].teamName != _teams[i].teamName)
                {
                    return;
                }
            }

            teams = _teams;
        }

        /* UI update */
        public void UpdateUI()
        {
            // Redraws the board from the game's current snapshot: each score cell shows its value
            // or is hidden, and each team's total is the sum of its recorded rounds.
            List<Team> teamsScores = game.GetCurrentTeams();

            int amountOfRoundForGame = game.amountOfRoundForGame;

            bool bestPlaceFound = false;

            for (int i = 0; i < teamsScores.Count; i++)
            {
                int totalScore = 0;

                for (int k = 0; k < amountOfRoundForGame; k++)
                {
                    if (teamsScores[i].currentRoundsScore.Count > k)
                    {
                        uiTeams.UpdateScoreBox(i, k, teamsScores[i].currentRoundsScore[k].ToString());

                        totalScore += teamsScores[i].currentRoundsScore[k];

                    }
                    else
                    {
                        uiTeams.HideScoreBox(i, k);
                    }
                }

                uiTeams.UpdateTotalScoreBox(i, totalScore.ToString());
            }


            // Update filling for the current team's round

            Vector2 currentTeamRoundIndex = new Vector2(-1, -1);

            // Scans round by round, team by team, for the first empty cell, which is the next
            // shot. Counts [2, 1, 1] with 3 rounds give team 1, round 1. Every cell's filling is
            // cleared on the way, including the team name box, so the highlight is set only after
            // the loop.
            for (int k = 0; k < amountOfRoundForGame; k++)
            {
                for (int i = 0; i < teamsScores.Count; i++)
                {
                    uiTeams.UpdateScoreBoxFilling(i, k, false);

                    if (teamsScores[i].currentRoundsScore.Count <= k && !bestPlaceFound)
                    {
                        currentTeamRoundIndex.x = i;
                        currentTeamRoundIndex.y = k;

                        bestPlaceFound = true;
                    }
                }
            }

            // When every cell is filled, nothing is highlighted.
            if (currentTeamRoundIndex.x != -1)
            {
                uiTeams.UpdateScoreBoxFilling((int)currentTeamRoundIndex.x, (int)currentTeamRoundIndex.y, true);
            }
        }
        #endregion

        #region Memory
        /// <summary>
        /// Adds each team's round sum into its persistent totalScore, so totals build up over
        /// games. Snapshot teams are matched to teams by index.
        /// </summary>
        public void SaveFinishedGameScores()
        {
            List<Team> teamsScores = game.GetCurrentTeams();

            int amountOfRoundForGame = game.amountOfRoundForGame;

            for (int i = 0; i < teams.Count; i++)
            {
                int totalScore = 0;

                for (int k = 0; k < amountOfRoundForGame; k++)
                {
                    if (teamsScores[i].currentRoundsScore.Count > k)
                    {
                        totalScore += teamsScores[i].currentRoundsScore[k];
                    }
                }

                teams[i].totalScore += totalScore;
            }
        }
        #endregion
    }
}
