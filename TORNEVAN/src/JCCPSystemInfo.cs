/*
 * Holds five byte fields: one model byte, then two numbered pairs.
 */
namespace TORNEVAN
{
    public struct JCCPSystemInfo
    {
        public byte byModel;
        public byte byPLNo0;
        public byte byPLNo1;
        public byte byVerNo0;
        public byte byVerNo1;
    }
}
