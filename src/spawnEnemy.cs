using UnityEngine;

public class spawnEnemy : MonoBehaviour {

    public GameObject[] enemy;                                          // Array of enemy prefabs.
    public Transform[] spawnPoints;                                     // Array of spawn points.
    /// <summary>
    /// Static, so every spawner shares one stop flag: when any spawner reaches its limit, all of
    /// them stop.
    /// </summary>
    public static bool stopEnemy;

    public float spawnTime = 15f;                                       // How long between each spawn.
    public int SpawnLimit;

    private QuestManager questManager;
    private int count;

    // Use this for initialization
    void Start()
    {
        questManager = FindObjectOfType(typeof(QuestManager)) as QuestManager;
        stopEnemy = false;
        // Start calling the Spawn function repeatedly after a delay .
        InvokeRepeating("Spawn", spawnTime, spawnTime);
    }

    void Spawn()
    {
        // Both indices are picked before the stop check, so the random sequence advances even when
        // nothing spawns.
        int spawnPointIndex = Random.Range(0, spawnPoints.Length);                   // Choose a random location for spawning.
        int index = Random.Range(0, enemy.Length);                                   // Choose a random enemy to spawn

        if (!stopEnemy)
        {
            GameObject clone = Instantiate(enemy[index], spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
            clone.transform.parent = transform;
            count++;
            // During quests 20 and 21, insect enemies get their child capsule collider enabled.
            if (questManager.currentQuest == 20 || questManager.currentQuest == 21)
            {
                if(clone.tag == "insect")
                {
                    clone.GetComponentInChildren<CapsuleCollider>().enabled = true;
                }
            }
            // Uses equality, so a SpawnLimit of zero or less never matches and spawning continues
            // indefinitely.
            if (count == SpawnLimit)
            {
                stopEnemy = true;
            }
        }
        else return;
    }
}
