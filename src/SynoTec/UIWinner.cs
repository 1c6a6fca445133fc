using UnityEngine;
using TMPro;

namespace SynoTec 
{
    /// <summary>
    /// Hides the winner panel at start, and it stays hidden until something else activates it.
    /// </summary>
    public class UIWinner : MonoBehaviour
    {
        /// <summary>
        /// Controls the winner panel at the end of the game
        /// </summary>
        [SerializeField] public GameObject panel;
        [SerializeField] public TextMeshProUGUI winnerName;

        private void Start()
        {
            panel.SetActive(false);
        }
    }
}
