/*
 * Builds an Entity Framework connection string for the security model from the SQL Server provider
 * name, the model's embedded metadata resources and a provider connection string set on the shared
 * Instance. Set ProviderConnectionString before reading SecurityConnectionString; until then the
 * provider part is empty.
 */
using System.Data.Entity.Core.EntityClient;

namespace GarleLia.Data.DAL
{
    public class EFSecurityConnectionHelper
    {
        const string _providerName = "System.Data.SqlClient";
        /// <summary>
        /// Names the conceptual, storage and mapping resources embedded in the assembly; these
        /// paths must match the model's resource names for the metadata to load.
        /// </summary>
        const string _clinicSecurityMetaData = "res://*/Data.DAL.SercurityModel.csdl|"
                                              + "res://*/Data.DAL.SercurityModel.ssdl|"
                                              + "res://*/Data.DAL.SercurityModel.msl";

        string _providerConstr;



        private static EFSecurityConnectionHelper _instance;

        private EFSecurityConnectionHelper()
        {
            _providerConstr = string.Empty;
        }

        /// <summary>
        /// Provider connection string to database
        /// </summary>
        public string ProviderConnectionString
        {
            get { return _providerConstr; }
            set
            {
                _providerConstr = value;
            }
        }

        public string SecurityConnectionString
        {
            get
            {
                // A new builder runs on every read, so a changed provider string shows up on the
                // next read.
                EntityConnectionStringBuilder entityBuilder = new EntityConnectionStringBuilder
                {
                    Provider = _providerName,
                    Metadata = _clinicSecurityMetaData,
                    ProviderConnectionString = _providerConstr
                };
                return entityBuilder.ConnectionString;

            }
        }

        public static EFSecurityConnectionHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EFSecurityConnectionHelper();
                }
                return _instance;
            }
        }
    }
}
