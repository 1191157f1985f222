/*
 * A balloon that lifts the object held as its first child. Once activateBaloon sets isActive,
 * Update pushes the Rigidbody2D up by force every frame. When a Bullet or Spikes object hits it,
 * the carried object is released by type: an Enemy goes ragdoll, a Civilian gets its own
 * rigidbody, and a PhysicsBody has activatePhysics called. The balloon's parent object is then
 * destroyed.
 */
using UnityEngine;

public class Ballon : MonoBehaviour {
    public float force;
    public bool isActive;

    public GameObject ragDollParent;

    public GameObject box;
    public GameObject ragdol;
	// Use this for initialization
	void Start () {
        // Only enemies that exist at Start are exempt from hitting the balloon; later ones can
        // still collide with it.
        foreach(GameObject obj in GameObject.FindGameObjectsWithTag("enemy")){

            Physics2D.IgnoreCollision(collider2D,obj.collider2D);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if(isActive)
        rigidbody2D.AddForce(Vector3.up * force);
	}

    void OnCollisionEnter2D(Collision2D colObj)
    {
        if (colObj.gameObject.tag == "Bullet" || colObj.gameObject.tag == "Spikes")
        {
            if(transform.GetChild(0) != null)
            {
                if(transform.GetChild(0).gameObject.GetComponent<Enemy>() != null)
                {
                    GameObject carriedObj = transform.GetChild(0).gameObject;
                    transform.GetChild(0).gameObject.GetComponent<Enemy>().enablePhysics(true);
                    transform.GetChild(0).gameObject.GetComponent<Enemy>().ActivateRagDoll();
                    // The carried object is detached before the parent is destroyed, since
                    // destroying a parent also destroys its children.
                    transform.GetChild(0).parent = null;
                    
                    // Removes the tween that carried it, so it falls under its own physics.
                    Destroy(carriedObj.GetComponent<iTween>());
                    Destroy(transform.parent.gameObject);
                    
                    // Shooting a balloon-carried enemy on tutorial level 2 marks that tutorial as
                    // played, once, and hides its handler.
                    if(GameObject.FindGameObjectWithTag("TutorialHandler") != null
                        && !PreferenceManager.getHasTutorialPlayed(2)
                        && GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 2)
                    {
                        PreferenceManager.setTutorialPlayed(2);
                        GameObject.FindGameObjectWithTag("TutorialHandler").SetActive(false); 
                    }
                    
                    
                }else if(transform.GetChild(0).gameObject.GetComponent<Civilian>() != null){
                    
                    GameObject carriedObj = transform.GetChild(0).gameObject;
                    
                    transform.GetChild(0).parent = null;
                    
                    Destroy(carriedObj.GetComponent<iTween>());
                    // A fixed scale is set once the civilian no longer sits under the balloon's
                    // transform.
                    carriedObj.transform.localScale = new Vector3(0.035f, 0.035f, 1);
                    carriedObj.collider2D.enabled = true;
                    carriedObj.AddComponent<Rigidbody2D>();
                    Destroy(transform.parent.gameObject);
                    
                }else if(transform.GetChild(0).gameObject.GetComponent<PhysicsBody>() != null)
                {
                    // A PhysicsBody is freed like the others, but here the shown code calls only
                    // activatePhysics.
                    transform.GetChild(0).gameObject.GetComponent<PhysicsBody>().activatePhysics();
                    transform.GetChild(0).parent = null;
                    Destroy(transform.parent.gameObject);
                }
            }
        }
    }
    public void activateBaloon()
    {
        isActive = true;
    }
   
}
