/*
 * Builds every level in code and keeps handles to the camera and the house's objects in static
 * fields, which Player, Program and the tests read after each load. Build always starts with a
 * fresh camera object and then picks by level index. Level 0 sets up the persistent presets, game
 * state and mouse lock and asks for level 1. Level 1 builds the house, and other levels below 5
 * (the memories 2 to 4) get a memory fade. Any higher level gets the end fade. House puts the grab
 * and memory-trigger scripts on the camera and lays out three rows, each of an object, its zone
 * and a memory.
 */
using UnityEngine;

// The host's part: each level built in code, as its scene file would hold it.
public static class Levels {
	/// <summary>
	/// Zones go on this layer, and the grab mask leaves it out, so a click passes through a zone's
	/// trigger sphere to what lies beyond it.
	/// </summary>
	public const int zoneLayer = 8;
	
	public static Transform cameraTransform;
	public static GrabableObject[] grabables;
	public static ObjectZone[] zones;
	public static MemoryObject[] memories;
	
	public static void Build (int level) {
		GameObject cameraObject = new GameObject();
		cameraObject.AddComponent<Camera>();
		cameraTransform = cameraObject.transform;
		
		if (level == 0) {
			GameObject persistent = new GameObject();
			ImageEffectPresets presets = persistent.AddComponent<ImageEffectPresets>();
			// The arguments are saturation, brightness and bloom intensity, in that order, so the
			// start mood is a dim .5 brightness at .2 saturation with no bloom.
			Set(presets.husbandStart, .2f, .5f, 0);
			Set(presets.husbandAfterOne, .45f, .65f, .1f);
			Set(presets.husbandAfterTwo, .7f, .8f, .2f);
			Set(presets.husbandEnd, 1.2f, 1f, .5f);
			Set(presets.dog, 1f, .9f, .3f);
			Set(presets.son, .8f, .85f, .2f);
			Set(presets.wife, .6f, .95f, .6f);
			persistent.AddComponent<GameState>();
			persistent.AddComponent<LockMouse>();
			// The camera object is not persistent, so this loader goes away with level 0 once it
			// has asked for the house.
			cameraObject.AddComponent<LoadLevelOnStart>().levelToLoad = 1;
		} else if (level == 1) {
			House(cameraObject);
		} else if (level < 5) {
			// Memory i in the house triggers level i + 2, so levels 2, 3 and 4 land here, and each
			// fades its own camera's audio.
			cameraObject.AddComponent<InMemoryFade>().audioToFade = Audio(cameraObject);
		} else {
			cameraObject.AddComponent<EndLevelFade>();
		}
	}
	
	static void Set (EffectPreset preset, float saturation, float brightness, float bloomIntensity) {
		preset.saturation = saturation;
		preset.brightness = brightness;
		preset.bloomIntensity = bloomIntensity;
	}
	
	// Three objects in a row, each with its zone behind and a memory beside it
	static void House (GameObject cameraObject) {
		GrabObject grab = cameraObject.AddComponent<GrabObject>();
		grab.cameraTransform = cameraTransform;
		grab.objectTargetPosition = new GameObject().transform;
		grab.objectTargetPosition.parent = cameraTransform;
		grab.objectTargetPosition.localPosition = new Vector3(0, 0, .6f);
		grab.raycastLayerMask.value = ~(1 << zoneLayer);
		
		TriggerMemory trigger = cameraObject.AddComponent<TriggerMemory>();
		trigger.cameraTransform = cameraTransform;
		trigger.raycastLayerMask = grab.raycastLayerMask;
		
		cameraObject.AddComponent<MainLevelFadeIn>().audioToFade = Audio(cameraObject);
		
		string[] identifiers = { "cup", "photo", "book" };
		grabables = new GrabableObject[3];
		zones = new ObjectZone[3];
		memories = new MemoryObject[3];
		
		for (int i = 0; i < 3; i++) {
			// Row i sits at x = 4i. For i = 1 the zone is at (4, 0, -2), the object 3 units ahead
			// of it at (4, 0, 1), and the memory 2 units to the side at (6, 0, 1).
			GameObject zone = Thing(new Vector3(i * 4, 0, -2), .3f);
			zone.layer = zoneLayer;
			// Trigger messages reach ObjectZone only for colliders that carry a rigidbody, which
			// is why each object gets one below.
			zone.GetComponent<Collider>().isTrigger = true;
			zones[i] = zone.AddComponent<ObjectZone>();
			
			GameObject thing = Thing(new Vector3(i * 4, 0, 1), .2f);
			thing.AddComponent<Rigidbody>();
			grabables[i] = thing.AddComponent<GrabableObject>();
			grabables[i].identifier = identifiers[i];
			grabables[i].correctZone = zones[i];
			
			GameObject memory = Thing(new Vector3(i * 4 + 2, 0, 1), .2f);
			memories[i] = memory.AddComponent<MemoryObject>();
			// Memories 0, 1 and 2 load levels 2, 3 and 4, matching the range that Build gives a
			// memory fade.
			memories[i].levelToTrigger = i + 2;
			memories[i].audioToFade = Audio(memory);
		}
	}
	
	static GameObject Thing (Vector3 position, float radius) {
		GameObject thing = new GameObject();
		thing.transform.position = position;
		thing.AddComponent<Collider>().radius = radius;
		thing.AddComponent<MeshRenderer>();
		return thing;
	}
	
	static AudioSource[] Audio (GameObject gameObject) {
		// A one-element array, since the fade and memory scripts take their audio as an array of
		// sources.
		return new AudioSource[] { gameObject.AddComponent<AudioSource>() };
	}
}
