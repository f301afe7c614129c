/*
 * Groups sixteen log count bytes into one fixed-size value type.
 */
namespace TORNEVAN
{
    public struct JCCPLogInfo
    {
        /// <summary>
        /// Separate numbered fields keep all sixteen bytes inline in the struct; an array field
        /// would hold only a reference.
        /// </summary>
        public byte byLogCount0;
        public byte byLogCount1;
        public byte byLogCount2;
        public byte byLogCount3;
        public byte byLogCount4;
        public byte byLogCount5;
        public byte byLogCount6;
        public byte byLogCount7;
        public byte byLogCount8;
        public byte byLogCount9;
        public byte byLogCount10;
        public byte byLogCount11;
        public byte byLogCount12;
        public byte byLogCount13;
        public byte byLogCount14;
        public byte byLogCount15;
    }
}
