/*
 * Pairs an identity with its role names and right names for role and right checks. For a
 * CustomIdentity, roles come from UserRoleManager and rights from SecurityManager.EffectiveRights;
 * any other identity uses the arrays the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using GarleLia.Data.DAL;

namespace GarleLia.Principal
{
    public sealed class CustomPrincipal : IPrincipal
    {
        private string[] m_roles;
        private string[] m_rights;
        private IIdentity m_identity;

        public CustomPrincipal(IIdentity identity, string[] roles)
        {
            if (identity == null)
                throw new ArgumentNullException("identity", "Argument must not be null");

            m_identity = identity;
            m_roles = roles;
            m_rights = null;
        }


        public CustomPrincipal(IIdentity identity, string[] roles, string[] rights)
        {
            if (identity == null)
                throw new ArgumentNullException("identity", "Argument must not be null");

            m_identity = identity;
            m_roles = roles;
            m_rights = rights;
        }

        /// <summary>
        /// For an unauthenticated identity nothing is loaded here, so IsAuthorized answers false,
        /// while IsInRole still loads roles on each call.
        /// </summary>
        public CustomPrincipal(CustomIdentity identity)
        {
            if (identity == null)
                throw new ArgumentNullException("identity", "Argument must not be null");

            m_identity = identity;

            if (m_identity.IsAuthenticated)
                LoadRolesRights(identity);
        }


        public IIdentity Identity
        {
            get { return m_identity; }

            set
            {
                if (value == null)
                    throw new ArgumentNullException("identity", "Argument must not be null");

                m_identity = value;

                // Assigning a CustomIdentity reloads roles and rights; any other identity type
                // keeps the previous arrays.
                if (value is CustomIdentity)
                    LoadRolesRights(value as CustomIdentity);
            }
        }

        private void LoadRolesRights(CustomIdentity identity)
        {
            List<UserRole> ur = UserRoleManager.FindByUser(identity.UserID);

            int i, count;

            count = ur.Count;

            // Role names are copied in the order the store returns them, and a user with no roles
            // gets an empty array rather than null.
            m_roles = new string[count];

            for (i = 0; i < count; i++)
                m_roles[i] = ur[i].Role.Name;

            m_rights = SecurityManager.EffectiveRights(identity.UserID);
        }

        /// <summary>
        /// For a CustomIdentity, roles are read from the store again on every call, so a change in
        /// membership counts at the next check, and each Admin check in the manager classes costs a
        /// query.
        /// </summary>
        public bool IsInRole(string roleName)
        {
            if (Identity is CustomIdentity)
            {
                LoadRolesRights(Identity as CustomIdentity);
            }

            return m_roles != null && Array.IndexOf(m_roles, roleName) >= 0;
        }

        /// <summary>
        /// Uses the rights captured at the last load without refreshing them, and compares names
        /// exactly and case-sensitively.
        /// </summary>
        public bool IsAuthorized(string rightName)
        {
            return m_rights != null && (Array.IndexOf(m_rights, rightName) >= 0);
        }
    }

}
