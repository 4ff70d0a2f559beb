// A plain stand-in for the Standard Assets image effects that the game uses. It renders nothing; it is not Unity's.
using UnityEngine;

public class ColorCorrectionCurves : MonoBehaviour {
	public float saturation = 1f;
	
	public AnimationCurve redChannel, greenChannel, blueChannel;
	
	// The renderer's part, with nothing to do here
	public void UpdateParameters () {
	}
}

public class Bloom : MonoBehaviour {
	public float bloomIntensity;
}
