// A plain stand-in for the Unity engine's legacy ParticleEmitter: it draws nothing and counts what it emits.
namespace UnityEngine
{
	public class ParticleEmitter : Behaviour
	{
		public int particleCount;

		public void Emit()
		{
			particleCount++;
		}
	}
}
