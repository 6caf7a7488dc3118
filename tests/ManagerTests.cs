/*
 * Exercises the create, find, update, save and delete calls of the user, role and right managers
 * and of the managers for their links. Every test runs against the clinic fixture, which the
 * constructor rebuilds, and xUnit constructs the class once for each test. Each test therefore
 * starts from the same stored rights, role and user, and from a shared context that holds nothing
 * yet. Some assertions read back through ContextManager.NewInstance, a separate context, to see
 * what reached the store.
 */
using System;
using System.Linq;
using GarleLia;
using GarleLia.Data.DAL;
using Talmevik.LinkingMedinetAdapterContracts.DataContracts;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Users, roles, rights and their links, kept through the managers.
    /// </summary>
    public class ManagerTests
    {
        public ManagerTests()
        {
            // This rebuilds the one database file and signs in as Admin; the assembly turns off
            // parallel runs because every test shares that file.
            Store.Clinic();
        }

        [Fact]
        public void UsersAreFoundUpdatedAndDeletedWithTheirLinks()
        {
            Assert.Equal("Ann Lee", UserManager.FindByUserName("ann").FullName);
            Assert.Null(UserManager.FindByUserName("nobody"));

            // The rename must keep the user's role link, which the lines below check after the
            // user is read back.
            UserManager.Update(Store.Ann, "anne", "Anne Lee", "Head doctor");
            User user = UserManager.FindByPK(Store.Ann);
            // LoadRolesRights fills the user's role links before UserRoles is read below.
            UserManager.LoadRolesRights(user);
            Assert.Equal("Anne Lee", user.FullName);
            Assert.Equal("Doctor", user.UserRoles.Single().Role.Name);
            Assert.Equal("anne", UserManager.FindAll().Single().Name);

            user.Description = "On leave";
            // A change made on an entity that a manager returned is written by SaveChanges alone,
            // and a fresh context confirms that it was stored.
            UserManager.SaveChanges();
            Assert.Equal("On leave", ContextManager.NewInstance.Context.Users.Single().Description);

            // Deleting the user also removes the user's links, so afterwards no link names the
            // edit right or the doctor role.
            UserManager.Delete(Store.Ann);
            Assert.Null(UserManager.FindByPK(Store.Ann));
            Assert.Empty(UserRightManager.FindByRight(Store.Edit));
            Assert.Empty(UserRoleManager.FindByRole(Store.Doctor));
        }

        [Fact]
        public void SaveUserStoresANewUserWithItsRightsAndRoles()
        {
            User user = new User { Name = "bob", Password = "bobs", FullName = "Bob" };
            // Links on a new user may point at rights and roles built from keys alone; SaveUser
            // stores them against the existing rows and returns the new key.
            user.UserRights.Add(new UserRight { Right = Right.CreateRight(Store.View), Enable = false });
            user.UserRoles.Add(new UserRole { Role = Role.CreateRole(Store.Doctor) });

            Guid bob = UserManager.SaveUser(user);

            Assert.True(SecurityManager.Authenticate("bob", "bobs"));
            Assert.False(UserRightManager.FindByUser(bob).Single().Enable);
            Assert.Equal(Store.Doctor, UserRoleManager.FindByUser(bob).Single().Role.roleGUID);
            // Doctor grants view, but the user's own disabled view right cancels that grant, so no
            // right is left effective.
            Assert.Empty(SecurityManager.EffectiveRights(bob));
        }

        [Fact]
        public void SaveUserReplacesTheRightsAndRolesOfAStoredUser()
        {
            User user = User.CreateUser(Store.Ann);
            user.Name = "ann";
            // With a blank password the stored password stays as it was, and setting Active to
            // false stamps DeleteDate when the user is saved.
            user.Password = "";
            user.Active = false;
            user.UserRights.Add(new UserRight { Right = Right.CreateRight(Store.View), Enable = true });

            // For a stored key, SaveUser replaces the links: the doctor role and the edit right
            // go, and only the view right stays.
            UserManager.SaveUser(user);

            User saved = UserManager.FindByPK(Store.Ann);
            Assert.Equal("patient_view", saved.UserRights.Single().Right.Name);
            Assert.Empty(saved.UserRoles);
            Assert.NotNull(saved.DeleteDate);
            Assert.True(SecurityManager.Authenticate("ann", "secret"));
        }

        [Fact]
        public void RolesAreUpdatedSavedWithTheirRightsAndFound()
        {
            RoleManager.Update(Store.Doctor, "Physician", "Treats patients");
            Role nurse = new Role { Name = "Nurse" };
            nurse.RoleRights.Add(new RoleRight { Right = Right.CreateRight(Store.Edit) });

            // SaveRole returns the saved role, and its key then finds both the role and its right
            // link.
            Guid saved = RoleManager.SaveRole(nurse).roleGUID;

            Assert.Equal("Physician", RoleManager.FindByPK(Store.Doctor).Name);
            Assert.Equal("patient_edit", RoleManager.FindByPK(saved).RoleRights.Single().Right.Name);
            // FindAll gives no order that the test relies on, so the names are sorted before they
            // are compared.
            Assert.Equal(new[] { "Nurse", "Physician" }, RoleManager.FindAll().Select(r => r.Name).OrderBy(n => n));
        }

        [Fact]
        public void ARoleInUseIsKeptAndAFreeOneIsDeletedWithItsRights()
        {
            Guid nurse = RoleManager.Create("Nurse", "");
            RoleRightManager.Create(RoleManager.FindByPK(nurse), RightManager.FindByPK(Store.View));

            // Doctor is still linked to a user, so deleting it throws and the role is kept. Nurse
            // holds only a right link, and that link is deleted with the role.
            Assert.Throws<SecurityDataException>(() => RoleManager.Delete(Store.Doctor));
            RoleManager.Delete(nurse);

            Assert.Null(RoleManager.FindByPK(nurse));
            Assert.Equal(Store.Doctor, RoleRightManager.FindByRight(Store.View).Single().Role.roleGUID);
        }

        [Fact]
        public void RightsAreUpdatedAndFound()
        {
            RightManager.Update(Store.Edit, "patient_change", "Change patients");

            Assert.Equal("patient_change", RightManager.FindByPK(Store.Edit).Name);
            Assert.Equal(new[] { "patient_change", "patient_view" }, RightManager.FindAll().Select(r => r.Name).OrderBy(n => n));
        }

        [Fact]
        public void ADuplicateRightNameIsRefusedOnCreateAndOnRename()
        {
            // Assert.Throws matches the exact type, so either call has to throw Exception itself
            // and not a type derived from it.
            Assert.Throws<Exception>(() => RightManager.Create("patient_view", ""));
            Assert.Throws<Exception>(() => RightManager.Update(Store.Edit, "patient_view", ""));

            Assert.Equal("patient_edit", RightManager.FindByPK(Store.Edit).Name);
            Assert.Equal(2, RightManager.FindAll().Count);
        }

        [Fact]
        public void ARightInUseIsKeptAndAFreeOneIsDeleted()
        {
            Guid invoice = RightManager.Create("invoice_view", "");

            // View is held through the role and Edit is held directly by the user; each kind of
            // use blocks deletion.
            Assert.Throws<SecurityDataException>(() => RightManager.Delete(Store.View));
            Assert.Throws<SecurityDataException>(() => RightManager.Delete(Store.Edit));
            RightManager.Delete(invoice);

            Assert.Null(RightManager.FindByPK(invoice));
            Assert.NotNull(RightManager.FindByPK(Store.View));
        }

        [Fact]
        public void LinksAreFoundChangedAndRemovedThroughTheirManagers()
        {
            Assert.Equal(Store.View, RoleRightManager.FindByRole(Store.Doctor).Single().Right.rightGUID);
            Assert.Equal(Store.Ann, UserRoleManager.FindByRole(Store.Doctor).Single().User.userGUID);

            // Update changes the Enable flag of the existing link and adds no new one, as Single
            // below shows.
            UserRightManager.Update(Store.Ann, Store.Edit, false);
            Assert.False(UserRightManager.FindByRight(Store.Edit).Single().Enable);

            // Links are removed by their pair of keys, one pair for each kind of link.
            RoleRightManager.Delete(Store.Doctor, Store.View);
            UserRightManager.Delete(Store.Ann, Store.Edit);
            UserRoleManager.Delete(Store.Ann, Store.Doctor);
            Assert.Empty(RoleRightManager.FindByRole(Store.Doctor));
            Assert.Empty(UserRightManager.FindByUser(Store.Ann));
            Assert.Empty(UserRoleManager.FindByUser(Store.Ann));
        }

        [Fact]
        public void UserDataFindsTheUsersHoldingARightOrARole()
        {
            UserData users = new UserData();

            // A right held through a role (view) and a right held directly (edit) both make the
            // user a holder.
            Assert.Equal("ann", users.FindByRight("patient_view").Single().Name);
            Assert.Equal("ann", users.FindByRight("patient_edit").Single().Name);
            Assert.Empty(users.FindByRight("invoice_view"));
            Assert.Equal("ann", users.FindByRole("Doctor").Single().Name);
            Assert.Empty(users.FindByRole("Nurse"));
        }

        [Fact]
        public void ContextManagerSharesOneContextUntilItIsReset()
        {
            SercurityContext shared = ContextManager.Instance.Context;
            SercurityContext other = ContextManager.NewInstance.Context;

            // Instance returns the same context until ResetInstance is called, while NewInstance
            // returns a separate one that still reads the same store.
            Assert.Same(shared, ContextManager.Instance.Context);
            Assert.NotSame(shared, other);
            Assert.Equal(2, other.Rights.Count());
            ContextManager.ResetInstance();
            Assert.NotSame(shared, ContextManager.Instance.Context);
        }

        [Fact]
        public void TheLinkedSystemSeesTheUserThroughItsInterfaces()
        {
            User user = UserManager.FindByPK(Store.Ann);
            ILinkingSecurityUser linked = user;
            ILinkingAuditable audited = user;

            Assert.Equal(Store.Ann, linked.GUID);
            Assert.Equal("ann", linked.UserName);
            // RoleNames follows each role name with the ';' delimiter, which gives "Doctor;" for
            // the single role.
            Assert.Equal("Doctor;", linked.RoleNames);
            Assert.Equal(user.CreateDate, audited.RecordCreatedDate);
            Assert.False(linked.Archived);

            // Archived writes through to the user: setting it stamps DeleteDate and clears Active,
            // and LinkedUserGuid sets PracnetUserGuid.
            linked.Archived = true;
            linked.LinkedUserGuid = Store.AnnContact;

            Assert.Equal(user.DeleteDate, audited.DeletedDate);
            Assert.NotNull(audited.DeletedDate);
            Assert.False(user.Active);
            Assert.Equal(Store.AnnContact, user.PracnetUserGuid);
        }

        [Fact]
        public void SecurityUserViewsListTheStoredUsers()
        {
            SecurityUserView seen = ContextManager.Instance.Context.SecurityUserViews.Single();

            Assert.Equal(Store.Ann, seen.UserGUID);
            Assert.Equal("ann", seen.UserName);
        }
    }
}
