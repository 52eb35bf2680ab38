/*
 * Plain data record of a monster row: id, type, level, HP, AP, DP and anti-attack probability.
 */
using UnityEngine;

namespace QuadeNo
{
    public class SFBMonsterTemplate
    {
        public uint dwMonsterId;

        public byte byMonsterType;

        public uint dwLevel;

        public uint dwHP;

        public uint dwAP;

        public uint dwDP;

        public uint dwAntiAttackProb;
    }
}
