/*
 * Lets the user pick one of five on-screen panels and then nudge its position and scale with one
 * shared set of edit buttons. StartButtons wires the five selection buttons to SetPanelToModify.
 * That method rebinds the restart, scale and position buttons to the chosen panel's
 * UITransformController and recolours the selection buttons. Only one controller is bound at a
 * time, and the current choice is kept in selectedPanel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SynoTec 
{
    public class SizeAndPositionsController : MonoBehaviour
    {
        /// <summary>
        /// Handle the main panel and its scales according to the current button selection. Every button has access to a different UITransformController
        /// </summary>
        public static SizeAndPositionsController instance;

        /// <summary>
        /// Root object toggled by ShowPanel and HidePanel; it starts hidden because Start calls
        /// HidePanel.
        /// </summary>
        [SerializeField] public GameObject panel;
        /// <summary>
        /// Per-panel transform controllers; SetPanelToModify picks one of these five as the target
        /// of every edit button.
        /// </summary>
        [SerializeField] public UITransformController topPanel;
        [SerializeField] public UITransformController teamsPanel;
        [SerializeField] public UITransformController gamePanel;
        [SerializeField] public UITransformController logoPanel;
        [SerializeField] public UITransformController timerPanel;
        /// <summary>
        /// Selection buttons; this class adds no listener to them until StartButtons runs. Each
        /// must also carry a UITextButton, because UpdateButtonsColors looks it up with
        /// GetComponent.
        /// </summary>
        [SerializeField] public Button topPanelButton;
        [SerializeField] public Button teamsPanelButton;
        [SerializeField] public Button gamePanelButton;
        [SerializeField] public Button logoButton;
        [SerializeField] public Button timerButton;
        /// <summary>
        /// Edit buttons shared by all five panels; SetButtons clears and rebinds their listeners on
        /// each selection, so they act on whichever panel was picked last.
        /// </summary>
        [SerializeField] public Button restartRectTransform;
        [SerializeField] public Button increaseHorizontalScale;
        [SerializeField] public Button increaseVerticalScale;
        [SerializeField] public Button increaseHorizontalPosition;
        [SerializeField] public Button increaseVerticalPosition;
        [SerializeField] public Button decreaseHorizontalScale;
        [SerializeField] public Button decreaseVerticalScale;
        [SerializeField] public Button decreaseHorizontalPosition;
        [SerializeField] public Button decreaseVerticalPosition;
        /// <summary>
        /// Colour pairs used by UpdateButtonsColors: the selected button gets the selected image
        /// and text colours, and the other four get the defaults.
        /// </summary>
        [SerializeField] public Color defaultColorImageButton;
        [SerializeField] public Color defaultColorTextButton;
        [SerializeField] public Color selectedColorImageButton;
        [SerializeField] public Color selectedColorTextButton;


        /// <summary>
        /// Panel the edit buttons currently target; UNDEFINED until the user picks one, and read
        /// only by UpdateButtonsColors.
        /// </summary>
        PanelType selectedPanel;

        private void Awake()
        {
            // Keeps the first instance as the shared one; any later copy destroys its whole
            // GameObject, not just this component.
            if (instance == null)
            {
                instance = this;
                return;
            }

            Destroy(this.gameObject);
        }

        private void Start()
        {
            selectedPanel = PanelType.UNDEFINED;

            HidePanel();
        }

        /// <summary>
        /// Sets the scale functionality for every panel.
        /// </summary>
        public void StartButtons()
        {
            // Clearing before adding means a repeat call to StartButtons leaves each button with
            // one listener instead of stacking duplicates.
            topPanelButton.onClick.RemoveAllListeners();
            topPanelButton.onClick.AddListener(() => { SetPanelToModify(PanelType.TOP); });

            teamsPanelButton.onClick.RemoveAllListeners();
            teamsPanelButton.onClick.AddListener(() => { SetPanelToModify(PanelType.TEAMS); });

            gamePanelButton.onClick.RemoveAllListeners();
            gamePanelButton.onClick.AddListener(() => { SetPanelToModify(PanelType.GAME); });

            logoButton.onClick.RemoveAllListeners();
            logoButton.onClick.AddListener(() => { SetPanelToModify(PanelType.LOGO); });

            timerButton.onClick.RemoveAllListeners();
            timerButton.onClick.AddListener(() => { SetPanelToModify(PanelType.TIMER); });
        }

        private void SetPanelToModify(PanelType _panelType)
        {
            // Each case hands the matching UITransformController to SetButtons. A value with no
            // case, such as UNDEFINED, leaves the edit buttons bound to their previous panel, yet
            // selectedPanel and the colours still update.
            switch (_panelType)
            {
                case PanelType.TOP: SetButtons(topPanel); break;
                case PanelType.TEAMS: SetButtons(teamsPanel); break;
                case PanelType.GAME: SetButtons(gamePanel); break;
                case PanelType.LOGO: SetButtons(logoPanel); break;
                case PanelType.TIMER: SetButtons(timerPanel); break;
            }

            selectedPanel = _panelType;
            UpdateButtonsColors();
        }

        private void SetButtons(UITransformController _uiTransformController)
        {
            restartRectTransform.onClick.RemoveAllListeners();
            // Each lambda captures the controller passed in, so the binding stays fixed until the
            // next SetButtons call replaces it.
            restartRectTransform.onClick.AddListener(() => { _uiTransformController.RestartRectTransform(); });
            // Removing old listeners first is what makes only one panel respond; without it,
            // pressing an edit button after selecting TOP and then GAME would move both panels.
            increaseHorizontalScale.onClick.RemoveAllListeners();
            increaseVerticalScale.onClick.RemoveAllListeners();
            decreaseHorizontalScale.onClick.RemoveAllListeners();
            decreaseVerticalScale.onClick.RemoveAllListeners();

            increaseHorizontalScale.onClick.AddListener(() => { _uiTransformController.ChangeHorizontalScale(true); });
            decreaseHorizontalScale.onClick.AddListener(() => { _uiTransformController.ChangeHorizontalScale(false); });
            increaseVerticalScale.onClick.AddListener(() => { _uiTransformController.ChangeVerticalScale(true); });
            decreaseVerticalScale.onClick.AddListener(() => { _uiTransformController.ChangeVerticalScale(false); });

            increaseHorizontalPosition.onClick.RemoveAllListeners();
            decreaseHorizontalPosition.onClick.RemoveAllListeners();
            increaseVerticalPosition.onClick.RemoveAllListeners();
            decreaseVerticalPosition.onClick.RemoveAllListeners();

            increaseHorizontalPosition.onClick.AddListener(() => { _uiTransformController.ChangeHorizontalPosition(true); });
            decreaseHorizontalPosition.onClick.AddListener(() => { _uiTransformController.ChangeHorizontalPosition(false); });
            increaseVerticalPosition.onClick.AddListener(() => { _uiTransformController.ChangeVerticalPosition(true); });
            decreaseVerticalPosition.onClick.AddListener(() => { _uiTransformController.ChangeVerticalPosition(false); });
        }

        private void UpdateButtonsColors()
        {
            // Each pair of lines compares selectedPanel with one panel type. For example, with
            // selectedPanel = GAME the game button gets selectedColorImageButton and
            // selectedColorTextButton, while the other four get the default pair.
            topPanelButton.GetComponent<UITextButton>().buttonForegroundImage.color = selectedPanel.Equals(PanelType.TOP) ? selectedColorImageButton : defaultColorImageButton;
            topPanelButton.GetComponent<UITextButton>().buttonText.color = selectedPanel.Equals(PanelType.TOP) ? selectedColorTextButton : defaultColorTextButton;
            teamsPanelButton.GetComponent<UITextButton>().buttonForegroundImage.color = selectedPanel.Equals(PanelType.TEAMS) ? selectedColorImageButton : defaultColorImageButton;
            teamsPanelButton.GetComponent<UITextButton>().buttonText.color = selectedPanel.Equals(PanelType.TEAMS) ? selectedColorTextButton : defaultColorTextButton;
            gamePanelButton.GetComponent<UITextButton>().buttonForegroundImage.color = selectedPanel.Equals(PanelType.GAME) ? selectedColorImageButton : defaultColorImageButton;
            gamePanelButton.GetComponent<UITextButton>().buttonText.color = selectedPanel.Equals(PanelType.GAME) ? selectedColorTextButton : defaultColorTextButton;
            logoButton.GetComponent<UITextButton>().buttonForegroundImage.color = selectedPanel.Equals(PanelType.LOGO) ? selectedColorImageButton : defaultColorImageButton;
            logoButton.GetComponent<UITextButton>().buttonText.color = selectedPanel.Equals(PanelType.LOGO) ? selectedColorTextButton : defaultColorTextButton;
            timerButton.GetComponent<UITextButton>().buttonForegroundImage.color = selectedPanel.Equals(PanelType.TIMER) ? selectedColorImageButton : defaultColorImageButton;
            timerButton.GetComponent<UITextButton>().buttonText.color = selectedPanel.Equals(PanelType.TIMER) ? selectedColorTextButton : defaultColorTextButton;
        }

        public void ShowPanel()
        {
            // Utils.ShowPanel only activates the panel if it is inactive, so calling this while
            // the panel is visible changes nothing.
            Utils.ShowPanel(panel);
        }

        public void HidePanel()
        {
            Utils.HidePanel(panel);
        }
    }
}
