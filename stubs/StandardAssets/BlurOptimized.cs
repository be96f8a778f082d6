// Stand-in of the Standard Assets blur image effect (a renderer effect): a behaviour that is only switched
// on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour { }
}
