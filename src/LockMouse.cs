using UnityEngine;

// Use the classic click the screen to start. It's legacy, but hey. You need some user intervention :)
public class LockMouse : MonoBehaviour {
	void Start () {
		Screen.lockCursor = true;
	}
	
	void Update() {	
		if (!Screen.lockCursor) {
			if (Input.GetMouseButtonDown(0)) {
				Vector2 mousePos = Input.mousePosition;
				
				// Only clicks inside the game window lock the cursor again.
				if (mousePos.x >= 0 && mousePos.x <= Screen.width && mousePos.y >= 0 && mousePos.y <= Screen.height) {
					Screen.lockCursor = true;
				}
			}
		}
	}
}
