using UnityEngine;
using UnityEngine.UI;

public class FoodScript : MonoBehaviour {

    public Animation Eat;
	// Use this for initialization
	void Start () {

        Eat = GetComponent<Animation>();
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when no quest was ever saved, so the clip also plays on a fresh
    /// save.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && PlayerPrefs.GetInt("currentQuest") == 0)
        {
            Eat.Play("Kang|IdleB");
        }
    }
}
