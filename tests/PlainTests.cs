/*
 * Checks the parts of the library that need no database. These are the password hash, the data
 * settings read from the configuration file, the refusal of setting sections that lack a part, the
 * entity connection string, the answers a principal gives for the roles and rights it is handed,
 * and the domain lookups made off a domain.
 */
using System;
using System.Configuration;
using System.Data.Entity.Core.EntityClient;
using System.Security.Principal;
using System.Xml;
using GarleLia;
using GarleLia.Configuration;
using GarleLia.Data.Configuration;
using GarleLia.Data.DAL;
using GarleLia.Principal;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// What the library does without a database.
    /// </summary>
    public class PlainTests
    {
        [Fact]
        public void HashDataIsSha1OfTheUtf16TextInHexWithoutLeadingZeros()
        {
            // SHA-1 of "secret" in UTF-16LE is 9ade0725...; each byte is written with {0:X}.
            Assert.Equal("9A9D2B2381D1470DA93591AE2097C7BF72B383E", SecurityManager.HashData("secret"));
        }

        [Fact]
        public void DataSettingsComeFromTheDefaultSectionOfTheConfigFile()
        {
            // The values come from the section that defaultSection names in the test project's
            // configuration file.
            DataSettings settings = SettingsManager.DataSettings;

            Assert.Equal("Security", settings.SectionName);
            Assert.Equal("Security", settings.TargetAssembly);
            Assert.Equal("GarleLia.Data.DAL", settings.TargetNamespace);
            Assert.Equal("Data Source=security.db", settings.ConnectionString);
        }

        [Theory]
        [InlineData("<runtimeSetup><installedAssembly><add sectionName='S' targetAssembly='A' targetNamespace='N' connectionString='C' /></installedAssembly></runtimeSetup>", "defaultSection")]
        [InlineData("<runtimeSetup defaultSection='T'><installedAssembly><add sectionName='S' targetAssembly='A' targetNamespace='N' connectionString='C' /></installedAssembly></runtimeSetup>", "installedAssembly T")]
        [InlineData("<runtimeSetup defaultSection='S'><installedAssembly><add sectionName='S' targetAssembly='A' targetNamespace='N' /></installedAssembly></runtimeSetup>", "connectionString attribute")]
        public void ASectionThatLacksAPartIsRefused(string xml, string missing)
        {
            // The configuration system creates the section's handler from the type that the file names.
            IConfigurationSectionHandler handler = (IConfigurationSectionHandler)Activator.CreateInstance(
                Type.GetType("GarleLia.Data.Configuration.DataSettingsHandler, Security"), true);
            XmlDocument section = new XmlDocument();
            section.LoadXml(xml);

#pragma warning disable CS0618
            // ConfigurationException is marked obsolete, so the warning is silenced around its
            // use.
            ConfigurationException error = Assert.Throws<ConfigurationException>(() => handler.Create(null, null, section.DocumentElement));
#pragma warning restore CS0618
            Assert.Contains(missing, error.Message);
        }

        [Fact]
        public void SecurityConnectionStringNamesTheProviderTheModelAndTheStore()
        {
            EFSecurityConnectionHelper.Instance.ProviderConnectionString = "Data Source=security.db";

            // The entity string wraps the given provider string with the System.Data.SqlClient
            // provider and the model's three metadata resources.
            EntityConnectionStringBuilder built = new EntityConnectionStringBuilder(EFSecurityConnectionHelper.Instance.SecurityConnectionString);

            Assert.Equal("System.Data.SqlClient", built.Provider);
            Assert.Equal("res://*/Data.DAL.SercurityModel.csdl|res://*/Data.DAL.SercurityModel.ssdl|res://*/Data.DAL.SercurityModel.msl", built.Metadata);
            Assert.Equal("Data Source=security.db", built.ProviderConnectionString);
        }

        [Fact]
        public void APrincipalOfGivenRolesAndRightsAnswersForThemAlone()
        {
            CustomPrincipal principal = new CustomPrincipal(new GenericIdentity("ann"), new[] { "Doctor" }, new[] { "patient_view" });

            Assert.True(principal.IsInRole("Doctor"));
            Assert.False(principal.IsInRole("Admin"));
            Assert.True(principal.IsAuthorized("patient_view"));
            Assert.False(principal.IsAuthorized("patient_edit"));
            // A principal authorizes only the rights it was given, so one built from roles alone
            // authorizes none, and a null identity is refused.
            Assert.False(new CustomPrincipal(new GenericIdentity("ann"), new[] { "Doctor" }).IsAuthorized("patient_view"));
            Assert.Throws<ArgumentNullException>(() => new CustomPrincipal(null, new[] { "Doctor" }));
        }

        [Fact]
        public void OffAWindowsDomainNoDomainUserIsFound()
        {
            // Off a domain, each lookup returns false, null or an empty list and none of them
            // throws.
            Assert.False(DomainUserManager.IsJoinDomain);
            Assert.Null(DomainUserManager.GetLoginUserID());
            Assert.Null(DomainUserManager.GetADUserByName(Environment.UserName));
            Assert.Empty(DomainUserManager.GetADUsers());
        }
    }
}
