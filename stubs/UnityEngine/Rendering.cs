// Stand-in for UnityEngine's rendering and devices (Camera, renderers, materials, render and webcam textures, GUI, Screen): nothing is drawn.
using System;

namespace UnityEngine {
	public enum RenderTextureFormat { Default, ARGB32 }
	public enum TextureFormat { ARGB32, RGB24, RGBA32 }

	public static class Screen {
		/// <summary>
		/// In this stub the screen is always 1080 by 1920 at 160 dpi, where Unity reports the
		/// device's real screen.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static float dpi { get { return 160f; } }
	}

	public static class QualitySettings {
		public static int vSyncCount { get; set; }
	}

	public class Camera : Behaviour {
		public RenderTexture targetTexture;
		public static Camera main {
			get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
		}
		/// <summary>
		/// Renders nothing, where Unity draws the camera's view into its target.
		/// </summary>
		public void Render() { }
		// Plain mapping: one world unit from the camera is half the view, so the camera's own position is the centre (0.5, 0.5).
		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 d = position - transform.position;
			return new Vector3(d.x * 0.5f + 0.5f, d.y * 0.5f + 0.5f, d.z);
		}
	}

	public class Mesh : Object {
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component {
		bool instanced;
		public Material[] sharedMaterials = new Material[0];
		// As in Unity, reading materials/material gives this renderer its own copies once, so shared assets stay unchanged.
		public Material[] materials {
			get {
				if (!instanced) { sharedMaterials = Array.ConvertAll(sharedMaterials, m => m == null ? null : new Material(m)); instanced = true; }
				return sharedMaterials;
			}
			set { sharedMaterials = value; instanced = false; }
		}
		public Material material {
			get {
				if (sharedMaterials.Length == 0) { sharedMaterials = new[] { new Material() }; instanced = true; }
				return materials[0];
			}
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class SkinnedMeshRenderer : Renderer {
		public Transform[] bones = new Transform[0];
		public Mesh sharedMesh;
	}

	public class RenderTexture : Texture {
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
		/// <summary>
		/// Allocates nothing and always returns true, and the constructors drop depth and format;
		/// Unity creates the texture on the GPU.
		/// </summary>
		public bool Create() { return true; }
	}

	public struct WebCamDevice {
		public string name { get; internal set; }
		public bool isFrontFacing { get; internal set; }
	}

	// A device camera that shows nothing: a back and a front camera, 640x480.
	public class WebCamTexture : Texture {
		public static WebCamDevice[] devices {
			get { return new[] { new WebCamDevice { name = "Back Camera" }, new WebCamDevice { name = "Front Camera", isFrontFacing = true } }; }
		}
		public bool isPlaying { get; private set; }
		public int videoRotationAngle { get { return 0; } }
		public WebCamTexture(string deviceName) { name = deviceName; width = 640; height = 480; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class GUI {
		public static Color color = Color.white;
		public static Color contentColor = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		/// <summary>
		/// Draws nothing in this stub, unlike Unity.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GUIUtility {
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { AroundPivot(new Quaternion(0f, 0f, 0f, 1f), new Vector3(scale.x, scale.y, 1f), pivotPoint); }
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { AroundPivot(Quaternion.Euler(0f, 0f, angle), new Vector3(1f, 1f, 1f), pivotPoint); }
		static void AroundPivot(Quaternion q, Vector3 s, Vector2 pivot) {
			GUI.matrix = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0f), q, s) * Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0f), new Quaternion(0f, 0f, 0f, 1f), new Vector3(1f, 1f, 1f)) * GUI.matrix;
		}
	}
}
