/*
 * Awake sets a singleton and loads every clip under Resources/Sounds into a dictionary keyed by
 * clip name, and only clips whose names are found there are played. One-shot sounds get a
 * temporary child AudioSource that is removed after the clip's length. Loop sounds play on the
 * shared loopSoundSource, on a child object stored under a postfix key, or after a delay counted
 * down in Update. StopLoopSound, SetLoopVolume and SetLoopPitch act on those same sources.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]

public class SoundPlayer : MonoBehaviour {

  public static SoundPlayer Instance;
  public AudioSource oneShotSoundsSource, loopSoundSource;
  public AudioSource[] sources;
  private bool isSoundMuted = false;
  private float delayedLoopPlay = 0, delayedPlay = 0;
  private AudioClip delayedLoopClip, delayedClip;
  /// <summary>
  /// Enables the delayed-loop countdown; set when a delay is requested and cleared by StopLoopSound
  /// with no postfix.
  /// </summary>
  private bool canStop = false;

  private Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
  /// <summary>
  /// Child loop objects by postfix; Add throws if a postfix is already present.
  /// </summary>
  private SortedList<string, GameObject> loopObjectsList = new SortedList<string, GameObject>();

  void Awake()
  {

    Instance = this;

    GetAllSounds();

  }

  void Start()
  {



  }

  void Update()
  {

    // Example: a 0.5 second delay at 60 frames per second plays after about 30 frames, then calls
    // PlayLoopSound with no delay or postfix, so the shared source is used.
    if (delayedLoopPlay > 0 && canStop)
    {

      delayedLoopPlay -= Time.deltaTime;

      if (delayedLoopPlay <= 0)
      {

        delayedLoopPlay = 0;

        PlayLoopSound(delayedLoopClip);

      }

    }

  }

  void GetAllSounds()
  {

    Object[] audioClips = Resources.LoadAll("Sounds");

    if (audioClips.Length > 0)
    {

      foreach (Object b in audioClips)
      {

        // The cast throws if the folder holds anything other than audio clips, and Add throws on
        // two clips with the same name.
        AudioClip cAudioClip = (AudioClip)b;
        sounds.Add(cAudioClip.name, cAudioClip);

      }

    }
    else
    {

      Debug.LogWarning("Can't find sounds in dir _assets/Resources/Sounds_!");

    }

  }

  //OneShot Sounds
  public void PlaySound(AudioClip clip)
  {

    if (clip)
    {

      // The check is by name only; the clip passed in, not the stored one, is played.
      if (sounds.ContainsKey(clip.name))
      {

        CreateOneShotObject(clip, clip.name);

      }
      else
      {

        Debug.LogWarning("Can't find audioclip with name : " + clip.name);

      }

    }
    else
    {

      Debug.LogWarning("Audioclip not attached to script");

    }

  }

  private void CreateOneShotObject(AudioClip clip, string postfix)
  {

    GameObject tempSoundObject = new GameObject();
    tempSoundObject.transform.parent = this.transform;
    AudioSource tempAudioSource = tempSoundObject.AddComponent<AudioSource>();

    tempSoundObject.name = "OneShotObject_" + postfix;
    tempAudioSource.PlayOneShot(clip);

    // The temporary object lives exactly as long as the clip.
    Destroy(tempSoundObject, clip.length);

  }

  //Loop sounds
  public void PlayLoopSound(AudioClip clip, float delay = 0, string postfix = "")
  {

    if (clip)
    {

      if (sounds.ContainsKey(clip.name))
      {
        // A nonzero delay wins over a postfix, which is then dropped.
        if (delay == 0)
        {
          if (postfix == string.Empty)
          {
            // If the shared loop is already playing, the new clip is ignored rather than replacing
            // it.
            if (!loopSoundSource.isPlaying)
            {
              loopSoundSource.clip = sounds[clip.name];
              loopSoundSource.loop = true;
              loopSoundSource.Play();
            }
          }
          else
          {
            CreateLoopObject(clip, postfix);
          }
        }
        else
        {

          // Only one delayed loop is held; a newer request overwrites the pending one.
          delayedLoopPlay = delay;
          delayedLoopClip = clip;
          canStop = true;

        }

      }
      else
      {

        Debug.LogWarning("Can't find audioclip with name : " + clip.name);

      }

    }
    else
    {

      Debug.LogWarning("Audioclip not attached to script");

    }

  }

  private void CreateLoopObject(AudioClip clip, string postfix)
  {

    GameObject tempSoundObject = new GameObject();
    tempSoundObject.transform.parent = this.transform;
    AudioSource tempAudioSource = tempSoundObject.AddComponent<AudioSource>();

    tempSoundObject.name = "LoopSoundObject_" + postfix;
    tempAudioSource.clip = sounds[clip.name];
    tempAudioSource.loop = true;
    tempAudioSource.Play();

    loopObjectsList.Add(postfix, tempSoundObject);

  }

  public void StopLoopSound(string postfix = "")
  {

    // With no postfix, the shared loop stops and any pending delayed loop is cancelled.
    if (postfix == string.Empty)
    {
      loopSoundSource.Stop();
      loopSoundSource.loop = false;
      loopSoundSource.clip = null;
      StopDelayedSound();
    }
    else
    {

      if (loopObjectsList.ContainsKey(postfix))
      {
        // Unknown postfixes are ignored.
        Destroy(loopObjectsList[postfix].gameObject);
        loopObjectsList.Remove(postfix);
      }

    }

  }

  private void StopDelayedSound()
  {

    if (canStop)
    {

      canStop = false;
      delayedLoopPlay = 0;
      delayedLoopClip = null;

    }

  }

  public void MuteSounds(bool flag)
  {

    // Only the sources listed in the inspector are muted; the temporary objects created here are
    // not in that array.
    foreach (var s in sources)
    {
      s.mute = flag;
    }

  }

  public void SetLoopPitch(float value)
  {

    // Pitch affects only the shared loop, unlike SetLoopVolume.
    loopSoundSource.pitch = value;

  }

  public void SetLoopVolume(float value)
  {

    loopSoundSource.volume = value;

    if (loopObjectsList.Count > 0)
    {

      // Volume also goes to every postfixed loop object.
      foreach (GameObject go in loopObjectsList.Values)
      {

        go.GetComponent<AudioSource>().volume = value;

      }

    }

  }



}
