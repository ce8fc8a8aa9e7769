using UnityEngine;

/// <summary>
/// The shop's start point, only looked up.
/// </summary>
public class gameStartPoint : MonoBehaviour
{
}

/// <summary>
/// An ally's health bar, only held.
/// </summary>
public class HealthBar1 : MonoBehaviour
{
}

/// <summary>
/// A fish's patrol, switched off when it is eaten.
/// </summary>
public class MyPatrollingAIScript : MonoBehaviour
{
}
