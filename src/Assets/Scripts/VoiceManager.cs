/*
 * Plays voice clips through the AudioSource components on this GameObject, chosen by index. Start
 * caches those components, and PlayAudioClip (or Play, which loads a clip by Resources path) does
 * nothing until that cache exists. Stop, StopAll and IsPlaying read the same cached array, so they
 * also see any sources PlayAudioClip adds later.
 */
using UnityEngine;
using System.IO;

public class VoiceManager : MonoBehaviour
{
    /// <summary>
    /// Filled by GetComponents in Start and fetched again each time PlayAudioClip adds a source.
    /// </summary>
    private AudioSource[] audioSources;

    public void PlayAudioClip(AudioClip clip, int index, bool loop = false)
            {
                if(clip == null)
                {
                    return;
                }
    
                if (audioSources == null)
                {
                    return;
                }
    
                // An index at or past the end selects no source instead of throwing.
                AudioSource audioSource = index < audioSources.Length ? audioSources[index] : null;
    
                if (audioSource == null)
                {
                    // The new source is appended rather than placed at index: with 2 sources and
                    // index 5 it becomes element 2, so a later call with index 5 misses again and
                    // adds another.
                    audioSource = gameObject.AddComponent<AudioSource>();
                    audioSources = gameObject.GetComponents<AudioSource>();
                }
    
                audioSource.clip = clip;
                audioSource.loop = loop;
                audioSource.minDistance = 1;
                audioSource.maxDistance = 50;
                audioSource.rolloffMode = AudioRolloffMode.Logarithmic;
                audioSource.transform.position = transform.position;
                audioSource.Play();
            }
    public void Stop(int index)
    {
        AudioSource audioSource = index < audioSources.Length ? audioSources[index] : null;
    
        if (audioSource != null)
        {
            audioSource.Stop();
        }
    }
    public bool IsPlaying()
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            AudioSource source = audioSources[i];
    
            if (source != null && source.isPlaying == true)
            {
                return true;
            }
        }
    
        return false;
    }
    public bool IsPlaying(int index)
    {
        AudioSource audioSource = index < audioSources.Length ? audioSources[index] : null;
    
        if (audioSource != null && audioSource.isPlaying == true)
        {
            return true;
        }
    
        return false;
    }
    public void Play(string path, int index = 0, bool loop = false)
    {
        // A path with no matching clip loads null, which PlayAudioClip ignores without a message.
        AudioClip clip = (AudioClip)Resources.Load(path, typeof(AudioClip));
        PlayAudioClip(clip, index, loop);
    }
    public void StopAll()
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            AudioSource source = audioSources[i];
            if (source != null)
            {
                source.Stop();
            }
        }
    }
    private void Start()
    {
        audioSources = gameObject.GetComponents<AudioSource>();
    }
    public void testFile(string label, string path)
    {
        // Checks the file system under Application.dataPath instead of using the Resources loader,
        // and logs only when the file is absent.
        if (!File.Exists(Application.dataPath + "/Resources/" + path))
        {
            print(label + " ： " + path + " is null");
        }
    }
}
