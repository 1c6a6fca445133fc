/*
 * Hands itself to the shared Timer in Start and then calls the Timer's VariablesAssignation, so
 * Timer.instance must already exist by then.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SynoTec
{
    public class UITime : MonoBehaviour
    {
        [SerializeField] public GameObject panel;
        [SerializeField] public TextMeshProUGUI minutesText;

        private void Start()
        {
            Timer.instance.uiTime = this;
            Timer.instance.VariablesAssignation();
        }

        public void ShowPanel()
        { Utils.ShowPanel(panel); }

        public void HidePanel()
        { Utils.HidePanel(panel); }
    }
}
