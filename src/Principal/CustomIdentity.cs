/*
 * Implements IIdentity for users held in the security database. Constructing it with a user name
 * loads that user's record and copies the user Guid, reference Guid and dates. An empty or null
 * name gives an unauthenticated identity whose fields keep their defaults. The static helpers read
 * these values back from the identity attached to the current thread.
 */
using System;
using System.Security.Principal;

namespace GarleLia.Principal
{
    public sealed class CustomIdentity : IIdentity
    {
        private string m_name;
        private Guid m_userID;
        private int? m_refID;
        private Guid? m_refGUID;
        private DateTime m_createDate;
        private DateTime m_lastLogin;

        public Guid UserID
        {
            get { return m_userID; }
        }

        public Int32? RefId
        {
            get { return m_refID; }
        }

        public Guid? RefGUID
        {
            get { return m_refGUID; }
        }

        public DateTime CreateDate
        {
            get { return m_createDate; }
        }

        public DateTime LastLogin
        {
            get { return m_lastLogin; }
        }

        /// <summary>
        /// Throws SecurityException when the name is not in the database, so a named identity
        /// always has a matching record.
        /// </summary>
        public CustomIdentity(string name)
        {
            m_name = name;

            if (!string.IsNullOrEmpty(m_name))
            {
                // Store the user ID

                Data.DAL.User u = null;

                u = UserManager.FindByUserName(name);

                if (u == null)
                    throw new SecurityException("User " + name + " does not exist in the database!");

                m_userID = u.userGUID;
                m_refGUID = u.ReferGUID;
                
                // A null CreateDate leaves the field at default(DateTime), which is
                // DateTime.MinValue, the same value a null LastLogin is given explicitly.
                if (u.CreateDate != null)
                    m_createDate = (DateTime)u.CreateDate;

                if (u.LastLogin == null)
                    m_lastLogin = DateTime.MinValue;
                else
                    m_lastLogin = (DateTime)u.LastLogin;
            }
        }

        public bool IsAuthenticated
        {
            get { return (!string.IsNullOrEmpty(m_name)); }
        }

        public string AuthenticationType
        {
            // UserManager.UpdatePassword compares against this exact string before casting the
            // identity, so the two must stay in step.
            get { return "Custom"; }
        }

        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Returns null when the thread's identity is not a CustomIdentity, for example a Windows
        /// identity.
        /// </summary>
        public static Guid? GetCurrentContactGuid()
        {
            GarleLia.Principal.CustomIdentity currentId = System.Threading.Thread.CurrentPrincipal.Identity as GarleLia.Principal.CustomIdentity;
            if (currentId != null)
            {
                return currentId.m_refGUID;
            }
            return null;
        }

        public static Guid? GetCurrentUserGuid()
        {
            GarleLia.Principal.CustomIdentity currentId = System.Threading.Thread.CurrentPrincipal.Identity as GarleLia.Principal.CustomIdentity;
            if (currentId != null)
            {
                return currentId.UserID;
            }
            return null;
        }
    }
}
