/*
 * Links rights to roles. Adding or removing a role-right link needs the thread principal in the
 * "Admin" role, while listing links by role or by right does not. Every call goes to the
 * IRoleRightData object taken from DataManager.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GarleLia.Data.DAL;

namespace GarleLia
{
    public sealed class RoleRightManager
    {
        private static Data.IRoleRightData c_roleRightData;

        static RoleRightManager()
        {
            c_roleRightData = Data.DataManager.RoleRightData;
        }

        public static void Create(Role role, Right right)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            c_roleRightData.Create(role, right);
        }

        /// <summary>
        /// Removal is keyed by the role Guid and right Guid together, the same pair that Create
        /// receives as objects.
        /// </summary>
        public static void Delete(Guid roleID, Guid rightID)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            c_roleRightData.Delete(roleID, rightID);
        }

        public static List<RoleRight> FindByRight(Guid rightID)
        {
            return c_roleRightData.FindByRight(rightID);
        }

        public static List<RoleRight> FindByRole(Guid roleID)
        {
            return c_roleRightData.FindByRole(roleID);
        }

    }

}
