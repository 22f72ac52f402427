using UnityEngine;

/// <summary>
/// The fox's distance bar: filled by the gap to the bunny, red while the fox is close.
/// </summary>
public class Bar : MonoBehaviour
{
    private UISprite _sprite;

    void Awake()
    {
        GameManager.Bar = this;
        _sprite = GetComponent<UISprite>();
    }

    void Update()
    {
        _sprite.fillAmount = GameManager.Fox.GetDistancePourcFromBunny();
        _sprite.color = GameManager.Fox.IsFoxInRedZone() ? Color.red : Color.white;
    }
}
