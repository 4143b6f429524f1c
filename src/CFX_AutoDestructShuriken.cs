/*
 * Waits for the attached particle system and all its children to die out, then deactivates or
 * destroys this object.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken:MonoBehaviour {

	public bool OnlyDeactivate;

	void OnEnable(){
		// Runs on every enable, so a deactivated effect re-arms when reused.
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive (){

		var ps = GetComponent<ParticleSystem>();

		while(ps != null){
			yield return new WaitForSeconds(0.5f);
			if(!ps.IsAlive(true)){
				if(OnlyDeactivate){
					this.gameObject.SetActive(false);
				} else {
					GameObject.Destroy(this.gameObject);
				}
				break;
			}
		}
	}
}
