using UnityEngine;

/// <summary>
/// Sits on "soundManager". Game reaches these by SendMessage; each plays or stops its own source.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource aWhistle;
    public AudioSource aChanting;
    public AudioSource aManinMenu;
    public AudioSource afail;

    public void aWhistlePlay()
    {
        aWhistle.Play();
    }

    public void aChantingPlay2()
    {
        aChanting.Play();
    }

    public void audioChantingStop()
    {
        aChanting.Stop();
    }

    public void aManinMenuPlay()
    {
        aManinMenu.Play();
    }

    public void afailPlay()
    {
        afail.Play();
    }
}
