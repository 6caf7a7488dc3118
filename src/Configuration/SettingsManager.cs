/*
 * Loads the "GarleLia.Data/runtimeSetup" configuration section once, casts it to DataSettings and
 * keeps it in a static field; a missing section leaves null, so the lookup runs again on the next
 * read.
 */
using System.Configuration;
using GarleLia.Data.Configuration;

namespace GarleLia.Configuration
{
    public sealed class SettingsManager
    {
        public static DataSettings DataSettings
        {
            get
            {
                if (c_dataSettings == null)
                    c_dataSettings = (DataSettings)ConfigurationSettings.GetConfig("GarleLia.Data/runtimeSetup");

                return (c_dataSettings);
            }
        }

        private static DataSettings c_dataSettings;
    }

}
