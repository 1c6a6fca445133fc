/*
 * Turns the particle container on and schedules it to turn off after particlesPlayTime seconds.
 * Invoke finds HideParticles by its name, so renaming that method stops the hiding.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SynoTec
{
    public class GameParticles : MonoBehaviour
    {
        public GameObject particlesContainer;
        public float particlesPlayTime;

        public void ShowParticles()
        {
            particlesContainer.SetActive(true);
            Invoke("HideParticles", particlesPlayTime);
        }

        public void HideParticles()
        {
            particlesContainer.SetActive(false);
        }
    }
}
