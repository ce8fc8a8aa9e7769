// Stand-in for the bought map asset: the map's markers and its canvas controller.
using UnityEngine;

public class MapMarker : MonoBehaviour
{
    public void hide()
    {
        gameObject.SetActive(false);
    }
}

public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}
