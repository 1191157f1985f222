/*
 * Sends the object on a linear 15-second tween to endPos; flip then moves it back near startPos
 * and starts again, repeating without end.
 */
using UnityEngine;

public class SpiderMovementScript : MonoBehaviour {

    public Transform endPos;
    public Transform startPos;
    public float movingTimeIntial = 15.0f;

	// Use this for initialization
	void Start () {
        moveObj();
	}

    void moveObj()
    {
             iTween.MoveTo(gameObject, iTween.Hash("position", endPos.localPosition, "time", movingTimeIntial,
                    "easetype", iTween.EaseType.linear, "oncomplete", "flip", "islocal", true));
            
    }

    public void flip()
    {
        // The integer Range excludes 6, so each offset is 2 to 5 units below or to the left of
        // startPos.
        int x = Random.Range(2, 6);
        int y = Random.Range(2, 6);
        gameObject.transform.localPosition = new Vector3(startPos.localPosition.x - x, startPos.localPosition.y - y, gameObject.transform.localPosition.z);
        moveObj();
    }
}
