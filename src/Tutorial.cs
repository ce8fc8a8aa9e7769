/*
 * Runs a step-by-step tutorial: Start hides every button in ins, moves the first Player to the
 * first quest level and starts step 0. Each step shows its button and hand, types its info text
 * letter by letter, then shows the Next button. Next advances the shared counter x. After the last
 * step, or on SkipTutorial, it stores the Tutorial flag in PlayerPrefs and loads the Loading
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

[Serializable]
public class BtnsInfo
{
    public GameObject Obj;
    public GameObject animatedHand;
    public string info;
}
public class Tutorial : MonoBehaviour {

    public BtnsInfo[] ins = new BtnsInfo[5];
    public GameObject DialoguesPnl;
    public Text DialogueBox;
    public string[] dialogue;
    public GameObject InfoPnl;
    public GameObject Nextbtn;
    public Text Discription;
    int x = 0;
	
	void Start () {
        QuestManager.ins.pauseBtn.gameObject.SetActive(false);
        
        foreach (BtnsInfo button in ins)
        {
            button.Obj.SetActive(false);
        }
        QuestManager.ins.Player[0].SetActive(true);
        QuestManager.ins.Player[0].transform.position = QuestManager.ins.Quest[0].Level.transform.position;
        StartCoroutine(TutInfo(0));
    }

    IEnumerator TutInfo(int a)
    {
        // From step 1 on, hide the previous step's hand and panel before showing the new one.
        if(a > 0)
        {
            ins[a - 1].animatedHand.SetActive(false);
            InfoPnl.SetActive(false);
        }
       
        ins[a].Obj.SetActive(true);
        ins[a].animatedHand.SetActive(true);
        InfoPnl.SetActive(true);
        Discription.text = string.Empty;
        string fullText = ins[a].info;
        for (int i = 0; i < fullText.Length; i++)
        {
            char letter = fullText[i];
            Discription.text += letter;
            // WaitForSeconds uses scaled time, so typing stalls while Time.timeScale is zero.
            yield return new WaitForSeconds(0.0002f);
        }
        Nextbtn.SetActive(true);
    }

    public void Next()
    {
        x++;
        Nextbtn.SetActive(false);
        if (x >= ins.Length)
        {
            this.gameObject.SetActive(false);
            ins[ins.Length - 1].animatedHand.SetActive(false);
            Time.timeScale = 1;
            PlayerPrefs.SetInt("Tutorial",1);
            SceneManager.LoadScene("Loading");
         
        }
        else
        {
            StartCoroutine(TutInfo(x));
        }
    }

    public void SkipTutorial()
    {
        PlayerPrefs.SetInt("Tutorial", 1);
        SceneManager.LoadScene("Loading");
    }
}
