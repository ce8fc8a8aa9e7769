/*
 * Locates the objects tagged "Player" and "Master" at start and caches the player's GamePlay,
 * ShowEnemyHealthC, PlayerMecanimAnimationC and AttackTriggerC components. It then calls
 * AssignOjects, whose body is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;


public class GameController : MonoBehaviour {

    GamePlay gamePlay;
    PlayerMecanimAnimationC playerAnim;
    AttackTriggerC Attack;
    AIfriendC AiFriend;
    HealthBar1 AllyHealthBar;
    ShowEnemyHealthC enemyHealth;

    public Transform Master;
    public GameObject Player,Ally,RunBtn,WalkBtn,EnemyHealthBar,EatBtn,DrinkBtn,PickBtn,DropBtn,EatBarPnl,MateHealth;
    public Image EatBar;
    public Button SpecialAtk,SpecialAtk2;
	// Use this for initialization
	void Start () {

        Player = GameObject.FindGameObjectWithTag("Player");
        Master = GameObject.FindGameObjectWithTag("Master").GetComponent<Transform>();
        gamePlay = Player.GetComponent<GamePlay>();
        enemyHealth = Player.GetComponent<ShowEnemyHealthC>();
        playerAnim = Player.GetComponent<PlayerMecanimAnimationC>();
        Attack = Player.GetComponent<AttackTriggerC>();
        AssignOjects();
	
	}

    void AssignOjects()
    {
    }
}
