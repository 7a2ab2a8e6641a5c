// Stand-in for the Unity engine's skinned meshes, particles and lights (UnityEngine.SkinnedMeshRenderer,
// ParticleEmitter, ParticleRenderer, ParticleSystem, Light): they hold their settings and whether
// they emit, play or shine; nothing is simulated or drawn.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Transform rootBone;
	}

	public class ParticleRenderer : Renderer
	{
	}

	// the legacy particle emitter
	public class ParticleEmitter : Component
	{
		private int _particleCount;

		public bool emit = true;
		public float maxEnergy;

		public void Emit()
		{
			_particleCount++;
		}

		public void ClearParticles()
		{
			_particleCount = 0;
		}
	}

	public class ParticleSystem : Component
	{
		private bool _isPlaying;

		public float duration = 1f;
		public float startSize = 1f;

		public void Play(bool withChildren = true)
		{
			_isPlaying = true;
			if (withChildren)
				foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
					ps._isPlaying = true;
		}

		public void Stop(bool withChildren = true)
		{
			_isPlaying = false;
			if (withChildren)
				foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
					ps._isPlaying = false;
		}

		public void Clear(bool withChildren = true)
		{
		}
	}

	public class Light : Behaviour
	{
	}
}
