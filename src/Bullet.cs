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
        // Moves forward a fixed 0.1 units per frame, so its speed depends on frame rate.
        transform.Translate(new Vector3(0, 0, 0.1f));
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
