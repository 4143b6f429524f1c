using UnityEngine.SceneManagement;

namespace EduUtils.Interface.Navigation
{
    /// <summary>
    /// Loads scenes; isLoading is true from LoadLevel until the scene is loaded.
    /// </summary>
    public class Navigator
    {
        private static Navigator _instance;

        public bool isLoading;

        private Navigator()
        {
            SceneManager.sceneLoaded += (scene, mode) => isLoading = false;
        }

        public static Navigator getInstance()
        {
            if (_instance == null) _instance = new Navigator();
            return _instance;
        }

        public void LoadLevel(string scene)
        {
            isLoading = true;
            SceneManager.LoadScene(scene);
        }
    }
}
