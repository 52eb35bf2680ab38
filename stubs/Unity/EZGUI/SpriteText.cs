// Stand-in for the EZ GUI bitmap-font text (SpriteText): holds its text, colour and hidden flag;
// the console's `show` prints the text. Written from the callers.
using UnityEngine;

public class SpriteText : MonoBehaviour, IConsoleControl
{
    public string text = "";
    [SerializeField] Color color = Color.white;
    [SerializeField] bool hidden;

    public string Text { get { return text; } set { text = value; } }
    public Color Color { get { return color; } set { color = value; } }
    public void Hide(bool tf) { hidden = tf; }
    public bool IsHidden() { return hidden; }

    /// <summary>The text in quotes; nothing when hidden, empty, or shown by its own UITextField.</summary>
    public string Describe()
    {
        UITextField field = GetComponent<UITextField>();
        if (hidden || string.IsNullOrEmpty(text) || (field != null && field.spriteText == this)) return null;
        return "\"" + text.Replace("\n", " ") + "\"";
    }
    public bool Command(string verb, string arg) { return false; }
}
