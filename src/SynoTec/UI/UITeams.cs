/*
 * Per-scene board of team scoreboards, driven by team and round index from TeamsController and
 * Game. It keeps one instance per scene and destroys later copies.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SynoTec.UI
{
    public class UITeams : MonoBehaviour
    {
        public static UITeams instance;

        public UITeamScoreboard[] uiTeams;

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
        }

        #region Updating UI
        /// <summary>
        /// Shows one scoreboard per name and hides the rest; names beyond the number of scoreboards
        /// are not shown.
        /// </summary>
        public void ShowTeams(List<string> _teamNames)
        {
            for (int i = 0; i < uiTeams.Length; i++)
            {
                if (i >= _teamNames.Count)
                {
                    uiTeams[i].gameObject.SetActive(false);
                    continue;
                }

                uiTeams[i].nameText.text = _teamNames[i];
                uiTeams[i].gameObject.SetActive(true);
            }
        }

        public void UpdateScoreBox(int _team, int _round, string _score)
        {
            uiTeams[_team].roundsText[_round].text = _score;
            uiTeams[_team].roundsText[_round].gameObject.SetActive(true);
        }

        /// <summary>
        /// Also sets the team name fill, so clearing any round cell clears that team's name
        /// highlight as well.
        /// </summary>
        public void UpdateScoreBoxFilling(int _team, int _round, bool _current)
        {
            uiTeams[_team].nameBoxFilling.SetActive(_current);
            uiTeams[_team].roundBoxFilling[_round].SetActive(_current);
        }

        public void HideScoreBox(int _team, int _round)
        {
            uiTeams[_team].roundsText[_round].gameObject.SetActive(false);
        }

        public void UpdateTotalScoreBox(int _team, string _score)
        {
            uiTeams[_team].totalScoreText.text = _score;
        }
        #endregion
    }

    /// <summary>
    /// References for one team's row; roundsText and roundBoxFilling are indexed by round and need
    /// one entry per round.
    /// </summary>
    public class UITeamScoreboard : MonoBehaviour
    {
        public TextMeshProUGUI nameText;
        public GameObject nameBoxFilling;
        public TextMeshProUGUI[] roundsText;
        public List<GameObject> roundBoxFilling;
        public TextMeshProUGUI totalScoreText;
    }
}
