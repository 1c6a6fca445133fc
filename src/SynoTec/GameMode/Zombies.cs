/*
 * Zombie game mode. At start it places one zombie button per round plus one emoji button at
 * random, spaced-out spots, and gives each zombie a size and score by tier and a head not used by
 * any other zombie. A hit records the button and disables every button while the blood particles
 * play, and the points are scored after the particle time; a miss scores 0 at once. hitButtons
 * mirrors each scored shot, so Undo can also take back the button's own hit record.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

namespace SynoTec.GameMode
{
    public class Zombies : Game
    {
        public GameObject zombieButtonPrefab;
        public GameObject emojiPrefab;
        public List<Sprite> zombieHeads;
        public List<ButtonZombie> zombieButtons;
        public List<Vector3> buttonPositions;

        public GameObject zombieButtonsContainer;

        public GameObject bloodParticles;
        // Button Positioning
        public List<float> possibleSizes;
        public List<int> possibleScores;

        public int amountOfBigZombies;
        public int amountOfMediumZombies;
        public int amountOfSmallZombies;

        /// <summary>
        /// Points of the pending hit, held until InvokeUpdateZombies scores them.
        /// </summary>
        private int scorePoints;

        public float maxSpawnDistanceHorizontal;
        public float maxSpawnDistanceVertical;

        public float minimumButtonSeparation;

        /// <summary>
        /// How many zombies of each tier are still to be placed.
        /// </summary>
        private int remainingBigZombies;
        private int remainingMediumZombies;
        private int remainingSmallZombies;
        
        /// <summary>
        /// One entry per scored shot, in score order: the index of the button that was hit, or -1
        /// for a miss.
        /// </summary>
        public List<int> hitButtons;
        public bool showingParticles;

        public override void Awake()
        {
            base.Awake();
        }

        public override void Start()
        {
            // Set game to the right mode

            base.Start();

            remainingBigZombies = amountOfBigZombies;
            remainingMediumZombies = amountOfMediumZombies;
            remainingSmallZombies = amountOfSmallZombies;

            for (int i = 0; i < amountOfRoundForGame; i++)
            {
                GameObject zombieButton = Instantiate(zombieButtonPrefab, zombieButtonsContainer.transform);

                zombieButtons.Add(zombieButton.GetComponent<ButtonZombie>());

                bool allowed = false;

                // Keeps drawing positions until one lies farther than minimumButtonSeparation from
                // every position already in buttonPositions, including any that were there before
                // Start.
                while (!allowed)
                {
                    allowed = true;

                    Vector3 newPosition = new Vector3(0, 0, 0);

                    // Each axis uses its own limit, and the offset is at least a quarter of it,
                    // so the area round the center stays empty.
                    float verticalOffset = Random.Range(maxSpawnDistanceVertical / 4, maxSpawnDistanceVertical);

                    // Example: maxSpawnDistanceVertical 400 gives an offset from 100 to 400 up or
                    // down, so a button never sits within 100 of the center line.
                    newPosition.y = Random.Range(0f, 1f) > 0.5f ? newPosition.y + verticalOffset : newPosition.y - verticalOffset;

                    float horizontalOffset = Random.Range(maxSpawnDistanceHorizontal / 4, maxSpawnDistanceHorizontal);

                    newPosition.x = Random.Range(0f, 1f) > 0.5f ? newPosition.x + horizontalOffset : newPosition.x - horizontalOffset; 

                    foreach (Vector3 pos in buttonPositions)
                    {
                        if (Vector3.Distance(pos, newPosition) <= minimumButtonSeparation)
                        {
                            allowed = false;
                            break;
                        }
                    }

                    if (allowed)
                    {
                        buttonPositions.Add(newPosition);

                        zombieButton.transform.localPosition = newPosition;
                    }
                }

                // Size & score
                int sizeAndScoreIndex = 0;

                // Tiers fill in order: small (index 0), then medium (1), then big (2). With 2
                // small, 1 medium and 2 big over five rounds the indexes are 0, 0, 1, 2, 2. Once
                // every count is used up, index 0 is kept. possibleSizes and possibleScores need
                // three entries each.
                if (remainingSmallZombies > 0)
                {
                    remainingSmallZombies--;
                }
                else if (remainingSmallZombies == 0 && remainingMediumZombies > 0)
                {
                    sizeAndScoreIndex = 1;

                    remainingMediumZombies--;
                }

                else if (remainingMediumZombies == 0 && remainingBigZombies > 0)
                {
                    sizeAndScoreIndex = 2;

                    remainingBigZombies--;
                }

                float buttonSize = possibleSizes[sizeAndScoreIndex];
                int pointsForButton = possibleScores[sizeAndScoreIndex];

                // zombieHeads needs at least one sprite per zombie button, because each chosen
                // head is removed below.
                Sprite head = zombieHeads[Random.Range(0, zombieHeads.Count)];

                // Update button info

                // Update head
                zombieButton.GetComponent<Image>().sprite = head;


                // Update button size
                zombieButton.transform.localScale = Random.Range(0f, 1f) > 0.5f ? buttonSize * new Vector3(1, 1, 1) : buttonSize * new Vector3(-1, 1, 1);


                // Add button to delegate list
                zombieButton.GetComponent<Button>().onClick.AddListener(() =>
                {
                    bloodParticles.GetComponent<GameParticles>().ShowParticles();
                });


                // Zombie contains his own score defined from inspector
                zombieHeads.Remove(head);

                // Removing the head above means no two zombies share one.
                zombieButton.GetComponent<ButtonZombie>().score = pointsForButton;
            }

            // The emoji button gets the same click effect and placement rule but no size or score
            // here. Its index in zombieButtons is amountOfRoundForGame.
            GameObject emojiButton = Instantiate(emojiPrefab, zombieButtonsContainer.transform);

            zombieButtons.Add(emojiButton.GetComponent<ButtonZombie>());


            // Add button to delegate list
            emojiButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                bloodParticles.GetComponent<GameParticles>().ShowParticles();
            });

            bool allowedEmoji = false;

            while (!allowedEmoji)
            {
                allowedEmoji = true;

                Vector3 newPosition = new Vector3(0, 0, 0);

                float verticalOffset = Random.Range(maxSpawnDistanceVertical / 4, maxSpawnDistanceVertical);

                newPosition.y = Random.Range(0f, 1f) > 0.5f ? newPosition.y + verticalOffset : newPosition.y - verticalOffset;

                float horizontalOffset = Random.Range(maxSpawnDistanceHorizontal / 4, maxSpawnDistanceHorizontal);

                newPosition.x = Random.Range(0f, 1f) > 0.5f ? newPosition.x + horizontalOffset : newPosition.x - horizontalOffset;

                foreach (Vector3 pos in buttonPositions)
                {
                    if (Vector3.Distance(pos, newPosition) <= minimumButtonSeparation)
                    {
                        allowedEmoji = false;
                        break;
                    }
                }

                if (allowedEmoji)
                {
                    buttonPositions.Add(newPosition);

                    emojiButton.transform.localPosition = newPosition;
                }
            }

        }

        /// <summary>
        /// Clears the shared instance so the next scene's game takes its place.
        /// </summary>
        void OnDestroy()
        {
            Game.instance = null;
        }

        /// <summary>
        /// A miss scores 0 straight away with no particle delay, and the -1 in hitButtons tells
        /// Undo there is no button hit to take back.
        /// </summary>
        public void ScoreMiss()
        {
            hitButtons.Add(-1);
            UpdateScore(0);
        }

        /// <summary>
        /// Records the hit at once but scores only after particlesPlayTime seconds. Every button is
        /// disabled meanwhile, so a second hit cannot overwrite scorePoints before it is scored.
        /// </summary>
        public void Score(int _points, int _buttonIndex)
        {
            hitButtons.Add(_buttonIndex);

            scorePoints = _points;

            // Invoke finds the method by name, so this string must match InvokeUpdateZombies.
            Invoke("InvokeUpdateZombies", bloodParticles.GetComponent<GameParticles>().particlesPlayTime);

            showingParticles = true;

            foreach (ButtonZombie btn in zombieButtons)
            {
                btn.gameObject.GetComponent<Button>().interactable = false;
            }
        }

        /// <summary>
        /// After scoring, if that score ended the game, the buttons stay disabled and
        /// showingParticles stays true; otherwise play resumes.
        /// </summary>
        public void InvokeUpdateZombies()
        {
            UpdateScore(scorePoints);

            if (finishedGame)
            {
                foreach (ButtonZombie btn in zombieButtons)
                {
                    btn.gameObject.GetComponent<Button>().interactable = false;
                }

                return;
            }

            showingParticles = false;

            foreach (ButtonZombie btn in zombieButtons)
            {
                btn.gameObject.GetComponent<Button>().interactable = true;
            }
        }

        /// <summary>
        /// Runs the base undo, then pops the matching hitButtons entry and removes the newest entry
        /// from that button's teamsHit list.
        /// </summary>
        public override void Undo()
        {
            base.Undo();

            if (hitButtons.Count <= 0)
            {
                return;
            }

            int lastHitButtonIndex = hitButtons[hitButtons.Count - 1];

            hitButtons.RemoveAt(hitButtons.Count - 1);

            if (lastHitButtonIndex == -1)
            {
                return;
            }

            zombieButtons[lastHitButtonIndex].teamsHit.RemoveAt(zombieButtons[lastHitButtonIndex].teamsHit.Count - 1);
        }
    }
}
