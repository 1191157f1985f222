using UnityEngine;
using System.Collections;

/* * * * * * * * * * *
 * This class contains the handling of the collision
 * for the body part. It is attached to the body part
 * collider, to trigger the collision 
 * * * * * * * * * * * */
public class RagDollBodyPart : MonoBehaviour
{
    public Enemy enemyObj;
    /// <summary>
    /// Stays null when no object is tagged "waterFall" at Start. showWater checks for this before
    /// using it.
    /// </summary>
    GameObject waterFall;

	// Use this for initialization
	void Start ()
	{
	    if (GameObject.FindGameObjectWithTag("waterFall") != null)
	    {
	        waterFall = GameObject.FindGameObjectWithTag("waterFall");
	    }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D colObj)
    {
        if (colObj.gameObject.tag == "Spikes")
        {
            // Spikes show the blast and kill the enemy, but they do not set bodyShotTaken.
            enemyObj.blast.SetActive(true);
            enemyObj.kill();
        }
        if (colObj.gameObject.tag == "Bullet")
        {
            enemyObj.blast.SetActive(true);
            
            enemyObj.kill();
            // RagdollHead awards a head shot only while this flag is false. A body hit recorded
            // first blocks a later head shot on the same enemy.
            enemyObj.bodyShotTaken = true;
            enemyObj.disableBulletCollision(colObj.gameObject.collider2D);
        }
        if (colObj.gameObject.tag == "WaterFall")
        {
            // delay so that the body part drops down the waterfall
            StartCoroutine(showWater());

        }
       
    }

    IEnumerator showWater()
    {
        if (waterFall != null)
        {
            //show the water fall animation before removing the body part
            //from the screen
            waterFall.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            waterFall.SetActive(true);
            waterFall.GetComponent<AudioSource>().Play();
        }
        //animate the body part until the water goes away
        iTween.ScaleTo(transform.gameObject, new Vector3(.03f, .03f, .0f), 1.0f);
        // Waits 1.5 s, longer than the 1 s shrink tween, so the shrink finishes before the parent
        // is hidden.
        yield return new WaitForSeconds(1.5f);
        if (waterFall != null)
        {
            // Only z is changed, to 10, so the waterfall leaves the view without being
            // deactivated.
            waterFall.transform.position = new Vector3(transform.position.x, transform.position.y, 10.0f);
        }
        if (transform.parent != null)
        {
            //the body parts are children of the parent item, so
            //deactivate the parent item, so that all other body
            //parts removes themselves as well
            transform.parent.gameObject.SetActive(false);
        }
    }
}
