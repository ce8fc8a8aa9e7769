// Stand-in for the bought mesh exploder: no mesh is shattered here, the object only leaves the scene.
using UnityEngine;

namespace Exploder
{
    public class ExploderObject : MonoBehaviour
    {
        public void ExplodeObject(GameObject obj)
        {
            print(obj.name + " explodes");
            Destroy(obj);
        }
    }
}
