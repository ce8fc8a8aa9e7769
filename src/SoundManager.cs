/*
 * Plays an impact sound picked by a substring of the hit object's name, through the AudioSource on
 * this same object. Start publishes the instance in the static ins field, so callers reach
 * PlaySound through SoundManager.ins only after Start has run. The name tests run in a fixed order
 * and the first matching group wins; its clip plays once with PlayOneShot, and only if it is
 * assigned.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioClip MetalSound;
    public AudioClip WoodSound;
    public AudioClip GrassSound;
    public AudioClip TreeSound;
    public AudioClip BuildingHitSound;
    public AudioClip CarHitSound;

    AudioSource AS;
    public bool IsPlaying;

    public static SoundManager ins;

    // Use this for initialization
    void Start () {
        ins = this;
        AS = GetComponent<AudioSource>();
    }

    public void PlaySound(string name)
    {
        if (AS)
        {
            // Matching is case-sensitive, so "table" or "Cube" must appear with that exact casing;
            // a name such as "BoatDeck" is caught here as wood before the metal test is reached.
            if(name.Contains("Boat") || name.Contains("Chair") || name.Contains("Parasol") || name.Contains("firewood") || name.Contains("table") || name.Contains("welcome") || name.Contains("Cube"))
            {
                if (WoodSound)
                {
                    AS.PlayOneShot(WoodSound);

                }
            }
            else if(name.Contains("Deck") || name.Contains("LetterBox") || name.Contains("BeverageMachine") || name.Contains("Crate") || name.Contains("StreetLight"))
            {
                if (MetalSound)
                {
                    AS.PlayOneShot(MetalSound);
                }
            }
            else if(name.Contains("bush") || name.Contains("Maple") || name.Contains("flowerbed"))
            {
                if (GrassSound)
                {
                    AS.PlayOneShot(GrassSound);
                }
            }
            else if(name.Contains("tree"))
            {
                if (TreeSound)
                {
                    AS.PlayOneShot(TreeSound);
                }
            }
            else if(name.Contains("Building"))
            {
                if (BuildingHitSound)
                {
                    AS.PlayOneShot(BuildingHitSound);
                }
            }
           else if (name.Contains("Vehicle"))
            {
                if (CarHitSound)
                {
                    AS.PlayOneShot(CarHitSound);
                }
            }
        }
    }
}
