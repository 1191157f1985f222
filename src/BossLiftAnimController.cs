/*
 * Moves a lift that carries a boss. Start shows the "dummy" rig, and in OnStart mode it calls
 * StartMoveAnimation. That method tweens each object in gameObjsToMov, or this object, with
 * movVector scaled by the screen's world size. When a tween completes, animRoutine drops the Lift,
 * swaps a live Enemy to its "Global_CTRL" rig and walks it toward levelFail. In Custom mode,
 * StartMoveAnimation must be called from elsewhere.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossLiftAnimController : MonoBehaviour {

    #region Variables
    public enum AnimationType {
        MoveTo,
        MoveBy,
        ScaleTo,

        None
    }

    public enum PlayType {
        OnStart,
        Custom,
    }

    /// <summary>
    /// Yes adds that axis to the tween; No leaves it out, so that axis is left untouched.
    /// </summary>
    public enum ConsiderX {
        Yes,
        No,
    }

    public enum ConsiderY {
        Yes,
        No,
    }
    
    public enum ConsiderZ {
        Yes,
        No,
    }

    /// <summary>
    /// Fractions of the screen's world size. x = 0.5 with a width of 20 gives 10, while z is scaled
    /// by height.
    /// </summary>
    public Vector3 movVector;

    public float timeToMove;
    public float delay;

    public AnimationType animType = AnimationType.None;
    public ConsiderX considerX = ConsiderX.No;
    public ConsiderY considerY = ConsiderY.No;
    public ConsiderZ considerZ = ConsiderZ.No;

    public iTween.EaseType easeType;

    public GameObject[] gameObjsToMov;

    private GameObject gameObjToMov;

    public GameObject enemy;
    public Animator anim;
    public Constant.EnemyDirection direction;
    bool isdoorOpen = false;
    
    public GameObject ButtonAndDoor;

    public PlayType playType;
    

    private float screenWidth;
    private float screenHeight;
    
    public float movingOffset = 400f;
    public float time =4f;

    #endregion

    #region Methods
    // Use this for initialization
    void Start() {
        screenWidth = ScreenResolutionHandler.screenWorldWidth;
        screenHeight = ScreenResolutionHandler.screenWorldHeight;

        // An empty array falls back to moving this object.
        if(gameObjsToMov.Length == 0) {
            gameObjsToMov = new GameObject[1];
            gameObjsToMov[0] = gameObject;
        }

        StartCoroutine(moveObjects());
    }
    IEnumerator moveObjects(){
        enemy.transform.FindChild("dummy").gameObject.SetActive(true);
        enemy.transform.FindChild("Global_CTRL").gameObject.SetActive(false);
        

        // Waits at least until a later frame before the optional auto start.
        yield return new WaitForSeconds(0.0f); 
        if(playType == PlayType.OnStart)
            StartMoveAnimation();
    }
    
    public void StartMoveAnimation(){
        // Reads the screen size again, so a call in Custom mode uses current values.
        screenWidth = ScreenResolutionHandler.screenWorldWidth;
        screenHeight = ScreenResolutionHandler.screenWorldHeight;

        if(gameObjsToMov.Length == 0) {
            gameObjsToMov = new GameObject[1];
            gameObjsToMov[0] = gameObject;
        }

        Hashtable hash = new Hashtable ();
      
        if (considerX == ConsiderX.Yes) {
            hash.Add ("x", movVector.x * screenWidth);
        }

        if (considerY == ConsiderY.Yes) {
            hash.Add ("y", (movVector.y * screenHeight) );
        }

        if (considerZ == ConsiderZ.Yes) {
            hash.Add ("z", movVector.z * screenHeight);
        }

        hash.Add ("time", timeToMove);
        hash.Add ("delay", delay);
        hash.Add ("oncomplete", "OnAnimComplete");
        // Sends OnAnimComplete to this object even when other objects are being tweened. With
        // several movers, it fires once per tween.
        hash.Add ("oncompletetarget", gameObject);
        hash.Add ("easetype", easeType);
        for(int i = 0; i < gameObjsToMov.Length; i++){
            // After the loop this holds the last mover, and animRoutine works on that one.
            gameObjToMov = gameObjsToMov[i];
            switch (animType) {
                case AnimationType.MoveTo:
                    iTween.MoveTo (gameObjToMov, hash);
                    break;
                case AnimationType.MoveBy:
                    iTween.MoveBy (gameObjToMov, hash); 
                    break;
                case AnimationType.ScaleTo:
                    iTween.ScaleTo(gameObjToMov, hash);
                    break;
                default:
                    break;
                }
            }
        
    }

    void OnAnimComplete(){
        StartCoroutine(animRoutine());
    }
    
    IEnumerator animRoutine(){
        
        // The mover needs a "Lift" child. That child is detached and its collider turned off, and
        // the mover's own collider is switched on.
        gameObjToMov.transform.FindChild("Lift").gameObject.GetComponent<BoxCollider2D>().enabled = false;
        gameObjToMov.transform.FindChild("Lift").parent = null;
        gameObjToMov.transform.GetComponent<BoxCollider2D>().enabled = true;
        
        // Reads the Enemy on this object. If it is dead, the lift only drops the Lift and the rig
        // stays the dummy.
        if(GetComponent<Enemy>().isAlive){
            
            yield return new WaitForSeconds(0.5f);
            enemy.transform.FindChild("dummy").gameObject.SetActive(false);
            enemy.transform.FindChild("Global_CTRL").gameObject.SetActive(true);
            if(GetComponent<Enemy>().isAlive){
                // Walks movingOffset to the right, 400 units over 4 s with the defaults, and the
                // oncomplete then calls levelFail.
                iTween.MoveTo(gameObject, iTween.Hash(
                                                        "x", gameObject.transform.localPosition.x + movingOffset,
                                                        "time", time, 
                                                        "easetype", iTween.EaseType.linear, 
                                                        "oncomplete", "levelFail", 
                                                        "looptype", iTween.LoopType.none,
                                                        "islocal", true));
            }
            
            // Once the walk time has passed, the rig goes back to the dummy.
            yield return new WaitForSeconds(time);
            enemy.transform.FindChild("dummy").gameObject.SetActive(true);
            enemy.transform.FindChild("Global_CTRL").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Needs an object tagged GameRoot that has a GameplayScript.
    /// </summary>
    public void levelFail() {
		GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
    }
    
    public void flip() {
        
    }
    #endregion
}
