/*
 * Loads the named scene in single mode, which replaces the currently loaded scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SynoTec
{
    public class SceneLoader : MonoBehaviour
    {
        public void LoadScene(string _sceneName)
        {
            SceneManager.LoadScene(_sceneName);
        }
    }
}
