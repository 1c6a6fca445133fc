using UnityEngine;

namespace SynoTec 
{
    /// <summary>
    /// Contains static methods for various proposes
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Enables the gameObject if it's not
        /// </summary>
        /// <param name="_panel"></param>
        public static void ShowPanel(GameObject _panel)
        {
            // Only the object's own active flag is checked, so a child under an inactive parent
            // stays invisible even after this call.
            if(!_panel.activeSelf)
            {
                _panel.SetActive(true);
            }
        }

        /// <summary>
        /// Disables the gameObject if it's enabled
        /// </summary>
        /// <param name="_panel"></param>
        public static void HidePanel(GameObject _panel)
        {
            // A null panel throws here instead of being skipped.
            if (_panel.activeSelf)
            {
                _panel.SetActive(false);
            }
        }
    }
}
