using UnityEngine;

public class Highlightable : MonoBehaviour {
	// Reference to the material on MeshRenderer
	Material _material;
	
	public Color maximumRimColor = new Color(.2f, .2f, .2f);
	
	public float fadeDuration = 1f;
	
	float currentIntensity = 0;
	
	// Small threshold. The focus is off unless it's been touched the very frame.
	float lastTimeInFocus = -1f;
	
	void Start () {
		// Store reference
		_material = GetComponent<MeshRenderer>().material;
	}
	
	void Update () {
		// Fades only after InFocus has been silent for over 0.05 s, so focus repeated every frame
		// keeps it lit.
		if (Time.time - 0.05f > lastTimeInFocus) {
			currentIntensity = Mathf.Clamp01(currentIntensity - Time.deltaTime / fadeDuration);
			
			SetShaderProperties(currentIntensity);
		}
	}
	
	public void InFocus () {
		// Guards against a second call in the same frame adding intensity twice.
		if (Time.time != lastTimeInFocus) {
			// With fadeDuration 1, reaching full rim color takes one second of continuous focus.
			currentIntensity = Mathf.Clamp01(currentIntensity + Time.deltaTime / fadeDuration);
			
			SetShaderProperties(currentIntensity);

			lastTimeInFocus = Time.time;
		}
	}
	
	void SetShaderProperties (float intensity) {
		_material.SetVector("_RimColor", maximumRimColor * intensity);
	}
}
