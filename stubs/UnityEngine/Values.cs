// A plain stand-in for the Unity engine's value types and maths that the game calls. It is not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public static readonly Vector3 right = new Vector3(1, 0, 0), up = new Vector3(0, 1, 0);
		
		public float x, y, z;
		
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		
		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
		
		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
		
		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
		
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp01(t);
		}
	}
	
	public struct Vector2 {
		public float x, y;
		
		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}
	
	// Rotation is not kept
	public struct Quaternion {
	}
	
	public struct Color {
		public float r, g, b, a;
		
		public Color (float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		
		public static Color operator * (Color c, float d) {
			return new Color(c.r * d, c.g * d, c.b * d, c.a * d);
		}
	}
	
	public static class Mathf {
		public const float PI = MathF.PI;
		
		public static float Sin (float f) {
			return MathF.Sin(f);
		}
		
		public static float Cos (float f) {
			return MathF.Cos(f);
		}
		
		public static float Clamp01 (float value) {
			return Math.Clamp(value, 0f, 1f);
		}
		
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp01(t);
		}
	}
	
	// Keys in time order, linear between them
	public class AnimationCurve {
		List<float> times = new List<float>(), values = new List<float>();
		
		public void AddKey (float time, float value) {
			// A key at a time that is already used is inserted after the existing one, unlike
			// Unity, which refuses it and returns -1.
			int index = times.FindLastIndex(t => t <= time) + 1;
			times.Insert(index, time);
			values.Insert(index, value);
		}
		
		public float Evaluate (float time) {
			int next = times.FindIndex(t => t >= time);
			if (next <= 0) {
				return values[next < 0 ? values.Count - 1 : 0];
			}
			float progression = (time - times[next - 1]) / (times[next] - times[next - 1]);
			return values[next - 1] + (values[next] - values[next - 1]) * progression;
		}
	}
}
