using UnityEngine;

public class TriggerMemory : MonoBehaviour {
	public Transform cameraTransform;
	
	public LayerMask raycastLayerMask;
	
	void Start () {
		
	}
	
	void Update () {
		
		RaycastHit hit;
		// A 0.1-radius sphere up to 2 units ahead makes small objects easier to hit than a thin
		// ray.
		if (Physics.SphereCast(new Ray(cameraTransform.position, cameraTransform.forward), 0.1f, out hit, 2f, raycastLayerMask.value)) {
			Transform targetTransform = hit.transform;
			MemoryObject targetObject = targetTransform.GetComponent<MemoryObject>();
			
			 //The "is" keyword isn't reliable, so this is preferable to "if (targetObject is MemoryObject) {"
			if (targetObject != null) {
				// Invoke mouseover on the object
				targetObject.InFocus();

				// Activate the memory
				if (Input.GetMouseButtonDown(0)) {
					// Activate starts the fade and the level load.
					targetObject.Activate();
				}
			}
		}
	}
}
