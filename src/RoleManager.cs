/*
 * Static front for role records. Creating, updating, deleting and saving roles require the current
 * thread's principal to be in the "Admin" role, and the finders are open to any caller. Calls pass
 * straight through to the IRoleData object that DataManager supplies on first use of the class.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GarleLia.Data.DAL;

namespace GarleLia
{
    public sealed class RoleManager
    {
        private static Data.IRoleData c_roleData;


        /// <summary>
        /// Runs once before first use, so every call shares the one role store from DataManager.
        /// </summary>
        static RoleManager()
        {
            c_roleData = Data.DataManager.RoleData;
        }

        public static Guid Create(string roleName, string roleDescription)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            return c_roleData.Create(roleName, roleDescription);
        }

        public static void Delete(Guid roleID)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            c_roleData.Delete(roleID);
        }

        public static void Update(Guid roleID, string roleName, string roleDescription)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            c_roleData.Update(roleID, roleName, roleDescription);
        }

        /// <summary>
        /// Hands the whole Role object to the store after the same Admin check and returns the role
        /// the store gives back.
        /// </summary>
        public static Role SaveRole(Role role)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            return c_roleData.SaveRole(role);
        }

        public static List<Role> FindAll()
        {
            return c_roleData.FindAll();
        }

        public static Role FindByPK(Guid roleID)
        {
            return c_roleData.FindByPK(roleID);
        }

    }

}
