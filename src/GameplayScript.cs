/*
 * Tracks a level's enemies and decides when the level is complete. Start counts enemyContainer's
 * children into totalEnemies. Each OnEnemyKilled rescans objects tagged enemy, updates the alive
 * count on the HUD, and shows the level-complete panel after a delay once none are alive.
 * getActiveEnemies saves the names of active enemies into Constant.GameplayData, and
 * deactivateEnemies hides every child not in that list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameplayScript : MonoBehaviour {
	
	private const float LVLCOMPLETE_DELAY = 2.0f;
	
	private TextMesh hummingMissileCount;
	public TextMesh totalCoins;
	public TextMesh totalFuel;

	private tk2dSprite Background;

	public GameObject enemyContainer;
	
	private int totalEnemies;
	public bool isLevelComplete;
	public bool hasLevelFaild;
	public HUDScript hud;
	void Start () {
		updateEnemyCount ();

		Constant.totalEnemyCount = 30;
		Constant.isGamePaused = false;
		calculateEnemiesCount();
	}
	
	public void updateEnemyCount()
	{
		int counter=0;
		// The count is reset first because the loop only writes it for live enemies; with none
		// alive the HUD then shows 0.
		Constant.AliveEnemyCount = 0;
		hud.setZombieCount();
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("enemy")) {
			if(go.GetComponent<Enemy>()!=null)
			{
				if(go.GetComponent<Enemy>().isAlive)
				{
					counter++;
					Constant.AliveEnemyCount = counter;
					hud.setZombieCount();
				}
			}
		}
	}
	
	public void onRetryPressed()
	{
		Application.LoadLevel("ep"+Constant.CURRENT_EPISODE+"lvl"+Constant.CURRENT_LEVEL);
	}

	public void onTankDestroyed(string objectName)
	{
		totalEnemies--;
		setGameplayData();

		// Completion here is judged by Constant.totalEnemyCount, not totalEnemies, and
		// onLevelComplete runs after the same 2-second delay.
		if(Constant.totalEnemyCount==0)
		{
			Debug.LogError("LevelCOmplere");
			isLevelComplete=true;
			Invoke("onLevelComplete",LVLCOMPLETE_DELAY);
		}
	}

	public void OnEnemyKilled()
	{
		int counter=0;
		Constant.totalKilledEnemiesCount++;
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("enemy")) {
			if(go.GetComponent<Enemy>()!=null)
			{
				if(go.GetComponent<Enemy>().isAlive)
				{
					counter++;
					Debug.Log(counter);
					Constant.AliveEnemyCount = counter;
					hud.setZombieCount();
				}
			}
		}
		// isLevelComplete stops later kills that also find zero alive from starting the dialog
		// again.
		if(counter==0 && !isLevelComplete)
		{
			isLevelComplete=true;
			// The loop leaves the last nonzero count in place when nothing is alive, so it is
			// cleared here.
			Constant.AliveEnemyCount = 0;
			hud.setZombieCount();
			StartCoroutine(showLevelCompleteDialog());
		}
		showAchievements ();
	}

	private void showAchievements(){
		PreferenceManager.setToTalKilledEnemies(Constant.totalKilledEnemiesCount);
		// Bands below 100 exclude each other, so 7 kills unlocks only the 5-kill achievement here.
		// From 100 up the checks overlap, e.g. 300 unlocks both the 100 and the 250 ones.
		if (PreferenceManager.totalKilledEnemies () >= 1 && PreferenceManager.totalKilledEnemies () < 5) {
			AchievementController.UnlockAchievement(AchievementController.A_KILLEDFIRSTENERMY);
		}
		if (PreferenceManager.totalKilledEnemies () >= 5 && PreferenceManager.totalKilledEnemies () < 10) {
			AchievementController.UnlockAchievement(AchievementController.A_KILLED5ENERMY);
		}
		if (PreferenceManager.totalKilledEnemies () >= 10 && PreferenceManager.totalKilledEnemies () < 20) {
			AchievementController.UnlockAchievement(AchievementController.A_KILLED10ENERMY);
		}
		if (PreferenceManager.totalKilledEnemies () >= 20 && PreferenceManager.totalKilledEnemies () < 50) {
			AchievementController.UnlockAchievement(AchievementController.A_KILLED20ENERMY);
		}
		if (PreferenceManager.totalKilledEnemies () >= 50 && PreferenceManager.totalKilledEnemies () < 100) {
			AchievementController.UnlockAchievement(AchievementController.A_KILLED50ENERMY);
		}
		if (PreferenceManager.totalKilledEnemies () >= 100) {
			AchievementController.UnlockAchievement(AchievementController.A_KILLED100ENERMY);
		}
		if (PreferenceManager.totalKilledEnemies () >= 250) {
			AchievementController.UnlockAchievement(AchievementController.A_KILLED250ENERMY);
		}
		if (PreferenceManager.totalKilledEnemies () >= 500) {
			AchievementController.UnlockAchievement(AchievementController.A_KILLED500ENERMY);
		}

	}

	private IEnumerator showLevelCompleteDialog()
	{
		yield return new WaitForSeconds(LVLCOMPLETE_DELAY);
		// Checked after the wait, so a failure flagged during the delay suppresses the panel.
		if(!hasLevelFaild)
		{
			hud.showLevelCompletePanel();
		}
	}
	
	
	public void setGameplayData()
	{
		// Killed is the starting count minus what remains, e.g. 12 − 9 = 3.
		Constant.GameplayData.EnemiesKilled=Constant.totalEnemies-totalEnemies;
		
		Constant.GameplayData.BulletsLeft=Constant.totalBullets;
		
		Constant.GameplayData.Score=Constant.totalScore;

		getActiveEnemies();
	}

	void LateUpdate()
	{
		// Applied every frame, so setting Constant.isGamePaused anywhere freezes scaled time until
		// it is cleared.
		Time.timeScale = (Constant.isGamePaused?0:1);
	}

	public int getTotalEnemies()
	{
		return totalEnemies;
	}
	
	private void calculateEnemiesCount()
	{
		// Counts direct children, active or not; totalEnemies is not reset, so a second call would
		// double it.
		foreach(Transform child in enemyContainer.transform)
		{
			totalEnemies++;
		}
		Constant.totalEnemies = totalEnemies;
	}

	void OnDestroy()
	{
	}
	
	public void reduceTotalEnemies(int count)
	{
		totalEnemies-=count;
	}

	public void getActiveEnemies()
	{
		// Cleared first so the list holds only the children active right now.
		Constant.GameplayData.EnemiesRemainingName.Clear();
		foreach(Transform child in enemyContainer.transform)
		{
			if(child.gameObject.activeSelf)
			{
				Constant.GameplayData.EnemiesRemainingName.Add(child.gameObject.name);
				
			}
		}
	}

	public void deactivateEnemies()
	{
		foreach(Transform child in enemyContainer.transform)
		{
			// Matches by name, so enemies that share a name are kept or hidden together. The list
			// is cleared afterwards, so a second call without a new snapshot hides every child.
			if(!Constant.GameplayData.EnemiesRemainingName.Contains(child.gameObject.name))
			{
				child.gameObject.SetActive(false);
			}
		}
		Constant.GameplayData.EnemiesRemainingName.Clear();
	}
	
	public void changeGraphics()
	{
		GameObject[] concreteWalls = GameObject.FindGameObjectsWithTag("ConcreteWall");
		GameObject[] reflectingWalls = GameObject.FindGameObjectsWithTag("ReflectingWall");
		GameObject[] buttonWallDoor = GameObject.FindGameObjectsWithTag("ButtonWallDoor");
		
		foreach(GameObject wall in concreteWalls){
			tk2dSprite sprite = wall.GetComponent<tk2dSprite>();
			if(sprite)
				sprite.spriteId = Constant.ClassSpriteID.getConcreteBlockId();
		}
		foreach(GameObject wall in reflectingWalls){
			// Objects named StreetLight keep their sprite even though they carry the
			// ReflectingWall tag.
			if(!wall.name.Equals("StreetLight"))
			{
				tk2dSprite sprite = wall.GetComponent<tk2dSprite>();
				if(sprite)
					sprite.spriteId = Constant.ClassSpriteID.getReflectiveBlockId();
			}
		}
		
		foreach(GameObject _buttonWallDoor in buttonWallDoor){
			tk2dSprite sprite = _buttonWallDoor.GetComponent<tk2dSprite>();
			if(sprite)
				sprite.spriteId = _buttonWallDoor.name.Contains("left")?Constant.ClassSpriteID.getLeftDoorIds():Constant.ClassSpriteID.getRightDoorIds();
		}
	}
	
	public void setHummingMissileCount(){
		hummingMissileCount.text="x "+PreferenceManager.getHunterWeaponCount();
	}
}
