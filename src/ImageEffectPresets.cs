/*
 * Drives the camera's colour-correction and bloom effects from named presets and fades between
 * them. ImageEffectPresets is a persistent singleton: Awake keeps it across scene loads. On each
 * load it finds the main camera, adds either effect component if it is missing and applies the
 * setup for that scene index. An EffectPreset turns its brightness into one curve shared by all
 * three colour channels. The black and white fades rebuild that curve every frame from
 * currentPreset, so currentPreset must be set by SetUpPreset or a mood fade before they run.
 */
using UnityEngine;
using System.Collections;

// Stores some constants.
[System.Serializable]
public class EffectPreset {
	public float
		saturation,
		brightness,
		bloomIntensity;
	
	public EffectPreset () {}
	
	// Turns brightness number to color curve
	public AnimationCurve GetColorCurve () {
		AnimationCurve curve = new AnimationCurve();
		// Brightness shifts the curve. At 1 it is identity (0→0, 1→1), at 0.5 output is halved
		// (0→0, 1→0.5), at 0 everything is black, and at 2 both keys clamp to 1, so everything is
		// white.
		curve.AddKey(0, Mathf.Clamp01(-1 + brightness));
		curve.AddKey(1, Mathf.Clamp01(brightness));
		
		return curve;
	}
}

public class ImageEffectPresets : MonoBehaviour {
	// Yeeees, a singleton!
	private static ImageEffectPresets instance;
	
	// Needed so we can find the camera (there's only one camera)
	private GameObject cameraObject;
	
	// Make sure these only run once (we keep it in memory)
	private ColorCorrectionCurves colorCorrectionEffect;
	private Bloom bloomEffect;
	
	// So we can make transitions with current values in the effects
	private EffectPreset currentPreset;
	
	// Moods
	public EffectPreset
		husbandStart,
		husbandAfterOne,
		husbandAfterTwo,
		husbandEnd,
		wife,
		son,
		dog;
	
	// This are pretty customizable :D
	public float
		moodTransitionDuration = 8f,
		levelTransitionDuration = 1.5f;

	/// <summary>
	/// This is null until an Awake has run; a later Awake on another copy replaces it.
	/// </summary>
	public static ImageEffectPresets Instance {
		get { return instance; }
	}
	
	void Awake() {
		// Do not destroy on load
		DontDestroyOnLoad(gameObject);
		
		instance = this;
		
		// Runs the scene-0 setup directly from Awake, so the scene this object starts in gets the
		// husbandEnd preset at once.
		OnLevelWasLoaded(0);
	}
	
	void OnLevelWasLoaded(int level) {
		// makes sure we aren't destroyed :D
		if (instance != null) {
			cameraObject = Camera.main.gameObject;
			
			// Check to make sure we have a camera (future-proof in case we don't always have one!)
			if (cameraObject != null) {
				// Check if it has effects (in case of no camera or effect components, we won't freeze the game)
				colorCorrectionEffect = cameraObject.GetComponent<ColorCorrectionCurves>();
				
				// Missing effect components are added so later writes to them always have a
				// target.
				if (colorCorrectionEffect == null) {
					colorCorrectionEffect = cameraObject.AddComponent<ColorCorrectionCurves>();
				}
				
				bloomEffect = cameraObject.GetComponent<Bloom>();
				
				if (bloomEffect == null) {
					bloomEffect = cameraObject.AddComponent<Bloom>();
				}
				
				// Set up effects
				switch (level) {
					// The scene index picks the setup. Scene 1 defers to GameState and scene 5
					// fades in from white. Any other index leaves the effect values as they are.
					case 0:
						// Loads this high up so we don't screw up the application order (this is an annoying hack)
						SetUpPreset(husbandEnd);
					break;
					
					case 1:
						GameState.Instance.SetUpMainLevelImageEffectsOnLevelLoad();
					break;
					
					case 2:
						SetUpPreset(dog);
					break;
					
					case 3:
						SetUpPreset(son);
					break;
					
					case 4:
						SetUpPreset(wife);
					break;
				
					case 5:
						FadeFromWhite();
					break;
				}
			}
		}
	}
	
	// Pretty simple really
	void SetUpPreset (EffectPreset preset) {
		// The preset is applied at once and recorded, because the black and white fades scale from
		// currentPreset.
		currentPreset = preset;
		
		colorCorrectionEffect.saturation = preset.saturation;
		
		colorCorrectionEffect.redChannel = preset.GetColorCurve();
		colorCorrectionEffect.greenChannel = preset.GetColorCurve();
		colorCorrectionEffect.blueChannel = preset.GetColorCurve();
		
		bloomEffect.bloomIntensity = preset.bloomIntensity;
	}
	
	public void SetUpHusbandStart () {
		SetUpPreset(husbandStart);
	}
	
	public void SetUpHusbandAfterOne () {
		SetUpPreset(husbandAfterOne);
	}
	
	public void SetUpHusbandAfterTwo () {
		SetUpPreset(husbandAfterTwo);
	}
	
	
	public void FadeToHusbandAfterOne () {
		Debug.Log("JOY");
		// Each mood fade starts from the previous stage's preset, not from whatever is on screen.
		StartCoroutine(FadeToPreset(husbandStart, husbandAfterOne, moodTransitionDuration));
	}
	
	public void FadeToHusbandAfterTwo () {
		Debug.Log("MORE JOY");
		StartCoroutine(FadeToPreset(husbandAfterOne, husbandAfterTwo, moodTransitionDuration));
	}

	public void FadeToHusbandEnd () {
		Debug.Log("SO MUCH JOY");
		StartCoroutine(FadeToPreset(husbandAfterTwo, husbandEnd, moodTransitionDuration));
	}
	
	// Pretty generic, lerps between values
	IEnumerator FadeToPreset (EffectPreset from, EffectPreset to, float duration) {
		float progression = 0;
		
		// Set up front, so a black or white fade that interrupts this transition works from the
		// destination brightness.
		currentPreset = to;
		
		while (progression < 1f) {
			EffectPreset current = new EffectPreset();
			
			// Plain linear interpolation: from saturation 1 to 0 at progression 0.25 gives 0.75.
			current.saturation = from.saturation + (to.saturation - from.saturation) * progression;
			current.brightness = from.brightness + (to.brightness - from.brightness) * progression;
			current.bloomIntensity = from.bloomIntensity + (to.bloomIntensity - from.bloomIntensity) * progression;
		
			colorCorrectionEffect.saturation = current.saturation;
		
			colorCorrectionEffect.redChannel = current.GetColorCurve();
			colorCorrectionEffect.greenChannel = current.GetColorCurve();
			colorCorrectionEffect.blueChannel = current.GetColorCurve();
			
			// Called after replacing the curves so that the new curves take effect.
			colorCorrectionEffect.UpdateParameters();
		
			bloomEffect.bloomIntensity = current.bloomIntensity;
			
			// With duration 8 at 60 fps each frame adds about 0.002. The loop stops once
			// progression reaches 1, so the last frame applied can fall just short of the target.
			progression += Time.deltaTime / duration;
			
			yield return null;
		}
	}
	
	public void FadeToBlack () {
		// Stops any running fade first, so an earlier coroutine can't keep overwriting the curves.
		StopAllCoroutines();
		StartCoroutine(FadeToBlack(levelTransitionDuration));
	}
	
	IEnumerator FadeToBlack (float duration) {
		float progression = 0;
		
		while (progression < 1f) {
			EffectPreset current = new EffectPreset();
			
			// Scales brightness toward 0: from 1 at progression 0.5 it gives 0.5. Only the curves
			// change; saturation and bloom stay as they were.
			current.brightness = currentPreset.brightness * (1 - progression);
			
			colorCorrectionEffect.redChannel = current.GetColorCurve();
			colorCorrectionEffect.greenChannel = current.GetColorCurve();
			colorCorrectionEffect.blueChannel = current.GetColorCurve();
			
			colorCorrectionEffect.UpdateParameters();
		
			progression += Time.deltaTime / duration;
			
			yield return null;
		}
	}
	
	public void FadeFromBlack () {
		StopAllCoroutines();
		StartCoroutine(FadeFromBlack(levelTransitionDuration));
	}
	
	IEnumerator FadeFromBlack (float duration) {
		float progression = 0;
		
		while (progression < 1f) {
			EffectPreset current = new EffectPreset();
			
			// The reverse of the fade to black: from 0 up toward the preset's brightness.
			current.brightness = currentPreset.brightness * progression;
			
			colorCorrectionEffect.redChannel = current.GetColorCurve();
			colorCorrectionEffect.greenChannel = current.GetColorCurve();
			colorCorrectionEffect.blueChannel = current.GetColorCurve();
			
			colorCorrectionEffect.UpdateParameters();
		
			progression += Time.deltaTime / duration;
			
			yield return null;
		}
	}
	
	public void FadeToWhite () {
		StopAllCoroutines();
		StartCoroutine(FadeToWhite(levelTransitionDuration));
	}
	
	IEnumerator FadeToWhite (float duration) {
		float progression = 0;
		
		while (progression < 1f) {
			EffectPreset current = new EffectPreset();
			
			// Lerps toward 2, where both curve keys clamp to 1 and the whole image turns white.
			current.brightness = Mathf.Lerp(currentPreset.brightness, 2f, progression);
			
			colorCorrectionEffect.redChannel = current.GetColorCurve();
			colorCorrectionEffect.greenChannel = current.GetColorCurve();
			colorCorrectionEffect.blueChannel = current.GetColorCurve();
			
			colorCorrectionEffect.UpdateParameters();
		
			progression += Time.deltaTime / duration;
			
			yield return null;
		}
	}
	
	public void FadeFromWhite () {
		StopAllCoroutines();
		StartCoroutine(FadeFromWhite(levelTransitionDuration));
	}
	
	IEnumerator FadeFromWhite (float duration) {
		float progression = 0;
		
		while (progression < 1f) {
			EffectPreset current = new EffectPreset();
			
			// Starts at 2, which is all white, and returns to the preset's brightness.
			current.brightness = Mathf.Lerp(2f, currentPreset.brightness, progression);
			
			colorCorrectionEffect.redChannel = current.GetColorCurve();
			colorCorrectionEffect.greenChannel = current.GetColorCurve();
			colorCorrectionEffect.blueChannel = current.GetColorCurve();
			
			colorCorrectionEffect.UpdateParameters();
		
			progression += Time.deltaTime / duration;
			
			yield return null;
		}
	}
}
