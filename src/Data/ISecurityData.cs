/*
 * Declares a check of a user name and password, and a lookup of a user's effective rights as
 * strings.
 */
using System;

using GarleLia.Data.DAL;

namespace GarleLia.Data
{
    public interface ISecurityData
    {
        #region ISecurityData interface methods
        bool Authenticate(string userName, string userPwd);

        string[] EffectiveRights(Guid userID);

        #endregion
    }
}
