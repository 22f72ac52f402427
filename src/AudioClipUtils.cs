/*
 * Picks a clip at random; Random.Range's int form never returns clips.Length.
 */
using UnityEngine;

public static class AudioClipUtils
{
    public static AudioClip RandomClip(AudioClip[] clips)
    {
        return clips[Random.Range(0, clips.Length)];
    }
}
