// Stand-in for the sprite UI kit that the shipyard screen is built with: labels, buttons,
// packed sprites, progress bars and the panel manager, with only the members that the game
// calls and their state readable. It is not the kit; nothing is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public string Text = string.Empty;
}

public class UIButton : MonoBehaviour
{
    public string Text = string.Empty;
    public Color Color;
}

public class PackedSprite : MonoBehaviour
{
    public float width;
    public float height;
    public Color color;
    public int frame;

    public void SetSize(float width, float height)
    {
        this.width = width;
        this.height = height;
    }

    public void SetColor(Color color)
    {
        this.color = color;
    }

    public void PlayAnim(int frame)
    {
        this.frame = frame;
    }
}

public class UIProgressBar : MonoBehaviour
{
    public float Value;
}

public class UIPanelManager : MonoBehaviour
{
    // The panel that is in, or null.
    public string current;

    public void BringIn(string panelName)
    {
        current = panelName;
    }

    public void Dismiss()
    {
        current = null;
    }
}
