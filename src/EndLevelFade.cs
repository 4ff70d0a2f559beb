/*
 * On start, fades the image in from white via the shared effects instance.
 */
using UnityEngine;

public class EndLevelFade : MonoBehaviour {
	void Start () {
		ImageEffectPresets.Instance.FadeFromWhite();
	}
}
