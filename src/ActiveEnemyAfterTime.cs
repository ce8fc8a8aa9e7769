/*
 * Activates enemies from the Enemy array on a timer, first after Activetime seconds and then every
 * Activetime seconds, either in array order or by random picks. One shared count tracks progress
 * in both modes.
 */
using UnityEngine;

public class ActiveEnemyAfterTime : MonoBehaviour {

    public float Activetime;
    public bool RandomEnemy;
    public GameObject[] Enemy;

    private int count = 0;





    void Start()
    {
        if (RandomEnemy)//wenn Random übergeben wird 
        {
            InvokeRepeating("RandomSpawn", Activetime, Activetime);
        }
        else 
        { 
            InvokeRepeating("Spawn",Activetime,Activetime); 
        }

    }

    void Spawn()
    {
        if (count < Enemy.Length)
        {
            if (Enemy[count] && !Enemy[count].activeSelf)
            {
                Enemy[count].SetActive(true);
            }
            count++;
        }
    }

    void RandomSpawn()//Methode wird benutzt wenn aktiven Enemies in einer Random Reihenfolge wollen 
    {
        // Random mode stops after three successful activations. A pick that lands on a null or
        // already active entry uses up the tick without counting.
        if (count < 3)
        {
            int index = Random.Range(0, Enemy.Length);

            if (Enemy[index] && !Enemy[index].activeSelf)
            {
                Enemy[index].SetActive(true);
                count++;
            }
            else
            {
                return;
            }
        }
    }

 }
