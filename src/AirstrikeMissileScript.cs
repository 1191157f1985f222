/*
 * Drives a homing missile. launchMissile stores the target and starts followShot. On each pass,
 * followShot pushes the Rigidbody2D toward the target's first child and then waits on
 * Constant._sync. When the target is destroyed, the missile deactivates itself. A dummy missile
 * instead plays BlastAnim once in Update, and its frame events detach the blast and then hide it.
 */
using UnityEngine;
using System.Collections;

public class AirstrikeMissileScript : MonoBehaviour
{
    private const float SPEED_STEP = 3f;
    private const float MAX_SPEED = 6f;
     
    // Holds the Enemy to track
     private GameObject TargetEnemy;
 
    // Is the Rocket Launched?
    private bool isLaunched;
 
    // Holds the value of the initial distance between Current Position and Target
    private float maxDistance;
 
    private float currentDistance;
 
    private float currentScale;
 
    private float speed = 0.0001f;
    private float X_SPEED = 15f;
 
    private float tolerance = 180f;
 
    private float lastAngle;
    private bool initailOutOfBounds = true;
 
    private float ForceApplied = 40f;
    private bool isDummyMissile;
 
    public tk2dSpriteAnimator BlastAnim;
    private bool isBlastPlayed;

    // Use this for initialization
    void Start () 
    {
     
    }
 
    /// <summary>
    /// target must be set; isDummy picks the blast-and-hide behaviour in Update over plain homing.
    /// </summary>
    public void launchMissile(GameObject target, bool isDummy)
    {   
        TargetEnemy = target;
        isDummyMissile = isDummy;
        if(gameObject != null)
        {
            gameObject.audio.Play();        
        }
        
        // target must not be null, or reading its position here throws.
        maxDistance = Vector3.Distance(gameObject.transform.position,TargetEnemy.transform.position);
        isLaunched = true;
        
        // Stops any earlier followShot, so a reused missile never runs two loops that push it at
        // once.
        StopAllCoroutines();
        StartCoroutine(followShot());
        
    }
 
 
    void Update () 
    {
        if(isLaunched)
        {
            if(isDummyMissile)
            {
                // isBlastPlayed keeps the sound and blast to a single start, however many frames
                // still meet the scale test.
                if(currentScale <= 0.046 && !isBlastPlayed)
                {
                    if(audio != null)
                    {
                        audio.Play();   
                    }
                
                    isBlastPlayed=true;
                    BlastAnim.gameObject.SetActive(true);
                    BlastAnim.PlayFrom(0);
                    // The handler is hooked here so that the blast's frame events drive the
                    // teardown in HandleAnimationEvent.
                    BlastAnim.AnimationEventTriggered = HandleAnimationEvent;                   
                }
            }
        }
    }

    IEnumerator followShot()
    {
        while(true)
        {
             yield return new WaitForEndOfFrame();
            initailOutOfBounds = false;
            // A destroyed Unity object compares equal to null, so a killed target ends the loop
            // and hides the missile.
            if(TargetEnemy == null){
                gameObject.SetActive(false);
                StopAllCoroutines();
                yield break;
            }
            
            /*direction to enemy*/
            Vector3 distVect = (TargetEnemy.transform.GetChild(0).position - transform.position).normalized;
            /*direction from front side*/
            Vector2 shotVect = new Vector2(distVect.x, distVect.y);
            /*to make the bullet push harder*/
            rigidbody2D.AddForce( shotVect * ForceApplied, ForceMode2D.Impulse );
            
            yield return Constant._sync(this);
        }
    }
    /// <summary>
    /// Frames with any other event string are ignored.
    /// </summary>
    private void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
        
        if (frame.eventInfo.Equals("DisbleRenderOfParent")) {
            print( "game object false");
            // The blast is detached first, because deactivating the missile would also hide its
            // child blast.
            BlastAnim.gameObject.transform.parent = null;
            gameObject.SetActive(false);
        }else if(frame.eventInfo.Equals("AnimationEnded")){
            BlastAnim.gameObject.SetActive(false);
            print("in end");
        }
        
    }
}
