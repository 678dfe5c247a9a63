/*
 * Each frame snaps this object onto targetTransform's position and, when faceForward is set, its
 * facing as well; targetTransform must be assigned.
 */
using UnityEngine;
public class FollowTransform : MonoBehaviour {
	public Transform targetTransform;
	public bool faceForward;
	
	private Transform thisTransform;
	// Use this for initialization
	void Start () {
		thisTransform=transform;
	}
	
	// Update is called once per frame
	void Update () {
		thisTransform.position=targetTransform.position;
		if(faceForward){
			thisTransform.forward=targetTransform.forward;
		}
	}
}
