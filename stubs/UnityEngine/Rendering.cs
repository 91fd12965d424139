// Stand-in for the Unity engine: meshes, materials, renderers, texts, animations and the
// orthographic camera. Nothing is drawn; the host prints what would be on the screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset = Vector2.zero;
		public Vector2 mainTextureScale = Vector2.one;
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		Material[] materialList = { new Material() };

		public Material material
		{
			get { return materialList[0]; }
			set { materialList[0] = value; }
		}

		public Material[] materials { get { return materialList; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public readonly Vector3[] positions = new Vector3[2];
		public float startWidth;
		public float endWidth;

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }

		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		/// <summary>
		/// Always reports success and animates nothing, whereas Unity returns false when there is
		/// no clip to play.
		/// </summary>
		public bool Play() { isPlaying = true; return true; }

		public void Stop() { isPlaying = false; }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>
		/// Returns the first Camera found, where Unity returns the enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }

		float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 viewport)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (viewport.x * 2 - 1) * orthographicSize * aspect, c.y + (viewport.y * 2 - 1) * orthographicSize, c.z + viewport.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 c = transform.position;
			return new Vector3(((world.x - c.x) / (orthographicSize * aspect) + 1) * 0.5f * Screen.width, ((world.y - c.y) / orthographicSize + 1) * 0.5f * Screen.height, world.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			return new Ray(ViewportToWorldPoint(new Vector3(screen.x / Screen.width, screen.y / Screen.height, 0)), transform.rotation * Vector3.forward);
		}
	}
}
