/*
 * Stores and queries UserRight links between a user and a right, each carrying an Enable flag,
 * through the shared Context. Create, Delete and Update each save immediately. Delete and Update
 * act only on the first link that matches both the user ID and the right ID, and do nothing if
 * none exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace GarleLia.Data.DAL
{
    public class UserRightData : BaseData, IUserRightData
    {
        #region IUserRightData interface methods
        /// <summary>
        /// The passed User and Right are set on the new link as given. The save writes the new row
        /// along with any other pending changes in the context.
        /// </summary>
        public void Create(User user, Right right, bool enableFlag)
        {
            UserRight userRight = new UserRight();
            userRight.User = user;
            userRight.Right = right;
            userRight.Enable = enableFlag;

            Context.AddToUserRights(userRight);
            Context.SaveChanges();
        }

        public void Delete(Guid userID, Guid rightID)
        {
            IQueryable<UserRight> query =
                         from u in Context.UserRights
                         where u.User.userGUID == userID && u.Right.rightGUID == rightID
                         select u;

            if (query.Count() > 0)
            {
                UserRight userRight = query.ToList().First();

                Context.DeleteObject(userRight);
                Context.SaveChanges();
            }
        }

        public void Update(Guid userID, Guid rightID, bool enableFlag)
        {
            IQueryable<UserRight> query =
                       from u in Context.UserRights
                       where u.User.userGUID == userID && u.Right.rightGUID == rightID
                       select u;

            if (query.Count() > 0)
            {
                query.ToList().First().Enable = enableFlag;

                Context.SaveChanges();
            }
        }

        /// <summary>
        /// Returns the links without refreshing them, so entities already cached in the context
        /// keep their cached values.
        /// </summary>
        public List<UserRight> FindByUser(Guid userID)
        {
            var query = from u in Context.UserRights
                        where u.User.userGUID == userID
                        select u;

            return query.ToList();
        }

        public List<UserRight> FindByRight(Guid rightID)
        {
            var query = from u in Context.UserRights
                        where u.Right.rightGUID == rightID
                        select u;

            return query.ToList();
        }

        #endregion
    }
}
