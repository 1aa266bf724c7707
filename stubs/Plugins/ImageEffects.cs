// Stand-in for Unity's Standard Assets image effects: the Blur camera effect, of which only `enabled` is used.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class Blur : MonoBehaviour { }
}
