/*
 * Owns one AudioSource per entry in sounds and plays them by name for gameplay and menus. Awake
 * creates and configures the sources, scaling each base volume by a saved PlayerPrefs percentage
 * chosen by the entry's tag, and Start then begins the looping track for the active scene. The
 * volume setters write the same PlayerPrefs keys and rescale the live sources, so a setting
 * survives restarts. Every lookup is a linear Array.Find on the entry name, and the name must be
 * present in sounds, because a miss returns null and the next access throws.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Filled in the inspector. Each entry's source is created at runtime in Awake, so the list
    /// must be complete before the object wakes.
    /// </summary>
    public Sound[] sounds;

    /// <summary>
    /// Selects the footstep PlayWalkingSound plays next. True picks the first clip together with
    /// the cloth rustle.
    /// </summary>
    bool alternateWalkingSounds;

    void Awake()
    {
        alternateWalkingSounds = true;
        // Saved percentages default to 1, meaning full base volume, until a value has been stored.
        float effectVolume = PlayerPrefs.GetFloat("effectsVolumePercent", 1);
        float bgMusicVolume = PlayerPrefs.GetFloat("backgroundMusicVolumePercent", 1);
        // Example: an effect entry with volume 0.8 and a saved effects percentage of 0.5 gets a
        // source volume of 0.4.
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            // The tag selects the volume group. Background and effect entries follow their saved
            // percentage, and any other tag ignores both settings, here and in the setters.
            if (s.tag == "background")
            {
                s.source.volume = s.volume * bgMusicVolume;
            }
            else if (s.tag == "effect")
            {
                s.source.volume = s.volume * effectVolume;
            }
            else
            {
                s.source.volume = s.volume;
            }
            // This pitch is only the starting value. Several Play methods below overwrite it with
            // a random pitch that stays on the source for later plays.
            s.source.pitch = s.pitch;
            s.source.playOnAwake = s.playOnAwake;
        }
    }

    void Start()
    {
        // Runs after Awake on this object, so the sources already exist. It requires an object
        // named ServiceLocator that carries a SceneManagerScript.
        PlayBackgroundMusic(GameObject.Find("ServiceLocator").GetComponent<SceneManagerScript>().GetActiveSceneName());
    }

    public void PauseSounds()
    {
        // rungia_flying is paused by name whatever its tag. The loop then pauses every source not
        // tagged background, so background music keeps playing.
        Sound s = Array.Find(sounds, sound => sound.name == "rungia_flying");
        s.source.Pause();

        foreach (Sound sound in sounds)
        {
            if(sound.tag != "background")
            {
                sound.source.Pause();
            }
        }
    }

    public void UnpauseSounds()
    {
        // Resumes every source, background included.
        foreach (Sound sound in sounds)
        {
            sound.source.UnPause();
        }
    }

    /// <summary>
    /// Plays by name without restarting: a sound that is already playing is left alone. The
    /// dedicated Play methods below call Play on the source directly, so they restart it.
    /// </summary>
    public void Play(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if(!s.source.isPlaying)
        {
            s.source.Play();
        }
    }

    /// <summary>
    /// vP multiplies the base volume and is stored as given. The product is always taken from
    /// s.volume rather than the current source volume, so repeated changes do not compound: 0.5
    /// then 0.8 leaves a base of 1.0 at 0.8.
    /// </summary>
    public void SetBackgroundMusicVolumePercent(float vP)
    {
        PlayerPrefs.SetFloat("backgroundMusicVolumePercent", vP);
        PlayerPrefs.Save();
        Play("menu_click_2");
        foreach (Sound s in sounds)
        {
            if(s.tag == "background")
            {
                s.source.volume = s.volume * vP;
            }
        }
    }

    /// <summary>
    /// Same steps as the background setter, applied to effect-tagged sources under their own key.
    /// </summary>
    public void SetEffectsVolumePercent(float vP)
    {
        PlayerPrefs.SetFloat("effectsVolumePercent", vP);
        PlayerPrefs.Save();
        Play("menu_click_2");
        foreach (Sound s in sounds)
        {
            if(s.tag == "effect")
            {
                s.source.volume = s.volume * vP;
            }
        }
    }

    /// <summary>
    /// Each listed scene name maps to one track, and any other name starts nothing. The checks are
    /// separate ifs, but the names differ, so at most one branch runs per call.
    /// </summary>
    public void PlayBackgroundMusic(string sceneName)
    {
       if(sceneName == "Main Menu")
        {
            Sound s = Array.Find(sounds, sound => sound.name == "menu_music");
            // Loop is switched on only for the scene track chosen here. Awake leaves loop at the
            // AudioSource default.
            s.source.loop = true;
            s.source.Play();
        }
       if(sceneName == "Tutorial_Level")
        {
            Sound s = Array.Find(sounds, sound => sound.name == "tutorial_music");
            s.source.loop = true;
            s.source.Play();
        }
        if(sceneName == "hub_world")
        {
            Sound s = Array.Find(sounds, sound => sound.name == "hub_ambience");
            s.source.loop = true;
            s.source.Play();
        }
        if(sceneName == "Level_1")
        {
            Sound s = Array.Find(sounds, sound => sound.name == "level_1_music");
            s.source.loop = true;
            s.source.Play();
        }
        if(sceneName == "Level_2")
        {
            Sound s = Array.Find(sounds, sound => sound.name == "level_2_music");
            s.source.loop = true;
            s.source.Play();
        }
        if(sceneName == "Level_3")
        {
            Sound s = Array.Find(sounds, sound => sound.name == "level_3_music");
            s.source.loop = true;
            s.source.Play();
        }
    }

    /// <summary>
    /// Starts a footstep only once both step sources are silent, so calling this every frame while
    /// walking gives evenly spaced steps. Trace: the first eligible call plays Walking_Forest_1
    /// with Cloth and sets the flag to false. The next eligible call, after that clip ends, plays
    /// Walking_Forest_2 and sets it back to true.
    /// </summary>
    public void PlayWalkingSound()
    {
        Sound s1 = Array.Find(sounds, sound => sound.name == "Walking_Forest_1");
        Sound s2 = Array.Find(sounds, sound => sound.name == "Walking_Forest_2");
        Sound clothSound = Array.Find(sounds, sound => sound.name == "Cloth");
        if(!s1.source.isPlaying && !s2.source.isPlaying)
        {
            if(alternateWalkingSounds)
            {
                s1.source.Play();
                clothSound.source.Play();
            }
            else
            {
                s2.source.Play();
            }
            // Flipped only when a step actually started, so skipped calls do not disturb the
            // alternation.
            alternateWalkingSounds = !alternateWalkingSounds;
        }
    }

    /// <summary>
    /// Plays the first step directly, restarting it and ignoring the alternation flag.
    /// </summary>
    public void PlayWalk1()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "Walking_Forest_1");
        s.source.Play();
    }

    public void PlayWalk2()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "Walking_Forest_2");
        s.source.Play();
    }

    public void PlaySwordSwing1()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "Sword_Swing_1");
        s.source.Play();
    }

    public void PlaySwordSwing2()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "Sword_Swing_2");
        s.source.Play();
    }

    public void PlaySwordSwitch()
    {
        Sound s1 = Array.Find(sounds, sound => sound.name == "Sword_Switch_1");
        Sound s2 = Array.Find(sounds, sound => sound.name == "Sword_Switch_2");
        Sound s3 = Array.Find(sounds, sound => sound.name == "Sword_Switch_3");
        // The integer Range excludes its maximum, so r is 0, 1 or 2 with equal chance and exactly
        // one clip plays.
        int r = UnityEngine.Random.Range(0, 3);
        if(r == 0)
        {
            s1.source.Play();
        }
        if(r == 1)
        {
            s2.source.Play();
        }
        if(r == 2)
        {
            s3.source.Play();
        }
    }

    public void PlayJumpSound()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "Jump_1");
        Sound irisJump = Array.Find(sounds, sound => sound.name == "Iris_jump_sound_1");
        // The float Range includes both ends, so the voice pitch lands between 1.15 and 1.25 and
        // stays on that source. The Jump_1 source keeps its configured pitch.
        float randomPitch = UnityEngine.Random.Range(1.15f, 1.25f);
        irisJump.source.pitch = randomPitch;
        s.source.Play();
        irisJump.source.Play();
    }

    public void PlayDoubleJumpSound()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "Jump_2");
        Sound irisJump = Array.Find(sounds, sound => sound.name == "Iris_jump_sound_2");
        float randomPitch = UnityEngine.Random.Range(1.15f, 1.25f);
        irisJump.source.pitch = randomPitch;
        s.source.Play();
        irisJump.source.Play();
    }

    public void PlayRollSound()
    {
        Sound s1 = Array.Find(sounds, sound => sound.name == "dodge_roll");
        Sound s2 = Array.Find(sounds, sound => sound.name == "dodge_roll_2");
        // r is 0 or 1. The random pitch goes onto dodge_roll_2 even when dodge_roll is the one
        // played, so it only takes effect on that source's next play.
        int r = UnityEngine.Random.Range(0, 2);
        float randomPitch = UnityEngine.Random.Range(1.05f, 1.15f);
        s2.source.pitch = randomPitch;
        if(r == 0)
        {
            s1.source.Play();
        }
        if(r == 1)
        {
            s2.source.Play();
        }
    }
    
    public void PlayMushroomJumpSound()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "mushroom_jump");
        s.source.Play();
    }

    public void PlayEffectiveImpactSound()
    {
        // Sword_impact plays every time, and a coin flip layers either the second or the third
        // impact on top.
        Sound s1 = Array.Find(sounds, sound => sound.name == "Sword_impact");
        Sound s2 = Array.Find(sounds, sound => sound.name == "Sword_impact_2");
        Sound s3 = Array.Find(sounds, sound => sound.name == "Sword_impact_3");
        int r = UnityEngine.Random.Range(0, 2);
        if(r == 0)
        {
            s1.source.Play();
            s2.source.Play();
        }
        else
        {
            s1.source.Play();
            s3.source.Play();
        }
    }
    
    public void PlayIneffectiveImpactSound()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "Impact_ineffective");
        float randomPitch = UnityEngine.Random.Range(0.9f, 1.1f);
        s.source.pitch = randomPitch;
        s.source.Play();
    }

    public void PlayPlayerHurtSound()
    {
        Sound s1 = Array.Find(sounds, sound => sound.name == "hurt_1");
        Sound s2 = Array.Find(sounds, sound => sound.name == "hurt_2");
        Sound s3 = Array.Find(sounds, sound => sound.name == "hurt_3");
        // One pitch is drawn and applied to all three clips before one clip is chosen, so
        // whichever plays uses this call's pitch.
        float randomPitch = UnityEngine.Random.Range(1.15f, 1.25f);
        s1.source.pitch = randomPitch;
        s2.source.pitch = randomPitch;
        s3.source.pitch = randomPitch;
        int r = UnityEngine.Random.Range(0, 3);
        if(r == 0)
        {
            s1.source.Play();
        }
        else if(r == 1)
        {
            s2.source.Play();
        }
        else if(r == 2)
        {
            s3.source.Play();
        }
    }

    public void PlayTakeDamageSound()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "Iris_damage");
        float randomPitch = UnityEngine.Random.Range(0.9f, 1.1f);
        s.source.pitch = randomPitch;
        s.source.Play();
    }

    public void PlayPickupResource()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "Resource_pickup");
        float randomPitch = UnityEngine.Random.Range(0.9f, 1.1f);
        s.source.pitch = randomPitch;
        s.source.Play();
    }

    public void PlayDeathSound()
    {
        Sound s1 = Array.Find(sounds, sound => sound.name == "iris_death");
        Sound s2 = Array.Find(sounds, sound => sound.name == "iris_hit_ground");
        s1.source.Play();
        s2.source.Play();
    }

    public void GuaranaGroan()
    {
        Sound s1 = Array.Find(sounds, sound => sound.name == "Guarana_Groan_1");
        Sound s2 = Array.Find(sounds, sound => sound.name == "Guarana_Groan_2");
        Sound s3 = Array.Find(sounds, sound => sound.name == "Guarana_Groan_3");
        // Range(1, 4) yields 1, 2 or 3, matching the three branches.
        int r = UnityEngine.Random.Range(1, 4);
        if(r == 1)
        {
            s1.source.Play();
        }
        else if(r == 2)
        {
            s2.source.Play();
        }
        else if(r == 3)
        {
            s3.source.Play();
        }
    }

    public void PlayHawthornGrowl()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "hawthorn_growl");
        s.source.Play();
    }

    public void PlayHawthornDamaged()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "hawthorn_damaged");
        // Uses a wider pitch spread, 0.8 to 1.1, than the other damage sounds.
        float randomPitch = UnityEngine.Random.Range(0.8f, 1.1f);
        s.source.pitch = randomPitch;
        s.source.Play();
    }

    public void PlayHawthornProjectile()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "hawthorn_projectile");
        s.source.Play();
    }

    public void PlayHawthornRolling()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "hawthorn_rolling");
        s.source.Play();
    }

    public void PlayHawthornAppear()
    {
        Sound s = Array.Find(sounds, sound => sound.name == "hawthorn_appear");
        s.source.Play();
    }

}
