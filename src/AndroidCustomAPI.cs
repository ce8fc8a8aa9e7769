using System;
using UnityEngine;

public class AndroidCustomAPI : MonoBehaviour
{
    public static AndroidCustomAPI instance;
    private void Awake()
    {
        // Java reaches this object by GameObject name, so the name is forced to the class name.
        base.gameObject.name = base.GetType().ToString();
        UnityEngine.Object.DontDestroyOnLoad(this);
    }
    /// <summary>
    /// Matches are exact and case-sensitive; a null adtype throws at the first Equals.
    /// </summary>
    public void OnRewardCall(string adtype)     //广告播放完成回调
    {
        Debug.Log("pay_ AndroidCustomAPI.OnRewardCallback(), adtype is " + adtype);
        bool flag = adtype.Equals("reward");
        if (flag)
        {
			
            Debug.Log("");
        }
        flag = adtype.Equals("Pay_success");
        if (flag)
        {
			
            Debug.Log("");
        }
        flag = adtype.Equals("raffle");
        if (flag)
        {
          
            Debug.Log("");
        }
        flag = adtype.Equals("skin");
        if (flag)
        {
			
            Debug.Log("");
        }
    }
    public void OnTestCall(string str)
    {

    }
}
