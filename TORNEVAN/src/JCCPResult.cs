/*
 * Pairs a result header with a result code and a raw buffer.
 */
namespace TORNEVAN
{
    public unsafe struct JCCPResult
    {
        public TORNEVAN.JCCPResultHeader resultHeader;
        public uint ulResult;
        public uint ulBufferSize;
        /// <summary>
        /// This raw pointer is why the struct needs unsafe.
        /// </summary>
        public void* lpBuffer;
    }
}
