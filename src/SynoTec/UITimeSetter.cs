/*
 * Holds references to the time-setting panel's message, input, dropdown, add button and restart
 * button; ShowPanel and HidePanel toggle the panel through Utils, and no listeners are wired here.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SynoTec
{
    public class UITimeSetter : MonoBehaviour
    {
        [SerializeField] public GameObject panel;
        [SerializeField] public TextMeshProUGUI messageText;
        [SerializeField] public TMP_InputField timeToAddInput;
        [SerializeField] public TMP_Dropdown predefinedTimesToAdd;
        [SerializeField] public Button addButton;
        [SerializeField] public Button restartButton;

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
