/*
 * Groups three unsigned identifiers for request, service and command on a result.
 */
namespace TORNEVAN
{
    public struct JCCPResultHeader
    {
        public uint ulRequestID;
        public uint ulServiceID;
        public uint ulCommandID;
    }
}
