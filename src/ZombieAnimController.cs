using UnityEngine;
using System.Collections;

/// <summary>
/// Plays a random move clip for this zombie every two seconds while its enemy is alive.
/// </summary>
public class ZombieAnimController : MonoBehaviour {

	public tk2dSpriteAnimator spriteAnims;
	public Enemy enemyObj;
	public int zombieId;

	// Use this for initialization
	void Start () {
		StartCoroutine(playAnim());
	}

	IEnumerator playAnim(){
		// isAlive is checked again after each wait, so the loop ends up to two seconds after
		// death.
		while(enemyObj.isAlive){
			spriteAnims.Play(getRandomAnim());
			yield return new WaitForSeconds(2f);
		}
	}



	string getRandomAnim(){
		// The offset is 0 to 98, which gives clips 1 to 4; for example 60 / 25 = 2, plus 1, gives
		// "z" + id + "Move3".
		int offset = UnityEngine.Random.Range( 0, 99);
		int animValue = (offset/25)+1;
		return "z"+zombieId+ "Move"+animValue;
	}
}
