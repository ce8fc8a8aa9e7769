// Stand-in for the bought combat and AI kit: components that the scripts only look up, switch or set.
using UnityEngine;

public class AttackTriggerC : MonoBehaviour { }
public class AIfriendC : MonoBehaviour { }
public class ShowEnemyHealthC : MonoBehaviour { }
public class PlayerMecanimAnimationC : MonoBehaviour { }
public class CharacterMotorC : MonoBehaviour { }

public class AIsetC : MonoBehaviour
{
    public Transform followTarget;
}

public class PatrollingAiC : MonoBehaviour
{
    public float moveDuration;
    public float runSpeed;
    public GameObject Target;
}

public class GlobalConditionC : MonoBehaviour
{
    public static bool freezeAll;
}
