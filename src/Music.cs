/*
 * Keeps one music player across scene loads. Play picks a clip from Clips by name and starts it
 * unless Playable is off.
 */
using UnityEngine;

/// <summary>
/// Plays its clips by name while Playable; lives across scene loads.
/// </summary>
public class Music : Singleton<Music>
{
    public AudioClip[] Clips;

    private AudioSource _source;
    private bool _playable = true;

    public bool Playable
    {
        get { return _playable; }
        set
        {
            _playable = value;
            // Switching back on resumes the last clip chosen.
            if (!_playable)
                Stop();
            else if (_source.clip != null)
                _source.Play();
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        _source = GetComponent<AudioSource>();
    }

    public void Play(string name)
    {
        // An unknown name leaves the previous clip selected, and that clip is restarted.
        foreach (AudioClip clip in Clips)
        {
            if (clip.name == name)
                _source.clip = clip;
        }

        if (_playable)
            _source.Play();
    }

    public void Stop()
    {
        _source.Stop();
    }
}
