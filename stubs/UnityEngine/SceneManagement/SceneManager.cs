// Stands in for UnityEngine.SceneManagement.SceneManager. There are no scene files here (the
// host builds the one scene), so loading a scene only reports it and finishes at once.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Debug.Log("SceneManager.LoadSceneAsync(" + sceneName + "): no scene files here, nothing loaded");
            AsyncOperation op = new AsyncOperation();
            op.isDone = true;
            return op;
        }
    }
}
