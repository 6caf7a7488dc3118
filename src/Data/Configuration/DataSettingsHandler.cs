/*
 * Turns a custom configuration section into a DataSettings object. Create reads the section's
 * defaultSection attribute and uses it to pick the matching add element under installedAssembly.
 * It then reads four required attributes from that element. A missing attribute or element stops
 * the build with a ConfigurationException, so no partial settings are returned.
 */
using System.Xml;
using System.Configuration;
using GarleLia.Data;

namespace GarleLia.Data.Configuration
{
    internal sealed class DataSettingsHandler : IConfigurationSectionHandler
    {
        #region IConfigurationSectionHandler Members

        /// <summary>
        /// The parent and configContext arguments are ignored. For defaultSection="Main", the add
        /// element with sectionName="Main" supplies all four values.
        /// </summary>
        public object Create(object parent, object configContext, XmlNode section)
        {
            // Read the default section name
            string defaultSection = _ReadDefaultSection(section);
            XmlNode targetSection = _ReadInstalledAssembly(defaultSection, section);

            // Read in all my suff
            string sectionName = _ReadAttributeValue("sectionName", targetSection);
            string targetAssembly = _ReadAttributeValue("targetAssembly", targetSection);
            string targetNamespace = _ReadAttributeValue("targetNamespace", targetSection);
            string connectionString = _ReadAttributeValue("connectionString", targetSection);

            // Return the object
            return new DataSettings(sectionName, targetAssembly, targetNamespace, connectionString);
        }

        #endregion

        private string _ReadDefaultSection(XmlNode section)
        {
            // Attempt to read the default
            XmlAttribute xa = section.Attributes["defaultSection"];
            if (xa == null)
            {
                throw new ConfigurationException("Missing defaultSection attribute!");
            }
            return xa.Value;
        }

        /// <summary>
        /// Matches only add elements under a direct installedAssembly child of the section, and
        /// returns the first match if several share the name.
        /// </summary>
        private XmlNode _ReadInstalledAssembly(string name, XmlNode section)
        {
            // Attempt to read the default
            XmlNode xn = section.SelectSingleNode(
                "installedAssembly/add[@sectionName='" + name + "']");

            if (xn == null)
            {
                throw new ConfigurationException("Unable to locate the installedAssembly " + name + "!");
            }
            return xn;
        }

        /// <summary>
        /// An attribute that is present but empty returns an empty string; only an absent attribute
        /// throws.
        /// </summary>
        private string _ReadAttributeValue(string name, XmlNode assemblySection)
        {
            // Attempt to read the node
            XmlAttribute xa = assemblySection.Attributes[name];
            if (xa == null)
            {
                throw new ConfigurationException("Unable to locate the " + name + " attribute!");
            }
            return xa.Value;
        }
    }
}
