/*
 * Plain container with no logic for certificate validity, subject name parts and data group
 * details. Apart from ValidUntilFlag, every value is a string, even counts and version numbers.
 */
namespace RaltaLor.Model
{
    // Class that holds data from COM and SOD chips

    public class ComSodData
    {
        public bool ValidUntilFlag;
        public string ValidFrom;
        public string ValidUntil;
        public string CountryName;
        public string CommonName;
        public string OrganisationName;
        public string OrganisationUnitName;
        public string LdsVersionNumber;
        public string UnicodeVersionNumber;
        public string NumberOfDataGroups;
        public string DataGroups;
    }
}
