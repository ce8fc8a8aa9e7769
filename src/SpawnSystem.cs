using UnityEngine;

/// <summary>
/// Holds the enemy spawners (its children): removes the enemies they spawned when the player
/// leaves the water, and brings a new wave once every spawner has stopped and no enemy is left.
/// </summary>
public class SpawnSystem : MonoBehaviour
{
    public static SpawnSystem ins;

    void Awake()
    {
        ins = this;
    }

    public void DestroyEnemies()
    {
        foreach (spawnEnemy spawner in GetComponentsInChildren<spawnEnemy>())
        {
            foreach (Transform enemy in spawner.GetComponentsInChildren<Transform>())
            {
                if (enemy != spawner.transform)
                {
                    Destroy(enemy.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// A new wave is a fresh copy of each spawner, which counts up to its limit again.
    /// </summary>
    public void CheckEnemiesLeft()
    {
        spawnEnemy[] spawners = GetComponentsInChildren<spawnEnemy>();
        foreach (spawnEnemy spawner in spawners)
        {
            if (!spawnEnemy.stopEnemy || spawner.transform.childCount > 0)
            {
                return;
            }
        }
        foreach (spawnEnemy spawner in spawners)
        {
            GameObject wave = Instantiate(spawner.gameObject, spawner.transform.position, spawner.transform.rotation);
            wave.name = spawner.name;
            wave.transform.parent = transform;
            Destroy(spawner.gameObject);
        }
    }
}
