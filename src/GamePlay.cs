/*
 * Handles player-side gameplay events and reports them to QuestManager. Each frame it compares the
 * player's height with 17.5 to switch between the underwater and above-water effects, asking
 * SpawnSystem to destroy or recheck enemies as it does. Trigger contacts with checkpoints, fish,
 * friends (quest 6) and dolphins (quest 12) raise QuestManager counters and call
 * CheckQuestProgress. Timed feedback comes from two ObjectOnOff coroutines that show objects for a
 * while and then hide them. The eating variant also swaps cameras, hides the UI, and awards an eat
 * count and experience.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class GamePlay : MonoBehaviour {
    public AnimationClip AttackAnim;
    GameObject Player;
    public GameObject OtherCam;

    public Transform PopUpsPrefab, BloodEffect;
    public GameObject HitParticles;

    public Transform FoodInMouth;

    /// <summary>
    /// Assigned in Start, so code that reads it before then gets whatever was last stored.
    /// </summary>
    public static GamePlay ins;
    GameObject UnderWaterEffect;
    public GameObject OutWaterEffect;
    QuestManager questManager;
    // Use this for initialization
    void Start()
    {
        // Reads QuestManager.ins here, so that instance must already be set when this Start runs.
        questManager = QuestManager.ins;
        ins = this;
        Time.timeScale = 1;
        if (!Player)
            Player = GetComponentInParent<AttackTriggerC>().gameObject;

        if (!UnderWaterEffect)
        {
            // The underwater effect is the main camera's first child, so the child order under
            // that camera matters.
            UnderWaterEffect = questManager.MainCam.transform.GetChild(0).gameObject;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (UnderWaterEffect && Player)
        {
            // The activeSelf checks make each switch, and its SpawnSystem call, happen once per
            // crossing. For example, at y = 18 with the effect active, it is turned off; on the
            // next frame it is already inactive, so nothing runs again.
            if (Player.transform.position.y > 17.5f)
            {
                if (UnderWaterEffect.activeSelf)
                {
                    UnderWaterEffect.SetActive(false);
                    OutWaterEffect.SetActive(true);
                    SpawnSystem.ins.DestroyEnemies();
                }
            }
            else
                if (!UnderWaterEffect.activeSelf)
                {
                    if (Player.transform.position.y <= 17.5f)
                    {
                        UnderWaterEffect.SetActive(true);
                        OutWaterEffect.SetActive(false);
                        SpawnSystem.ins.CheckEnemiesLeft();
                    }
                }

        }
    }

    void OnTriggerEnter(Collider other)
    {
        // A checkpoint counts only while the revive and reset-time panels are hidden and the quest
        // has not failed.
        if (other.tag == "CheckPoint" && !questManager.RevivePanel.activeSelf && !questManager.ResetTimePnl.activeSelf && !questManager.Failed)
        {
            print(other.name);
            // Turning off the collider stops the same checkpoint from counting again while it
            // stays visible.
            other.enabled = false;
            if(other.GetComponentInChildren<MapMarker>())
                other.GetComponentInChildren<MapMarker>().hide();

            questManager.checkPoints++;
            // In quests 15 and 23 the checkpoint is hidden for 4 seconds and then shown again with
            // its collider on; in other quests it stays deactivated.
            if (questManager.currentQuest == 15 || questManager.currentQuest == 23)
            {
                StartCoroutine(ObjectOnOff(HitParticles, other.gameObject, 4));
            }
            else
            {
                StartCoroutine(ObjectOnOff(HitParticles));
                other.gameObject.SetActive(false);

            }
            questManager.CheckQuestProgress();

        }
        if (other.tag == "Fish" && questManager.currentQuest != 15 && questManager.currentQuest != 23 && !questManager.TutorialPnl.activeSelf)
        {
            Player.GetComponent<Animator>().Play("Eat");
            // Disabling its AI, motor and controller stops the fish moving. It is then shrunk to
            // 0.1 scale and parented to FoodInMouth so it stays at the mouth.
            other.GetComponent<MyPatrollingAIScript>().enabled = false;
            other.GetComponent<CharacterMotorC>().enabled = false;
            other.GetComponent<CharacterController>().enabled = false;
            other.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            other.transform.position = FoodInMouth.transform.position;
            other.transform.rotation = FoodInMouth.transform.rotation;
            other.transform.parent = FoodInMouth.transform;
            // The eating sequence, including eatCount and experience, runs only when BloodEffect
            // is assigned.
            if(BloodEffect)
                StartCoroutine(ObjectOnOff(BloodEffect.gameObject, 3.5f, true));
            // Destroyed after 3.5 seconds, the same time the eating coroutine keeps the blood
            // effect shown.
            Destroy(other.gameObject, 3.5f);
        }
        if (questManager.currentQuest == 6)
        {
            if (other.tag == "Friend")
            {
                if(other.GetComponentInChildren<MapMarker>())
                    other.GetComponentInChildren<MapMarker>().hide();
                // The FollowPlayer component's enabled flag marks a recruited friend, so each
                // friend raises checkPoints only once.
                if (!other.GetComponent<FollowPlayer>().enabled)
                {
                    questManager.checkPoints++;
                    other.GetComponent<FollowPlayer>().enabled = true;
                    questManager.CheckQuestProgress();
                    StartCoroutine(ObjectOnOff(HitParticles));
                }
            }
        }

        if (questManager.currentQuest == 12)
        {
            // Only dolphins whose patrol is still off count. Enabling the patrol with a 25
            // duration and a run speed of 5 marks them as counted, and their Target is hidden.
            if (other.name.Contains("Dolphin") && !other.GetComponent<PatrollingAiC>().enabled)
            {
                if (other.GetComponentInChildren<MapMarker>())
                    other.GetComponentInChildren<MapMarker>().hide();

                questManager.checkPoints++;
                other.GetComponent<PatrollingAiC>().moveDuration = 25f;
                other.GetComponent<PatrollingAiC>().runSpeed = 5;
                other.GetComponent<PatrollingAiC>().enabled = true;
                other.GetComponent<PatrollingAiC>().Target.SetActive(false);
                StartCoroutine(ObjectOnOff(HitParticles));
                questManager.CheckQuestProgress();
            }
        }
    }

    /// <summary>
    /// Shows Obj for sec seconds, hides it, waits a further 0.5 seconds and rechecks enemies. When
    /// eating, the main camera, canvas and map stay off for that whole time: 3.5 + 0.5 = 4 seconds
    /// for a fish.
    /// </summary>
    IEnumerator ObjectOnOff(GameObject Obj, float sec = 1, bool eating = false)
    {
        if (eating)
        {
            questManager.MainCanvas.SetActive(false);
            questManager.mapPnl.SetActive(false);
            questManager.MainCam.SetActive(false);
            OtherCam.SetActive(true);
        }
        Obj.SetActive(true);
        yield return new WaitForSeconds(sec);
        Obj.SetActive(false);
        yield return new WaitForSeconds(.5f);
        SpawnSystem.ins.CheckEnemiesLeft();
        if (eating)
        {
            questManager.MainCam.SetActive(true);
            OtherCam.SetActive(false);
            questManager.MainCanvas.SetActive(true);
            questManager.mapPnl.SetActive(true);
            questManager.eatCount++;
            questManager.GainExp(Random.Range(25, 50));
            questManager.CheckQuestProgress();
        }
    }

    /// <summary>
    /// Hides Obj2 while Obj1 is shown, then reverses both after sec seconds and re-enables Obj2's
    /// collider if it has one.
    /// </summary>
    IEnumerator ObjectOnOff(GameObject Obj1, GameObject Obj2, float sec = 4)
    {
        Obj1.SetActive(true);
        Obj2.SetActive(false);
        yield return new WaitForSeconds(sec);
        Obj1.SetActive(false);
        Obj2.SetActive(true);
        if (Obj2.GetComponent<Collider>())
            Obj2.GetComponent<Collider>().enabled = true;
    }

    void OnTriggerStay(Collider other)
    {

    }
    void OnTriggerExit(Collider other)
    {

    }

    IEnumerator waitForCam()
    {
        yield return new WaitForSeconds(1.5f);
    }
}
