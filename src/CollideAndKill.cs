/*
 * Reacts when a collider tagged TargetTag enters this trigger. It shows an optional hit effect and
 * then either counts a quest checkpoint or pulls the target toward this object and kills it
 * through its StatusC. With DestroyMe set, the object fires once and removes itself a second
 * later. Without it, the trigger can fire again and again, and each time it shows the effect for
 * two seconds before the optional kill.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using TeamUtility.IO;

public class CollideAndKill : MonoBehaviour
{
    public string TargetTag;
    public bool DoKill;
    public GameObject HitEffect;
    public bool DestroyMe;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.tag == TargetTag)
        {
            if (DestroyMe)
            {
                // Turning off the collider first stops further trigger entries during the one
                // second before Destroy runs.
                GetComponent<Collider>().enabled = false;
                if (HitEffect)
                {
                    HitEffect.SetActive(true);
                }
                // On quest index 19 the contact counts as a checkpoint and feeds QuestManager's
                // progress check instead of killing the target.
                if (QuestManager.ins.currentQuest == 19)
                {
                    QuestManager.ins.checkPoints++; QuestManager.ins.CheckQuestProgress();
                }
                else
                {
                    // The direction points from the target toward this object. Move scaled by
                    // deltaTime shifts it only one frame's worth of 12 units per second.
                    Vector3 dir = (transform.position - other.transform.position).normalized;
                    other.GetComponent<CharacterController>().Move(dir * 12 * Time.deltaTime);
                    print("Knocked");

                    other.GetComponent<StatusC>().Death();
                }
                Destroy(gameObject, 1f);
            }
            else
            {
                if (HitEffect)
                {
                    HitEffect.SetActive(true);
                    // Because OnTriggerEnter returns IEnumerator, Unity runs it as a coroutine, so
                    // the kill below waits until the effect has shown for two seconds.
                    yield return new WaitForSeconds(2f);
                    HitEffect.SetActive(false);
                }
                if (DoKill)
                {
                    Vector3 dir = (transform.position - other.transform.position).normalized;
                    other.GetComponent<CharacterController>().Move(dir * 12 * Time.deltaTime);
                    print("Knocked");

                    other.GetComponent<StatusC>().Death();
                }
            }
        }
    }
}
