using UnityEngine;

/// <summary>
/// Toggles the music; the button is drawn faded while the music is off.
/// </summary>
public class MusicButton : MonoBehaviour
{
    public void Set(bool on)
    {
        GetComponent<UISprite>().alpha = on ? 1f : 0.5f;
    }

    void OnClick()
    {
        Music.Instance.Playable = !Music.Instance.Playable;
        Set(Music.Instance.Playable);
    }
}
