using UnityEngine;

public class MainHeroScript : MonoBehaviour {
	[SerializeField] private GameObject  top1,topCenter,top2;

	// Use this for initialization
	void Start () {
		// Cluster bullets show both extra turrets; top1 and top2 are otherwise left as the scene
		// has them.
		if(Constant.CurrentBulletType==Constant.BulletType.CLUSTER)
		{
			top1.SetActive(true);
			top2.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
