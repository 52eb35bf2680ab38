/// <summary>
/// Text or string ID with format args; fontSet and sizeSn start at -1, meaning unset.
/// </summary>
public class SpriteTextContent
{
    public const int INVALID_FONTSET = -1;
    public const int INVALID_SIZESN = -1;

    public object[] args;
    public string content;
    public string stringId = string.Empty;

    public int fontSet = INVALID_FONTSET;
    public int sizeSn = INVALID_SIZESN;
}
