/*
 * Click handler that shows the full-screen Java activity through AndroidModel.AdNopLinker.
 */
using UnityEngine;
namespace TalroDor
{
    public class OpenMoreGames : MonoBehaviour
    {
        public void OnClicked()
        {
            AndroidModel.AdNopLinker("http://moregames.example/");
        }
    }
}
