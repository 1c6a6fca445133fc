/*
 * Base game mode that keeps an undo history of team score snapshots. It turns each scored shot
 * into a new snapshot for the team whose turn it is, then raises the static updatedScores event,
 * which TeamsController.UpdateUI listens to. The turn and the round both come from how many scores
 * each team has in the newest snapshot. Once every team has scored all rounds, a coroutine picks
 * the winner or tie, animates the winner panel, adds the totals to the persistent teams and loads
 * the main menu. Start must run before any scoring, because it creates the history.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using TMPro;

using SynoTec.Teams;
using SynoTec.UI;

namespace SynoTec.GameMode
{
    public class Game : MonoBehaviour
    {
        /// <summary>
        /// -1 means the value was not set in the inspector; Start logs an error for it but keeps
        /// running.
        /// </summary>
        public int amountOfTeamsForGame = -1;
        public int amountOfRoundForGame = -1;

        /// <summary>
        /// Awake sets this to the newest game object, so the game that loaded last is the one other
        /// scripts reach.
        /// </summary>
        public static Game instance;

        /// <summary>
        /// Raised after each score and each undo; Start subscribes TeamsController.UpdateUI to it.
        /// </summary>
        public static event System.Action updatedScores;

        // Current teams data for updating in UITeams. Is updated when return one point with Undo function
        public static List<Team> currentTeamsState;

        // End game
        public UIWinner uiWinner;

        /// <summary>
        /// Seconds the winner panel takes to grow from zero to full scale.
        /// </summary>
        public float timeToWinnerAppear;
        /// <summary>
        /// Seconds each winner name stays up; half of this is also the pause after the panel first
        /// appears.
        /// </summary>
        public float timeToShowWinner;

        // Control teams in game
        public int currentTeamIndex;

        /// <summary>
        /// Undo history: element 0 is TeamsController's own teams list, and each later element is a
        /// copied snapshot with one more score. The newest element is the live state.
        /// </summary>
        public List<List<Team>> TeamsRecorder;

        // UI
        public Button logoButton;

        public UIAlert uiAlert;
        public UITeams uiTeams;

        public TeamsController teamsController;
       

        /// <summary>
        /// Set once the last round is scored; Zombies reads it to keep its buttons disabled.
        /// </summary>
        public bool finishedGame;

        public virtual void Awake()
        {
            if (instance == null || instance != this)
            {
                instance = this;
            }
        }

        public virtual void Start()
        {
            uiAlert = UIAlert.instance;
            teamsController = TeamsController.instance;

            // Subscribed on every game start, so the earlier game's subscription is taken off first.
            updatedScores -= teamsController.UpdateUI;
            updatedScores += teamsController.UpdateUI;

            uiTeams = UITeams.instance;

            uiTeams.ShowTeams(teamsController.GetTeamsNames(teamsController.teams));

            if (amountOfTeamsForGame == -1)
            {
                Debug.LogError(string.Format("No amount of players for this game was defined. Current amount is: {0}", amountOfTeamsForGame));
            }

            if (amountOfRoundForGame == -1)
            {
                Debug.LogError(string.Format("No amount of rounds for this game was defined. Current amount is: {0}", amountOfRoundForGame));
            }

            // Start Undo utility
            TeamsRecorder = new List<List<Team>>();

            // The base entry is the controller's list itself, not a copy. Undo never removes it,
            // so the history is never empty.
            TeamsRecorder.Add(TeamsController.instance.teams);

            // Clears earlier runtime listeners before adding the two below, which are added in
            // this order so panelToShow is set before ShowPanel is called.
            logoButton.onClick.RemoveAllListeners();

            logoButton.onClick.AddListener(() =>
            {
                Authentication.instance.panelToShow = SizeAndPositionsController.instance.panel;
            });

            logoButton.onClick.AddListener(() =>
            {
                Authentication.instance.ShowPanel();
            });
        }

        public void UpdateCurrentTeamsState()
        {
            if (TeamsRecorder.Count <= 0)
            {
                return;
            }

            currentTeamsState = TeamsRecorder[TeamsRecorder.Count - 1];
        }

        #region Modfying game results

        /// <summary>
        /// Copies the newest snapshot, appends _amount to the current team's round scores in the
        /// copy and pushes the copy, so Undo can drop it again. Example: with score counts [2, 2,
        /// 1], team 2 gets the new score and the counts become [2, 2, 2].
        /// </summary>
        public void UpdateScore(int _amount)
        {
            // Define current team's round score
            List<Team> newTeams = teamsController.MakeTeamsCopy(TeamsRecorder[TeamsRecorder.Count - 1]);

            currentTeamIndex = GetCurrentTeamIndex();

            List<int> currentRoundScore = newTeams[currentTeamIndex].currentRoundsScore;

            currentRoundScore.Add(_amount);

            // Update score
            newTeams[currentTeamIndex].UpdateCurrentRoundsScore(currentRoundScore);

            // Record teams last updated data
            TeamsRecorder.Add(newTeams);

            // Update current teams state
            UpdateCurrentTeamsState();

            // Check if game is ended
            if (GetCurrentRoundIndex() >= amountOfRoundForGame && GetCurrentTeamIndex() >= 0)
            {
                // The round index is the smallest score count, so the game ends once every team
                // holds amountOfRoundForGame scores, for example counts [3, 3, 3] with 3 rounds.
                finishedGame = true;

                // The event below still fires after this, so the board also shows the final score
                // while the coroutine runs.
                StartCoroutine(FinishGameCoroutine(true));
            }


            // UI

            // Update Last team rounds scores

            updatedScores?.Invoke();
        }

        /// <summary>
        /// Drops the newest snapshot unless only the base entry is left. It then takes state and
        /// turn from the snapshot before and raises updatedScores so the board redraws.
        /// </summary>
        public virtual void Undo()
        {
            if (TeamsRecorder.Count <= 1)
            {
                return;
            }

            TeamsRecorder.RemoveAt(TeamsRecorder.Count - 1);

            UpdateCurrentTeamsState();

            currentTeamIndex = GetCurrentTeamIndex();


            updatedScores?.Invoke();
        }
        #endregion


        #region Finishing game and returning to mainmenu
        public void NewGame()
        {
            string sceneToLoad = SceneManager.GetActiveScene().name;

            SceneManager.LoadScene(sceneToLoad);
        }

        /// <summary>
        /// Totals each team's first amountOfRoundForGame scores and keeps every team that ties the
        /// best. bestScore starts at 0, so if every total is 0 every team is a winner. Example:
        /// totals [10, 14, 14] give two winners and the tie title.
        /// </summary>
        public IEnumerator FinishGameCoroutine(bool _saveGame)
        {
            // Show winner
            List<string> winners = new List<string>();

            List<Team> finishedRoundTeams = GetCurrentTeams();

            int bestScore = 0;

            for (int i = 0; i < finishedRoundTeams.Count; i++)
            {
                int totalScore = 0;

                for (int k = 0; k < amountOfRoundForGame; k++)
                {
                    if (finishedRoundTeams[i].currentRoundsScore.Count > k)
                    {
                        totalScore += finishedRoundTeams[i].currentRoundsScore[k];
                    }
                }

                if (totalScore > bestScore)
                {
                    bestScore = totalScore;

                    winners = new List<string>();

                    winners.Add(finishedRoundTeams[i].teamName);
                }
                else if (totalScore == bestScore)
                {
                    winners.Add(finishedRoundTeams[i].teamName);
                }
            }


            // UI

            if (winners.Count == 1)
            {
                uiWinner.winnerName.text = "Winner";
            }
            else
            {
                uiWinner.winnerName.text = "We have a tie";
            }

            RectTransform rt = uiWinner.panel.GetComponent<RectTransform>();

            float percentage = 0;
            float currentTime = 0;

            uiAlert.HideMessage();

            uiWinner.panel.SetActive(true);

            // Grows the panel each frame: scale x and y equal the share of timeToWinnerAppear that
            // has passed, starting at 0 and reaching 1 when that time is up.
            while (percentage < 1)
            {
                percentage = Mathf.InverseLerp(0, timeToWinnerAppear, currentTime);

                float x = Mathf.Lerp(0, 1, percentage);

                Vector3 currentScale = rt.localScale;

                currentScale.x = x;
                currentScale.y = x;

                rt.localScale = currentScale;

                currentTime += Time.deltaTime;

                yield return null;
            }


            // UI
            yield return new WaitForSeconds(timeToShowWinner / 2);

            // Shows each winner name in turn, replaying the grow animation and holding the name
            // for timeToShowWinner.
            for (int winnerIndex = 0; winnerIndex < winners.Count; winnerIndex++)
            {
                uiWinner.winnerName.text = winners[winnerIndex];

                percentage = 0;
                currentTime = 0;

                while (percentage < 1)
                {
                    percentage = Mathf.InverseLerp(0, timeToWinnerAppear, currentTime);

                    float x = Mathf.Lerp(0, 1, percentage);

                    Vector3 currentScale = rt.localScale;

                    currentScale.x = x;
                    currentScale.y = x;

                    rt.localScale = currentScale;

                    currentTime += Time.deltaTime;

                    yield return null;
                }

                yield return new WaitForSeconds(timeToShowWinner);
            }


            if (_saveGame)
            {
                teamsController.SaveFinishedGameScores();
            }


            // UI
            SceneManager.LoadScene("MainMenu");
        }
        #endregion

        #region Getters
        /// <summary>
        /// The current round is the smallest number of scores any team has in the newest snapshot,
        /// capped at amountOfRoundForGame. Counts [3, 2, 2] give round 2, and before any score the
        /// round is 0.
        /// </summary>
        public int GetCurrentRoundIndex()
        {
            if (TeamsRecorder.Count <= 1)
            {
                return 0;
            }

            int difference = amountOfRoundForGame;

            foreach (Team team in TeamsRecorder[TeamsRecorder.Count - 1])
            {
                difference = team.currentRoundsScore.Count < difference ? team.currentRoundsScore.Count : difference;
            }

            return difference;
        }

        // Return the team with less amounts of points in current round
        public int GetCurrentTeamIndex()
        {
            // If recorder has only one element in it, it means that team has not scored yet.
            if (TeamsRecorder.Count <= 1)
            {
                return 0;
            }

            // Team 0 plays first, so its count marks the round in progress, and the first team
            // with fewer scores than team 0 plays next. It compares how many scores were recorded,
            // not their values: counts [3, 3, 2] give 2, and [3, 3, 3] give 0 as a new round
            // begins.
            int currentRound = TeamsRecorder[TeamsRecorder.Count - 1][0].currentRoundsScore.Count;

            List<Team> recordedData = TeamsRecorder[TeamsRecorder.Count - 1];

            for (int i = 0; i < TeamsRecorder[TeamsRecorder.Count - 1].Count; i++)
            {
                if (recordedData[i].currentRoundsScore.Count < currentRound)
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Counts the teams that have already scored in the current round and returns that count
        /// minus one. Counts [3, 3, 2] give round 2 with two teams at 3 scores, so 1; counts [2, 2,
        /// 2] give -1.
        /// </summary>
        public int GetLastTeamIndex()
        {
            // If recorder has only one element in it, it means that team has not scored yet.
            if (TeamsRecorder.Count <= 1)
            {
                return 0;
            }

            int lastTeamsIndex = 0;

            foreach (Team team in TeamsRecorder[TeamsRecorder.Count - 1])
            {
                if (team.currentRoundsScore.Count - 1 == GetCurrentRoundIndex())
                {
                    lastTeamsIndex++;
                }
            }

            return lastTeamsIndex - 1;
        }

        /// <summary>
        /// Returns the static snapshot last stored by UpdateCurrentTeamsState; Start does not set
        /// it.
        /// </summary>
        public List<Team> GetCurrentTeams()
        {
            return currentTeamsState;
        }
        #endregion

    }
}
