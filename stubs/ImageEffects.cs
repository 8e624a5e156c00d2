// Stand-in for the Standard Assets image effects, a renderer: the effects can be switched on and
// off and draw nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class Blur : Behaviour {
	}

	public class CameraMotionBlur : Behaviour {
		public float maxVelocity;
	}
}
