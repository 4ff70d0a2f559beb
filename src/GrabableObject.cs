/*
 * Marks an object as grabbable, registers it as its correctZone's target on start and passes focus
 * on to its Highlightable.
 */
using UnityEngine;

[RequireComponent (typeof (Highlightable))]
public class GrabableObject : MonoBehaviour {
	private Highlightable highlightable;
	
	public ObjectZone correctZone;
	
	public string identifier;
	
	public Transform holdingPosition;
	
	
	void Start () {
		highlightable = GetComponent<Highlightable>();
		
		// Set up target zone
		if (correctZone != null) {
			correctZone.SetTarget(this);
		}
	}
	
	public void InFocus () {
		highlightable.InFocus();
	}
}
