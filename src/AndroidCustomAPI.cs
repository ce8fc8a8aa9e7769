/*
 * Receives callbacks on a persistent GameObject and logs the ad type it is given, checking it
 * against the strings reward, Pay_success, raffle and skin.
 */
using System;
using UnityEngine;

public class AndroidCustomAPI : MonoBehaviour
{
    public static AndroidCustomAPI instance;
    private void Awake()
    {
        // Names the object after its type, AndroidCustomAPI, which is the same name
        // InitAndroidCustomAPI gives it.
        gameObject.name = GetType().ToString();
        UnityEngine.Object.DontDestroyOnLoad(this);
    }
    public void OnRewardCall(string adtype)     //广告播放完成回调
    {
        Debug.Log("pay_ AndroidCustomAPI.OnRewardCallback(), adtype is " + adtype);
        if (adtype.Equals("reward"))
        {
			
            Debug.Log("");
        }
        if (adtype.Equals("Pay_success"))
        {
			
            Debug.Log("");
        }
        if (adtype.Equals("raffle"))
        {
          
            Debug.Log("");
        }
        if (adtype.Equals("skin"))
        {
			
            Debug.Log("");
        }
    }
    public void OnTestCall(string str)
    {

    }
}
