// Stand-in for the Unity engine's renderers (UnityEngine.Renderer, MeshRenderer): they hold the
// material they would draw with and draw nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField]
		private Material _sharedMaterial;
		private bool _instanced;
		private bool _enabled = true;

		// whether it would draw
		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		// the material as the asset, shared with other renderers
		public Material sharedMaterial
		{
			get { return _sharedMaterial; }
			set { _sharedMaterial = value; _instanced = false; }
		}

		// this renderer's own copy of the material, made at the first use
		public Material material
		{
			get {
				if (!_instanced) {
					_sharedMaterial = _sharedMaterial != null ? new Material(_sharedMaterial) : new Material("Default-Diffuse (Instance)");
					_instanced = true;
				}
				return _sharedMaterial;
			}
			set { _sharedMaterial = value; _instanced = true; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}
}
