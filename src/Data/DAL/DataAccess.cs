/*
 * Data access for a store of rights, roles and the links between them, built on the object context
 * that BaseData exposes as Context. RighData and RoleData create, rename, delete and look up
 * rights and roles. RoleRightData adds, removes and lists the links between a role and a right.
 * SecurityData checks a user name and password and works out which right names apply to a user.
 * Every write path ends in Context.SaveChanges, so each call commits its own change. Lookups and
 * updates by key return null or do nothing when no row matches. Deletes throw
 * SecurityDataException while a right or role is still in use.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using GarleLia.Data.DAL;

namespace GarleLia.Data.DAL
{
    /// <summary>
    /// Right的Data Access Layer
    /// </summary>
    public class RighData : BaseData, IRightData
    {
        /// <summary>
        /// 创建新的Right
        /// </summary>
        /// <param name="rightName">新Right的名称</param>
        /// <param name="rightDescription">新的描述</param>
        /// <returns>新创建的RightID</returns>
        public Guid Create(String rightName, String rightDescription)
        {
            // Right names must be unique: a second right called "Admin" is refused with a plain
            // Exception before anything is added to the context.
            if (Context.Rights.Where(oldR => oldR.Name == rightName).Count() > 0)
            {
                throw new Exception("New right " + rightName + " is dulicate!");
            }
            // The key is not set here; the value returned below is whatever rightGUID holds once
            // SaveChanges has run.
            Right right = new Right();
            right.Name = rightName;
            right.Description = rightDescription;
            Context.AddToRights(right);
            Context.SaveChanges();
            return right.rightGUID;
        }

        /// <summary>
        /// 删除Right
        /// </summary>
        /// <param name="rightID">RightID</param>
        public void Delete(Guid rightID)
        {
            // An unknown rightID is a no-op rather than an error.
            IQueryable<Right> iqrRights = Context.Rights.Where(r => r.rightGUID == rightID);
            if (iqrRights.Count() > 0)
            {
                Right right = iqrRights.ToList().First();
                // Both link collections load on first access because the context turns lazy
                // loading on. A right still granted to any role or user is not deleted, so no link
                // is left pointing at a removed right.
                if (right.RoleRights.Count > 0 || right.UserRights.Count > 0)
                {
                    throw new SecurityDataException("Right is used");
                }
                Context.DeleteObject(right);
                Context.SaveChanges();
            }
        }

        /// <summary>
        /// 更新Right
        /// </summary>
        /// <param name="rightID">RightID</param>
        /// <param name="rightName">新的Right的名称</param>
        /// <param name="rightDescription">新的描述</param>
        public void Update(Guid rightID, String rightName, String rightDescription)
        {
            // The clash check leaves out the right being updated, so saving a right under its own
            // current name passes, while taking another right's name throws. The check runs even
            // when rightID matches nothing, and in that case nothing is changed.
            IQueryable<Right> iqrRights = Context.Rights.Where(oldR => oldR.Name == rightName && oldR.rightGUID != rightID);
            if (iqrRights.Count() > 0)
            {
                throw new Exception("The right " + rightName + " is exist!");
            }
            iqrRights = Context.Rights.Where(r => r.rightGUID == rightID);
            if (iqrRights.Count() > 0)
            {
                Right right = iqrRights.ToList().First();
                right.Name = rightName;
                right.Description = rightDescription;
                Context.SaveChanges();
            }
        }

        /// <summary>
        /// 查找所有的Right
        /// </summary>
        /// <returns>所有的Right</returns>
        public List<Right> FindAll()
        {
            // The identity projection just materialises every right; navigation collections are
            // not included here and load lazily when read.
            return Context.Rights.Select<Right, Right>(r => r).ToList<Right>();
        }

        /// <summary>
        /// 查找指定主键的Right
        /// </summary>
        /// <param name="rightID">RightID</param>
        /// <returns>指定的Right</returns>
        public Right FindByPK(Guid rightID)
        {
            // Stays null when no right has that key, and null is what the caller gets.
            Right ret = null;
            IQueryable<Right> iqrRights = Context.Rights.Where(r => r.rightGUID == rightID);
            if (iqrRights.Count() > 0)
            {
                ret = iqrRights.ToList().First();
            }
            return ret;
        }
    }

    /// <summary>
    /// Role的Data Access Layer
    /// </summary>
    public class RoleData : BaseData, IRoleData
    {
        /// <summary>
        /// 创建新的Role
        /// </summary>
        /// <param name="roleName">新Role的名称</param>
        /// <param name="roleDescription">新的Role描述</param>
        /// <returns>新创建的RoleID</returns>
        public Guid Create(String roleName, String roleDescription)
        {
            // Role names are not compared with existing ones here, and the key is read back after
            // SaveChanges, as in RighData.Create.
            Role role = new Role();
            role.Name = roleName;
            role.Description = roleDescription;
            Context.AddToRoles(role);
            Context.SaveChanges();
            return role.roleGUID;
        }

        /// <summary>
        /// 删除Role
        /// </summary>
        /// <param name="roleID">RoleID</param>
        public void Delete(Guid roleID)
        {
            IQueryable<Role> iqrRoles = Context.Roles.Where(r => r.roleGUID == roleID);
            if (iqrRoles.Count() > 0)
            {
                Role role = iqrRoles.ToList().First();
                // A role still assigned to any user is refused, while its links to rights are
                // removed together with the role.
                if (role.UserRoles.Count > 0)
                {
                    throw new SecurityDataException("Role is used");
                }
                // ToList takes a copy first, because DeleteObject detaches each link from
                // role.RoleRights, and enumerating the live collection while it shrinks would
                // throw.
                foreach (RoleRight roleRight in role.RoleRights.ToList())
                {
                    Context.DeleteObject(roleRight);
                }
                // The links and the role go out in the same SaveChanges, which runs them in one
                // transaction, so either both are removed or neither is.
                Context.DeleteObject(role);
                Context.SaveChanges();
            }
        }

        /// <summary>
        /// 更新Role
        /// </summary>
        /// <param name="roleID">RoleID</param>
        /// <param name="roleName">新Role的名称</param>
        /// <param name="roleDescription">新的Role描述</param>
        public void Update(Guid roleID, String roleName, String roleDescription)
        {
            // An unknown roleID is ignored silently.
            IQueryable<Role> iqrRoles = Context.Roles.Where(r => r.roleGUID == roleID);
            if (iqrRoles.Count() > 0)
            {
                Role role = iqrRoles.ToList().First();
                role.Name = roleName;
                role.Description = roleDescription;
                Context.SaveChanges();
            }
        }

        /// <summary>
        /// 保存Role
        /// </summary>
        /// <param name="role">Role</param>
        /// <returns>Role</returns>
        public Role SaveRole(Role role)
        {
            // Upserts from a Role built outside this context: an empty or unknown roleGUID adds a
            // new tracked role, otherwise the stored one is loaded. In both cases Name and
            // Description are copied over and the stored links are replaced wholesale by those
            // listed in role.RoleRights.
            Role newRole = null;
            if (role.roleGUID != Guid.Empty)
            {
                newRole = FindByPK(role.roleGUID);
            }
            if (newRole == null)
            {
                newRole = new Role();
                Context.AddToRoles(newRole);
            }
            if (newRole != null)
            {
                newRole.Name = role.Name;
                newRole.Description = role.Description;
            }
            // Every existing link is deleted first; the list copy keeps the loop off a collection
            // that DeleteObject is changing.
            foreach (RoleRight oldRoleRight in newRole.RoleRights.ToList())
            {
                Context.DeleteObject(oldRoleRight);
            }
            foreach (RoleRight roleRight in role.RoleRights)
            {
                // Only each incoming link's Right.rightGUID is used: a fresh RoleRight is made for
                // it, and the right is fetched again by key through RightManager, so the new link
                // refers to a right that this lookup returns rather than to the caller's object.
                newRole.RoleRights.Add(new RoleRight() { Right = RightManager.FindByPK(roleRight.Right.rightGUID) });
            }
            Context.SaveChanges();
            return newRole;
        }

        /// <summary>
        /// 查找所有的Role
        /// </summary>
        /// <returns>所有的Role</returns>
        public List<Role> FindAll()
        {
            // Include eager-loads each role's links and their rights in the same query, so callers
            // can walk Role.RoleRights and RoleRight.Right without further round trips.
            ObjectQuery<Role> roles = Context.Roles.Include("RoleRights.Right");
            // OverwriteChanges makes the database values replace those of roles the context
            // already tracks, dropping any unsaved edits to them, so the list reflects stored
            // state.
            roles.MergeOption = System.Data.Entity.Core.Objects.MergeOption.OverwriteChanges;
            return roles.ToList<Role>();
        }

        /// <summary>
        /// 查找指定主键的Role
        /// </summary>
        /// <param name="roleID">RoleID</param>
        /// <returns>指定的Role</returns>
        public Role FindByPK(Guid roleID)
        {
            // Stays null when no role has that key.
            Role ret = null;
            IQueryable<Role> iqRoles = Context.Roles.Where(r => r.roleGUID == roleID);
            if (iqRoles.Count() > 0)
            {
                ret = iqRoles.ToList().First();
            }
            return ret;
        }
    }

    /// <summary>
    /// RoleRight的Data Access Layer
    /// </summary>
    public class RoleRightData : BaseData, IRoleRightData
    {
        /// <summary>
        /// 创建新的RoleRight
        /// </summary>
        /// <param name="role">指定的Role</param>
        /// <param name="right">指定的Right</param>
        public void Create(Role role, Right right)
        {
            // No existing link between the same role and right is looked for, so two calls with
            // the same pair store two links.
            RoleRight roleRight = new RoleRight();
            roleRight.Role = role;
            roleRight.Right = right;
            Context.AddToRoleRights(roleRight);
            Context.SaveChanges();
        }

        /// <summary>
        /// 删除RoleRight
        /// </summary>
        /// <param name="roleID">RoleID</param>
        /// <param name="rightID">RightID</param>
        public void Delete(Guid roleID, Guid rightID)
        {
            // Matches through both navigation keys; if several links join the same pair, only the
            // first one found is removed.
            IQueryable<RoleRight> iqrRoleRights = Context.RoleRights.Where(r => r.Right.rightGUID == rightID && r.Role.roleGUID == roleID);
            if (iqrRoleRights.Count() > 0)
            {
                RoleRight roleRight = iqrRoleRights.ToList().First();
                Context.DeleteObject(roleRight);
                Context.SaveChanges();
            }
        }

        /// <summary>
        /// 指定的RightID查找RoleRight
        /// </summary>
        /// <param name="rightID">RightID</param>
        /// <returns>指定的RightID查找RoleRight</returns>
        public List<RoleRight> FindByRight(Guid rightID)
        {
            // Both finders return an empty list when nothing matches; Role and Right on each
            // result load lazily.
            return Context.RoleRights.Where(r => r.Right.rightGUID == rightID).ToList();
        }

        /// <summary>
        /// 指定的RoleID查找RoleRight
        /// </summary>
        /// <param name="roleID">RoleID</param>
        /// <returns>指定的RoleID查找RoleRight</returns>
        public List<RoleRight> FindByRole(Guid roleID)
        {
            return Context.RoleRights.Where(r => r.Role.roleGUID == roleID).ToList();
        }
    }

    /// <summary>
    /// 安全DAL
    /// </summary>
    public class SecurityData : BaseData, ISecurityData
    {
        /// <summary>
        /// 指定用户认证
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="userPwd">密码</param>
        /// <returns>是否认证成功</returns>
        public bool Authenticate(string userName, string userPwd)
        {
            // The name and password are compared inside the query exactly as passed in. On a match
            // the user's LastLogin is stamped with local time and saved, so a successful check is
            // also a write.
            IQueryable<User> iqUsers = Context.Users.Include("UserRights.Right").Include("UserRoles.Role").Where(u => u.Name == userName && u.Password == userPwd);
            if (iqUsers.Count() > 0)
            {
                // If several users match, only the first one's LastLogin is updated.
                iqUsers.ToList().First().LastLogin = DateTime.Now;
                Context.SaveChanges();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 指定用户的有效权力
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>指定用户的有效权力名列表</returns>
        public String[] EffectiveRights(Guid userID)
        {
            List<String> rights = new List<string>();
            // An unknown userID yields an empty array rather than null.
            IQueryable<User> iqUsers = Context.Users.Include("UserRights.Right").Include("UserRoles.Role").Where(u => u.userGUID == userID);
            if (iqUsers.Count() > 0)
            {
                User user = iqUsers.ToList().First();
                rights = EffectiveRights(user);
            }
            return rights.ToArray();
        }

        /// <summary>
        /// 指定用户有效权力
        /// </summary>
        /// <param name="user">用户</param>
        /// <returns>指定用户的有效权力名列表</returns>
        private List<String> EffectiveRights(User user)
        {
            // The list is built in two passes whose order decides the result: names granted by the
            // user's roles come first, then the user's own rights, which add a name when Enable is
            // true and strip every copy of it when false. For example, roles granting "Edit" and
            // "View" plus a disabled user right "Edit" give ["View"]. Duplicates are kept: two
            // roles that both grant "View" list it twice.
            List<String> rights = new List<String>();
            //用户角色带来的权力
            foreach (UserRole userRole in user.UserRoles)
            {
                if (!userRole.Role.RoleRights.IsLoaded)
                {
                    // The result is discarded; running the query attaches the role's links and
                    // their rights to the context, which fills userRole.Role.RoleRights before the
                    // loop below reads it.
                    Context.RoleRights.Include("Right").Where(rr => userRole.Role.roleGUID == rr.Role.roleGUID).ToList();
                }
                foreach (RoleRight roleRight in userRole.Role.RoleRights)
                {
                    rights.Add(roleRight.Right.Name);
                }
            }

            //用户权力
            foreach (UserRight userRight in user.UserRights)
            {
                //有效权力为1
                if (userRight.Enable.Value)
                {
                    rights.Add(userRight.Right.Name);
                }
                else
                {
                    // User rights are applied in collection order, so when an enabled and a
                    // disabled entry share a name, the later one wins: enabled then disabled
                    // leaves the name out, disabled then enabled puts it back.
                    rights.RemoveAll(name => name == userRight.Right.Name);
                }
            }
            return rights;
        }
    }
}
