// Part of the stand-in for the Unity engine (see UnityEngine.cs), not Unity.
using System.Linq;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex;
}

public static class SceneManager
{
    // Destroys the loaded scene's objects and builds scene N of the host's list.
    public static void LoadScene(int sceneBuildIndex)
    {
        // Unlike Unity, which loads the scene in the next frame, this loads it at once.
        Engine.objects.ToList().ForEach(Object.Destroy);
        Engine.loaded = sceneBuildIndex;
        Engine.scenes[sceneBuildIndex]();
    }

    public static Scene GetActiveScene() => new Scene { buildIndex = Engine.loaded };
}
