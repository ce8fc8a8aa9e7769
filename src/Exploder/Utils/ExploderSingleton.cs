/*
 * Publishes this GameObject's ExploderObject through a static field, set during Awake.
 */
using UnityEngine;

namespace Exploder.Utils
{
    public class ExploderSingleton : MonoBehaviour
    {
        public static ExploderObject ExploderInstance;

        void Awake()
        {
            ExploderInstance = gameObject.GetComponent<ExploderObject>();
        }
    }
}
