// Stand-in for the bought effects pack's camera shake: nothing is rendered here, so the shake prints.
using UnityEngine;

public class RFX4_CameraShake : MonoBehaviour
{
    public void PlayShake()
    {
        print(name + " shakes");
    }
}
