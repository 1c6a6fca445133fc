/*
 * Target button for the Bullseye mode: a click passes the button's score to Bullseye.Score. Each
 * frame while the timer allows play, the button is clickable only when the mouse is inside the
 * circle inscribed in its rect, so the square's corners do not count. LateUpdate tints the filling
 * while the Score animation plays.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using SynoTec.GameMode;

namespace SynoTec.UI
{
    public class UICircleButtonBullseye : MonoBehaviour
    {
        public Image circleFilling;
        public Color defaultFillingColor;
        public Color animationFillingColor;

        public int score;

        public TextMeshProUGUI scoreText;

        public Camera uiCamera;

        private RectTransform rectTransform;

        private Bullseye bullseye;

        // Start is called before the first frame update
        void Start()
        {
            // The as cast gives null when the running game is not a Bullseye.
            bullseye = Game.instance as Bullseye;
            uiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();

            // Set button delegates

            GetComponent<Button>().onClick.AddListener(() => 
            {
                bullseye.Score(score);
            });

            scoreText.text = score.ToString();

            // Check that the button's scale is 1
            rectTransform = GetComponent<RectTransform>();

            if (rectTransform.localScale.x != 1 || rectTransform.localScale.y != 1)
            {
                Debug.LogError("Buttonscale isn't equal to 1.");

                // With a scale other than 1, Update skips the circle test and the button keeps its
                // current interactable state.
                correctScale = false;
            }

            if (uiCamera == null)
            {
                Debug.LogError("No uiCamera found");
            }
        }

        private bool correctScale = true;

        // Update is called once per frame
        void Update()
        {
            if (!correctScale)
            {
                return;
            }
            else
            {
                if (!Timer.instance.CanPlay())
                {
                    return;
                }
            }

            Vector2 localMousePosition;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), Input.mousePosition, uiCamera, out localMousePosition);

            // The mouse point in the rect's local space, with z at 0
            Vector3 localPosition = new Vector3(localMousePosition.x, localMousePosition.y, 0);

            // Block all clicks made out of button's area: both points are in the rect's local space
            Vector3 relativeDist = (Vector3)rectTransform.rect.center - localPosition;

            // The radius is half the rect width. Example: width 200 gives radius 100; a mouse 80
            // right and 70 up from the center is about 106 away, so the button is disabled.
            if (Mathf.Sqrt(Mathf.Pow(relativeDist.x, 2) + Mathf.Pow(relativeDist.y, 2)) <= rectTransform.rect.size.x / 2)
            {
                GetComponent<Button>().interactable = true;
            }
            else
            {
                GetComponent<Button>().interactable = false;
            }
        }

        /// <summary>
        /// Reads the animator's base layer. While the Score state has not played through once, the
        /// filling takes animationFillingColor; otherwise it is reset to the default color and made
        /// active.
        /// </summary>
        private void LateUpdate()
        {
            if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Score"))
            {
                if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
                {
                    circleFilling.color = animationFillingColor;
                }
                else
                {
                    circleFilling.color = defaultFillingColor;

                    circleFilling.gameObject.SetActive(true);
                }
            }
            else
            {
                circleFilling.color = defaultFillingColor;

                circleFilling.gameObject.SetActive(true);
            }
        }
    }
}
