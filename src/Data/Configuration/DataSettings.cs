/*
 * Holds four configuration strings read from one installedAssembly entry: a section name, a target
 * assembly, a target namespace and a connection string. Values are set once through the internal
 * constructor and are exposed read-only.
 */
namespace GarleLia.Data.Configuration
{
    public sealed class DataSettings
    {
        string m_sectionName;
        string m_targetAssembly;
        string m_targetNamespace;
        string m_connectionString;

        public string SectionName
        {
            get { return m_sectionName; }
        }

        public string TargetAssembly
        {
            get { return m_targetAssembly; }
        }

        public string TargetNamespace
        {
            get { return m_targetNamespace; }
        }

        public string ConnectionString
        {
            get { return m_connectionString; }
        }

        /// <summary>
        /// Internal, so instances come from code in this assembly, such as the configuration
        /// section handler. Arguments are stored exactly as given, nulls included.
        /// </summary>
        internal DataSettings(
            string sectionName, 
            string targetAssembly, 
            string targetNamespace, 
            string connectionString)
        {
            m_sectionName = sectionName;
            m_targetAssembly = targetAssembly;
            m_targetNamespace = targetNamespace;
            m_connectionString = connectionString;
        }
    }
}
