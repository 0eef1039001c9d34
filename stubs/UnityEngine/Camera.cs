// Stand-in for the Unity engine's Camera: orthographic, looking along +z; one unit is 40 pixels
// of the 800 x 480 screen. Camera.main is the active camera tagged MainCamera. It renders nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public const float PixelsPerUnit = 40f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera cam && cam.enabled) return cam;
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 screenPoint)
		{
			Vector3 p = transform.position;
			var origin = new Vector3(p.x + (screenPoint.x - Screen.width / 2f) / PixelsPerUnit, p.y + (screenPoint.y - Screen.height / 2f) / PixelsPerUnit, p.z);
			return new Ray(origin, Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3((position.x - p.x) * PixelsPerUnit + Screen.width / 2f, (position.y - p.y) * PixelsPerUnit + Screen.height / 2f, position.z - p.z);
		}

		/// <summary>The stand-in renders nothing, so no cubemap is made.</summary>
		public bool RenderToCubemap(Cubemap cubemap) { return false; }
	}

	public class Cubemap : Object { }

	public class Renderer : Component
	{
		[SerializeField] bool enabledField = true;
		public bool enabled { get { return enabledField; } set { enabledField = value; } }
	}

	public class MeshRenderer : Renderer { }
}
