using UnityEngine;
using System.Collections;

//Shuriken Particle Systems are generated with this Thread related bug: http://forum.unity3d.com/threads/131577-Huge-particle-emission-burst-from-1st-position-when-instantiated
//This script is the fix

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	ParticleSystem[] systems;
	
	void OnEnable() 
	{
		systems = GetComponentsInChildren<ParticleSystem>();
		// Emission stays off for one frame, then every system restarts its children from where it
		// was placed.
		foreach(ParticleSystem system in systems) system.enableEmission = false;
		StartCoroutine("WaitFrame");
	}

	IEnumerator WaitFrame ()
	{
		yield return null;

		foreach(ParticleSystem system in systems)
		{
			system.enableEmission = true;
			system.Play(true);
		}
	}
}
