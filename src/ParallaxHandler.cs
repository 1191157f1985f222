/*
 * Scrolls the material's main texture sideways at SPEED offset units per second, wrapping the
 * offset past 1. stopParallax makes the speed shrink by 1% each loop and stops the loop four
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class ParallaxHandler : MonoBehaviour {
	public float SPEED=0.5f;
	float yOffset;
	bool isStopping=false;
	void Start () {
		StartCoroutine(startMovement());
	}
	public void stopParallax(){
		isStopping=true;
		Invoke("stopMovement",4.0f);
	}
	public void stopMovement(){
		StopAllCoroutines();
	}
	
	 IEnumerator startMovement(){
		while(true)
			{
			yield return new WaitForEndOfFrame();

			if(isStopping)
				SPEED*=0.99f;
						yOffset=yOffset+SPEED*Time.deltaTime;
						// Subtracting 1 instead of resetting to 0 keeps any overshoot, so the
						// scroll stays smooth.
						if(yOffset>1)
			{
							yOffset=yOffset-1;
			}
						gameObject.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (yOffset, 0));
			yield return Constant._sync (this);

				}
		
	}
}
