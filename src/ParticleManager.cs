using UnityEngine;

/// <summary>
/// 管理layer6粒子系统的displayLayer: puts the renderers of the particle systems under it on the
/// display layer, so they draw over the UI they belong to.
/// </summary>
public class ParticleManager : MonoBehaviour
{
	public int displayLayer = 6;

	public void Init()
	{
		ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>(true);
		for (int i = 0; i < particles.Length; i++)
		{
			Renderer particleRenderer = particles[i].GetComponent<Renderer>();
			if (particleRenderer != null)
			{
				particleRenderer.sortingOrder = displayLayer;
			}
		}
	}
}
