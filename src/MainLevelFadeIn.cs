/*
 * On start, fades the image in from black and raises each listed audio source from silence to its
 * configured volume over the level transition duration.
 */
using UnityEngine;
using System.Collections;

public class MainLevelFadeIn : MonoBehaviour {
	// Audio that will be faded from black
	public AudioSource[] audioToFade;
	
	void Start () {
		ImageEffectPresets.Instance.FadeFromBlack();
		
		foreach (AudioSource source in audioToFade) {
			StartCoroutine(FadeAudio(source, ImageEffectPresets.Instance.levelTransitionDuration));
		}
	}
	
	IEnumerator FadeAudio (AudioSource source, float duration) {
		// The configured volume is captured as the target before the fade overwrites it.
		float endVolume = source.volume;
		float progression = 0;
		
		while (progression < 1f) {
		
			source.volume = Mathf.Lerp(0, endVolume, progression);
		
			progression += Time.deltaTime / duration;
			
			yield return null;
		}
	}
}
