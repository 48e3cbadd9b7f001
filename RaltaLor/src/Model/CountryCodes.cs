/*
 * Builds a lookup from three-letter country codes to country names out of a fixed static table.
 * The table is a two-dimensional string array in which each row holds a name, a two-letter code
 * and a three-letter code. The public static property fills a shared dictionary from that table on
 * its first read and hands back the same dictionary on every later read. Only the first and third
 * columns are used, so the two-letter codes take no part in any lookup.
 */
using System.Collections.Generic;


namespace RaltaLor.Model
{
    /// <summary>
    /// Has only static members, so all callers share one table and one cached map.
    /// </summary>
    public class CountryCodes
	{
        /// <summary>
        /// Stays null until CountryCodeToNameMap is first read, then holds the map for the rest of
        /// the process.
        /// </summary>
        private static Dictionary<string, string> _countryCodeToNameMap;
        /// <summary>
        /// Keys are the third column of _data and values are the first column. The default string
        /// comparer is case-sensitive, so "AFG" finds "Afghanistan" but "afg" finds nothing.
        /// </summary>
        public static Dictionary<string, string> CountryCodeToNameMap
        {
            get
            {
                #region CreateTable

                // The null check makes the build run once: the first read fills the map, and every
                // later read skips straight to the return.
                if(_countryCodeToNameMap == null)
                {
                    _countryCodeToNameMap = new Dictionary<string, string>();
                    // GetLength(0) is the row count, so every row of the table is visited once.
                    for(int i = 0; i < _data.GetLength(0); i++)
                    {

                        // Add throws ArgumentException if a key is already present, so every
                        // third-column value in _data must be unique. Names may repeat, because
                        // they are only values: "Samoa" is stored under both "ASM" and "WSM". For
                        // example, the row { "Afghanistan", "AF", "AFG" } adds the key "AFG" with
                        // the value "Afghanistan".
                        _countryCodeToNameMap.Add(_data[i, 2], _data[i, 0]);
                    }
                }
                #endregion
                // Every call returns the same mutable instance, so entries a caller adds or
                // removes are seen by all later callers.
                return _countryCodeToNameMap;
            }
        }
		/// <summary>
		/// Static field initializers run before any static member is used, so _data is already
		/// filled when the getter first reads it, even though it is declared after the property.
		/// Each row must keep the order name, two-letter code, three-letter code, because the
		/// getter reads columns 0 and 2 by position.
		/// </summary>
		private static string[,] _data = new string[,] {{ "Aaland Islands", "AX", "ALA" }, { "Afghanistan", "AF", "AFG" },
			{ "Albania", "AL", "ALB" }, { "Algeria", "DZ", "DZA" }, { "Samoa", "AS", "ASM" }, { "Andorra", "AD", "AND" },
			{ "Angola", "AO", "AGO" }, { "Anguilla", "AI", "AIA" }, { "Antarctica", "AQ", "ATA" }, { "Antigua & Barbuda", "AG", "ATG" },
			{ "Argentina", "AR", "ARG" }, { "Armenia", "AM", "ARM" }, { "Aruba", "AW", "ABW" }, { "Australia", "AU", "AUS" },
			{ "Austria", "AT", "AUT" }, { "Azerbaijan", "AZ", "AZE" }, { "Bahamas", "BS", "BHS" }, { "Bahrain", "BH", "BHR" },
			{ "Bangladesh", "BD", "BGD" }, { "Barbados", "BB", "BRB" }, { "Belarus", "BY", "BLR" }, { "Belgium", "BE", "BEL" },
			{ "Belize", "BZ", "BLZ" }, { "Benin", "BJ", "BEN" }, { "Bermuda", "BM", "BMU" }, { "Bhutan", "BT", "BTN" }, 
			{ "Bolivia", "BO", "BOL" }, { "Bosnia & Herzegovina", "BA", "BIH" }, { "Botswana", "BW", "BWA" }, { "Bouvet Island", "BV", "BVT" }, 
			{ "Brazil", "BR", "BRA" }, { "British Indian Ocean Territory", "IO", "IOT"}, { "Brunei Darussalam", "BN", "BRN" }, 
			{ "Bulgaria", "BG", "BGR" }, { "Burkina Faso", "BF", "BFA" }, { "Myanmar", "MM", "MMR" }, { "Burundi", "BI", "BDI" }, 
			{ "Cambodia", "KH", "KHM" }, { "Cameroon", "CM", "CMR" }, { "Canada", "CA", "CAN" }, { "Cape Verde", "CV", "CPV" }, 
			{ "Cayman Islands", "KY", "CYM" }, { "Central African Republic", "CF", "CAF" }, { "Chad", "TD", "TCD" }, 
			{ "Chile", "CL", "CHL" }, { "China", "CN", "CHN" }, { "Christmas Island", "CX", "CXR" }, 
			{ "Cocos (Keeling) Islands", "CC", "CCK" }, { "Colombia", "CO", "COL" }, { "Comoros", "KM", "COM" }, { "Congo, DR","CD", "COD" }, 
			{ "Congo, Republic of", "CG", "COG" }, { "Cook Islands", "CK", "COK" }, { "Costa Rica", "CR", "CRI" }, { "Cte d'Ivoire", "CI", "CIV" }, 
			{ "Croatia (local name: Hrvatska)", "HR", "HRV" }, { "Cuba", "CU", "CUB" }, { "Cyprus", "CY", "CYP" }, { "Czech Republic", "CZ", "CZE" }, 
			{ "Denmark", "DK", "DNK" }, { "Djibouti", "DJ", "DJI" }, { "Dominica", "DM", "DMA" }, { "Dominican Republic", "DO", "DOM" }, 
			{ "Ecuador", "EC", "ECU" }, { "Egypt", "EG", "EGY" }, { "El Salvador", "SV", "SLV" }, { "Equatorial Guinea", "GQ", "GNQ" }, 
			{ "Eritrea", "ER", "ERI" }, { "Estonia", "EE", "EST" }, { "Ethiopia", "ET", "ETH" }, { "Falkland Islands (Malvinas)", "FK", "FLK" }, 
			{ "Faroe Islands", "FO", "FRO" }, { "Fiji", "FJ", "FJI" }, { "Finland", "FI", "FIN" }, { "France", "FR", "FRA" }, 
			{ "French Guiana", "GF", "GUF" }, { "French Polynesia", "PF", "PYF" }, { "Franch Southern Territories", "TF", "ATF" }, { "Gabon", "GA", "GAB" }, 
			{ "Gambia", "GM", "GMB" }, { "Georgia", "GE", "GEO" }, { "Germany", "DE", "DEU" }, { "Ghana", "GH", "GHA" }, { "Gibraltar", "GI", "GIB" }, { "Greece", "GR", "GRC" }, 
			{ "Greenland", "GL", "GRL" }, { "Grenada", "GD", "GRD" }, { "Guadeloupe", "GP", "GLP" }, { "Guam", "GU", "GUM" }, { "Guatemala", "GT", "GTM" }, { "Guinea", "GN", "GIN" }, 
			{ "Guinea-Bissau", "GW", "GNB" }, { "Guyana", "GY", "GUY" }, { "Haiti", "HT", "HTI" }, { "Heard & McDonald Islands", "HM", "HMD" }, { "Honduras", "HN", "HND" }, { "Hong Kong", "HK", "HKG" }, 
			{ "Hungary", "HU", "HUN" }, { "Iceland", "IS", "ISL" }, { "India", "IN", "IND" }, { "Indonesia", "ID", "IDN" }, { "Iran", "IR", "IRN" }, { "Iraq", "IQ", "IRQ" }, { "Ireland", "IE", "IRL" }, 
			{ "Italy", "IT", "ITA" }, { "Jamaica", "JM", "JAM" }, { "Japan", "JP", "JPN" }, { "Jordan", "JO", "JOR" }, { "Kazakhstan", "KZ", "KAZ" }, { "Kenya", "KE", "KEN" }, { "Kiribati", "KI", "KIR" }, 
			{ "Korea, Democratic People's Republic", "KP", "PRK" }, { "Korea", "KR", "KOR" }, { "Kuwait", "KW", "KWT" }, { "Krygyzstan", "KG", "KGZ" }, { "Laos", "LA", "LAO" }, { "Latvia", "LV", "LVA" }, 
			{ "Lebanon", "LB", "LBN" }, { "Lesotho", "LS", "LSO" }, { "Liberia", "LR", "LBR" }, { "Libya", "LY", "LBY" }, { "Liechtenstein", "LI", "LIE" }, { "Lithuania", "LT", "LTU" }, 
			{ "Luxembourg", "LU", "LUX" }, { "Macau", "MO", "MAC" }, { "Macedonia", "MK", "MKD" }, { "Madagascar", "MG", "MDG" }, { "Malawi", "MW", "MWI" }, { "Malaysia", "MY", "MYS" }, { "Maldives", "MV", "MDV" }, 
			{ "Mali", "ML", "MLI" }, { "Malta", "MT", "MLT" }, { "Marshall Islands", "MH", "MHL" }, { "Martinique", "MQ", "MTQ" }, { "Mauritania", "MR", "MRT" }, { "Mauritius", "MU", "MUS" }, { "Mayott", "YT", "MYT" },
			{ "Mexico", "MX", "MEX" }, { "Micronesia", "FM", "FSM" }, { "Moldova", "MD", "MDA" }, { "Monaco", "MC", "MCO" }, { "Mongolia", "MN", "MNG" }, { "Montserrat", "MS", "MSR" }, { "Morocco", "MA", "MAR" }, 
			{ "Mozambique", "MZ", "MOZ" }, { "Namibia", "NA", "NAM" }, { "Nauru", "NR", "NRU" }, { "Nepal", "NP", "NPL" }, { "Netherlands", "NL", "NLD" }, { "Curacao", "AN", "ANT" }, { "New Caledonia", "NC", "NCL" }, 
			{ "New Zealand", "NZ", "NZL" }, { "Nicaragua", "NI", "NIC" }, { "Niger", "NE", "NER" }, { "Nigeria", "NG", "NGA" }, { "Niue", "NU", "NIU" }, { "Norfolk Island", "NF", "NFK" }, 
			{ "Northern Mariana Islands", "MP", "MNP" }, { "Norway", "NO", "NOR" }, { "Oman", "OM", "OMN" }, { "Pakistan", "PK", "PAK" }, { "Palau", "PW", "PLW" }, 
			{ "Palestine", "PS", "PSE" }, { "Panama", "PA", "PAN" }, { "Papua New Guinea", "PG", "PNG" }, { "Paraguay", "PY", "PRY" }, { "Peru", "PER", "PER" }, { "Philippines", "PH", "PHL" }, 
			{ "Pitcairn", "PN", "PCN" }, { "Poland", "PL", "POL" }, { "Portugal", "PT", "PRT" }, { "Puerto Rico", "PR", "PRI" }, { "Qatar", "QA", "QAT" }, { "Reunion", "RE", "REU" }, 
			{ "Romania", "RO", "ROU" }, { "Russia", "RU", "RUS" }, { "Rwanda", "RW", "RWA" }, { "Saint Helena", "SH", "SHN" }, { "Saint Kitts & Nevis", "KN", "KNA" }, { "Saint Lucia", "LC", "LCA" }, 
			{ "Saint Pierre et Miquelon", "PM", "SPM" }, { "Saint Vincent & the Grenadines", "VC", "VCT" }, { "Samoa", "WSD", "WSM" }, { "San Marino", "SM", "SMR" }, { "Sao Tome et Principe", "ST", "STP" }, { "Saudi Arabia", "SA", "SAU" }, { "Senegal", "SN", "SEN" }, 
			{ "Serbia", "CS", "SCG" }, { "Seychelles", "SC", "SYC" }, { "Sierra Leone", "SL", "SLE" }, { "Singapore", "SG", "SGP" }, { "Slovakia", "SK", "SVK" }, { "Slovenia", "SI", "SVN" }, 
			{ "Solomon Islands", "SB", "SLB" }, { "Somalia", "SO", "SOM" }, { "South africa", "ZA", "ZAF" }, { "South Georgia", "GS", "SGS" }, { "Spain", "ES", "ESP" }, { "Sri Lanka", "LK", "LKA" }, { "Sudan", "SD", "SDN" }, { "Suriname", "SR", "SUR" }, { "Svalbard & Jan Mayen Islands", "SJ", "SJM" }, { "Swaziland", "SZ", "SWZ" }, { "Sweden", "SE", "SWE" }, { "Switzerland", "CH", "CHE" }, { "Syria", "SY", "SYR" }, 
			{ "Taiwan", "TW", "TWN" }, { "Tajikistan", "TJ", "TJK" }, { "Tanzania", "TZ", "TZA" }, { "Thailand", "TH", "THA" }, { "Timor-Leste", "TL", "TLS" }, { "Togo", "TG", "TGO" }, { "Tokelau", "TK", "TKL" }, { "Tonga", "TO", "TON" }, { "Trinidad & Tobago", "TT", "TTO" }, { "Tunisia", "TN", "TUN" }, { "Turkey", "TR", "TUR" }, { "Turkmenistan", "TM", "TKM" }, { "Turks & Caicos Islands", "TC", "TCA" }, 
			{ "Tuvalu", "TV", "TUV" }, { "Uganda", "UG", "UGA" }, { "Ukraine", "UA", "UKR" }, { "UAE", "AE", "ARE" }, { "United Kingdom", "GB", "GBR" }, { "United States", "US", "USA" }, 
			{ "United States Minor Outlying Islands", "UM", "UMI" }, { "Uruguay", "UY", "URY" }, { "Uzbekistan", "UZ", "UZB" }, { "Vanuatu", "VU", "VUT" }, { "Vatican City", "VA", "VAT" }, { "Venezuela", "VE", "VEN" }, 
			{ "Vietnam", "VN", "VNM" }, { "Virgin Islands (British)", "VG", "VGB" }, { "Virgin Islands (US)", "VI", "VIR" }, { "Wallis & Futuna Islands", "WF", "WLF" }, { "Western Sahara", "EH", "ESH" }, { "Yemen", "YE", "YEM" }, { "Zambia", "ZM", "ZMB" }, { "Zimbabwe", "ZW", "ZWE" } };
    }
}
