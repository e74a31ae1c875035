/*
 * Puts an effect and its direct children on the popup sorting layer at order 6, and play() starts
 * the particle systems on the object and its children.
 */
using UnityEngine;

public class CFX_MyScript : MonoBehaviour {

	void Start () {
		renderer.sortingOrder = 6;
		renderer.sortingLayerID = 6;
		renderer.sortingLayerName  ="popup";
		for (int i=0;i<transform.GetChildCount();i++){
			if (transform.GetChild(i).renderer!=null){
				transform.GetChild(i).renderer.sortingOrder = 6;
				transform.GetChild(i).renderer.sortingLayerID = 6;
				transform.GetChild(i).renderer.sortingLayerName  ="popup";
			}
		}
	}
	public void play(){
		ParticleSystem particles = GetComponent<ParticleSystem>();
		if (particles!=null){
			particles.Play();
		}
		// Only direct children are visited; deeper descendants are not started here.
		for (int i=0;i<transform.GetChildCount();i++){
			ParticleSystem childParticles = transform.GetChild(i).GetComponent<ParticleSystem>();
			if (childParticles!=null){
				childParticles.Play();
			}
		}
	}
	void Update () {
	}
}
