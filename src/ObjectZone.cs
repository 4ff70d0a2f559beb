using UnityEngine;

public class ObjectZone : MonoBehaviour {
	private GrabableObject targetObject;
	
	// Needed so we can check if it's asleep
	private Rigidbody targetObjectRigidbody;
	
	private bool isInZone, isReady;
	
	public bool objectNeedsToBeAsleep = true;
	
	void Start () {
		
	}
	
	void Update () {
		// Reports once the body has come to rest in the zone; isReady keeps it from reporting
		// again.
		if (isInZone && !isReady && targetObjectRigidbody.IsSleeping()) {
			isReady = true;
			
			// Send event to game state and whatnot
			GameState.Instance.ObjectIsInPlace(targetObject);
		}
		
	}
	
	void OnTriggerEnter(Collider collider) {
		GrabableObject grabable = collider.GetComponent<GrabableObject>();
		
		// Possible null reference exception or reference of a destroyed object
		if (grabable != null) {
			// Check if it's our target
			// Direct comparison
			if (grabable == targetObject) {
				// attachedRigidbody is the body this collider belongs to, which may sit on a
				// parent object.
				targetObjectRigidbody = collider.attachedRigidbody;
				
				isInZone = true;
			}
		}
	}
	
	void OnTriggerExit(Collider collider) {
		GrabableObject grabable = collider.GetComponent<GrabableObject>();
		
		// Possible null reference exception or reference of a destroyed object
		if (grabable != null) {
			// Check if it's our target
			// Direct comparison
			if (grabable == targetObject) {
				// Cleared together with isInZone so Update stops polling the body.
				targetObjectRigidbody = null;
				
				isInZone = false;
			}
		}
	}
	
	public void SetTarget (GrabableObject targetObject) {
		this.targetObject = targetObject;
	}
}
