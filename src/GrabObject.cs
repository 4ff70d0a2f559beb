/*
 * Lets the player pick up and drop objects with the left mouse button. While empty-handed, it
 * sphere-casts forward from the camera each frame. A hit GrabableObject is highlighted and, on
 * click, parented to the camera, made kinematic, eased to objectTargetPosition and then swayed in
 * place. Dropping restores physics and nulls the held transform, which also ends the sway
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class GrabObject : MonoBehaviour {
	Transform grabbedObjectTransform;
	Quaternion grabbedObjectRotation;
	
	public Transform objectTargetPosition;
	public Transform cameraTransform;
	
	public LayerMask raycastLayerMask;
	
	public float animationDuration = .5f;
	
	void Start () {
		
	}
	
	void Update () {
		// This is read before the drop below, so the click that drops an object can't also grab
		// one in the same frame.
		bool isHoldingSomething = grabbedObjectTransform != null;
		
		if (isHoldingSomething) {
			if (Input.GetMouseButtonDown(0)) {
				// put the object back down
				grabbedObjectTransform.rigidbody.isKinematic = false;
				
				grabbedObjectTransform.parent = null;
				
				grabbedObjectTransform = null;
			}
		}
		
		RaycastHit hit;
 
        if (!isHoldingSomething && Physics.SphereCast(new Ray(cameraTransform.position, cameraTransform.forward), 0.1f, out hit, 2f, raycastLayerMask.value)) {
			Transform targetTransform = hit.transform;
			GrabableObject targetGrabable = targetTransform.GetComponent<GrabableObject>();
			
			 //The "is" keyword isn't reliable, so this is preferable to "if (targetGrabable is GrabableObject) {"
			if (targetGrabable != null) {
				// Invoke mouseover on the object
				targetGrabable.InFocus();

				// Grab the thing
				if (Input.GetMouseButtonDown(0)) {
					grabbedObjectTransform = targetTransform;
					grabbedObjectRotation = targetTransform.rotation;
					
					targetTransform.parent = cameraTransform;
					targetTransform.rigidbody.isKinematic = true;
					
					StartCoroutine(AnimateIntoHand());
				}
			}
		}
	}

	IEnumerator AnimateIntoHand () {
		float progression = 0;
				
		// The start point is in camera space because the object is now a child of the camera and
		// its localPosition is what gets lerped.
		Vector3 startingPosition = cameraTransform.InverseTransformPoint(grabbedObjectTransform.position);
		Vector3 targetPosition = objectTargetPosition.localPosition;
		
		while (progression < 1f) {
			// Maps linear progress to ease-in-out: 0 gives 0, 0.5 gives 0.5 and 1 gives 1, so
			// motion starts and ends slowly.
			float cosineSmoothed = (1-Mathf.Cos(progression * Mathf.PI)) * 0.5f;
			
			grabbedObjectTransform.localPosition = Vector3.Lerp(startingPosition, targetPosition, cosineSmoothed);

			progression += Time.deltaTime / animationDuration;
			
			yield return null;
		}
		
		StartCoroutine(AnimateInHand());
	}
	
	IEnumerator AnimateInHand () {
		float progression = 0;
		float progressSpeed = .6f;
		
		Vector3 targetPosition = objectTargetPosition.localPosition;
		
		while (grabbedObjectTransform != null) {
			// The sway moves x by up to 0.04 and y by up to 0.02 at twice the rate, tracing a
			// small figure-eight.
			grabbedObjectTransform.localPosition = targetPosition
				+ Vector3.right * Mathf.Sin(progression) * .04f
				+ Vector3.up * Mathf.Sin(progression * 2f) * .02f;
			
			progression += progressSpeed * Time.deltaTime;
			
			yield return null;
		}
	}
}
