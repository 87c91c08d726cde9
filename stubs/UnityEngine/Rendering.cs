// Stand-in for what the game's scripts touch of Unity's rendering, media and physics components. No
// renderer is rebuilt: a component holds the values set on it, Camera.Render hands the camera's image
// effects their frame as the renderer would, and a blit notes the material it drew with.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Shader shader { get; }

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public void SetFloat(string name, float value)
		{
			properties[name] = value;
		}

		public float GetFloat(string name)
		{
			return properties.TryGetValue(name, out object value) ? (float)value : 0f;
		}

		public void SetTexture(string name, Texture value)
		{
			properties[name] = value;
		}
	}

	public class RenderTexture : Texture
	{
		/// <summary>The material of the last blit into this texture; null for a plain copy.</summary>
		public Material blitMaterial;
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest)
		{
			dest.blitMaterial = null;
		}

		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			dest.blitMaterial = mat;
		}
	}

	public class Mesh : Object
	{
	}

	public class Camera : Behaviour
	{
		public float nearClipPlane = 0.3f;
		public RenderTexture targetTexture;

		public void Render()
		{
			RenderTexture source = new RenderTexture();
			foreach (Component component in gameObject.components.ToArray())
			{
				if (component is MonoBehaviour behaviour && behaviour.enabled && gameObject.activeInHierarchy)
					Host.Call(behaviour, "OnRenderImage", source, targetTexture);
			}
		}
	}

	/// <summary>Holds its parameters; a trigger stays set, as no state machine consumes it.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetTrigger(string name)
		{
			parameters[name] = true;
		}

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public bool GetBool(string name)
		{
			return parameters.TryGetValue(name, out bool value) && value;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
	}

	public class Collider : Component
	{
	}

	public class WheelCollider : Collider
	{
		public float steerAngle;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class ParticleSystem : Component
	{
		bool loop;

		public MainModule main
		{
			get { return new MainModule(this); }
		}

		public struct MainModule
		{
			readonly ParticleSystem system;

			internal MainModule(ParticleSystem system)
			{
				this.system = system;
			}

			public bool loop
			{
				get { return system.loop; }
				set { system.loop = value; }
			}
		}
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
		public static AmbientMode ambientMode { get; set; }
		public static Color ambientLight { get; set; }
	}
}

namespace UnityEngine.Rendering
{
	public enum AmbientMode
	{
		Skybox = 0,
		Flat = 3
	}
}
