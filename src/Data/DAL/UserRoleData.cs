/*
 * Stores and queries UserRole links between users and roles through the shared Context. Create and
 * Delete save immediately; Delete removes only the first link that matches both IDs and ignores a
 * missing one. The two finders refresh matching links from the store before returning them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace GarleLia.Data.DAL
{
    public class UserRoleData : BaseData, IUserRoleData
    {
        #region IUserRoleData interface methods
        public void Create(User user, Role role)
        {
            UserRole userRole = new UserRole();
            userRole.User = user;
            userRole.Role = role;

            Context.AddToUserRoles(userRole);
            Context.SaveChanges();
        }

        public void Delete(Guid userID, Guid roleID)
        {
            IQueryable<UserRole> query =
                         from u in Context.UserRoles
                         where u.User.userGUID == userID && u.Role.roleGUID == roleID
                         select u;

            if (query.Count() > 0)
            {
                UserRole userRole = query.ToList().First();

                Context.DeleteObject(userRole);
                Context.SaveChanges();
            }
        }

        public List<UserRole> FindByUser(Guid userID)
        {
            IQueryable<UserRole> query =
                                     from u in Context.UserRoles
                                     where u.User.userGUID == userID
                                     select u;

            // Refresh enumerates the query once to overwrite cached UserRole values with the
            // stored ones, and ToList then runs the query again to build the returned list.
            Context.Refresh(System.Data.Entity.Core.Objects.RefreshMode.StoreWins, query);

            return query.ToList();
        }

        public List<UserRole> FindByRole(Guid roleID)
        {
            IQueryable<UserRole> query =
                         from u in Context.UserRoles
                         where u.Role.roleGUID == roleID
                         select u;

            // Uses the same two-pass refresh as FindByUser, keyed on the role instead.
            Context.Refresh(System.Data.Entity.Core.Objects.RefreshMode.StoreWins, query);

            return query.ToList();
        }
        #endregion
    }
}
