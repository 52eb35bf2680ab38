/// <summary>
/// An IContainer subclass whose only member is a parameterless constructor calling the base
/// constructor.
/// </summary>
public class ArenaRankContainer : IContainer
{
    public ArenaRankContainer()
        : base()
    {
    }
}
