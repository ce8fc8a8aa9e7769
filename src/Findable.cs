using UnityEngine;

public class Findable : MonoBehaviour {

	bool Temp;
	QuestManager questManager;
	void Start () {
		// This is looked up once and stays null if no QuestManager exists.
		questManager = FindObjectOfType (typeof(QuestManager)) as QuestManager;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
