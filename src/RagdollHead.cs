using UnityEngine;
using System.Collections;

/* * * * * * * * * * *
 * This class contains the logic of the collider actions
 * of the head part of the enemy ragdoll.
 * head collider checks for a tag, and thus manages the collision.
 * It also shows the head shot text before the object destruction.
 * * * * * * * * * * * */
public class RagdollHead : MonoBehaviour
{
    GameObject waterFall;
    public Enemy enemyObj;
    private Color colorStart;
    /// <summary>
    /// Never assigned, so it keeps the default Color (0,0,0,0). Fade therefore ends with fully
    /// transparent text.
    /// </summary>
    private Color colorEnd;

    void Start()
    {
        if (GameObject.FindGameObjectWithTag("waterFall") != null)
        {
            waterFall = GameObject.FindGameObjectWithTag("waterFall");
        }
    }

    void OnCollisionEnter2D(Collision2D colObj)
    {
        // TO delete the enemy if he is hit by the spikes colliders
        if (colObj.gameObject.tag == "Spikes")
        {
            enemyObj.kill();
        }
        // if the bullet hits the head
        if (colObj.gameObject.tag == "Bullet")
        {

            // if body shot is not taken
            if (enemyObj.bodyShotTaken == false)
            {
               
                enemyObj.disableBulletCollision(colObj.gameObject.collider2D);
                // The bullet is also ignored by this head collider, so it cannot trigger this
                // branch a second time.
                Physics2D.IgnoreCollision(colObj.gameObject.collider2D, gameObject.collider2D);
                if (transform.GetChild(0) != null)
                {
                   
                    transform.GetChild(0).gameObject.SetActive(true);
                   
                    GameObject text = transform.GetChild(0).gameObject;
                    // The text is detached so it no longer follows the falling head and stays
                    // visible while it fades.
                    transform.GetChild(0).parent = null;
                    GetComponent<CircleCollider2D>().enabled = false;
                    Constant.totalHeadShotsCount++;
                    enemyObj.kill();
                    StartCoroutine(Fade(text, 1.5f, 0.0f));
                    // Freeing the joint and the collider lets the head fall loose from the
                    // ragdoll.
                    GetComponent<DistanceJoint2D>().enabled = false;
                    enemyObj.headShotTaken = false;
                }
            }

            // The tutorial check runs on every bullet hit to the head, whether or not a head shot
            // was awarded.
            if (GameObject.FindGameObjectWithTag("TutorialHandler") != null)
            {
                if (!PreferenceManager.getHasTutorialPlayed(7))
                {
                    if (GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 7)
                    {
                        GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
                        PreferenceManager.setTutorialPlayed(7);
                    }
                }
            }
        }
        if (colObj.gameObject.tag == "ReflectingWall")
        {
            // Mass grows by 10 on every contact with a reflecting wall, and the additions add up.
            GetComponent<Rigidbody2D>().mass += 10f;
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
            // show the water fall before destroying the head
            waterFall.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            waterFall.SetActive(true);
            waterFall.GetComponent<AudioSource>().Play();
        }
        // animate until the object falls beyong the viewing distance
        iTween.ScaleTo(transform.gameObject, new Vector3(.03f, .03f, .0f), 1.0f);
        yield return new WaitForSeconds(1.5f);
        if (waterFall != null)
        {
            waterFall.transform.position = new Vector3(transform.position.x, transform.position.y, 10.0f);
        }
        // Unlike a body part, only the head is hidden here, not its parent.
        transform.gameObject.SetActive(false);
    }
    /// <summary>
    /// The text moves up one local unit over one second, then its color jumps straight to colorEnd.
    /// </summary>
    IEnumerator Fade(GameObject text, float time, float targetAlpha)
    {
        iTween.MoveTo(text, iTween.Hash("y", text.transform.localPosition.y + 1.0f, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "flip", "looptype", iTween.LoopType.none, "islocal", true));
        yield return new WaitForSeconds(1.0f);
        text.GetComponent<TextMesh>().color = colorEnd;
    }
}
