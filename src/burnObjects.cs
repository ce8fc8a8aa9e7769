using UnityEngine;

public class burnObjects : MonoBehaviour
{
    public GameObject firePrefab;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "CanBurn")
        {
            Instantiate(firePrefab, other.transform.position, firePrefab.transform.rotation);
            // Clearing isTrigger keeps the same object from starting fire twice through this
            // trigger.
            other.isTrigger = false;
        }


    }
}
