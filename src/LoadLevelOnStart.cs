/*
 * On start, immediately loads the scene at index levelToLoad (1 by default).
 */
using UnityEngine;

public class LoadLevelOnStart : MonoBehaviour {
	public int levelToLoad = 1;
	
	void Start () {
		Application.LoadLevel(levelToLoad);
	}
}
