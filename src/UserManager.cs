/*
 * Static front for user records. Every change needs the thread principal in the "Admin" role,
 * except UpdatePassword, which also lets users change their own password; finders and login
 * tracking have no check. Passwords are hashed with SecurityManager.HashData before they reach the
 * IUserData store, and an empty password stays an empty string. UpdatePassword also changes the
 * password of the matching Active Directory account when the user record is tied to a domain user.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Threading;
using GarleLia.Data;
using GarleLia.Data.DAL;

namespace GarleLia
{
    public sealed class UserManager
    {
        private static Data.IUserData c_userData;

        static UserManager()
        {
            c_userData = Data.DataManager.UserData;
        }

        /// <summary>
        /// userPwd must not be null, since its Length is read; a non-empty value is stored as its
        /// hash.
        /// </summary>
        public static Guid Create(string userName, string userPwd, string userFullName, string userDescription, int referId, Guid referGUID)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            if (userPwd.Length > 0)
            {
                userPwd = SecurityManager.HashData(userPwd);
            }


            return c_userData.Create(userName, userPwd, userFullName, userDescription, referGUID);
        }

        public static void Delete(Guid userID)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            c_userData.Delete(userID);
        }

        public static void Update(Guid userID, string userName, string userFullName, string userDescription)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            c_userData.Update(userID, userName, userFullName, userDescription);
        }

        public static Guid SaveUser(User user)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            // The hash is written back into the User passed in, so the caller's object holds the
            // hash after this call.
            if (user.Password.Length > 0)
            {
                user.Password = SecurityManager.HashData(user.Password);
            }

            return c_userData.SaveUser(user);
        }

        public static void LoadRolesRights(User user)
        {
            c_userData.LoadRoleRightUser(user);
        }

        /// <summary>
        /// Passes the user ID string to the store unchanged, with no role check.
        /// </summary>
        public static List<UserLoginDuration> GetConcurrentUsers(string UserID)
        {
            return c_userData.GetUserLogins(UserID);
        }

        public static bool UpdateTrackingUserLogin(User user)
        {
            return c_userData.UpdateTrackingUserLogin(user);
        }

        /// <summary>
        /// Update password and sync with domain
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="oldUserPwd"></param>
        /// <param name="newUserPwd"></param>
        public static void UpdatePassword(Guid userID, string oldUserPwd, string newUserPwd)
        {
            // Any authenticated identity passes this first check; the role test below applies only
            // to identities reporting the "Custom" authentication type.
            if (!Thread.CurrentPrincipal.Identity.IsAuthenticated)
                throw new SecurityException("User must be authenticated in order to perform this action!");

            if (Thread.CurrentPrincipal.Identity.AuthenticationType == "Custom")
            {
                // A user with a custom identity may change only their own password unless they are
                // in the Admin role.
                if (((Principal.CustomIdentity)Thread.CurrentPrincipal.Identity).UserID != userID && !Thread.CurrentPrincipal.IsInRole("Admin"))

                    throw new SecurityException("User must be in the Admin role to perform this action!");
            }

            //Update password with domain
            User u = FindByPK(userID);
            if (u != null)
            {
                // The domain password is changed before hashing because Active Directory needs the
                // plain old and new passwords. If that change throws, the exception leaves the
                // method and the database password is not updated.
                if (u.DomainUserGuid != null)
                {
                    // Looks up the account by the user record's Name as the sAMAccountName in the
                    // current user's domain; when no account is found, the domain step is skipped.
                    using (PrincipalContext pc = new PrincipalContext(ContextType.Domain, Environment.UserDomainName))
                    using (UserPrincipal p = UserPrincipal.FindByIdentity(pc, IdentityType.SamAccountName, u.Name))
                    {
                        if (p != null)
                        {
                            p.ChangePassword(oldUserPwd, newUserPwd);
                        }
                    }
                }
            }

            // Both values are hashed the same way as in Create, so they have the form in which
            // passwords are stored.
            if (oldUserPwd.Length > 0)
            {
                oldUserPwd = SecurityManager.HashData(oldUserPwd);
            }

            if (newUserPwd.Length > 0)
            {
                newUserPwd = SecurityManager.HashData(newUserPwd);
            }

            c_userData.UpdatePassword(userID, oldUserPwd, newUserPwd);
        }

        /// <summary>
        /// Unlike UpdatePassword, no old password is needed, so only admins may reset a password.
        /// </summary>
        public static void ResetPassword(Guid userID, string newUserPwd)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");


            if (newUserPwd.Length > 0)
            {
                newUserPwd = SecurityManager.HashData(newUserPwd);
            }

            c_userData.ResetPassword(userID, newUserPwd);
        }

        public static List<User> FindAll()
        {
            return c_userData.FindAll();
        }

        public static User FindByPK(Guid userID)
        {
            return c_userData.FindByPK(userID);
        }

        public static User FindByUserName(string userName)
        {
            return c_userData.FindByUserName(userName);
        }

        /// <summary>
        /// Asks the store to save its changes after the Admin check.
        /// </summary>
        public static void SaveChanges()
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            c_userData.SaveChanges();
        }

    }

}
