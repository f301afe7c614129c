/*
 * Holds two log count bytes as separately numbered fields of one struct.
 */
namespace TORNEVAN
{
    public struct JCCPLogCount
    {
        public byte byLogCount0;
        public byte byLogCount1;
    }
}
