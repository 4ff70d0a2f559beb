using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Counts the objects put back in place, and moves the mood along with them.
public class GameState : MonoBehaviour {
	// The same singleton as ImageEffectPresets
	private static GameState instance;
	
	// Level 1 is loaded anew after every memory, so each object is counted once, by its identifier
	private List<string> objectsInPlace = new List<string>();
	
	public static GameState Instance {
		get { return instance; }
	}
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
		
		// Instance stays null until the level 0 object wakes.
		instance = this;
	}
	
	public void ObjectIsInPlace (GrabableObject grabable) {
		// A duplicate identifier is ignored, so putting the same object back after a reload counts
		// once.
		if (objectsInPlace.Contains(grabable.identifier)) {
			return;
		}
		
		objectsInPlace.Add(grabable.identifier);
		
		// A count of 4 or more would match no case.
		switch (objectsInPlace.Count) {
			case 1:
				ImageEffectPresets.Instance.FadeToHusbandAfterOne();
			break;
			
			case 2:
				ImageEffectPresets.Instance.FadeToHusbandAfterTwo();
			break;
			
			case 3:
				ImageEffectPresets.Instance.FadeToHusbandEnd();
				// Only the third object ends the game.
				StartCoroutine(EndGame());
			break;
		}
	}
	
	// Once the mood has come, fade to white into the end level
	IEnumerator EndGame () {
		// The mood fade first, then the white fade, then level 5.
		yield return new WaitForSeconds(ImageEffectPresets.Instance.moodTransitionDuration);
		
		ImageEffectPresets.Instance.FadeToWhite();
		
		yield return new WaitForSeconds(ImageEffectPresets.Instance.levelTransitionDuration);
		
		Application.LoadLevel(5);
	}
	
	// Sets the mood that the count has reached
	public void SetUpMainLevelImageEffectsOnLevelLoad () {
		// A count of 3 matches no case and sets nothing.
		switch (objectsInPlace.Count) {
			case 0:
				ImageEffectPresets.Instance.SetUpHusbandStart();
			break;
			
			case 1:
				ImageEffectPresets.Instance.SetUpHusbandAfterOne();
			break;
			
			case 2:
				ImageEffectPresets.Instance.SetUpHusbandAfterTwo();
			break;
		}
	}
}
