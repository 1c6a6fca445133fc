/*
 * Each frame sets the inner bar's right anchor to the Progress fraction, so 0.5 fills half the
 * width while its vertical anchor stays as it was.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MHLab.Patch.Launcher.Scripts.UI
{
    public sealed class ProgressBar : MonoBehaviour
    {
        public RectTransform InnerProgressBar;

        [Range(0f, 1f)]
        public float Progress;

        private void Update()
        {
            InnerProgressBar.anchorMax = new Vector2(Progress, InnerProgressBar.anchorMax.y);
        }
    }
}
