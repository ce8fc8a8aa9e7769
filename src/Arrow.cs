using UnityEngine;

public class Arrow : MonoBehaviour {
    public int counter;
    private QuestManager questManager;
    private bool temp;
    // Use this for initialization
    void Start () {
        // Takes the first QuestManager found in the scene, or null if there is none.
        questManager = FindObjectOfType(typeof(QuestManager)) as QuestManager;
        counter = 0;
    }
	
	// Update is called once per frame
	void Update () {
	}
}
