/*
 * A highlightable object that, when activated, fades the image to black and its listed audio to
 * silence, then loads scene levelToTrigger.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(Highlightable))]
public class MemoryObject : MonoBehaviour {
	private Highlightable highlightable;

	public int levelToTrigger;

	public AudioSource[] audioToFade;

	void Start () {
		highlightable = GetComponent<Highlightable>();
	}

	void Update () {

	}

	public void InFocus () {
		highlightable.InFocus();
	}

	public void Activate () {
		StartCoroutine(LoadLevel());
	}

	IEnumerator LoadLevel () {
		float duration = ImageEffectPresets.Instance.levelTransitionDuration;
		
		ImageEffectPresets.Instance.FadeToBlack();
		
		foreach (AudioSource source in audioToFade) {
			// Audio fades from each source's current volume, and the wait below matches the visual
			// fade, so the scene changes once the screen is black.
			StartCoroutine(FadeAudio(source, source.volume, 0, duration));
		}
		
		yield return new WaitForSeconds(duration);
		
		Application.LoadLevel(levelToTrigger);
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
