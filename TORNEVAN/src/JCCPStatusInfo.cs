/*
 * Carries four single-byte status values grouped into one value type.
 */
namespace TORNEVAN
{
    public struct JCCPStatusInfo
    {
        public byte byOPStatus;
        public byte byCtrlStatus;
        public byte byChimeCMBusy;
        public byte bybgmBusy;
    }
}
