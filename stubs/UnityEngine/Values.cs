// Stand-in for the Unity engine: plain value types, input and the screen, as src/ calls them.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Internal and unclamped here; Unity's public Vector3.Lerp clamps t to 0..1.
		/// </summary>
		internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Ceil(float f)
		{
			return (float)Math.Ceiling(f);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 768 by 1024, while Unity reports the real screen or window size.
		/// </summary>
		public static int width
		{
			get { return 768; }
		}

		public static int height
		{
			get { return 1024; }
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static Touch[] touches
		{
			get { return Engine.touches.ToArray(); }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == KeyCode.Escape && Engine.escape;
		}
	}
}
