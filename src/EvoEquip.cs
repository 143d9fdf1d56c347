/*
 * Shows one upgrade piece when an Equip message carries its evo index and hides it on a matching
 * Unequip; effects play only when particles and parts are both true, and Start sets parts to
 * false.
 */
using System;
using UnityEngine;
[Serializable]
public class EvoEquip : MonoBehaviour
{
	public int evo;
	public bool parts;
	public Transform equipParticle;
	public Transform destroyParticle;
	public bool particles;
	public virtual void Start (){
		parts = false;
	}
	public virtual void Equip (int upgrade){
		if (upgrade==evo) {
			renderer.enabled = true;
			if (particles && parts)
			{
				equipParticle.particleSystem.Play();
			}
		}
	}
	public virtual void Unequip (int upgrade){
		if (upgrade==evo) {
			renderer.enabled = false;
			if (particles && parts)
			{
				destroyParticle.particleSystem.Play();
			}
		}
	}
}
