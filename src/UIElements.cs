using UnityEngine;

/// <summary>
/// The level's UI widgets, handed to GameManager.
/// </summary>
public class UIElements : MonoBehaviour
{
    public GameObject MusicButton;
    public UISprite StageTitleBackground;
    public UILabel StageTitle;
    public UISprite BlackScreen;

    void Awake()
    {
        GameManager.UIElements = this;
    }
}
