/*
 * A coroutine started in OnEnable checks the particle system every half second. Once neither it
 * nor its children are alive, it deactivates the object if OnlyDeactivate is set and otherwise
 * destroys it.
 */
using UnityEngine;
using System.Collections;

//Automatically destroys/deactivates the gameObject after the particle system stopped emitting

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive ()
	{
		ParticleSystem ps = GetComponent<ParticleSystem>();
		
		while(true && ps != null)
		{
			yield return new WaitForSeconds(0.5f);
			// Passing true to IsAlive also counts child particle systems.
			if(!ps.IsAlive(true))
			{			
				if(OnlyDeactivate)
				{
					this.gameObject.SetActive(false);
				}
				else
					GameObject.Destroy(this.gameObject);
				break;
			}
		}
	}
}
