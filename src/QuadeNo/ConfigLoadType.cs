namespace QuadeNo
{
    /// <summary>
    /// What a loader's string argument is: a file path or the table text (the byType 0/1 of the
    /// loaders).
    /// </summary>
    public enum ConfigLoadType
    {
        TYPE_FILE = 0,
        TYPE_TEXT = 1,
    }
}
