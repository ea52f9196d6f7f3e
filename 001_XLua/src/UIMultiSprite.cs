using UnityEngine;

/// <summary>
/// One sprite drawn by several widgets: this one and the sprites below it (a picture with its shadow or outline).
/// </summary>
public class UIMultiSprite : UISprite
{
    public void SetSprite(string name)
    {
        foreach (UISprite sprite in GetComponentsInChildren<UISprite>(true))
        {
            sprite.spriteName = name;
        }
    }
}
