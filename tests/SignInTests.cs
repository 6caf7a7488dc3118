/*
 * Signs users in and checks what they may do afterwards, against the clinic fixture, which is
 * rebuilt before each test. It covers password checks and the login stamp, and the effective
 * rights formed from role grants and the user's own enabled or disabled rights. It also covers the
 * identity and principal put on the thread, the view and edit answers of the shared
 * Authenticate.Instance, and the rule that changing calls need Admin. Password changes and the
 * rows that track logins come last.
 */
using System;
using System.Linq;
using System.Threading;
using GarleLia;
using GarleLia.Principal;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Signing in and what the signed-in user may do.
    /// </summary>
    public class SignInTests
    {
        public SignInTests()
        {
            // The thread is left signed in as Admin; tests that need another principal replace it.
            Store.Clinic();
        }

        [Fact]
        public void AuthenticateAcceptsTheRightPasswordStampsTheLoginAndRefusesAWrongOne()
        {
            Assert.False(SecurityManager.Authenticate("ann", "wrong"));
            // A failed sign-in leaves LastLogin null, and only a successful one stamps it.
            Assert.Null(UserManager.FindByPK(Store.Ann).LastLogin);

            Assert.True(SecurityManager.Authenticate("ann", "secret"));
            Assert.NotNull(UserManager.FindByPK(Store.Ann).LastLogin);
        }

        [Fact]
        public void EffectiveRightsJoinTheRolesRightsAndTheUsersOwn()
        {
            Assert.Equal(new[] { "patient_edit", "patient_view" }, SecurityManager.EffectiveRights(Store.Ann).OrderBy(r => r));
            // View comes through the role and edit from the user's own enabled right; an unknown
            // key gives an empty list and does not throw.
            Assert.Empty(SecurityManager.EffectiveRights(Guid.NewGuid()));
        }

        [Fact]
        public void ADisabledUserRightOverridesTwoRolesGrants()
        {
            Guid nurse = RoleManager.Create("Nurse", "Cares for patients");
            RoleRightManager.Create(RoleManager.FindByPK(nurse), RightManager.FindByPK(Store.View));
            UserRoleManager.Create(UserManager.FindByPK(Store.Ann), RoleManager.FindByPK(nurse));
            UserRightManager.Create(UserManager.FindByPK(Store.Ann), RightManager.FindByPK(Store.View), false);

            // Doctor and Nurse both grant view and the user's edit right stays enabled, so the
            // disabled view right leaves edit alone.
            Assert.Equal(new[] { "patient_edit" }, SecurityManager.EffectiveRights(Store.Ann));
        }

        [Fact]
        public void TheSignedInUserIsKnownByIdentityAndPrincipal()
        {
            Store.SignIn("ann");

            // The identity resolves the stored user by name, which gives back both the user key
            // and the contact key given at creation.
            Assert.Equal(Store.Ann, CustomIdentity.GetCurrentUserGuid());
            Assert.Equal(Store.AnnContact, CustomIdentity.GetCurrentContactGuid());
            Assert.True(Thread.CurrentPrincipal.IsInRole("Doctor"));
            Assert.False(Thread.CurrentPrincipal.IsInRole("Admin"));
            CustomPrincipal principal = (CustomPrincipal)Thread.CurrentPrincipal;
            Assert.True(principal.IsAuthorized("patient_view"));
            Assert.True(principal.IsAuthorized("patient_edit"));
        }

        [Fact]
        public void AnUnknownNameIsRefusedByCustomIdentity()
        {
            // CustomIdentity throws for a name that no stored user has.
            Assert.Throws<SecurityException>(() => new CustomIdentity("nobody"));
        }

        [Fact]
        public void AuthenticateInstanceTellsWhatTheSignedInUserMayDo()
        {
            RightManager.Create("invoice_view", "See invoices");
            Store.SignIn("ann");

            // Right names take the form area_action: patient_view and patient_edit answer CanView
            // and CanEdit for "patient", and invoice_view is stored but not held by the user.
            Authenticate.Instance.Refresh();

            Assert.Equal(Store.Ann, Authenticate.Instance.UserId);
            Assert.True(Authenticate.Instance.CanView("patient"));
            Assert.True(Authenticate.Instance.CanEdit("patient"));
            Assert.False(Authenticate.Instance.CanView("invoice"));
            Assert.Equal(new[] { "edit", "view" }, Authenticate.Instance.GetAuthenticateRights("patient").OrderBy(r => r));
            // With UseAuthenticate off every check passes, even for a right the user lacks. The
            // flag is set back because Instance is shared by later tests.
            Authenticate.Instance.UseAuthenticate = false;
            Assert.True(Authenticate.Instance.CanView("invoice"));
            Authenticate.Instance.UseAuthenticate = true;
        }

        [Fact]
        public void ChangingCallsAreRefusedWithoutAdmin()
        {
            Store.SignIn("ann");

            // Every changing call throws for a user without Admin, SaveChanges included; once
            // Admin is signed back in, the reads show nothing changed.
            Assert.Throws<SecurityException>(() => RightManager.Create("invoice_view", ""));
            Assert.Throws<SecurityException>(() => RoleManager.Delete(Store.Doctor));
            Assert.Throws<SecurityException>(() => UserManager.ResetPassword(Store.Ann, "x"));
            Assert.Throws<SecurityException>(() => UserRoleManager.Delete(Store.Ann, Store.Doctor));
            Assert.Throws<SecurityException>(() => UserManager.SaveChanges());
            Store.SignInAsAdmin();
            Assert.Equal(2, RightManager.FindAll().Count);
            Assert.Single(UserRoleManager.FindByUser(Store.Ann));
        }

        [Fact]
        public void UpdatePasswordChangesTheOwnOrAsAdminAnothersAndRefusesAWrongOldOne()
        {
            Guid bob = UserManager.Create("bob", "bobs", "Bob", "", 0, Guid.Empty);
            // An administrator who is a domain user changes bob's password: the domain account to
            // change is bob's, who has none, not the administrator's.
            UserManager.FindByPK(UserManager.Create("admin", "root", "Admin", "", 0, Guid.Empty)).DomainUserGuid = Guid.NewGuid();
            UserManager.SaveChanges();
            UserManager.UpdatePassword(bob, "bobs", "bobby");
            Assert.True(SecurityManager.Authenticate("bob", "bobby"));
            Store.SignIn("ann");

            // Signed in as a plain user, the user may change only their own password, and only
            // when the old one is given right.
            Assert.Throws<SecurityException>(() => UserManager.UpdatePassword(Store.Ann, "wrong", "better"));
            Assert.Throws<SecurityException>(() => UserManager.UpdatePassword(bob, "bobby", "better"));
            UserManager.UpdatePassword(Store.Ann, "secret", "better");

            Assert.False(SecurityManager.Authenticate("ann", "secret"));
            Assert.True(SecurityManager.Authenticate("ann", "better"));
        }

        [Fact]
        public void ResetPasswordSetsANewPassword()
        {
            UserManager.ResetPassword(Store.Ann, "fresh");

            Assert.True(SecurityManager.Authenticate("ann", "fresh"));
        }

        [Fact]
        public void UpdateTrackingUserLoginRecordsALoginRowAndMovesItOnTheNextCall()
        {
            // The first call adds one tracking row whose start and last-notify times are equal; a
            // null user gets false and adds nothing.
            Assert.True(UserManager.UpdateTrackingUserLogin(UserManager.FindByPK(Store.Ann)));

            GarleLia.Data.DAL.UserLoginDuration login = GarleLia.Data.DAL.ContextManager.Instance.Context.UserLoginDurations.Single();
            Assert.Equal(Store.Ann, login.MedUserID);
            Assert.Equal("ann", login.MedUser);
            Assert.Equal(Environment.MachineName, login.ComputerName);
            Assert.NotNull(login.StartTime);
            Assert.Equal(login.StartTime, login.LastNotifyTime);
            Assert.False(UserManager.UpdateTrackingUserLogin(null));

            // Last-notify is moved back a minute, and the next call must move it forward again,
            // which a fresh context confirms.
            DateTime notified = login.LastNotifyTime.Value.AddMinutes(-1);
            login.LastNotifyTime = notified;
            UserManager.SaveChanges();
            Assert.True(UserManager.UpdateTrackingUserLogin(UserManager.FindByPK(Store.Ann)));

            login = GarleLia.Data.DAL.ContextManager.NewInstance.Context.UserLoginDurations.Single();
            Assert.True(login.LastNotifyTime > notified);
        }

        [Fact]
        public void GetConcurrentUsersListsTheOtherUsersLogins()
        {
            Guid bob = UserManager.Create("bob", "pw", "Bob Stone", "", 0, Guid.NewGuid());
            Assert.True(UserManager.UpdateTrackingUserLogin(UserManager.FindByPK(Store.Ann)));
            Assert.True(UserManager.UpdateTrackingUserLogin(UserManager.FindByPK(bob)));

            // GetConcurrentUsers takes the caller's key as text and lists the login rows of the
            // other users only.
            Assert.Equal("bob", UserManager.GetConcurrentUsers(Store.Ann.ToString()).Single().MedUser);
        }
    }
}
