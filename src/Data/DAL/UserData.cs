/*
 * Reads and writes User records and their linked UserRight and UserRole rows through the shared
 * Context from BaseData, and tracks login sessions in the UserLoginDuration table. Write methods
 * change tracked entities and then call Context.SaveChanges, so each one finishes its own save.
 * Lookups that return users refresh them with StoreWins, so values cached in the context give way
 * to database values. UpdateTrackingUserLogin relies on the private GetUserLogin to choose between
 * adding a new session row and touching an existing one, while GetUserLogins lists the other
 * recent sessions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity.Core.Objects;
using Talmevik.Common.Utility;

namespace GarleLia.Data.DAL
{
    public class UserData : BaseData, IUserData 
    {
        #region IUserData interface methods
        /// <summary>
        /// Builds a new active user with FailCount 0 and CreateDate taken from the local clock. It
        /// saves the user at once and returns the userGUID as read after the save.
        /// </summary>
        public Guid Create(string userName, string userPwd, string userFullName, string userDescription, Guid referGUID)
        {
            User user = new User();
            user.Name = userName;
            user.Password = userPwd;
            user.FullName = userFullName;
            user.Description = userDescription;
            user.ReferGUID = referGUID;
            user.CreateDate = DateTime.Now;
            user.FailCount = 0;
            user.Active = true;

            Context.AddToUsers(user);
            Context.SaveChanges();

            return user.userGUID;
        }

        /// <summary>
        /// Does nothing when no user has the ID. Otherwise it marks the user's UserRight and
        /// UserRole rows and the user itself for deletion, and removes them all in one SaveChanges.
        /// </summary>
        public void Delete(Guid userID)
        {
            IQueryable<User> query =
                         from u in Context.Users
                         where u.userGUID == userID
                         select u;

            if (query.Count() > 0)
            {
                User user = query.ToList().First();

                // ToList copies each collection first, because DeleteObject also removes the item
                // from the related collection being looped over.
                foreach (UserRight ur in user.UserRights.ToList())
                {
                    Context.DeleteObject(ur);
                }

                foreach (UserRole ur in user.UserRoles.ToList())
                {
                    Context.DeleteObject(ur);
                }

                Context.DeleteObject(user);
                Context.SaveChanges();
            }
        }

        /// <summary>
        /// Only the name, full name and description change; the password, flags and links stay as
        /// stored. An unknown ID is ignored without error.
        /// </summary>
        public void Update(Guid userID, string userName, string userFullName, string userDescription)
        {
            IQueryable<User> query =
                       from u in Context.Users
                       where u.userGUID == userID
                       select u;
           

            if (query.Count() > 0)
            {
                User user = query.ToList().First();

                user.Name = userName;
                user.FullName = userFullName;
                user.Description = userDescription;

                Context.SaveChanges();
            }
        }

        /// <summary>
        /// Returns false for a null user or when any exception is thrown while reading or saving,
        /// and true after a successful save. A matching recent session from GetUserLogin only has
        /// its LastNotifyTime moved to the server time. Otherwise a new row starts with StartTime
        /// and LastNotifyTime both set to that time.
        /// </summary>
        public bool UpdateTrackingUserLogin(User user)
        {
            if (user == null)
            {
                return false;
            }

            try
            {
                UserLoginDuration usrlogin = GetUserLogin(user.userGUID.ToString());

                if (usrlogin == null)
                {
                    usrlogin = new UserLoginDuration();

                    usrlogin.MedUser = user.UserName;
                    usrlogin.MedUserID =user.userGUID;
                    usrlogin.MedinetVersion = GeneralUtils.MedinetBuildDate();
                    usrlogin.ComputerName = System.Environment.MachineName;
                    usrlogin.WinUser = System.Environment.UserName;
                    usrlogin.StartTime = GeneralUtils.GetServerDateTime(Context);
                    usrlogin.LastNotifyTime = usrlogin.StartTime;
                }
                else
                {
                    usrlogin.LastNotifyTime = GeneralUtils.GetServerDateTime(Context);
                }
                

                // A row found by GetUserLogin comes back attached to the context, so only a newly
                // built row is Detached and needs adding before the save.
                if (usrlogin.EntityState == System.Data.Entity.EntityState.Detached)
                {
                    Context.AddToUserLoginDurations(usrlogin);
                }
                
                Context.SaveChanges();
                return true;
            }
            catch(Exception)
            {}

            return false;
        }


        /// <summary>
        /// Looks for this user's own session on this machine and Windows account. A match is a row
        /// started or last notified on the current server day whose LastNotifyTime is at most two
        /// minute boundaries back, newest first. Returns that row, or null when there is no match,
        /// when Context is null, or when the query throws.
        /// </summary>
        private UserLoginDuration GetUserLogin(string userID)
        {
            List<UserLoginDuration> result = new List<UserLoginDuration>();
            try
            {
                // DATEDIFF(minute) counts minute boundaries crossed. A notify at 10:00:59 checked
                // at 10:02:00 gives 2 and still matches, while 10:00:00 checked at 10:03:00 gives
                // 3 and does not. The {0} to {2} markers become query parameters.
                string query = "SELECT * FROM [dbo].[TUserLoginDuration]  Where (DATEDIFF(day,StartTime, Getdate())=0 OR DATEDIFF(day,LastNotifyTime, Getdate())=0) AND DATEDIFF(minute,LastNotifyTime, Getdate())<=2 AND MedUserID={0} AND ComputerName = {1} AND  WinUser ={2} Order By LastNotifyTime DESC";

                if (Context != null)
                {
                    // Passing the entity set name with MergeOption.AppendOnly makes the results
                    // tracked by the context. That is what lets UpdateTrackingUserLogin save
                    // changes to the returned row without adding it.
                    result = Context.ExecuteStoreQuery<UserLoginDuration>(query, "UserLoginDurations", MergeOption.AppendOnly, userID, System.Environment.MachineName, System.Environment.UserName).ToList();
                    if (result != null && result.Count > 0)
                    {
                        return result[0];
                    }
                }
            }
            catch (Exception)
            {

            }

            return null;
        }


        /// <summary>
        /// Lists sessions notified within one minute boundary on the current server day, newest
        /// first. A row is left out only when its user ID, machine name and Windows user all equal
        /// the caller's. Any exception, or a null Context, yields an empty list.
        /// </summary>
        public List<UserLoginDuration> GetUserLogins(string userID)
        {
            List<UserLoginDuration> result = new List<UserLoginDuration>();
            try
            {
                string query = "SELECT * FROM [dbo].[TUserLoginDuration]  Where (DATEDIFF(day,StartTime, Getdate())=0 OR DATEDIFF(day,LastNotifyTime, Getdate())=0) AND DATEDIFF(minute,LastNotifyTime, Getdate())<=1 AND NOT(MedUserID ={0} AND ComputerName = {1} AND  WinUser = {2}) Order By LastNotifyTime DESC";

                if (Context != null)
                {
                    // No entity set name is given here, so the returned rows are not tracked by
                    // the context.
                    result = Context.ExecuteStoreQuery<UserLoginDuration>(query, userID, System.Environment.MachineName, System.Environment.UserName).ToList();
                }
            }
            catch (Exception)
            {

            }


            return result;
        }

        /// <summary>
        /// Saves a user graph built elsewhere. An empty userGUID, or one that FindByPK cannot find,
        /// creates a new User; otherwise the stored user is updated. In both cases the stored
        /// rights and roles are replaced by those on the passed user, and everything is written in
        /// one SaveChanges before the saved entity's userGUID is returned.
        /// </summary>
        public Guid SaveUser(User user)
        {
            User u;

            if (user.userGUID == Guid.Empty)
            {
                u = null;
            }
            else
            {
                u = FindByPK(user.userGUID);
            }
         
            //현재 ORM 시스템에 User Object가 있으면 불러오고 없으면 새로 생성하여 Update한다
            if (u == null)
            {
                u = new User();
                u.Name = user.Name;
                u.Password = user.Password;
                u.FullName = user.FullName;
                u.Description = user.Description;
                u.ReferGUID = user.ReferGUID;
                u.CreateDate = DateTime.Now;
                u.FailCount =0;
                u.Active = true;
                u.DomainUserGuid = user.DomainUserGuid;
                u.AccessPatientsType = user.AccessPatientsType;
                Context.AddToUsers(u);
                
            }
            else
            {
                // An existing user keeps its stored Password and CreateDate, while FailCount is
                // reset to 0 on every save.
                u.Name = user.Name;
                u.FullName = user.FullName;
                u.Description = user.Description;
                u.ReferGUID = user.ReferGUID;
                u.DeleteDate = user.DeleteDate;
                u.FailCount = 0;
                u.Active = user.Active;
                u.DomainUserGuid = user.DomainUserGuid;
                u.AccessPatientsType = user.AccessPatientsType;
                // Archived is the inverse of Active, with a null Active counting as archived:
                // Active true gives false, and Active false or null gives true.
                u.Archived = user.Active != null && user.Active.Value == true ? false : true;
            }
            //기존에 ORM에 설정된 User의 UserRight Role을 삭제한다.
            foreach (UserRight ur in u.UserRights.ToList())
            {
                Context.DeleteObject(ur);
            }

            //창에 추가된 UserRight 및 Role을 UserObject에 저장한다.
            foreach (UserRight ur in user.UserRights)
            {
                // Each new UserRight takes only the Enable flag and a Right looked up again by
                // rightGUID through RightManager. The passed UserRight objects themselves are not
                // reused.
                u.UserRights.Add(new UserRight()
                {
                    Right = RightManager.FindByPK(ur.Right.rightGUID),
                    Enable = ur.Enable
                }
                );
            }

            // Roles follow the same delete-then-rebuild pattern, with each Role looked up by
            // roleGUID through RoleManager.
            foreach (UserRole ur in u.UserRoles.ToList())
            {
                Context.DeleteObject(ur);
            }

            foreach (UserRole ur in user.UserRoles)
            {
                u.UserRoles.Add(new UserRole()
                {
                    Role = RoleManager.FindByPK(ur.Role.roleGUID)
                }
                );
            }

            Context.SaveChanges();

            return u.userGUID;
        }

        /// <summary>
        /// Changes the password only when both the ID and the current password match a stored user.
        /// Otherwise it throws SecurityException, including when the ID does not exist.
        /// </summary>
        public void UpdatePassword(Guid userID, string oldUserPwd, string newUserPwd)
        {
            IQueryable<User> query =
                       from u in Context.Users
                       where u.userGUID == userID && u.Password == oldUserPwd
                       select u;
            
            if (query.Count() > 0)
            {
               query.ToList().First().Password = newUserPwd;
                Context.SaveChanges();
            }
            else
            {
                throw new SecurityException("Old password is wrong!");
            }
        }

        //User비밀번호 초기화 
        public void ResetPassword(Guid userID, string newUserPwd)
        {
            // Sets the password without checking the old one. An unknown ID changes nothing and
            // raises no error.
            IQueryable<User> query =
                       from u in Context.Users
                       where u.userGUID == userID
                       select u;

            if (query.Count() > 0)
            {
                query.ToList().First().Password = newUserPwd;
                Context.SaveChanges();
            }
        }

        /// <summary>
        /// Returns every user sorted by Name, including those with a DeleteDate, after refreshing
        /// each one from the store.
        /// </summary>
        public List<User> FindAll()
        {
            var query = (from u in Context.Users
                         select u).OrderBy(c => c.Name).ToList();
            RefreshUsers(query);
            return query;
        }

        public void LoadRoleRightUser(User user)
        {
            var userget = (from u in Context.Users.Include("UserRights.Right").Include("UserRoles.Role")
                         where u.userGUID == user.userGUID
                            select u).FirstOrDefault();
        }

        /// <summary>
        /// Matches on Name and returns the first user, or null when none matches. Only UserRights
        /// and UserRoles are included, not their Right and Role, and only the user entity itself is
        /// refreshed.
        /// </summary>
        public User FindByUserName(string userName)
        {
            User retVal = null;

            IQueryable<User> query =
                       from u in Context.Users.Include("UserRights").Include("UserRoles") 
                       where u.Name == userName
                       select u;

            if (query.Count() > 0)
            {
                retVal = query.ToList().First();
                Context.Refresh(RefreshMode.StoreWins, retVal);
            }

            return retVal;
        }

        /// <summary>
        /// Returns null for an unknown ID. The user is refreshed from the store, and so are the
        /// UserRole entities its UserRoles collection holds, so stored values win over cached ones.
        /// </summary>
        public User FindByPK(Guid userID)
        {
            User retVal = null;

            IQueryable<User> query =
                       from u in Context.Users.Include("UserRights.Right").Include("UserRoles.Role")
                       where u.userGUID == userID
                       select u;

            if (query.Count() > 0)
            {
                retVal = query.ToList().First();
                Context.Refresh(RefreshMode.StoreWins, retVal);
                Context.Refresh(RefreshMode.StoreWins, retVal.UserRoles);
            }

            return retVal;
        }

        /// <summary>
        /// Returns users without a DeleteDate who hold the named right, either through a direct
        /// UserRight or through any role whose RoleRights include it. A direct UserRight counts
        /// whatever its Enable value.
        /// </summary>
        public List<User> FindByRight(string rightName)
        {
            var query = (from u in Context.Users.Include("UserRights.Right").Include("UserRoles.Role.RoleRights.Right")
                         where u.DeleteDate == null && (
                            u.UserRights.Where(r => r.Right.Name == rightName).Count() > 0 ||
                            u.UserRoles.Where(ro => ro.Role.RoleRights.Where(r => r.Right.Name == rightName).Count() > 0).Count() > 0
                        )
                        select u).ToList();

            RefreshUsers(query);

            return query;
        }


        /// <summary>
        /// Overwrites each user's property values with the stored ones, discarding any unsaved
        /// edits made to them in the context.
        /// </summary>
        private void RefreshUsers(List<User> users)
        {
            foreach (User user in users)
            {
                Context.Refresh(RefreshMode.StoreWins, user);
            }
        }

        /// <summary>
        /// Returns users without a DeleteDate that have at least one UserRole whose Role has the
        /// given name, each refreshed from the store.
        /// </summary>
        public List<User> FindByRole(string roleName)
        {
            var query = (from u in Context.Users.Include("UserRoles.Role")
                         where u.DeleteDate == null && 
                            u.UserRoles.Where(r => r.Role.Name == roleName).Count() > 0
                         select u).ToList();

            RefreshUsers(query);

            return query;
        }

        /// <summary>
        /// Lets callers save edits made directly on entities returned by the finders, since those
        /// stay tracked by the same Context.
        /// </summary>
        public void SaveChanges()
        {
            Context.SaveChanges();
        }

        #endregion
    }
}
