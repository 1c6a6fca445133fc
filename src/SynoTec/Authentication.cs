/*
 * Guards panels behind a password. The first instance becomes the shared instance, and the
 * password is loaded from ES3 storage, with a built-in fallback when none is saved. Other
 * components set panelToShow and then call ShowPanel. When the accept button is pressed, the entry
 * panel is hidden and the input is checked. A correct entry opens panelToShow, while repeated
 * misses load the lock scene. SetPassword updates both the field in memory and the stored key.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

namespace SynoTec
{
    public class Authentication : MonoBehaviour
    {

        public static Authentication instance;

        public GameObject panel;
        public GameObject panelToShow;
        public TMP_InputField passwordInput;
        public Button acceptButton;
        public Button cancelButton;

        public int triesBeforeLoadingLockScene;
        private string password;
        int currentTries;


        void Awake()
        {
            // A second instance destroys its own object, so instance keeps pointing at the first
            // one.
            if (instance == null)
                instance = this;
            else
                Destroy(gameObject);
        }

        void Start()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;

            if (ES3.KeyExists("authenticationKeyString"))
            {
                password = ES3.Load<string>("authenticationKeyString");
            }
            else
            {
                password = "1234";
            }

            HidePanel();

            // Listeners run in the order they were added, so the entry panel is already hidden
            // when Auth checks the text.
            acceptButton.onClick.AddListener(() => HidePanel());
            acceptButton.onClick.AddListener(() => Auth());
            cancelButton.onClick.AddListener(() => HidePanel());

            currentTries = 0;
        }


        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
        }

        private void OnDestroy()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }


        private void Update()
        {
        }

        public void Auth()
        {
            // With triesBeforeLoadingLockScene at 3, the first three consecutive misses raise
            // currentTries from 0 to 3, and the fourth miss loads LockScene. A correct entry
            // resets the count.
            if (passwordInput.text == password)
            {
                currentTries = 0;
                Utils.ShowPanel(panelToShow);
            }
            else if (currentTries < triesBeforeLoadingLockScene)
            {
                currentTries++;
            }
            else
            {
                SceneManager.LoadScene("LockScene");
            }
            // The field is cleared on every outcome, so each attempt starts from empty text.
            passwordInput.text = "";
        }

        public void SetPassword(string _password)
        {
            password = _password;
            ES3.Save<string>("authenticationKeyString", _password);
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
