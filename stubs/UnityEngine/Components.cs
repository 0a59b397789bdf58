// Stand-in for UnityEngine's built-in components (Unity engine): Camera, the 2D physics components as plain
// data (no simulation), SpriteRenderer/Sprite, Animator, AudioSource and AudioListener. Nothing is drawn
// or played: triggers and plays are recorded.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float orthographicSize = 5;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The active, enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject root in EngineHost.roots.ToArray())
					foreach (Camera c in root.GetComponentsInChildren<Camera>())
						if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		// Orthographic: the screen spans 2 * orthographicSize vertically around the camera's position.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			float height = 2 * orthographicSize;
			return new Vector3(centre.x + (position.x / Screen.width - 0.5f) * height * aspect,
				centre.y + (position.y / Screen.height - 0.5f) * height, centre.z + position.z);
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic, fixedAngle;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class CircleCollider2D : Collider2D { }

	// What OnCollisionEnter2D receives: the other object.
	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Sprite : Object
	{
		public Rect textureRect;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		public readonly List<string> Triggers = new List<string>();
		public void SetTrigger(string name) { Triggers.Add(name); }
	}

	public class AudioSource : Behaviour
	{
		public int PlayCount { get; private set; }
		public void Play() { PlayCount++; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}
}
