/*
 * Starts or stops the immune particles, as ParticleImmune's flag says.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
	public ParticleSystem immuneParticle;

	public void ParticleImmune(bool on)
	{
		if (on)
		{
			immuneParticle.Play();
		}
		else
		{
			immuneParticle.Stop();
		}
	}
}
