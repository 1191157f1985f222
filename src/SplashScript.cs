using UnityEngine;

public class SplashScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows the splash for 2 s before loading the main menu.
		Invoke("loadScene",2.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void loadScene(){
		// The scene name must match the enum member name.
		Application.LoadLevel(Constant.Scenes.MainMenu.ToString());
	}
}
