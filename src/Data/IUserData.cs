/*
 * Declares the user data operations that UserData implements. They cover user records, passwords,
 * loading of rights and roles, login session tracking, and a direct SaveChanges for edits made on
 * returned entities.
 */
using System;
using System.Collections.Generic;

using GarleLia.Data.DAL;

namespace GarleLia.Data
{
    public interface IUserData
    {
        #region IUserData interface methods
        Guid Create(string userName, string userPwd, string userFullName, string userDescription, Guid referGUID);
        void Delete(Guid userID);
        void Update(Guid userID, string userName, string userFullName, string userDescription);

        Guid SaveUser(User user);

        void UpdatePassword(Guid userID, string oldUserPwd, string newUserPwd);
        void ResetPassword(Guid userID, string newUserPwd);
        List<User> FindAll();
        User FindByUserName(string userName);
        User FindByPK(Guid userID);
        void LoadRoleRightUser(User user);

        void SaveChanges();

        /// <summary>
        /// UserData implements this to return other recent sessions, leaving out the caller's own
        /// user, machine and Windows account combination.
        /// </summary>
        List<UserLoginDuration> GetUserLogins(string UserID);

        bool UpdateTrackingUserLogin(User user);
        #endregion
    }
}
