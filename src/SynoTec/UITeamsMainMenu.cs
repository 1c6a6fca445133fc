/*
 * Drives the teams menu. It lists TeamsController's teams on a fixed pool of UITextButton slots
 * and lets the user add, rename or remove teams. ShowTeams fills the slots and calls
 * EnableTeamOptions, which rebinds each visible slot so a click opens the modify view for that
 * team. RemoveTeam instead rebinds the slots to delete by index. Every change redraws the list
 * through ShowTeams, and that redraw also clears listeners added by an earlier slot click.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using SynoTec.Teams;

namespace SynoTec
{
    public class UITeamsMainMenu : MonoBehaviour
    {
        /// <summary>
        ///  Main menu controller of the teams. It handles every button's funcionality an checks if it needs to enable or disable the panel
        /// </summary>
        public static UITeamsMainMenu instance;

        /// <summary>
        /// Fixed pool of team slots; only the first teams.Count are shown, so the pool length caps
        /// how many teams can be listed.
        /// </summary>
        [SerializeField] public UITextButton[] uiTeams;
        [SerializeField] public UIModifyTeam uiModifyTeam;

        /// <summary>
        /// Also fills the modify-team dropdown, where choosing index 0 never overwrites the name
        /// input (see SelectPredefinedName).
        /// </summary>
        [Tooltip("These names are used when you want to add a team. Do not use team names that are already on the list")]
        [SerializeField] public List<string> predefinedTeamNames;

        [SerializeField] public Button RestartTeamsButton;
        [SerializeField] public GameObject panel;
        [SerializeField] public GameObject mainMenuPanel;
        [SerializeField] public GameObject logoPanel;
        [SerializeField] public GameObject timerPanel;

        [SerializeField] public GameObject mainContainer;
        [SerializeField] public GameObject teamContainer;

        /// <summary>
        /// Cached in Start from the shared instances, so both must exist before this Start runs.
        /// </summary>
        TeamsController teamsController;
        UIAlert uiAlert;

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
                return;
            }

            Destroy(this.gameObject);
        }

        private void Start()
        {
            teamsController = TeamsController.instance;
            uiAlert = UIAlert.instance;

            // Two listeners run in order: the teams are restarted first, then the list is redrawn
            // from the new state. They are added without clearing any existing listeners.
            RestartTeamsButton.onClick.AddListener(() => { teamsController.RestartTeams(); });
            RestartTeamsButton.onClick.AddListener(() =>
            {
                ShowTeams();
            });

            HidePanel();
        }

        public void ShowTeams()
        {
            mainContainer.SetActive(true);
            teamContainer.SetActive(false);

            // Slots past the team count are hidden. With 3 teams and 6 slots, slots 0-2 show names
            // and slots 3-5 are inactive. Visible slots start non-interactable until
            // EnableTeamOptions binds them.
            for (int i = 0; i < uiTeams.Length; i++)
            {
                if (i >= teamsController.teams.Count)
                {
                    uiTeams[i].gameObject.SetActive(false);
                    continue;
                }

                uiTeams[i].buttonText.text = teamsController.teams[i].teamName;
                uiTeams[i].button.interactable = false;
                uiTeams[i].gameObject.SetActive(true);
            }

            EnableTeamOptions();
            ShowPanel();
        }

        /// <summary>
        /// Works like the parameterless overload but reads names from the list passed in, such as
        /// the result of GetTeamsNames after a change.
        /// </summary>
        public void ShowTeams(List<string> _teamNames)
        {
            mainContainer.SetActive(true);
            teamContainer.SetActive(false);

            for (int i = 0; i < uiTeams.Length; i++)
            {
                if (i >= _teamNames.Count)
                {
                    uiTeams[i].gameObject.SetActive(false);
                    continue;
                }

                uiTeams[i].buttonText.text = _teamNames[i];
                uiTeams[i].button.interactable = false;
                uiTeams[i].gameObject.SetActive(true);
            }

            EnableTeamOptions();
            ShowPanel();
        }

        /// <summary>
        /// Adds a team using the predefined names
        /// </summary>
        public void AddTeam()
        {
            teamsController.AddTeam();
            ShowTeams(teamsController.GetTeamsNames(teamsController.teams));
        }

        /// <summary>
        /// Removes a team with a button funcionality that sets listeners to all active team buttons
        /// </summary>
        public void RemoveTeam()
        {
            // Stops at the first hidden slot; this works because ShowTeams leaves the visible
            // slots contiguous from index 0.
            for (int i = 0; i < uiTeams.Length; i++)
            {
                if (uiTeams[i].gameObject.activeSelf == false)
                {
                    return;
                }

                // In a C# for loop every lambda shares the single loop variable, so each listener
                // needs its own copy to remove the right index rather than the final value of i.
                int copy = i;
                uiTeams[i].button.onClick.RemoveAllListeners();
                uiTeams[i].button.onClick.AddListener(() => { teamsController.RemoveTeam(copy); });
                // Listener order matters: the team is removed first, then the list is redrawn,
                // which also rebinds the slots to open the modify view again.
                uiTeams[i].button.onClick.AddListener(() => { ShowTeams(teamsController.GetTeamsNames(teamsController.teams)); });
                uiTeams[i].button.interactable = true;
            }
        }

        /// <summary>
        /// Sets the team options functionality by selecting the team using the desired name, or the input field. Also defines the functionality of each button
        /// </summary>
        public void EnableTeamOptions()
        {
            // Dropdown options are rebuilt from predefinedTeamNames on every call, and the
            // dropdown's change listener is replaced rather than added.
            uiModifyTeam.predefinedNames.ClearOptions();
            uiModifyTeam.predefinedNames.AddOptions(predefinedTeamNames);
            uiModifyTeam.predefinedNames.onValueChanged.RemoveAllListeners();
            uiModifyTeam.predefinedNames.onValueChanged.AddListener((int value) => { SelectPredefinedName(value); });

            // Clears the rename, remove and back listeners, including those added by a previous
            // slot click, so each visit to the modify view starts with only the current team's
            // actions.
            uiModifyTeam.changeNameButton.onClick.RemoveAllListeners();
            uiModifyTeam.removeTeamButton.onClick.RemoveAllListeners();
            uiModifyTeam.mainMenuButton.onClick.RemoveAllListeners();

            uiModifyTeam.mainMenuButton.onClick.AddListener(() => { mainContainer.SetActive(true); });
            uiModifyTeam.mainMenuButton.onClick.AddListener(() => { teamContainer.SetActive(false); });
            uiModifyTeam.mainMenuButton.onClick.AddListener
                (() =>
                {
                    ShowTeams(teamsController.GetTeamsNames(teamsController.teams));
                }
                );
            uiModifyTeam.newNameInput.text = "";

            for (int i = 0; i < uiTeams.Length; i++)
            {
                if (uiTeams[i].gameObject.activeSelf == false)
                {
                    return;
                }

                int copy = i;
                uiTeams[i].button.onClick.RemoveAllListeners();
                uiTeams[i].button.onClick.AddListener(() => { uiModifyTeam.titleText.text = teamsController.teams[copy].teamName; });
                // A slot click does not rename or remove anything itself. It adds listeners to the
                // rename and remove buttons that act on this slot's team, switch back to the list
                // and redraw it.
                uiTeams[i].button.onClick.AddListener(() => { uiModifyTeam.changeNameButton.onClick.AddListener
                (() => { teamsController.teams[copy].UpdateName(GetChangeNameInput()); }); });
                uiTeams[i].button.onClick.AddListener(() => { uiModifyTeam.changeNameButton.onClick.AddListener(() => { mainContainer.SetActive(true); }); });
                uiTeams[i].button.onClick.AddListener(() => { uiModifyTeam.changeNameButton.onClick.AddListener(() => { teamContainer.SetActive(false); }); });
                uiTeams[i].button.onClick.AddListener
                (() =>
                {
                    uiModifyTeam.changeNameButton.onClick.AddListener
                    (() =>
                    {
                        ShowTeams(teamsController.GetTeamsNames(teamsController.teams));
                    }
                    );
                }
                );

                // Removes the team object looked up from teams[copy] at click time, unlike
                // RemoveTeam, which removes by index.
                uiTeams[i].button.onClick.AddListener(() => { uiModifyTeam.removeTeamButton.onClick.AddListener(() => { teamsController.RemoveTeam(teamsController.teams[copy]); }); });
                uiTeams[i].button.onClick.AddListener(() => { uiModifyTeam.removeTeamButton.onClick.AddListener(() => { mainContainer.SetActive(true); }); });
                uiTeams[i].button.onClick.AddListener(() => { uiModifyTeam.removeTeamButton.onClick.AddListener(() => { teamContainer.SetActive(false); }); });
                uiTeams[i].button.onClick.AddListener
                (() =>
                {
                    uiModifyTeam.removeTeamButton.onClick.AddListener
                    (() =>
                    {
                        ShowTeams(teamsController.GetTeamsNames(teamsController.teams));
                    }
                    );
                }
                );

                // Last, the click swaps the list view for the modify view.
                uiTeams[i].button.onClick.AddListener(() => { mainContainer.SetActive(false); });
                uiTeams[i].button.onClick.AddListener(() => { teamContainer.SetActive(true); });
                uiTeams[i].button.interactable = true;
            }
        }

        /// <summary>
        /// Changes team name using the selected index from the predefined team names
        /// </summary>
        /// <param name="option"></param>
        public int SelectPredefinedName(int option)
        {
            // Only options above 0 copy their name into the input; choosing index 0 leaves the
            // typed text as it is. The option is returned unchanged either way.
            if (option > 0)
            {
                uiModifyTeam.newNameInput.text = predefinedTeamNames[option];
            }

            return option;
        }

        /// <summary>
        /// Returns the name of the input field in the modify team menu
        /// </summary>
        public string GetChangeNameInput()
        {
            return uiModifyTeam.newNameInput.text;
        }

        public void ShowPanel()
        {
            Utils.ShowPanel(panel);
            // Showing this menu hides the main menu, logo and timer panels; HidePanel turns all
            // three back on.
            mainMenuPanel.SetActive(false);
            logoPanel.SetActive(false);
            timerPanel.SetActive(false);
        }
        public void HidePanel()
        {
            Utils.HidePanel(panel);
            mainMenuPanel.SetActive(true);
            logoPanel.SetActive(true);
            timerPanel.SetActive(true);
        }
    }
}
