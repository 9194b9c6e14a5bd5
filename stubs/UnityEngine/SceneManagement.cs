// Stand-in for UnityEngine.SceneManagement: SceneManager and Scene (engine not available here).
namespace UnityEngine.SceneManagement
{
    /// <summary>A loaded scene: its build index and name.</summary>
    public struct Scene
    {
        private readonly int m_BuildIndex;
        private readonly string m_Name;

        internal Scene(int i_BuildIndex, string i_Name)
        {
            m_BuildIndex = i_BuildIndex;
            m_Name = i_Name;
        }

        public int buildIndex
        {
            get { return m_BuildIndex; }
        }

        public string name
        {
            get { return m_Name; }
        }
    }

    /// <summary>
    /// Loads the scenes the host registered. A load happens at the start of the next frame: every root not
    /// kept by DontDestroyOnLoad is destroyed, the scene is built and woken, then OnLevelWasLoaded(index) is sent.
    /// </summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene(Engine.SceneIndex, Engine.SceneName);
        }

        public static void LoadScene(int i_SceneBuildIndex)
        {
            Engine.RequestLoad(i_SceneBuildIndex);
        }

        /// <summary>Queues the load; the operation is done once the scene is loaded (null for an unknown scene).</summary>
        public static AsyncOperation LoadSceneAsync(int i_SceneBuildIndex)
        {
            return Engine.RequestLoad(i_SceneBuildIndex);
        }
    }
}
