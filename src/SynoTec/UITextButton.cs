using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SynoTec 
{
    /// <summary>
    /// Reference class to the element that contains a button, both foreground and background images and a TextMeshProUI 
    /// </summary>
    public class UITextButton : MonoBehaviour
    {
        [SerializeField] public Button button;
        [SerializeField] public Image buttonBackgroundImage;
        [SerializeField] public Image buttonForegroundImage;
        [SerializeField] public TextMeshProUGUI buttonText;
    }
}
