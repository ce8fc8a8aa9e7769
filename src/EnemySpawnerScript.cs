using UnityEngine;
using System.Collections;

public class EnemySpawnerScript : MonoBehaviour
{
    [System.Serializable]
    public class EnemyData
    {
        public GameObject[] Enemies;    //Enemy prefabs to spawn    
        public float Radius;    //Radius of the spawn
        public float delay = 2.0f;  //Delay spawn
    }
    public GameObject Player;
    private QuestManager QM ;
    
    /// <summary>
    /// Only entry 0 is read, so it must exist and hold at least one prefab or spawning throws.
    /// </summary>
    public EnemySpawnerScript.EnemyData[] enemyToSpawn = new EnemyData[1];
    void Start () {
        if (!Player) Player = GameObject.FindGameObjectWithTag("Player");    //Finding player
        QM = FindObjectOfType (typeof(QuestManager)) as QuestManager;
        // This runs until its first wait inside Start, so Player must already be set or found
        // here.
        StartCoroutine(spawnEnemy());   //Spawning the enemy
	}
	
	// Update is called once per frame
	void Update () {
        
    }

    //Spawning the enemy coroutine
    public IEnumerator spawnEnemy()
    {
        
            //Spawning 5 enemies 
            for (int i = 0; i < 5; i++)
            {

                //Randomly calculate the position 
                float x = Random.Range(-enemyToSpawn[0].Radius, enemyToSpawn[0].Radius);    //Getting the random position for x
                float z = Random.Range(-enemyToSpawn[0].Radius, enemyToSpawn[0].Radius);     //Getting the random position for z

                //raycast place
                Vector3 spawnPoint = DetectGround(Player.transform.position + new Vector3(x, 20f, z));
                 int r = Random.Range(0, enemyToSpawn[0].Enemies.Length); //Getting the random enemy to spawn
                // The point was fixed before this wait, so enemies land where the player was one
                // delay ago. Five spawns at 2 s take 10 s.
                yield return new WaitForSeconds(enemyToSpawn[0].delay); //Waiting to spawn the enemy
                                                                        //Spawn the enemy
                Instantiate(enemyToSpawn[0].Enemies[r], spawnPoint, enemyToSpawn[0].Enemies[r].transform.rotation);




            }
        }
   
    //Detecting the ground
    private Vector3 DetectGround(Vector3 position)
    {
        RaycastHit hit;
        if (Physics.Raycast(position, -Vector3.up, out hit, 1000))
            return hit.point;
        // With no ground within 1000 units, the enemy spawns in the air at the ray start.
        return position;
    }
}
