/*
 * Shows one shared alert with a title and description, in either a plain accept layout or a
 * two-button decision layout. ShowMessage fills the texts, switches on exactly one of the two
 * containers and reveals the panel. The accept button, wired in Start, hides the panel again.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SynoTec 
{
    public class UIAlert : MonoBehaviour
    {
        public static UIAlert instance;

        [SerializeField] public GameObject panel;
        [SerializeField] public GameObject acceptContainer;
        [SerializeField] public GameObject selectionContainer;
        [SerializeField] public Button acceptButton;
        [SerializeField] public Button selectionPanelAcceptButton;
        [SerializeField] public Button selectionPanelUndoButton;
        [SerializeField] public TextMeshProUGUI titleText;
        [SerializeField] public TextMeshProUGUI descriptionText;

        private void Awake()
        {
            // The first instance becomes the shared one; later copies destroy their GameObject.
            if (instance == null)
            {
                instance = this;
                return;
            }

            Destroy(this.gameObject);
        }
        private void Start()
        {
            HidePanel();

            acceptButton.onClick.RemoveAllListeners();
            acceptButton.onClick.AddListener(() => { HideMessage(); });
        }

        public void ShowMessage(string _title, string _description, bool _decisionPanel)
        {
            titleText.text = _title;
            descriptionText.text = _description;

            // The two containers are always set opposite to each other, so a message never shows
            // both button sets at once.
            if (_decisionPanel)
            {
                selectionContainer.SetActive(true);
                acceptContainer.SetActive(false);
            }
            else 
            {
                selectionContainer.SetActive(false);
                acceptContainer.SetActive(true);
            }

            ShowPanel();
        }

        public void HideMessage()
        {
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
