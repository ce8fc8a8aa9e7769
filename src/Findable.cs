using UnityEngine;

public class Findable : MonoBehaviour {

	bool Temp;
	QuestManager Quest ;
	void Start () {
		// This is looked up once and stays null if no QuestManager exists.
		Quest = FindObjectOfType (typeof(QuestManager)) as QuestManager;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
