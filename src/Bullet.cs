using UnityEngine;

public class Bullet : MonoBehaviour
{
    bool shoot;
    void Start()
    {
        // Each bullet is destroyed after 10 seconds even if it hits nothing.
        Destroy(gameObject, 10f);
    }
    // Update is called once per frame
    void Update()
    {
        // Moves forward 5 units per second, whatever the frame rate.
        transform.Translate(new Vector3(0, 0, 5f) * Time.deltaTime);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Cube")
        {
            Destroy(other.gameObject);
            Destroy(gameObject);
        }
    }
}
