namespace QuadeNo
{
    public class SNewGuildWarBonusTemplate : SRankBonusTemplate
    {
    }

    /// <summary>
    /// Guild war rank rewards, read as RankBonusConfig reads its table.
    /// </summary>
    public class NewGuildWarBonusConfig : RankBonusConfig
    {
        protected override SRankBonusTemplate NewTemplate()
        {
            return new SNewGuildWarBonusTemplate();
        }

        public SNewGuildWarBonusTemplate GetNewGuildWarBonusByRank(int rank)
        {
            return (SNewGuildWarBonusTemplate)GetRankBonusByRank(rank);
        }
    }
}
