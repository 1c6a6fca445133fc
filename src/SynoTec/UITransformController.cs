/*
 * Lets a UI panel be nudged in position and scale, and keeps its layout under an ES3 save key.
 * Awake records the starting position, scale and anchors. Start and every later scene load restore
 * any saved RectTransform, and each change or restart writes the current RectTransform back. When
 * teamsDependant is set, the key gets the current team count appended, so each team count keeps
 * its own layout.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SynoTec.Teams;

namespace SynoTec
{
    public class UITransformController : MonoBehaviour
    {
        /// <summary>
        /// This class handles the scale and position of panel game object where it's attached to, and saves the information (position, scale, X and Y anchors).
        /// You also can set what numer of teams it depends, to avoid compatibility problems with the UI
        /// </summary>
        public string rectTransformSaveName;
        /// <summary>
        /// Step sizes added or subtracted once per button press: world-position units for position,
        /// localScale units for scale.
        /// </summary>
        public float changePositionAmount;
        public float changeScaleAmount;
        public bool teamsDependant;

        Vector3 defaultPosition;
        Vector3 defaultScale;
        Vector2 defaultAnchorMax;
        Vector2 defaultAnchorMin;

        /// <summary>
        /// Key suffix: the team count when teamsDependant is true, otherwise empty. It is computed
        /// in LoadTransform and reused by SaveRectTransform.
        /// </summary>
        RectTransform savedRectTransform;
        string teamSizeString;
        TeamsController teamsController;


        private void Awake()
        {
            // We save the position and scale at Awake to avoid problems with the Scripting Execution Order
            defaultPosition = transform.position;
            defaultScale = transform.localScale;
            // Anchors are recorded too, so RestartRectTransform can undo anchor values loaded from
            // a save.
            defaultAnchorMax = GetComponent<RectTransform>().anchorMax;
            defaultAnchorMin = GetComponent<RectTransform>().anchorMin;
        }

        private void Start()
        {
            teamsController = TeamsController.instance;
            // Subscribes so the layout is reloaded on each scene load; OnDestroy unsubscribes so a
            // destroyed controller is not called.
            SceneManager.sceneLoaded += OnSceneLoaded;
            LoadTransform();
        }

        private void OnDestroy()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            LoadTransform();
        }

        private void LoadTransform()
        {
            // With rectTransformSaveName Top and 4 teams the key is Top4; with teamsDependant
            // false it is Top. The suffix is only refreshed here, so saves keep using the count
            // from the last load.
            teamSizeString = teamsDependant ? teamsController.teams.Count.ToString() : "";

            // With no saved key the panel keeps its current layout.
            if (ES3.KeyExists(rectTransformSaveName + teamSizeString))
            {
                savedRectTransform = ES3.Load<RectTransform>(rectTransformSaveName + teamSizeString);
                SetRectTransform(savedRectTransform);
            }
        }

        public void RestartRectTransform()
        {
            // Restores the values captured in Awake and then saves them, so the restored layout is
            // also what the next load finds.
            transform.GetComponent<RectTransform>().position = defaultPosition;
            transform.GetComponent<RectTransform>().localScale = defaultScale;
            transform.GetComponent<RectTransform>().anchorMax = defaultAnchorMax;
            transform.GetComponent<RectTransform>().anchorMin = defaultAnchorMin;
            SaveRectTransform();
        }

        public void SetRectTransform(RectTransform rectTransform)
        {
            // Copies world position rather than anchoredPosition, along with scale and both
            // anchors.
            transform.GetComponent<RectTransform>().position = rectTransform.position;
            transform.GetComponent<RectTransform>().localScale = rectTransform.localScale;
            transform.GetComponent<RectTransform>().anchorMax = rectTransform.anchorMax;
            transform.GetComponent<RectTransform>().anchorMin = rectTransform.anchorMin;
        }

        public void ChangeHorizontalPosition(bool _increase)
        {
            Vector3 transformToModify = transform.GetComponent<RectTransform>().position;
            // Passing true selects the x axis; like every change method, this saves immediately.
            transformToModify = ChangePositionOrScale(true, _increase, transformToModify, changePositionAmount);
            transform.GetComponent<RectTransform>().position = transformToModify;
            SaveRectTransform();
        }

        public void ChangeVerticalPosition(bool _increase)
        {
            Vector3 transformToModify = transform.GetComponent<RectTransform>().position;
            transformToModify = ChangePositionOrScale(false, _increase, transformToModify, changePositionAmount);
            transform.GetComponent<RectTransform>().position = transformToModify;
            SaveRectTransform();
        }

        public void ChangeHorizontalScale(bool _increase)
        {
            Vector3 transformToModify = transform.GetComponent<RectTransform>().localScale;
            transformToModify = ChangePositionOrScale(true, _increase, transformToModify, changeScaleAmount);
            transform.GetComponent<RectTransform>().localScale = transformToModify;
            SaveRectTransform();
        }

        public void ChangeVerticalScale(bool _increase)
        {
            Vector3 transformToModify = transform.GetComponent<RectTransform>().localScale;
            transformToModify = ChangePositionOrScale(false, _increase, transformToModify, changeScaleAmount);
            transform.GetComponent<RectTransform>().localScale = transformToModify;
            SaveRectTransform();
        }

        /// <summary>
        /// Adds or subtracts the step on one axis and leaves the others alone. For example, scale
        /// (1,1,1) with step 0.1 becomes (1.1,1,1) on a horizontal increase and (1,0.9,1) on a
        /// vertical decrease.
        /// </summary>
        private Vector3 ChangePositionOrScale(bool _horizontal, bool _increase, Vector3 _vector, float _changeAmount)
        {
            if (_horizontal)
            {
                if (_increase)
                { _vector.x += _changeAmount; }
                else
                { _vector.x -= _changeAmount; }
            }
            else
            {
                if (_increase)
                { _vector.y += _changeAmount; }
                else
                { _vector.y -= _changeAmount; }
            }

            return _vector;
        }

        private void SaveRectTransform()
        {
            // Saves under the same key that LoadTransform reads, so the layout persists per team
            // count when teamsDependant is set.
            ES3.Save(rectTransformSaveName + teamSizeString, GetComponent<RectTransform>());
        }
    }
}
