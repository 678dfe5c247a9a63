/*
 * Lets objects catch fire from touching fire triggers and makes a burning object grow slowly. A
 * trigger that is not burning gets a random small fire prefab as a child when it meets a burning
 * one, and the first ignition also creates a shared point light. Two small fires that meet may
 * instead merge into a large flame.
 */
using UnityEngine;

//伸缩测试
public class trigger_test : MonoBehaviour {
	public float fLtimer=30;

	void Update(){
		// Growth is 0.005 scale units per second on each axis, applied only while a fire child
		// exists.
		float F_scaleDelay = ((Time.deltaTime)*5)/1000;
		
		if (transform.Find("fire001") || transform.Find("fire002")) {
			transform.localScale =transform.localScale + new Vector3(F_scaleDelay,F_scaleDelay,F_scaleDelay);
		}else if (transform.Find("fire001(Clone)")|| transform.Find("fire002(Clone)")  ) {
			transform.localScale =transform.localScale + new Vector3(F_scaleDelay,F_scaleDelay,F_scaleDelay);
		}
	}


	void OnTriggerEnter (Collider other) {
		GameObject hit =other.gameObject;
		GameObject fireNew = null;
		float rand1=Random.value;
		GameObject fireP =transform.parent.gameObject;

		// Nothing happens once this trigger holds a large flame, or when the other collider is not
		// a fire trigger.
		if(hit.name == "fire_trigger" && !transform.Find("fire_L(Clone)")){
			if(hit.transform.Find("fire001(Clone)") || hit.transform.Find("fire002(Clone)")) {
				if(transform.Find("fire001(Clone)")|| transform.Find("fire002(Clone)") ){
					// Fires touching each other only interact when neither sits under a maki001
					// clone.
					if(hit.transform.parent.gameObject.name !="maki001(Clone)"&&transform.parent.gameObject.name !="maki001(Clone)"){
						if(transform.Find("fire002(Clone)")){
							// A fire002 merges into a large flame only when the parent is wider
							// than 0.7, with a one-in-two chance; its old children stop emitting
							// and vanish after one second.
							if(fireP.transform.localScale.x>0.7f && rand1 > 0.5f){
								foreach (Transform toChild in transform){
									toChild.GetComponent<ParticleSystem>().enableEmission = false;
									Destroy(toChild.gameObject,1);
								}
								fireNew =(GameObject)Instantiate(Resources.Load("Prefabs/fire_L"));
								fireNew.transform.position=transform.position;
								fireNew.transform.parent=transform;
							}
						}
						if(transform.Find("fire001(Clone)")){
							foreach (Transform toChild in transform){
								toChild.GetComponent<ParticleSystem>().enableEmission = false;
								Destroy(toChild.gameObject,1);
							}
						}
					}
				}else{
					if(rand1<0.5f){
						fireNew =(GameObject)Instantiate(Resources.Load("Prefabs/fire001"));
					}else{
						fireNew =(GameObject)Instantiate(Resources.Load("Prefabs/fire002"));
					}
					fireNew.transform.position=transform.position;
					fireNew.transform.parent=transform;
					
					if(GameObject.Find("Point light(Clone)") == null){
						GameObject newLight = (GameObject)Instantiate(Resources.Load("Prefabs/Point light"));
						newLight.transform.parent = GameObject.Find("null_obj").transform;
					}
					
				}
				
			}else if(hit.transform.Find("fire_L(Clone)")) {

				if(transform.Find("fire001(Clone)")|| transform.Find("fire002(Clone)") ){
					if(hit.transform.parent.gameObject.name !="maki001(Clone)"&&transform.parent.gameObject.name !="maki001(Clone)"){
						foreach (Transform toChild in transform){
							toChild.GetComponent<ParticleSystem>().enableEmission = false;
							Destroy(toChild.gameObject,1);
						}
					}
				}else{
					// A large flame ignites a trigger that is not burning but creates no light.
					if(rand1<0.5f){
						fireNew =(GameObject)Instantiate(Resources.Load("Prefabs/fire001"));
					}else{
						fireNew =(GameObject)Instantiate(Resources.Load("Prefabs/fire002"));
					}
					fireNew.transform.position=transform.position;
					fireNew.transform.parent=transform;
				}
			}
		}
	}
}
