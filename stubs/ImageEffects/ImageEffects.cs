// Stand-ins for the camera image effects (glow, post-processing, motion blur) that the scripts switch on and off; nothing is rendered.
using UnityEngine;

public class GlowThresholdEffect : MonoBehaviour {
}

public class REPostProcessorEffect : MonoBehaviour {
}

public class MotionBlur : MonoBehaviour {
}
