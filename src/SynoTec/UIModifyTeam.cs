using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SynoTec
{
    /// <summary>
    /// The buttons here are rewired by UITeamsMainMenu every time the team list is shown.
    /// </summary>
    public class UIModifyTeam : MonoBehaviour
    {
        /// <summary>
        /// Reference class for the modify team menu. Here we can dynamically change and update each team's content
        /// </summary>
        [SerializeField] public TextMeshProUGUI messageText;
        [SerializeField] public TextMeshProUGUI titleText;
        [SerializeField] public TMP_InputField newNameInput;
        [SerializeField] public TMP_Dropdown predefinedNames;
        [SerializeField] public Button changeNameButton;
        [SerializeField] public Button removeTeamButton;
        [SerializeField] public Button mainMenuButton;

    }
}
