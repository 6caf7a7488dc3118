using System;
using System.IO;
using System.Security.Principal;
using System.Threading;
using GarleLia;
using GarleLia.Data.DAL;
using GarleLia.Principal;
using SqlServerStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    /// <summary>
    /// A fresh database behind the library's context, and the principals a host program sets.
    /// </summary>
    static class Store
    {
        static Store()
        {
            SqlServer.Register();
        }

        public static void Fresh()
        {
            string connectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), "security-tests.db");
            SqlServer.CreateDatabase(connectionString);
            EFSecurityConnectionHelper.Instance.ProviderConnectionString = connectionString;
            ContextManager.ConnectionString = EFSecurityConnectionHelper.Instance.SecurityConnectionString;
            ContextManager.ResetInstance();
            SignInAsAdmin();
        }

        public static Guid View, Edit, Doctor, Ann, AnnContact;

        /// <summary>
        /// Two rights, a role that holds one of them, and a user in that role who holds the other,
        /// already stored.
        /// </summary>
        public static void Clinic()
        {
            Fresh();
            View = RightManager.Create("patient_view", "See patients");
            Edit = RightManager.Create("patient_edit", "Change patients");
            Doctor = RoleManager.Create("Doctor", "Treats patients");
            RoleRightManager.Create(RoleManager.FindByPK(Doctor), RightManager.FindByPK(View));
            AnnContact = Guid.NewGuid();
            Ann = UserManager.Create("ann", "secret", "Ann Lee", "", 0, AnnContact);
            UserRoleManager.Create(UserManager.FindByPK(Ann), RoleManager.FindByPK(Doctor));
            UserRightManager.Create(UserManager.FindByPK(Ann), RightManager.FindByPK(Edit), true);
            // The tests start, as a program does, with a context that holds nothing yet.
            ContextManager.ResetInstance();
        }

        public static void SignInAsAdmin()
        {
            Thread.CurrentPrincipal = new CustomPrincipal(new GenericIdentity("admin"), new[] { "Admin" });
        }

        public static void SignIn(string name)
        {
            Thread.CurrentPrincipal = new CustomPrincipal(new CustomIdentity(name));
        }
    }
}
