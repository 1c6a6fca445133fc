/*
 * Bullseye game mode: each score from a target button goes through the shared Game scoring and
 * undo path. One second after every score update, including an undo, the single bullseye for the
 * current round is shown and the others are hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SynoTec.GameMode
{
    public class Bullseye : Game
    {
        // UI
        public List<GameObject> bullseyes;


        public override void Awake()
        {
            base.Awake();
        }

        public override void Start()
        {
            // Set game to the right mode 
            base.Start();

            // This subscribes to a static event, so OnDestroy takes it off again; otherwise the
            // handler of a destroyed mode would stay on the list.
            Game.updatedScores += InvokeUpdateBullseye;
        }

        void OnDestroy()
        {
            Game.updatedScores -= InvokeUpdateBullseye;

            instance = null;
        }

        public void Score(int _points)
        {
            UpdateScore(_points);
        }

        public void InvokeUpdateBullseye()
        {
            // Invoke finds the method by name, so this string must match UpdateBullseye.
            Invoke("UpdateBullseye", 1);
        }

        public void UpdateBullseye()
        {
            int index = GetCurrentRoundIndex();

            // Rounds 5 to 9 reuse targets 0 to 4, so round 7 shows bullseyes[2]. Any other index
            // is used as it stands, and bullseyes needs five entries.
            if (index == 5)
            {
                index = 0;
            }
            else if (index == 6)
            {
                index = 1;
            }
            else if (index == 7)
            {
                index = 2;
            }
            else if (index == 8)
            {
                index = 3;
            }
            else if (index == 9)
            {
                index = 4;
            }

            for (int i = 0; i < 5; i++)
            {
                bullseyes[i].SetActive(index == i);
            }
        }
    }
}
