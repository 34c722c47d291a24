/*
 * Holds five integer timeout settings, each read and written through its own backing field with no
 * checks, so any value, including zero or negative, is stored as given and a new instance starts
 * from the defaults below.
 */
namespace AnalysisMD
{
    public class DBTimeOut
    {
        private int m_ndbSettingTimeOut = 30;
        public int ndbSettingTimeOut
        {
            get { return this.m_ndbSettingTimeOut; }
            set { this.m_ndbSettingTimeOut = value; }
        }

        /// <summary>
        /// The read default of 300 and the write default below are kept apart, so changing one
        /// leaves the other as is.
        /// </summary>
        private int m_ndbLogReadTimeOut = 300;
        public int ndbLogReadTimeOut
        {
            get { return this.m_ndbLogReadTimeOut; }
            set { this.m_ndbLogReadTimeOut = value; }
        }

        private int m_ndbLogWriteTimeOut = 1000;
        public int ndbLogWriteTimeOut
        {
            get { return this.m_ndbLogWriteTimeOut; }
            set { this.m_ndbLogWriteTimeOut = value; }
        }


        private int m_ndbLogExtractionTimeOut = 30;
        public int ndbLogExtractionTimeOut
        {
            get { return this.m_ndbLogExtractionTimeOut; }
            set { this.m_ndbLogExtractionTimeOut = value; }
        }

        private int m_ndbSummaryTimeOut = 30;
        public int ndbSummaryTimeOut
        {
            get { return this.m_ndbSummaryTimeOut; }
            set { this.m_ndbSummaryTimeOut = value; }
        }
    }
}
