/*
 * Wraps a single permission byte in one value-type struct.
 */
namespace TORNEVAN
{
    public struct JCCPConnectData
    {
        public byte byPermission;
    }
}
