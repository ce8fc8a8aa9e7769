/*
 * Returning false for every point makes UI raycasts skip this graphic, and each queried screen
 * point is logged.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
    public class GraphicIgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter
    {
        public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            print("screenPoint = " + screenPoint);
            return false;
        }
    }
}
