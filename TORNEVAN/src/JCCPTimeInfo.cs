/*
 * Stores a date and time in seven bytes, with the year split across two.
 */
namespace TORNEVAN
{
    public struct JCCPTimeInfo
    {
        public byte byYear0;
        public byte byYear1;
        public byte byMonth;
        public byte byDay;
        public byte byHour;
        public byte byMinute;
        public byte bySec;
    }
}
