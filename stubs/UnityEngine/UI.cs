// Stand-in of the Unity engine, written from the calls in src/: the UI components (plain records) and the
// active scene.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }
    public class Slider : MonoBehaviour { public float value, maxValue = 1; }
    public class Button : MonoBehaviour { }
    public class InputField : MonoBehaviour { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; internal set; } }
    public class SceneManager { public static Scene GetActiveScene() { return new Scene { name = Host.sceneName }; } }
}
