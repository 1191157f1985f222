/*
 * Stores an enemy's type label and health values behind getters and setters. Nothing validates
 * them, so current health may be set above the maximum or below zero, and each value is zero or
 * null until it is set.
 */
using UnityEngine;

public class EnemyBO : MonoBehaviour {

	public Constant.EnemyType	type;
	public LayerMask 	enemyLayer;
	
	private string 		enemyType;
	private int		enemyMaxHealth;
	private int 		enemyCurrentHealth;
	private int 		enemyDeltaHealth;
	private int 		enemyUnlockLevel;
	
	// Use this for initialization
	void OnEnable ()
	{	
	}
	
	public int getEnemyCurrentHealth() {
		return enemyCurrentHealth;
	}
	
	public void setEnemyCurrentHealth(int currHealth){
		enemyCurrentHealth = currHealth;
	}
	
	public string getEnemyType() {
		return enemyType;
	}
	
	public void setEnemyType(string eType) {
		enemyType = eType;
	}

	public int getEnemyMaxHealth() {
		return enemyMaxHealth;
	}
	
	public void setEnemyMaxHealth(int maxHealth) {
		enemyMaxHealth = maxHealth;
	}
}
