/*
 * Hands out one lazily created data-access object per security store, typed by interface, so
 * callers never construct the DAL classes themselves. Each property creates its object on the
 * first read and returns that same object afterwards. The manager classes read these once in their
 * static constructors, so every manager shares them for the life of the process.
 */
namespace GarleLia.Data
{
    using DAL;

    internal sealed class DataManager
    {
        /// <summary>
        /// Backs SecurityManager's password checks and effective-right lookups.
        /// </summary>
        public static ISecurityData SecurityData
        {
            get
            {
                if (m_SecurityData == null)
                    m_SecurityData = new SecurityData();

                return (m_SecurityData);
            }
        }

        public static IUserData UserData
        {
            get
            {
                if (m_UserData == null)
                    m_UserData = new UserData();

                return (m_UserData);
            }
        }

        public static IRoleData RoleData
        {
            get
            {
                if (m_RoleData == null)
                    m_RoleData = new RoleData();

                return (m_RoleData);
            }
        }


        public static IUserRoleData UserRoleData
        {
            get
            {
                if (m_UserRoleData == null)
                    m_UserRoleData = new UserRoleData();

                return (m_UserRoleData);
            }
        }

        public static IRightData RightData
        {
            get
            {
                // The right store is built from Data.DAL.RighData, the implementation of
                // IRightData.
                if (m_RightData == null)
                    m_RightData = new Data.DAL.RighData();

                return (m_RightData);
            }
        }

        public static IUserRightData UserRightData
        {
            get
            {
                if (m_UserRightData == null)
                    m_UserRightData = new UserRightData();

                return (m_UserRightData);
            }
        }

        public static IRoleRightData RoleRightData
        {
            get
            {
                if (m_RoleRightData == null)
                    m_RoleRightData = new RoleRightData();

                return (m_RoleRightData);
            }
        }

        #region Private Static Fields


        /// <summary>
        /// Each stays null until its property is first read; nothing here resets them.
        /// </summary>
        private static ISecurityData m_SecurityData;
        private static IUserData m_UserData;
        private static IRoleData m_RoleData;
        private static IUserRoleData m_UserRoleData;
        private static IRightData m_RightData;
        private static IUserRightData m_UserRightData;
        private static IRoleRightData m_RoleRightData;


        #endregion
    }
}
