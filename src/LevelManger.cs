using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level selection, kept across scenes: the level buttons start a level (level 1 until one is
/// picked), and a completed level's stars are recorded.
/// </summary>
public class LevelManger : MonoBehaviour
{
    public static LevelManger ins;

    void Awake()
    {
        if (ins == null)
        {
            ins = this;
            DontDestroyOnLoad(gameObject);
            if (!PlayerPrefs.HasKey("CurrentLevel"))
            {
                PlayerPrefs.SetInt("CurrentLevel", 1);
            }
        }
        else if (ins != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Level is 1-based, as QuestManager reads "CurrentLevel".
    /// </summary>
    public void LoadLevel(int level)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        SceneManager.LoadScene("Loading");
    }

    public void LevelCompleted(int stars, int level)
    {
        PlayerPrefs.SetInt("Stars" + level, stars);
    }
}
