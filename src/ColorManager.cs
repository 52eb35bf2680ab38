using System.Collections;
using UnityEngine;

/// <summary>
/// Recolours SpriteTexts and remembers each one's first colour, so ResetTextColor can restore it.
/// A text is held until RemoveText.
/// </summary>
public class ColorManager
{
    private static ColorManager instance = null;

    /* SpriteText -> its original Color */
    private Hashtable originalColors = new Hashtable();

    public static ColorManager Instance()
    {
        if (instance == null)
        {
            instance = new ColorManager();
        }
        return instance;
    }

    public void SetTextColor(SpriteText text, Color color)
    {
        if (!originalColors.Contains(text))
        {
            originalColors[text] = text.Color;
        }
        text.Color = color;
    }

    public void ResetTextColor(SpriteText text)
    {
        if (originalColors.Contains(text))
        {
            text.Color = (Color)originalColors[text];
        }
    }

    public void RemoveText(SpriteText text)
    {
        if (text != null)
        {
            originalColors.Remove(text);
        }
    }
}
