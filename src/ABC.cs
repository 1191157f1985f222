/*
 * Attaches this object to a balloon. attachBaloon drops its own physics and shows baloonShot where
 * this object stood, moves this object under parent at zero offset, and ties rigBody to parent's
 * Rigidbody2D with a distance joint.
 */
using UnityEngine;


public class ABC : MonoBehaviour{

    public float speed;

    public GameObject baloonShot;

    public Transform parent;

    // Use this for initialization
    void Start () {

    }


    void OnCollisionEnter2D(Collision2D colObj){

        if(colObj.gameObject.tag == "enemy"){


        }
    }

    public void attachBaloon(Rigidbody2D rigBody){

        Destroy(rigidbody2D);
        collider2D.enabled = false;

        baloonShot.transform.localPosition = transform.localPosition;

        // Reparent after copying the position, since the copy reads this object's old local
        // position.
        transform.parent = parent;
        transform.localPosition = new Vector3(0,0,0);

        baloonShot.SetActive(true);

        DistanceJoint2D joint = rigBody.gameObject.AddComponent<DistanceJoint2D>();
        joint.connectedBody  = parent.rigidbody2D;
    }

}
