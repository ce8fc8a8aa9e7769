/*
 * Drives a hammerhead shark Animator from the number keys 1 to 7 by setting bool parameters. The
 * turn, attack and die keys also start a timed coroutine that later resets the flags, returning
 * the shark to swimming or, after dying, to idle2. GetKey is true on every frame a key is held, so
 * these coroutines are started again each frame while the key stays down.
 */
using UnityEngine;
using System.Collections;

public class Hammerhead : MonoBehaviour
{
    private Animator hammerhead;
    private IEnumerator coroutine;


    void Start()
    //Start hammerhead
    {
        hammerhead = GetComponent<Animator>();
    }

    void Update()
    // control of all hammerhead actions
    {

        // Keys are checked in order from 1 to 7 each frame, so when several are held the later
        // blocks overwrite flags set by earlier ones.
        if (Input.GetKey(KeyCode.Alpha1))  // idle
        {
            hammerhead.SetBool("idle", true);
            hammerhead.SetBool("swim", false);

        }
        if (Input.GetKey(KeyCode.Alpha2))
        {
                hammerhead.SetBool("swim", true);
                hammerhead.SetBool("idle", false);
                hammerhead.SetBool("turnright", false);
                hammerhead.SetBool("turnleft", false);
                hammerhead.SetBool("swimfast", false);

        }
        if (Input.GetKey(KeyCode.Alpha3))
        {
                hammerhead.SetBool("turnright", true);
                hammerhead.SetBool("swim", false);
                hammerhead.SetBool("swimfast", false);
                // The coroutine is started by name, so the string must match the method. After 1.4
                // seconds it clears both turn flags and attack and sets swim.
                StartCoroutine("swim");
                swim();

        }
        if (Input.GetKey(KeyCode.Alpha4))
        {
   
                hammerhead.SetBool("turnleft", true);
                hammerhead.SetBool("swim", false);
                hammerhead.SetBool("swimfast", false);
                StartCoroutine("swim");
                swim();

        }

        if (Input.GetKey(KeyCode.Alpha5))
        {
            hammerhead.SetBool("swimfast", true);
            hammerhead.SetBool("swim", false);
            hammerhead.SetBool("turnright", false);
            hammerhead.SetBool("turnleft", false);

        }
        if (Input.GetKey(KeyCode.Alpha6))
        {

                hammerhead.SetBool("attack", true);
                hammerhead.SetBool("swim", false);
                hammerhead.SetBool("swimfast", false);
                // After 1.2 seconds the swimfast coroutine ends the attack and sets swim again.
                StartCoroutine("swimfast");
                swimfast();
        }
        if (Input.GetKey(KeyCode.Alpha7))
        {

                hammerhead.SetBool("die", true);
                hammerhead.SetBool("swim", false);
                hammerhead.SetBool("idle", false);
                // After 2.1 seconds the die coroutine clears die and idle and sets idle2.
                StartCoroutine("die");
                die();

        }

    }

    IEnumerator swim()
    {

        yield return new WaitForSeconds(1.4f);
        hammerhead.SetBool("turnright", false);
        hammerhead.SetBool("turnleft", false);
        hammerhead.SetBool("swimfast", false);
        hammerhead.SetBool("swim", true);
        hammerhead.SetBool("attack", false);

    }

    IEnumerator swimfast()
    {
        yield return new WaitForSeconds(1.2f);
        hammerhead.SetBool("attack", false);
        hammerhead.SetBool("turnright", false);
        hammerhead.SetBool("turnleft", false);
        hammerhead.SetBool("swim", true);
        hammerhead.SetBool("swimfast", false);

    }

    IEnumerator die()
    {
        yield return new WaitForSeconds(2.1f);
        hammerhead.SetBool("idle2", true);
        hammerhead.SetBool("die", false);
        hammerhead.SetBool("idle", false);


    }


}
