using UnityEngine;

/// <summary>
/// The level select window. The component stays active while its Window child is hidden, so its
/// buttons (Play, Close) still get their messages.
/// </summary>
public class LevelSelect : MonoBehaviour
{
    public UILabel Title;

    private GameObject _window;
    private int _stage;

    void Awake()
    {
        WorldManager.LevelSelect = this;
        _window = transform.FindChild("Window").gameObject;
        _window.SetActive(false);
    }

    public void Show(int stage)
    {
        _stage = stage;
        Title.text = "Stage " + stage;
        Show();
    }

    public void Show()
    {
        _window.SetActive(true);
    }

    public void Hide()
    {
        _window.SetActive(false);
    }

    public void Play()
    {
        WorldManager.LoadStage(_stage);
    }

    public void Close()
    {
        WorldManager.HideLevelSelect();
    }
}
