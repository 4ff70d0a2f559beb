using UnityEngine;

// The player: walks and turns the camera, clicks, and lets the frames run.
public static class Player {
	/// <summary>
	/// At 50 frames a second, Play(.5f) runs about 25 frames. The float sum may add one more frame.
	/// </summary>
	public const float frameTime = .02f;
	
	public static void Play (float seconds) {
		for (float time = 0; time < seconds; time += frameTime) {
			Host.Frame(frameTime);
		}
	}
	
	public static void Click () {
		// The press holds for this one frame only; Frame clears it at its end.
		Host.PressMouseButton(0);
		Host.Frame(frameTime);
	}
	
	public static void Look (Vector3 from, Vector3 at) {
		Levels.cameraTransform.position = from;
		Levels.cameraTransform.forward = at - from;
	}
	
	// From a step aside, looks at the object, clicks and lets it come to hand
	public static void Grab (GrabableObject grabable) {
		Vector3 at = grabable.transform.position;
		// Stands about 0.94 from the object, half a unit to the side.
		Look(at + new Vector3(.5f, 0, -.8f), at);
		Play(.5f);
		Click();
		Play(.5f);
	}
	
	// Holds what is in hand over the zone, and clicks to put it down
	public static void PutDown (ObjectZone zone) {
		Vector3 at = zone.transform.position;
		Look(at - new Vector3(0, 0, .6f), at);
		Play(.5f);
		Click();
	}
	
	public static ColorCorrectionCurves Curves () {
		return Camera.main.GetComponent<ColorCorrectionCurves>();
	}
}
