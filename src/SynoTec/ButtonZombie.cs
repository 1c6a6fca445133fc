/*
 * Turns an image button into a zombie target for the Zombies game mode. A click records the
 * current team's index and reports this button's score and its position in zombieButtons to the
 * mode. Once the button has been hit, each frame hides and disables it for teams that already hit
 * it, and shows it again for other teams. This is skipped while particles are showing or after the
 * game has finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SynoTec
{
    public class ButtonZombie : MonoBehaviour
    {
        public int score;
        public List<int> teamsHit;

        SynoTec.GameMode.Zombies zombies;

        void Start()
        {
            zombies = (SynoTec.GameMode.Game.instance as SynoTec.GameMode.Zombies);
            // A threshold of 1 means only fully opaque pixels of the image register clicks.
            GetComponent<Image>().alphaHitTestMinimumThreshold = 1.0f;
            teamsHit = new List<int>();

            GetComponent<Button>().onClick.AddListener(() => HitZombie());
        }

        private void HitZombie()
        {
            teamsHit.Add(zombies.GetCurrentTeamIndex());
            zombies.Score(score, zombies.zombieButtons.IndexOf(this));
        }

        private void Update()
        {
            if (teamsHit.Count == 0 || zombies.showingParticles || zombies.finishedGame)
                return;

            if (teamsHit.Contains(zombies.GetCurrentTeamIndex()))
            {
                Color _color = Color.white;
                _color.a = 0;
                GetComponent<Image>().color = _color;
                GetComponent<Button>().interactable = false;
            }
            else
            {
                Color _color = Color.white;
                _color.a = 1;
                GetComponent<Image>().color = _color;
                GetComponent<Button>().interactable = true;
            }
        }
    }
}
