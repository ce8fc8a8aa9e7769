/*
 * Toggle button for the rating windows: a click flips RateUsManager's visibility, and the label is
 * refreshed every frame to match the current state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE
{
    public class ButtonShowRatingWindows : MonoBehaviour
    {

        public Text text;

        // Update is called once per frame
        void Update()
        {
            SetText();
        }

        public void OnClicked()
        {
            // Passing the negated current visibility makes each click toggle.
            RateUsManager.ShowRateUs(!RateUsManager.RateUsIsVisible());
        }

        void SetText()
        {
            if (RateUsManager.RateUsIsVisible())
            {
                text.text = "Hide Rating Windows";
            }
            else
            {
                text.text = "Show Rating Windows";
            }

        }


    }

}
