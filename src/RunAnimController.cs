/*
 * Walks a boss back and forth while its Enemy is alive. animRoutine tweens it right by
 * movingOffset, waits, flips the puppet, plays BossWalking, tweens it left, waits and flips again.
 * The door of ButtonAndDoor counts as open once its slide's recorded x equals its local x. The
 * first time that holds, each leg grows by movingOffsetAfterDoorOpen and timeToAdd, so with the
 * defaults a leg goes from 400 units in 4 s to 1000 units in 8 s.
 */
using UnityEngine;
using System.Collections;

/*
 * this class is used to  animation of boss enemy, which runs exactly like the 
 * player character in the level play
 *
 */
public class RunAnimController : MonoBehaviour
{

    public GameObject enemy;
    public int numberOfAnim;
    public tk2dSpriteAnimator anim;

    public Constant.EnemyDirection direction;
    bool isdoorOpen;
    public GameObject ButtonAndDoor;
    public float movingOffset = 400;
    /// <summary>
    /// Duration of each leg in seconds; it grows once when the door opens.
    /// </summary>
    float time = 4;
    public float timeToAdd = 4;
    public float movingOffsetAfterDoorOpen = 600;
    // Use this for initialization

    void Start()
    {
        // Started by name, so StopCoroutine("animRoutine") can end it.
        StartCoroutine("animRoutine");
    }

    /* * * * * * * * * * *
     * routine for animation
     *  * * * * * * * * * * * */
    IEnumerator animRoutine()
    {
        // loop of running animation while the enemy is alive
        while (GetComponent<Enemy>().isAlive)
        {
            // isAlive is checked again before each step because the enemy can die during a wait.
            if (GetComponent<Enemy>().isAlive)
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("x", this.gameObject.transform.localPosition.x + movingOffset, "time", time,
                    "easetype", iTween.EaseType.linear, "oncomplete", "flip", "looptype", iTween.LoopType.none, "islocal", true));
            }
            yield return new WaitForSeconds(time);

            if (GetComponent<Enemy>().isAlive)
            {
                // Toggles the puppet's flip after each leg.
                if (enemy.transform.GetChild(0).gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip)
                {
                    enemy.transform.GetChild(0).gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip = false;
                }
                else
                {
                    enemy.transform.GetChild(0).gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip = true;
                }
            }
            anim.Play("BossWalking");

            //if the door has been slid open and was not open before
            if (ButtonAndDoor.transform.GetChild(0).gameObject.GetComponent<MoveAbleSlide>().position.x == ButtonAndDoor.transform.GetChild(0).gameObject.transform.localPosition.x &&
                !isdoorOpen)
            {
                // Set so that the offset and time grow only on the first door check that passes.
                isdoorOpen = true;
                movingOffset += movingOffsetAfterDoorOpen;
                time += timeToAdd;
            }

            if (GetComponent<Enemy>().isAlive)
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("x", this.gameObject.transform.localPosition.x - movingOffset, "time", time,
                    "easetype", iTween.EaseType.linear, "oncomplete", "flip", "looptype", iTween.LoopType.none, "islocal", true));
            }
            yield return new WaitForSeconds(time);

            // If the door opened during the left leg, that leg used the old offset, so an extra
            // move of movingOffsetAfterDoorOpen over timeToAdd is made before turning.
            if (ButtonAndDoor.transform.GetChild(0).gameObject.GetComponent<MoveAbleSlide>().position.x == ButtonAndDoor.transform.GetChild(0).gameObject.transform.localPosition.x &&
                !isdoorOpen)
            {
                isdoorOpen = true;
                movingOffset += movingOffsetAfterDoorOpen;
                time += timeToAdd;
                iTween.MoveTo(this.gameObject, iTween.Hash("x", this.gameObject.transform.localPosition.x - movingOffsetAfterDoorOpen, "time", timeToAdd,
                    "easetype", iTween.EaseType.linear, "oncomplete", "flip", "looptype", iTween.LoopType.none, "islocal", true));
                yield return new WaitForSeconds(timeToAdd);
            }

            if (GetComponent<Enemy>().isAlive)
            {
                if (enemy.transform.GetChild(0).gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip)
                {
                    enemy.transform.GetChild(0).gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip = false;
                }
                else
                {
                    enemy.transform.GetChild(0).gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip = true;
                }
            }

        }
    }
    /// <summary>
    /// Shows the level fail panel through the GameplayScript found by the GameRoot tag.
    /// </summary>
    public void levelFail()
    {
        GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
    }
    /// <summary>
    /// Empty receiver for the "oncomplete" callbacks named in the tweens.
    /// </summary>
    public void flip()
    {
    }
}
