/*
 * Patrols an enemy with iTween. animRoutine walks it movingOffset right and then back. It turns
 * the "t1" rig after each leg and loops while the Enemy is alive, and each step is skipped once
 * Constant.isGreenStickManDead is set. With that flag set, stopTweenOnEnemy stops the walk and
 * shows an alert pose. After 3 s, killEnemy walks a live enemy onward, and the end of that walk
 * raises the level-fail panel.
 */
using UnityEngine;
using System.Collections;

public class AnimationController : MonoBehaviour {
    public GameObject enemy;
    public tk2dSpriteAnimator anim;

    int animCount;
    
    public bool isShowingTimerAnimation;
    /// <summary>
    /// Local x distance of one leg, walked in time seconds; from x = 100 the enemy goes to 500 and
    /// then back to 100.
    /// </summary>
    public float movingOffset = 400f;
    public float time =4f;

	void Start () {
        // Copies the inspector setting into shared state that other code reads.
        Constant.isShowingTimerAnim = isShowingTimerAnimation;
        // Started by name, so it can also be stopped by name.
        StartCoroutine("animRoutine");
    }
    
    IEnumerator animRoutine(){
        // The enemy can die or the flag can change during any wait, so each step below checks both
        // again.
        while(GetComponent<Enemy>().isAlive){
            yield return new WaitForSeconds(0.0f);
            if(GetComponent<Enemy>().isAlive && !Constant.isGreenStickManDead ){
                // The oncomplete target flip is empty, so turning is done in this coroutine once
                // the wait below ends.
                iTween.MoveTo(gameObject, iTween.Hash(
                                                            "x", gameObject.transform.localPosition.x + movingOffset,
                                                            "time", time, 
                                                            "easetype", iTween.EaseType.linear, 
                                                            "oncomplete", "flip", 
                                                            "looptype", iTween.LoopType.none,
                                                            "islocal", true
                                                        ));
                                                        
                
            }
            
            
            // The wait matches the tween time, so the turn starts just as the leg ends.
            yield return new WaitForSeconds(time);
            
            
            if(GetComponent<Enemy>().isAlive && !Constant.isGreenStickManDead ){
                // flip records the facing. When flip is false, x scale is tweened to its negative
                // over 0.1 s and flip becomes true. When it is true, the tween targets the current
                // scale and flip is cleared.
                if(enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip)
                {
                    iTween.ScaleTo(enemy.transform.FindChild("t1").gameObject,new Vector3(enemy.transform.FindChild("t1").gameObject.transform.localScale.x,enemy.transform.FindChild("t1").gameObject.transform.localScale.y,1),0.1f);
                    yield return new WaitForSeconds(0.1f);
                    enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip = false;    
                }
                else
                {
                    iTween.ScaleTo(enemy.transform.FindChild("t1").gameObject,new Vector3(-enemy.transform.FindChild("t1").gameObject.transform.localScale.x,enemy.transform.FindChild("t1").gameObject.transform.localScale.y,1),0.1f);
                    yield return new WaitForSeconds(0.1f);
                    enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip = true;
                    
                }
                // Mirrors the z tilt so the enemy leans the other way after turning; a 10° tilt
                // becomes -10°, that is 350°.
                enemy.transform.localRotation = Quaternion.Euler(enemy.transform.localRotation.eulerAngles.x,enemy.transform.localRotation.eulerAngles.y, -1* enemy.transform.localRotation.eulerAngles.z);                              
            }
            
            if(GetComponent<Enemy>().isAlive && !Constant.isGreenStickManDead ){
                // Return leg, of the same length and duration as the outward one.
                iTween.MoveTo(gameObject, iTween.Hash(
                                                            "x", gameObject.transform.localPosition.x - movingOffset,
                                                            "time", time, 
                                                            "easetype", iTween.EaseType.linear, 
                                                            "oncomplete", "flip", 
                                                            "looptype", iTween.LoopType.none,
                                                            "islocal", true
                                                        ));
            
}            
            yield return new WaitForSeconds(time);            
            
            if(GetComponent<Enemy>().isAlive && !Constant.isGreenStickManDead){
                if(enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip)
                {
                    iTween.ScaleTo(enemy.transform.FindChild("t1").gameObject,new Vector3(enemy.transform.FindChild("t1").gameObject.transform.localScale.x,enemy.transform.FindChild("t1").gameObject.transform.localScale.y,1),0.1f);
                    yield return new WaitForSeconds(0.1f);
                    enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip = false;    
                }
                else
                {
                    iTween.ScaleTo(enemy.transform.FindChild("t1").gameObject,new Vector3(-enemy.transform.FindChild("t1").gameObject.transform.localScale.x,enemy.transform.FindChild("t1").gameObject.transform.localScale.y,1),0.1f);
                    yield return new WaitForSeconds(0.1f);
                    enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip = true;
                }
                enemy.transform.localRotation = Quaternion.Euler(enemy.transform.localRotation.eulerAngles.x,enemy.transform.localRotation.eulerAngles.y, -1* enemy.transform.localRotation.eulerAngles.z);                              
            }
        }
        
    }

    /// <summary>
    /// Reached as the oncomplete of killEnemy's final walk. It needs an object tagged GameRoot that
    /// has a GameplayScript.
    /// </summary>
    public void levelFail() {
		GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
    }
    
    public void flip() {
        
    }
	
    /// <summary>
    /// Does nothing unless the flag is set. Each child lookup is null-checked, so rigs that lack
    /// one of these children still work.
    /// </summary>
    public void stopTweenOnEnemy()
    {
        if(Constant.isGreenStickManDead)
        {
            // Counts how many times the alert has been triggered.
            animCount ++;
            if(enemy.transform.FindChild("t1").gameObject.transform.FindChild("enemy") != null)
            {
                enemy.transform.FindChild("t1").gameObject.transform.FindChild("enemy").gameObject.SetActive(false);    
            }
            
            if(enemy.transform.FindChild("t1").gameObject.transform.FindChild("standing_enemy") != null)
            {
                enemy.transform.FindChild("t1").gameObject.transform.FindChild("standing_enemy").gameObject.SetActive(true);    
            }
            
            if(enemy.transform.FindChild("t1").gameObject.transform.FindChild("exclamination_marks") != null)
            {
                enemy.transform.FindChild("t1").gameObject.transform.FindChild("exclamination_marks").gameObject.SetActive(true);    
            }
            // Stops only the running tweens. animRoutine keeps looping, but its steps are skipped
            // while the flag stays set.
            iTween.Stop(gameObject);
            
            StartCoroutine(killEnemy());      
        }
    }
    
    IEnumerator killEnemy()
    {
        // Holds the flip flag true for the 3 s alert and clears it afterwards.
        enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip = true;
        yield return new WaitForSeconds(3f);
        if(enemy.transform.FindChild("t1").gameObject.transform.FindChild("standing_enemy") != null)
        {
            enemy.transform.FindChild("t1").gameObject.transform.FindChild("standing_enemy").gameObject.SetActive(false);    
        }
        enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip = false;
        
        // An enemy that died during the alert stays put. A live one walks movingOffset + 10 to the
        // right, 410 units with the defaults, and then triggers levelFail.
        if(GetComponent<Enemy>().isAlive){
            if(enemy.transform.FindChild("t1").gameObject.transform.FindChild("enemy") != null)
            {
                enemy.transform.FindChild("t1").gameObject.transform.FindChild("enemy").gameObject.SetActive(true);    
                
            }
            yield return new WaitForSeconds(0.1f);
            enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip = false;
            iTween.MoveTo(gameObject, iTween.Hash(
                                                    "x", gameObject.transform.localPosition.x + movingOffset +10,
                                                    "time", time, 
                                                    "easetype", iTween.EaseType.linear, 
                                                    "oncomplete", "levelFail", 
                                                    "looptype", iTween.LoopType.none,
                                                    "islocal", true));
            
            // With the default time of 4, this waits 3 s.
            yield return new WaitForSeconds(time -1);
        }
    }
}
