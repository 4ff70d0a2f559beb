// A plain stand-in for the Unity engine's objects and components that the game calls. It is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class GameObject {
		public int layer;
		public Transform transform;
		internal bool persistent;
		internal List<Component> components = new List<Component>();
		
		public GameObject () {
			Host.objects.Add(this);
			transform = AddComponent<Transform>();
		}
		
		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}
		
		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}
		
		Component AddComponent (Type type) {
			// Required components first
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!components.Any(required.type.IsInstanceOfType)) {
					AddComponent(required.type);
				}
			}
			
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			
			// As the serializer does: serializable classes are never null
			foreach (FieldInfo field in type.GetFields()) {
				Type fieldType = field.FieldType;
				if (field.GetValue(component) == null && fieldType.IsDefined(typeof(SerializableAttribute), false) && fieldType.GetConstructor(Type.EmptyTypes) != null) {
					field.SetValue(component, Activator.CreateInstance(fieldType));
				}
			}
			components.Add(component);
			
			// A level's objects wake once it is built
			if (!Host.building) {
				Host.Awake(component);
			}
			return component;
		}
	}
	
	public class RequireComponent : Attribute {
		public Type type;
		
		public RequireComponent (Type type) {
			this.type = type;
		}
	}
	
	public class Component {
		public GameObject gameObject;
		internal bool awake, started;
		
		public Transform transform {
			get { return gameObject.transform; }
		}
		
		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}
		
		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}
	
	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) {
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(coroutine);
			Host.Resume(coroutine);
		}
		
		public void StopAllCoroutines () {
			Host.coroutines.RemoveAll(coroutine => coroutine.owner == this);
		}
		
		public static void DontDestroyOnLoad (GameObject target) {
			target.persistent = true;
		}
	}
	
	// Translation only
	public class Transform : Component {
		Transform _parent;
		
		public Vector3 localPosition;
		public Vector3 forward = new Vector3(0, 0, 1);
		public Quaternion rotation;
		
		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		
		// Keeps the world position
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 world = position;
				_parent = value;
				position = world;
			}
		}
		
		public Vector3 InverseTransformPoint (Vector3 point) {
			// Only undoes the position, where Unity also undoes the rotation and scale.
			return point - position;
		}
	}
	
	public class Camera : Component {
		public static Camera main {
			// This gives the first camera component of any object, with no tag check, unlike
			// Unity, which returns the first enabled camera tagged as the main one.
			get { return Host.All<Camera>().FirstOrDefault(); }
		}
	}
	
	public class MeshRenderer : Component {
		public Material material = new Material();
	}
	
	public class Material {
		Dictionary<string, Color> vectors = new Dictionary<string, Color>();
		
		public void SetVector (string name, Color vector) {
			vectors[name] = vector;
		}
		
		public Color GetVector (string name) {
			return vectors.GetValueOrDefault(name);
		}
	}
	
	public class AudioSource : Component {
		public float volume = 1f;
	}
}
