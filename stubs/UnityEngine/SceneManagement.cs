// Stand-in for Unity's SceneManager: loads happen at the end of the frame, from the player's build list.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.load_later(sceneName); }

        public static Scene GetActiveScene() { return new Scene { name = Engine.scene_name }; }
    }
}
