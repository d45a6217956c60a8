/*
 * Darkens and removes a particle effect unless disableNew is set. Five seconds after Start, new
 * particles start black and live ones have their colour scaled toward black over 51 steps 0.02 s
 * apart, with alpha kept. The object is then destroyed. The start-colour and lifetime preset
 * methods below are not called from this class.
 */
using UnityEngine;
using System.Collections;

public class DestroyAdative : MonoBehaviour
{
	
	public bool disableNew=false;
	void Start ()
	{
		// With disableNew set, the effect stays with no fade and no self-destruction.
		if(!disableNew)
		{
			StartCoroutine(faid());
		}
	}
	
	IEnumerator faid()
	{
		yield return new WaitForSeconds(5f);
		GetComponent<ParticleSystem>().startColor=Color.black; 
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[GetComponent<ParticleSystem>().maxParticles];
		int numParticlesAlive = GetComponent<ParticleSystem>().GetParticles(particles);
		for (int i = 50; i >= 0; i--)
		{			
			for (int j = 0; j < numParticlesAlive; j++)
			{				
				// RGB is multiplied by 0.02 × i on values already scaled in earlier steps: red 255
				// stays 255 at i = 50, becomes 249 at i = 49 (249.9 truncated), and reaches 0 at i
				// = 0.
				particles[j].color = new Color32(
					(byte)(particles[j].color.r * 0.02f * i), 
					(byte)(particles[j].color.g * 0.02f * i), 
					(byte)(particles[j].color.b * 0.02f * i), 
					particles[j].color.a					
				);
			}		
			GetComponent<ParticleSystem>().SetParticles(particles, numParticlesAlive);
			yield return new WaitForSeconds(0.02f);
			numParticlesAlive = GetComponent<ParticleSystem>().GetParticles(particles);
		}
		Destroy(gameObject);
	}
	
	void startTrans()
	{
		GetComponent<ParticleSystem>().startColor=Color.clear; 	
	}
	void startLifetime()
	{
		GetComponent<ParticleSystem>().startLifetime=1f; 	
	}	
	void startRed()
	{
		GetComponent<ParticleSystem>().startColor=new Color(1.0f,0.13333334f,0.050980393f); 
		
	}	
	void startBlue()
	{
		GetComponent<ParticleSystem>().startLifetime=0.05f;
		GetComponent<ParticleSystem>().startColor=new Color(0.050980393f,1f,1f); 
		
	}	
	void startGreen()
	{
		GetComponent<ParticleSystem>().startColor=new Color(0.050980393f,1f,0.050980393f); 	
	}
	void startYellow()
	{
		GetComponent<ParticleSystem>().startColor=new Color(1f,1f,0.050980393f); 	
		
	}	
}
