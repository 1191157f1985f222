using UnityEngine;

/* * * * * * * * * * *
 * this is the class for rate us PopUp
 * * * * * * * * * * * */
public class RateUs : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /* * * * * * * * * * *
     * Maybe pressed
     *  * * * * * * * * * * * */
    void onMayBePressed()
    {
        Debug.Log("MayBe");
        gameObject.SetActive(false);
    }

    /* * * * * * * * * * *
     * Yes Button pressed go to the url to rate the game
     *  * * * * * * * * * * * */

    void onYesPressed()
    {
              
            Debug.Log("Yes");
            // The reward is paid as soon as Yes is pressed, before the store page opens.
            PreferenceManager.addCash(Constant.RATEUS_REWARD);
            Application.OpenURL("market://details?id=com.example.stickman.commando.attack");
            PreferenceManager.hasRatedUs();
            gameObject.SetActive(false);
    }
    // if no is pressed then follow the normal flow
    void onNoPressed()
    {
       
            Debug.Log("No");
            // Recorded the same way as Yes, but without the reward. "Maybe" records nothing and
            // only hides the prompt.
            PreferenceManager.hasRatedUs();
            gameObject.SetActive(false);
       
    }
}
