/*
 * Exposes the scene's rate-us window through static calls: Awake stores this component in a shared
 * static field, and each call goes through it to show, hide or read the window's active state, or
 * to open the rate link or a mailto address. An instance must have run Awake before any call.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
    /// <summary>
    /// The rate-us window of the scene, shown and hidden through the static calls of its buttons.
    /// </summary>
    public class RateUsManager : MonoBehaviour
    {
        public GameObject RateUsWindow;
        public string RateUsURL;
        public string Email;

        static RateUsManager instance;

        void Awake()
        {
            instance = this;
        }

        public static void ShowRateUs(bool show)
        {
            instance.RateUsWindow.SetActive(show);
        }

        public static bool RateUsIsVisible()
        {
            return instance.RateUsWindow.activeSelf;
        }

        public static void HideRateUsWindows()
        {
            ShowRateUs(false);
        }

        public static void OpenRateUsURL()
        {
            Application.OpenURL(instance.RateUsURL);
        }

        public static void SendEmail()
        {
            Application.OpenURL("mailto:" + instance.Email);
        }
    }
}
