/*
 * Component exposing three playerSetting entries, the layout the shop uses.
 */
using UnityEngine;



   public class InAppPlyersData : MonoBehaviour
    {
    public playerSetting[] playerData = new playerSetting[3];



}
