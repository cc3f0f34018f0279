// Stand-in for the Unity engine's renderers, camera and screen. Nothing is drawn: they hold what
// the scripts set, and the camera maps screen and viewport points to the world.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class ParticleSystem : Component { }

	public class Canvas : Behaviour { }

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	// Orthographic, looking along z from its transform's position.
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (c.enabled) return c;
				}
				return null;
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 at = transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(at.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, at.y + (v.y - 0.5f) * 2 * orthographicSize, at.z + v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 v)
		{
			return ViewportToWorldPoint(new Vector3(v.x / Screen.width, v.y / Screen.height, v.z));
		}
	}
}
