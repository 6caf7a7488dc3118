/*
 * Runs the library from end to end against a newly created database. The connection strings are
 * wired first and the schema is built. Under an administrator principal it creates two rights, a
 * role that holds one of them, and a user in that role who holds the other directly. It then tries
 * a wrong password and a right one, puts the user's own identity on the thread, and prints the
 * role checks, the effective rights and the view and edit answers for patients.
 */
using System;
using System.Security.Principal;
using System.Threading;
using GarleLia;
using GarleLia.Configuration;
using GarleLia.Data.DAL;
using GarleLia.Principal;
using SqlServerStandIn;

namespace Example
{
    /// <summary>
    /// The library as a host program uses it: an administrator sets up rights, a role and a user,
    /// then the user signs in and the program asks what the user may do.
    /// </summary>
    class Program
    {
        static void Main()
        {
            string connectionString = SettingsManager.DataSettings.ConnectionString;
            // SecurityConnectionString is built from the provider string, so the provider string
            // has to be set before the next line reads it.
            EFSecurityConnectionHelper.Instance.ProviderConnectionString = connectionString;
            ContextManager.ConnectionString = EFSecurityConnectionHelper.Instance.SecurityConnectionString;
            // Register installs the provider configuration, so it must run before any context is
            // used; CreateDatabase then deletes the file and rebuilds it from the embedded schema.
            SqlServer.Register();
            SqlServer.CreateDatabase(connectionString);

            // Changing calls are refused to any principal without the Admin role, so the setup
            // steps run under this one.
            Thread.CurrentPrincipal = new CustomPrincipal(new GenericIdentity("admin"), new[] { "Admin" });
            Guid view = RightManager.Create("patient_view", "See patients");
            Guid edit = RightManager.Create("patient_edit", "Change patients");
            Guid doctor = RoleManager.Create("Doctor", "Treats patients");
            RoleRightManager.Create(RoleManager.FindByPK(doctor), RightManager.FindByPK(view));
            Guid ann = UserManager.Create("ann", "secret", "Ann Lee", "", 0, Guid.Empty);
            UserRoleManager.Create(UserManager.FindByPK(ann), RoleManager.FindByPK(doctor));
            // The user gets the edit right directly and the view right through the role, so the
            // effective rights printed below are both.
            UserRightManager.Create(UserManager.FindByPK(ann), RightManager.FindByPK(edit), true);

            Console.WriteLine("Sign-in with a wrong password: " + SecurityManager.Authenticate("ann", "wrong"));
            Console.WriteLine("Sign-in with the right password: " + SecurityManager.Authenticate("ann", "secret"));
            // CustomIdentity looks the stored user up by name, and the principal built from it
            // answers for that user's stored roles and rights.
            Thread.CurrentPrincipal = new CustomPrincipal(new CustomIdentity("ann"));

            Console.WriteLine("In role Doctor: " + Thread.CurrentPrincipal.IsInRole("Doctor"));
            Console.WriteLine("In role Admin: " + Thread.CurrentPrincipal.IsInRole("Admin"));
            Console.WriteLine("Effective rights: " + string.Join(", ", SecurityManager.EffectiveRights(ann)));
            // Refresh is called after the principal is set and before any view or edit answer is
            // read.
            Authenticate.Instance.Refresh();
            Console.WriteLine("patient: view " + Authenticate.Instance.CanView("patient") + ", edit " + Authenticate.Instance.CanEdit("patient"));
        }
    }
}
