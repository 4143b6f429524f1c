/*
 * Counts down effectDuration from each enable, then stops the particles with children and disables
 * any CFX_Demo_Translate mover.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect:MonoBehaviour {

	public float effectDuration = 2.5f;
	private float d;

	void OnEnable(){
		d = effectDuration;
	}

	void Update(){
		// Once d drops to zero it stays there, so the stop runs once per enable.
		if(d > 0){
			d -= Time.deltaTime;
			if(d <= 0){
				GetComponent<ParticleSystem>().Stop(true);
				var cfx_Demo_Translate = gameObject.GetComponent<CFX_Demo_Translate>();
				if(cfx_Demo_Translate != null){
					cfx_Demo_Translate.enabled = false;
				}
			}
		}
	}
}
