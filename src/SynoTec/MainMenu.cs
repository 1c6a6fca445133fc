/*
 * Holds the main menu panel as a shared single instance. ShowTeams passes the team names from
 * TeamsController to UITeamsMainMenu and then hides the menu. Both collaborators are fetched in
 * Start from their static instances, so those instances must be set before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

namespace SynoTec
{
    public class MainMenu : MonoBehaviour
    {

        public static MainMenu instance;

        public GameObject panel;


        SynoTec.Teams.TeamsController teamsController;
        UITeamsMainMenu uiTeamsMainMenu;

        void Awake()
        {
            if (instance == null)
                instance = this;
            else
                Destroy(gameObject);
        }

        void Start()
        {
            teamsController = SynoTec.Teams.TeamsController.instance;
            uiTeamsMainMenu = UITeamsMainMenu.instance;
        }


        public void ShowTeams()
        {
            uiTeamsMainMenu.ShowTeams(teamsController.GetTeamsNames(teamsController.teams));
            HidePanel();
        }


        public void ShowPanel()
        {
            Utils.ShowPanel(panel);
        }

        public void HidePanel()
        {
            Utils.HidePanel(panel);
        }
    }
}
