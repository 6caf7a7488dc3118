/*
 * Manages which users belong to which roles. Adding and removing memberships need the thread
 * principal in the "Admin" role, while the finders are open to any caller. CustomPrincipal reads
 * FindByUser to build its role list, so that call runs on every role check.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GarleLia.Data.DAL;

namespace GarleLia
{
    public sealed class UserRoleManager
    {
        private static Data.IUserRoleData c_userRoleData;

        static UserRoleManager()
        {
            c_userRoleData = Data.DataManager.UserRoleData;
        }

        public static void Create(User user, Role role)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            c_userRoleData.Create(user, role);
        }

        public static void Delete(Guid userID, Guid roleID)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            c_userRoleData.Delete(userID, roleID);
        }

        public static List<UserRole> FindByRole(Guid roleID)
        {
            return c_userRoleData.FindByRole(roleID);
        }

        /// <summary>
        /// Has no role check, which lets CustomPrincipal load roles in the middle of a role check
        /// without calling back into IsInRole.
        /// </summary>
        public static List<UserRole> FindByUser(Guid userID)
        {
            return c_userRoleData.FindByUser(userID);
        }

    }

}
