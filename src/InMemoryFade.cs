/*
 * Plays a timed memory scene. On start it fades the image in from black and the listed audio up to
 * full volume. It holds, then fades both out and loads scene 1.
 */
using UnityEngine;
using System.Collections;

public class InMemoryFade : MonoBehaviour {
	public AudioSource[] audioToFade;
	
	public float memorySequenceDuration = 8f;
	
	void Start () {
		StartCoroutine(Memory());
	}
	
	IEnumerator Memory () {
		float fadeDuration = ImageEffectPresets.Instance.levelTransitionDuration;
		
		ImageEffectPresets.Instance.FadeFromBlack();
		
		foreach (AudioSource source in audioToFade) {
			StartCoroutine(FadeAudio(source, 0, 1, fadeDuration));
		}
		
		// With the defaults this waits 8 − 1.5 = 6.5 s, so the hold plus the 1.5 s fade-out total
		// 8 s.
		yield return new WaitForSeconds(memorySequenceDuration - fadeDuration);
		
		ImageEffectPresets.Instance.FadeToBlack();
		
		foreach (AudioSource source in audioToFade) {
			StartCoroutine(FadeAudio(source, 1, 0, fadeDuration));
		}
		
		yield return new WaitForSeconds(fadeDuration);
		
		Application.LoadLevel(1);
	}
	
	IEnumerator FadeAudio (AudioSource source, float startVolume, float endVolume, float duration) {
		float progression = 0;
		
		while (progression < 1f) {
		
			source.volume = Mathf.Lerp(startVolume, endVolume, progression);
		
			progression += Time.deltaTime / duration;
			
			yield return null;
		}
	}
}
