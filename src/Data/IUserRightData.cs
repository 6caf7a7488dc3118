/*
 * Declares operations on UserRight links, each identified by a user ID and right ID pair and
 * carrying an enable flag; UserRightData implements them.
 */
using System;
using System.Collections.Generic;

using GarleLia.Data.DAL;

namespace GarleLia.Data
{
    public interface IUserRightData
    {
        #region IUserRightData interface methods
        void Create(User user, Right right, bool enableFlag);
        void Delete(Guid userID, Guid rightID);
        void Update(Guid userID, Guid rightID, bool enableFlag);

        List<UserRight> FindByUser(Guid userID);
        List<UserRight> FindByRight(Guid rightID);
        #endregion
    }
}
