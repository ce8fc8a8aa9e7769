/*
 * Turns a health value lowered elsewhere into a one-time destruction and reports it to the
 * QuestManager found at Start. CheckHealth branches on the tag: a "Building" starts its animation
 * and sound, drops its collider and may count for quest 24 or 3. A "Vehicle" starts its
 * DestroyObjectC, stops its patrol scripts, shakes the main camera and may count as an objective.
 * Both paths add score and experience before CheckQuestProgress, so progress is judged on updated
 * counters.
 */
using UnityEngine;

public class VehicleHealth : MonoBehaviour
{
     
    [SerializeField]int maxHealth;
    public int Health;
    public int RewardPoints;
    public GameObject PointingTarget;

    private bool destroyed;
    
    private QuestManager QM;
    private AudioSource source;

    // Use this for initialization
    void Start ()
    {
        QM = FindObjectOfType(typeof(QuestManager)) as QuestManager;
        // The starting Health replaces any serialized maxHealth value.
        maxHealth = Health;
        // The building's collapse sound comes from the pointing target's AudioSource, so it is
        // skipped when either is missing.
        if (PointingTarget != null && PointingTarget.GetComponent<AudioSource>())
        {
            source = PointingTarget.GetComponent<AudioSource>();
        }
    }

    /// <summary>
    /// Runs the destruction once: the destroyed flag blocks further calls after health first drops
    /// to zero or below.
    /// </summary>
    public void CheckHealth()
    {
        if (Health <= 0 && !destroyed)
        {
            destroyed = true;
            //Vehicle destroyed animation
            if(gameObject.tag == "Building")
            {
                if (GetComponent<Animator>())
                {
                    GetComponent<Animator>().enabled = true;
                }
                if (GetComponent<Collider>())
                {
                    GetComponent<Collider>().enabled = false;
                }
                if (source)
                {
                    source.Play();
                }
                // Quest 24 counts every building; quest 3 counts one only while its pointing
                // target is still active, so a building whose marker is hidden adds nothing to
                // objectDestroyed.
                if (QM.currentQuest == 24 || (QM.currentQuest == 3 && PointingTarget != null && PointingTarget.activeSelf))
                {
                    QM.objectDestroyed++;

                    if (QM.currentQuest == 3)
                    {
                        // In quest 3 the first child of the quest level gets its
                        // CharacterController and FollowPlayer enabled.
                        QM.Quest[3].Level.transform.GetChild(0).GetComponent<CharacterController>().enabled = true;
                        QM.Quest[3].Level.transform.GetChild(0).GetComponent<FollowPlayer>().enabled = true;
                    }
                    else if (GetComponentInChildren<FollowPlayer>())
                    {
                        GetComponentInChildren<CharacterController>().enabled = true;
                        GetComponentInChildren<FollowPlayer>().enabled = true;
                        GetComponentInChildren<FollowPlayer>().gameObject.transform.SetParent(null);
                    }

                    if (PointingTarget != null)
                        Destroy(PointingTarget);
                }
                //Adding player experience

                QM.GainExp(50);

                QM.currentScore += RewardPoints;

                QM.CheckQuestProgress();
            }
            else if (gameObject.tag == "Vehicle")
            {
                if (GetComponent<DestroyObjectC>() != null)
                {
                    // Unity calls DestroyObjectC's Start only once the component is enabled, so
                    // this begins the vehicle's timed removal.
                    GetComponent<DestroyObjectC>().enabled = true;
                }
                if (GetComponent<MyPatrollingAIScript>())
                {
                    GetComponent<MyPatrollingAIScript>().enabled = false;
                }
                if (GetComponent<PatrollingAiC>())
                {
                    GetComponent<PatrollingAiC>().enabled = false;
                }

                if (QM.MainCam.GetComponent<RFX4_CameraShake>())
                {
                    QM.MainCam.GetComponent<RFX4_CameraShake>().PlayShake();
                }

                QM.currentScore += 100;

                // Boats are also broken apart through the Exploder singleton.
                if (name.Contains("Boat"))
                {
                    Exploder.Utils.ExploderSingleton.ExploderInstance.ExplodeObject(gameObject);
                }

                // A vehicle whose pointing target is active counts as an objective; the marker and
                // every AIsetC object beneath this vehicle are destroyed.
                if (PointingTarget != null && PointingTarget.activeSelf)
                {
                    QM.objectDestroyed++;
                    Destroy(PointingTarget);

                    if (GetComponentInChildren<AIsetC>() != null)
                    {
                        AIsetC[] aiSets = GetComponentsInChildren<AIsetC>();

                        for (int i = 0; i < aiSets.Length; i++)
                        {
                            Destroy(aiSets[i].gameObject);
                        }
                    }
                }
                else if (QM.currentQuest == 18 && name.Contains("Jet_Ski"))
                {
                    // Without an active marker, a jet ski still counts during quest 18.
                    QM.objectDestroyed++;
                }

                //Adding player experience
                QM.GainExp(Random.Range(50,120));

                QM.CheckQuestProgress();
            }
        }
    }
}
