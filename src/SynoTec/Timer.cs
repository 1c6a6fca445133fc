/*
 * Tracks the remaining play time in seconds as a single instance that persists across scenes, and
 * shows it in whole minutes rounded up. VariablesAssignation sets uiAlert, which Update reads, and
 * binds the current scene's UI. In the main menu it fills the time dropdown and binds the add and
 * restart buttons. In other scenes it hands the timer panel to SizeAndPositionsController. In both
 * cases, clicking the timer panel opens the time setter behind the Authentication password. Update
 * counts down each frame.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace SynoTec
{
    public class Timer : MonoBehaviour
    {
        public static Timer instance;

        public List<int> predefinedTimes;
        public UITimeSetter uiTimeSetter;
        public UITime uiTime;

        UIAlert uiAlert;
        SizeAndPositionsController sizeAndPositionsController;
        float currentTimeRemaining;
        Button timerButton;

        void Awake()
        {
            if (instance == null)
                instance = this;
            else
                Destroy(gameObject);
            // The first instance survives scene loads, so time added in the main menu carries into
            // play scenes.
            DontDestroyOnLoad(gameObject);
        }


        void Start()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;

            currentTimeRemaining = 0;
        }

        private void OnSceneLoaded(Scene _scene, LoadSceneMode mode)
        {
        }


        /// <summary>
        /// Exactly zero counts as no time left.
        /// </summary>
        public bool CanPlay()
        {
            return currentTimeRemaining > 0;
        }


        public void VariablesAssignation()
        {
            uiAlert = UIAlert.instance;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                List<string> _optionsList = new List<string>();
                // Option 0 is a placeholder, so option n maps to predefinedTimes[n - 1]. With
                // predefinedTimes {15, 30}, choosing option 2 writes 30 into the input.
                _optionsList.Add("Select Time");
                foreach (var _time in predefinedTimes)
                {
                    _optionsList.Add(string.Format("{0} minutes", _time));
                }
                uiTimeSetter.predefinedTimesToAdd.ClearOptions();
                uiTimeSetter.predefinedTimesToAdd.AddOptions(_optionsList);
                // Clearing listeners before adding them keeps repeated calls from stacking
                // duplicate handlers.
                uiTimeSetter.predefinedTimesToAdd.onValueChanged.RemoveAllListeners();
                uiTimeSetter.predefinedTimesToAdd.onValueChanged.AddListener((int value) => SelectPredefinedTime(value));

                uiTimeSetter.addButton.onClick.RemoveAllListeners();
                uiTimeSetter.addButton.onClick.AddListener(() => AddTime());
                uiTimeSetter.restartButton.onClick.RemoveAllListeners();
                uiTimeSetter.restartButton.onClick.AddListener(() => RestartTime());
            }
            else
            {
                sizeAndPositionsController = SizeAndPositionsController.instance;
                sizeAndPositionsController.timerPanel = uiTime.panel.GetComponent<UITransformController>();
                sizeAndPositionsController.StartButtons();
            }

            timerButton = uiTime.panel.GetComponent<Button>();
            timerButton.onClick.RemoveAllListeners();
            // The first listener points Authentication at the time setter panel, so a correct
            // password reveals that panel.
            timerButton.onClick.AddListener(() => Authentication.instance.panelToShow = uiTimeSetter.panel);
            timerButton.onClick.AddListener(() => Authentication.instance.ShowPanel());

            uiTime.minutesText.text = Mathf.Ceil(currentTimeRemaining / 60).ToString();
        }

        void Update()
        {
            // Outside the main menu, while no time is left, this rebinds the alert's accept button
            // to return to the main menu and shows the alert again on every frame.
            if (currentTimeRemaining <= 0)
            {
                if (SceneManager.GetActiveScene().name != "MainMenu")
                {
                    uiAlert.acceptButton.onClick.RemoveAllListeners();
                    uiAlert.acceptButton.onClick.AddListener(delegate { SceneManager.LoadScene("MainMenu"); });
                    uiAlert.ShowMessage("Time is over", "Please speak with a staff member if you would like to add additional time", false);
                }
            }
            else if (currentTimeRemaining > 0)
            {
                UpdateTimeText();
            }
        }

        public int SelectPredefinedTime(int option)
        {
            if (option > 0)
            {
                uiTimeSetter.timeToAddInput.text = predefinedTimes[option - 1].ToString();
            }
            return option;
        }

        /// <summary>
        /// The input is whole minutes; empty or non-numeric text changes nothing and leaves the panel
        /// open. Adding 5 to 90 s gives 390 s, shown as 7.
        /// </summary>
        public void AddTime()
        {
            if (!int.TryParse(uiTimeSetter.timeToAddInput.text, out var _timeToAdd))
                return;
            // UpdateTimeText can overshoot slightly below zero on its last frame. Clamping first
            // means the added minutes count in full.
            currentTimeRemaining = currentTimeRemaining < 0 ? 0 : currentTimeRemaining;
            currentTimeRemaining += (_timeToAdd * 60f);
            uiTime.minutesText.text = Mathf.Ceil(currentTimeRemaining / 60).ToString();
            uiTimeSetter.HidePanel();
        }

        /// <summary>
        /// Reads the same input field as AddTime. Clamping after subtracting keeps the result at
        /// zero or above, so subtracting 10 minutes from 300 s leaves 0.
        /// </summary>
        public void SubtractTime()
        {
            if (!int.TryParse(uiTimeSetter.timeToAddInput.text, out var _timeToSubtract))
                return;
            currentTimeRemaining = currentTimeRemaining < 0 ? 0 : currentTimeRemaining;
            currentTimeRemaining -= (_timeToSubtract * 60f);
            currentTimeRemaining = currentTimeRemaining < 0 ? 0 : currentTimeRemaining;
            uiTime.minutesText.text = Mathf.Ceil(currentTimeRemaining / 60).ToString();
            uiTimeSetter.HidePanel();
        }

        /// <summary>
        /// Zeroing the time makes CanPlay false, and outside the main menu the next Update shows
        /// the time-over alert.
        /// </summary>
        public void RestartTime()
        {
            currentTimeRemaining = 0;
            uiTime.minutesText.text = Mathf.Ceil(currentTimeRemaining / 60).ToString();
            uiTimeSetter.HidePanel();
        }

        public void UpdateTimeText()
        {
            if (currentTimeRemaining <= 0)
                return;

            // Frame time is subtracted in seconds. Rounding up means 119 s still shows 2 and
            // exactly 60 s shows 1.
            currentTimeRemaining -= Time.deltaTime;
            uiTime.minutesText.text = Mathf.Ceil(currentTimeRemaining / 60).ToString();
        }
    }
}
