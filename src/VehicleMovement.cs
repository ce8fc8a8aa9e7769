/*
 * Moves the object along wayPoints at speed units per second. Start snaps it to the first point,
 * and Update steps it toward wayPoints[step]. Within 0.2 units, SetNewDestination advances step
 * and faces the next point. Movement ends after the last point.
 */
using UnityEngine;

public class VehicleMovement : MonoBehaviour
{
    public Transform[] wayPoints;
    public float speed = 4f;
    bool begin;
    int step;
    bool temp = false;
    Rigidbody rb;

    void Start()
    {

        if (wayPoints.Length > 0)
        {
            transform.position = wayPoints[0].position;
            step = 1;
            begin = true;

            if (step < wayPoints.Length)
                print(wayPoints[step].name);
        }

        if (GetComponent<Rigidbody>())
        {
            rb = GetComponent<Rigidbody>();
        }
    }

    void Update()
    {
        if (begin)
        {
            if (step < wayPoints.Length)
            {
                transform.position = Vector3.MoveTowards(transform.position, wayPoints[step].position, speed * Time.deltaTime);
            }
        }

        if (step < wayPoints.Length && Vector3.Distance(transform.position, wayPoints[step].position) < 0.2f && !temp)
        {
            temp = true;
            SetNewDestination();
        }
    }

    void SetNewDestination()
    {
        step++;
        // Past the last point, Update stops moving; with 3 points, step goes 1, 2, 3 and halts.
        if (step == wayPoints.Length)
        {
            begin = false;
        }
        else
        {
            transform.LookAt(wayPoints[step]);
        }

        print("function");
        temp = false;
    }
}
