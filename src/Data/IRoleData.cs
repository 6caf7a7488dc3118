/*
 * Declares role data operations: create, delete and update by Guid, find all roles or one by key,
 * and SaveRole, which takes a Role and returns a Role.
 */
using System;
using System.Collections.Generic;

using GarleLia.Data.DAL;

namespace GarleLia.Data
{
    public interface IRoleData
    {
        #region IRoleData interface methods
        Guid Create(string roleName, string roleDescription);
        void Delete(Guid roleID);
        void Update(Guid roleID, string roleName, string roleDescription);

        Role SaveRole(Role role);

        List<Role> FindAll();
        Role FindByPK(Guid roleID);
        #endregion
    }
}
