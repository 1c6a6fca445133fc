/*
 * Changes the stored password, but only after the Authentication password is entered.
 * OpenChangePassword makes this panel the one Authentication reveals on a correct entry. Accepting
 * compares the two fields, saves through Authentication when they match, and reports either
 * outcome through UIAlert. Start reads Authentication.instance, so Authentication's Awake must
 * already have run.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

namespace SynoTec
{
    public class ChangePassword : MonoBehaviour
    {
        public GameObject panel;
        public TMP_InputField newPasswordInput;
        public TMP_InputField confirmationPasswordInput;
        public Button acceptButton;
        public Button cancelButton;

        Authentication authentication;


        void Start()
        {
            authentication = Authentication.instance;

            acceptButton.onClick.AddListener(() => CheckNewPassword());
            cancelButton.onClick.AddListener(() => HidePanel());

            HidePanel();
        }

        public void OpenChangePassword()
        {
            authentication.panelToShow = panel;
            authentication.ShowPanel();
        }

        public void CheckNewPassword()
        {
            if (newPasswordInput.text == confirmationPasswordInput.text)
            {
                authentication.SetPassword(newPasswordInput.text);
                UIAlert.instance.ShowMessage("Password changed", "The password was changed successfully", false);
            }
            else
            {
                UIAlert.instance.ShowMessage("Password didn't match", "The password was not changed", false);
            }
            // Both fields are cleared and the panel is closed whether or not the change was saved.
            newPasswordInput.text = "";
            confirmationPasswordInput.text = "";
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
