/*
 * Crossfades between a normal and a boss theme. Each public call stops any running FadeSound
 * before starting a new one, so only one fade writes the volumes at a time. The fade starts the
 * target track, moves both volumes by 0.05 every 0.02 seconds for about twenty steps, then stops
 * the track that faded out.
 */
using UnityEngine;
using System.Collections;

public class ThemeSongManager : MonoBehaviour {
    public AudioSource theme;
    public AudioSource bossTheme;

    public void FadeToBoss()
    {
        // Stopping by name works only because the routine is also started by name.
        StopCoroutine("FadeSound");
        StartCoroutine("FadeSound",true);
    }

    public void FadeToNormal()
    {
        StopCoroutine("FadeSound");
        StartCoroutine("FadeSound", false);
    }

    IEnumerator FadeSound(bool toBoss)
    {
        if (toBoss)
        {
            bossTheme.Play();
        }
        else
        {
            theme.Play();
        }

        float progress = 0;

        // Interpolate
        while( progress < 1.0f )
        {
            progress += 0.05f;
            bossTheme.volume = (toBoss) ? progress : 1.0f-progress;
            theme.volume = (toBoss) ? 1.0f - progress : progress;
            yield return new WaitForSeconds(0.02f);
        }

        if (toBoss)
        {
            theme.Stop();
        }
        else
        {
            bossTheme.Stop();
        }
    }
}
