/*
 * Plays or stops the attached AudioSource according to the Music setting in PlayerPrefs, playing
 * only when it equals 1. Start stops the source and runs music_on as a coroutine; musiccc_on
 * repeats that check without waiting, and music_off stops only when the setting is 0.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class MusicPlayer : MonoBehaviour
{
    public bool is_stage_1_sound;
    public void Start()
    {
        audio.Stop();
        StartCoroutine(music_on());
    }

    public IEnumerator music_on()
    {
        if (is_stage_1_sound)
        {
            if (PlayerPrefs.GetInt("Music") == 1)
                audio.Play();
            else
                audio.Stop();
        }
        else
        {
            // Instances with is_stage_1_sound false (it defaults to true) wait 5.85 seconds before
            // applying the setting.
            yield return new WaitForSeconds(5.85f);
            if (PlayerPrefs.GetInt("Music") == 1)
                audio.Play();
            else
                audio.Stop();
        }
    }

    public void musiccc_on()
    {
        if (is_stage_1_sound)
        {
            if (PlayerPrefs.GetInt("Music") == 1)
                audio.Play();
            else
                audio.Stop();
        }
        else if (PlayerPrefs.GetInt("Music") == 1)
            audio.Play();
        else
            audio.Stop();
    }

    public void music_off()
    {
        if (PlayerPrefs.GetInt("Music") == 0)
            audio.Stop();
    }

    public MusicPlayer()
    {
        is_stage_1_sound = true;
    }
}
