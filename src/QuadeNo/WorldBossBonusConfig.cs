namespace QuadeNo
{
    public class SWorldBossBonusTemplate : SRankBonusTemplate
    {
    }

    /// <summary>
    /// World boss rank rewards, read as RankBonusConfig reads its table.
    /// </summary>
    public class WorldBossBonusConfig : RankBonusConfig
    {
        protected override SRankBonusTemplate NewTemplate()
        {
            return new SWorldBossBonusTemplate();
        }

        public SWorldBossBonusTemplate GetWorldBossBonusByRank(int rank)
        {
            return (SWorldBossBonusTemplate)GetRankBonusByRank(rank);
        }
    }
}
