/*
 * Holds a boss Animator. handleAnimation pauses it for timetoWait seconds and then enables it
 * again, while animRoutine only waits 3 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossAnimationHandler : MonoBehaviour {
    public Animator t1;
    public GameObject enemy;
    public float timetoWait = 3;
    // Use this for initialization
	void Start () {
        
	}
    
    
    IEnumerator handleAnimation(){
        t1.enabled = false;
        yield return new WaitForSeconds(timetoWait);
        t1.enabled = true;
    }
    
    IEnumerator animRoutine(){
        
        yield return new WaitForSeconds(3.0f);
    }
   
}
