// Stand-in for the Standard Assets image effect BlurOptimized: only whether it is enabled
// matters here; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : MonoBehaviour { }
}
