/*
 * Fades out and removes a particle effect. It waits 4 seconds for mesh-rendered particles under a
 * mega-win window and 2 seconds otherwise. It then hides new particles and lowers the alpha of
 * live ones in 11 steps 0.1 s apart before destroying the object.
 */
using UnityEngine;
using System.Collections;

public class Destroy : MonoBehaviour
{
		
	void Start ()
	{
		StartCoroutine(faid());
	}
	
	IEnumerator faid()
	{
		if(((ParticleSystemRenderer)GetComponent<ParticleSystem>().GetComponent<Renderer>()).renderMode == ParticleSystemRenderMode.Mesh &&
			transform.parent.GetComponent<WindowBase>().GetWindowType() == EGameWindow.wnd_mega_win)
		{
			yield return new WaitForSeconds(4f);
		}
		else
		{
			yield return new WaitForSeconds(2f);
		}
		
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[GetComponent<ParticleSystem>().maxParticles];
		GetComponent<ParticleSystem>().startColor = Color.clear;
		int numParticlesAlive = GetComponent<ParticleSystem>().GetParticles(particles);
		// Each step rereads the particles and scales their current alpha, so the fade compounds:
		// alpha 200 becomes 200, 180 and 144 for i = 10, 9 and 8, and reaches 0 at i = 0.
		for (int i = 10; i >= 0; i--)
		{
			for (int j = 0; j < numParticlesAlive; j++)
			{				
				particles[j].color = new Color32(
					particles[j].color.r, 
					particles[j].color.g, 
					particles[j].color.b, 
					(byte)(particles[j].color.a * 0.1f * i)
				);
			}
			GetComponent<ParticleSystem>().SetParticles(particles, numParticlesAlive);
			yield return new WaitForSeconds(0.1f);
			numParticlesAlive = GetComponent<ParticleSystem>().GetParticles(particles);
		}
		Destroy(gameObject);
	}
}
