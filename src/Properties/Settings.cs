/*
 * Typed access to the user-scoped application settings: the stop word list as one
 * newline-separated string, and the number of review pages fetched for each product.
 */
using System.Configuration;

namespace SelriLia.Properties
{
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// One synchronized instance is shared through Default; changes made through it persist
        /// only after Save is called.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// The default list has one word per line separated by CRLF, and the StopWords window edits
        /// this text directly.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("a\r\nan\r\nand\r\nas\r\nat\r\nbut\r\nfor\r\nI\r\nin\r\nis\r\nit\r\nmy\r\nof\r\non\r\nthe\r\nthis\r\nto\r\nwas\r\nwith")]
        public string StopWords
        {
            get
            {
                return ((string)(this["StopWords"]));
            }
            set
            {
                this["StopWords"] = value;
            }
        }

        /// <summary>
        /// Defaults to 1; the Settings window stores only values of at least 1.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("1")]
        public int Pages
        {
            get
            {
                return ((int)(this["Pages"]));
            }
            set
            {
                this["Pages"] = value;
            }
        }
    }
}
