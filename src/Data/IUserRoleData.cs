/*
 * Declares operations on UserRole links between users and roles, identified by user ID and role
 * ID; UserRoleData implements them.
 */
using System;
using System.Collections.Generic;

using GarleLia.Data.DAL;

namespace GarleLia.Data
{
    public interface IUserRoleData
    {
        #region IUserRoleData interface methods
        void Create(User user, Role role);
        void Delete(Guid userID, Guid roleID);

        List<UserRole> FindByUser(Guid userID);
        List<UserRole> FindByRole(Guid roleID);
        #endregion
    }
}
