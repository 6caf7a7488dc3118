/*
 * Grants or revokes single rights directly on users. Creating, updating and deleting a user-right
 * link need the thread principal in the "Admin" role, while listing links by user or by right does
 * not. The enableFlag on each link is passed to the IUserRightData store unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GarleLia.Data.DAL;

namespace GarleLia
{
    public sealed class UserRightManager
    {
        private static Data.IUserRightData c_userRightData;

        /// <summary>
        /// Keeps the store that DataManager hands out, the same object every other reader of
        /// DataManager.UserRightData gets.
        /// </summary>
        static UserRightManager()
        {
            c_userRightData = Data.DataManager.UserRightData;
        }

        public static void Create(User user, Right right, bool enableFlag)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            c_userRightData.Create(user, right, enableFlag);
        }

        public static void Delete(Guid userID, Guid rightID)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            c_userRightData.Delete(userID, rightID);
        }

        /// <summary>
        /// Sets the flag on the link keyed by the user Guid and right Guid.
        /// </summary>
        public static void Update(Guid userID, Guid rightID, bool enableFlag)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            c_userRightData.Update(userID, rightID, enableFlag);
        }

        public static List<UserRight> FindByRight(Guid rightID)
        {
            return c_userRightData.FindByRight(rightID);
        }

        public static List<UserRight> FindByUser(Guid userID)
        {
            return c_userRightData.FindByUser(userID);
        }

    }

}
