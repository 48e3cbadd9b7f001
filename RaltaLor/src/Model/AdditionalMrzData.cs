/*
 * Holds checksum text for five MRZ fields next to a pass/fail flag for each one. Construction
 * starts every flag at false, and InterpretBadChecksum then raises flags from a bit mask.
 */
namespace RaltaLor.Model
{
    // Class that holds the additional MRZ data, primarily the seperat checksum fields and whether they failed

    public class AdditionalMrzData
    {
        public string OCChecksum;
        public string CCChecksum;
        public string DNChecksum;
        public string DOBChecksum;
        public string DOEChecksum;

        public bool OCChecksumFail;
        public bool CCChecksumFail;
        public bool DNChecksumFail;
        public bool DOBChecksumFail;
        public bool DOEChecksumFail;


        public AdditionalMrzData()
        {
            OCChecksumFail = false;
            CCChecksumFail = false;
            DNChecksumFail = false;
            DOBChecksumFail = false;
            DOEChecksumFail = false;
        }
        /// <summary>
        /// Each bit raises only its own flag and never clears one, so repeated calls accumulate
        /// failures, and zero leaves everything unchanged. For example, 5 (binary 101) sets
        /// DNChecksumFail and DOEChecksumFail. Bits above 16 are ignored, and the checksum strings
        /// are not touched.
        /// </summary>
        public void InterpretBadChecksum(int mrzfailure)
        {
            // 1 DNChecksum, 2 DOBChecksum, 4 DOEChecksum,8 CCChecksum, 16 OCChecksum
            if ((mrzfailure & 1) == 1)
            {
                DNChecksumFail = true;
            }
            if ((mrzfailure & 2) == 2)
            {
                DOBChecksumFail = true;
            }
            if ((mrzfailure & 4) == 4)
            {
                DOEChecksumFail = true;
            }
            if ((mrzfailure & 8) == 8)
            {
                CCChecksumFail = true;
            }
            if ((mrzfailure & 16) == 16)
            {
                OCChecksumFail = true;
            }
        }
    }
}
