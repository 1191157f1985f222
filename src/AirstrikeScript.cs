/*
 * Fires airstrike missiles from a pool. Start must create the pool before launchStrike runs. Each
 * launchStrike spawns one missile at the gangster's "FirePosition" child and sends it, as a real
 * missile, at enemy.
 */
using UnityEngine;

public class AirstrikeScript : MonoBehaviour {
    
    private const int MAX_STRIKE_COUNT = 8;
    
    private Vector3[] bombSpawnPos = {
        new Vector3(0, 650, -10),
        new Vector3(700, 650, -10),
        new Vector3(0, -150, -10),
        new Vector3(700,-150, -10),
    };
    
    private int RANDOM_STRIKE_COUNT;
    private GameObject[] EnemyTanks;
    private GameObject PlayerTank;
    
    [SerializeField]
    private AirstrikeMissileScript MissilePrefab;
    // Use this for initialization
    void Start () {
        MissilePrefab.CreatePool();
    }
    
    public void launchStrike(GameObject enemy, GameObject gangster){
    
        Debug.Log("Air strike launched");
        Vector3 spawnPos = gangster.transform.FindChild("FirePosition").position;
        AirstrikeMissileScript missile = ObjectPool.Spawn(MissilePrefab, spawnPos);
        missile.launchMissile(enemy, false);
    }
}
