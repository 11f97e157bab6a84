// Stand-in for UnityEngine.SceneManagement: MenuManager names the namespace and calls nothing of it;
// the empty SceneManager only makes the namespace exist.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
