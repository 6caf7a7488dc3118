/*
 * Declares links between roles and rights: create from a Role and a Right, delete by both IDs, and
 * list links by either ID.
 */
using System;
using System.Collections.Generic;

using GarleLia.Data.DAL;

namespace GarleLia.Data
{
    public interface IRoleRightData
    {
        #region IRoleRightData interface methods
        void Create(Role role, Right right);
        void Delete(Guid roleID, Guid rightID);

        List<RoleRight> FindByRight(Guid rightID);
        List<RoleRight> FindByRole(Guid roleID);

        #endregion
    }
}
