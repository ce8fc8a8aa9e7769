using UnityEngine;

/// <summary>
/// Character status of the player and of the enemies: health, mana, attack bonus, level and
/// experience. A dead player fails the quest; a dead enemy counts as a kill and is removed.
/// </summary>
public class StatusC : MonoBehaviour
{
    public int health = 100;
    public int maxHealth = 100;
    public int mana = 100;
    public int maxMana = 100;
    public int addAtk;
    public int level = 1;
    public int exp;
    public int maxExp = 100;
    public bool dead;

    public void Heal(int hp, int mp)
    {
        health = Mathf.Min(health + hp, maxHealth);
        mana = Mathf.Min(mana + mp, maxMana);
    }

    /// <summary>
    /// Reaching maxExp raises the level and keeps what is left over.
    /// </summary>
    public void gainEXP(int gain)
    {
        exp += gain;
        if (exp >= maxExp)
        {
            exp -= maxExp;
            level++;
        }
    }

    public void Death()
    {
        if (dead)
        {
            return;
        }
        dead = true;
        QuestManager questManager = QuestManager.ins;
        if (System.Array.IndexOf(questManager.Player, gameObject) >= 0)
        {
            questManager.QuestFail();
        }
        else
        {
            questManager.enemyDead++;
            questManager.CheckQuestProgress();
            Destroy(gameObject);
        }
    }
}
