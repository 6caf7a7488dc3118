#pragma warning disable 1591
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects.DataClasses;

[assembly: EdmSchemaAttribute()]
[assembly: EdmRelationshipAttribute("Talmevik.Sercurity", "TSecurityRightTSecurityRoleRight", "TSecurityRight", RelationshipMultiplicity.One, typeof(GarleLia.Data.DAL.Right), "TSecurityRoleRight", RelationshipMultiplicity.Many, typeof(GarleLia.Data.DAL.RoleRight))]
[assembly: EdmRelationshipAttribute("Talmevik.Sercurity", "TSecurityRoleTSecurityRoleRight", "TSecurityRole", RelationshipMultiplicity.One, typeof(GarleLia.Data.DAL.Role), "TSecurityRoleRight", RelationshipMultiplicity.Many, typeof(GarleLia.Data.DAL.RoleRight))]
[assembly: EdmRelationshipAttribute("Talmevik.Sercurity", "TSecurityRightTSecurityUserRight", "TSecurityRight", RelationshipMultiplicity.One, typeof(GarleLia.Data.DAL.Right), "TSecurityUserRight", RelationshipMultiplicity.Many, typeof(GarleLia.Data.DAL.UserRight))]
[assembly: EdmRelationshipAttribute("Talmevik.Sercurity", "TSecurityUserTSecurityUserRight", "TSecurityUser", RelationshipMultiplicity.One, typeof(GarleLia.Data.DAL.User), "TSecurityUserRight", RelationshipMultiplicity.Many, typeof(GarleLia.Data.DAL.UserRight))]
[assembly: EdmRelationshipAttribute("Talmevik.Sercurity", "TSecurityRoleTSecurityUserRole", "TSecurityRole", RelationshipMultiplicity.One, typeof(GarleLia.Data.DAL.Role), "TSecurityUserRole", RelationshipMultiplicity.Many, typeof(GarleLia.Data.DAL.UserRole))]
[assembly: EdmRelationshipAttribute("Talmevik.Sercurity", "TSecurityUserTSecurityUserRole", "TSecurityUser", RelationshipMultiplicity.One, typeof(GarleLia.Data.DAL.User), "TSecurityUserRole", RelationshipMultiplicity.Many, typeof(GarleLia.Data.DAL.UserRole))]

namespace GarleLia.Data.DAL
{
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.EntityClient;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public class SercurityContext : ObjectContext
    {
        #region Constructors
    
        /// <summary>
        /// Initializes a new SercurityContext object using the connection string found in the 'SercurityContext' section of the application configuration file.
        /// </summary>
        public SercurityContext() : base("name=SercurityContext", "SercurityContext")
        {
            // Lazy loading lets navigation collections such as Role.UserRoles and Right.RoleRights
            // load on first access. The delete guards and EffectiveRights rely on this.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new SercurityContext object.
        /// </summary>
        public SercurityContext(string connectionString) : base(connectionString, "SercurityContext")
        {
            // The option is per instance, so each constructor has to set it. The second base
            // argument names the entity container, which must match the model.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new SercurityContext object.
        /// </summary>
        public SercurityContext(EntityConnection connection) : base(connection, "SercurityContext")
        {
            // Same setting as the other constructors. Without it, unloaded navigation collections
            // would read as empty.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion

        #region ObjectSet Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Right> Rights
        {
            get
            {
                // The set is created on first use and reused for the life of this context. The
                // string must match the entity set name in the container.
                if ((_Rights == null))
                {
                    _Rights = base.CreateObjectSet<Right>("Rights");
                }
                return _Rights;
            }
        }
        private ObjectSet<Right> _Rights;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Role> Roles
        {
            get
            {
                // Cached per context in the same way as Rights.
                if ((_Roles == null))
                {
                    _Roles = base.CreateObjectSet<Role>("Roles");
                }
                return _Roles;
            }
        }
        private ObjectSet<Role> _Roles;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<User> Users
        {
            get
            {
                // Cached per context. Users are queried with Include paths, which this set
                // supports.
                if ((_Users == null))
                {
                    _Users = base.CreateObjectSet<User>("Users");
                }
                return _Users;
            }
        }
        private ObjectSet<User> _Users;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<RoleRight> RoleRights
        {
            get
            {
                // Cached per context. Queries on this set filter through the Role and Right
                // navigations.
                if ((_RoleRights == null))
                {
                    _RoleRights = base.CreateObjectSet<RoleRight>("RoleRights");
                }
                return _RoleRights;
            }
        }
        private ObjectSet<RoleRight> _RoleRights;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<UserRight> UserRights
        {
            get
            {
                // Cached per context in the same way as the other sets.
                if ((_UserRights == null))
                {
                    _UserRights = base.CreateObjectSet<UserRight>("UserRights");
                }
                return _UserRights;
            }
        }
        private ObjectSet<UserRight> _UserRights;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<UserRole> UserRoles
        {
            get
            {
                // Cached per context in the same way as the other sets.
                if ((_UserRoles == null))
                {
                    _UserRoles = base.CreateObjectSet<UserRole>("UserRoles");
                }
                return _UserRoles;
            }
        }
        private ObjectSet<UserRole> _UserRoles;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<UserLoginDuration> UserLoginDurations
        {
            get
            {
                // Cached per context in the same way as the other sets.
                if ((_UserLoginDurations == null))
                {
                    _UserLoginDurations = base.CreateObjectSet<UserLoginDuration>("UserLoginDurations");
                }
                return _UserLoginDurations;
            }
        }
        private ObjectSet<UserLoginDuration> _UserLoginDurations;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<SecurityUserView> SecurityUserViews
        {
            get
            {
                // Cached per context in the same way as the other sets.
                if ((_SecurityUserViews == null))
                {
                    _SecurityUserViews = base.CreateObjectSet<SecurityUserView>("SecurityUserViews");
                }
                return _SecurityUserViews;
            }
        }
        private ObjectSet<SecurityUserView> _SecurityUserViews;

        #endregion

        #region AddTo Methods
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Rights EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToRights(Right right)
        {
            // AddObject takes the entity set name. The entity becomes Added, and the row is
            // inserted only on the next SaveChanges.
            base.AddObject("Rights", right);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Roles EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToRoles(Role role)
        {
            // Used by RoleData.Create and SaveRole. The new Role is inserted on the next
            // SaveChanges.
            base.AddObject("Roles", role);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Users EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToUsers(User user)
        {
            base.AddObject("Users", user);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the RoleRights EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToRoleRights(RoleRight roleRight)
        {
            // Used by RoleRightData.Create. The link's Role and Right references are saved with
            // it.
            base.AddObject("RoleRights", roleRight);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the UserRights EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToUserRights(UserRight userRight)
        {
            base.AddObject("UserRights", userRight);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the UserRoles EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToUserRoles(UserRole userRole)
        {
            base.AddObject("UserRoles", userRole);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the UserLoginDurations EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToUserLoginDurations(UserLoginDuration userLoginDuration)
        {
            base.AddObject("UserLoginDurations", userLoginDuration);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the SecurityUserViews EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToSecurityUserViews(SecurityUserView securityUserView)
        {
            base.AddObject("SecurityUserViews", securityUserView);
        }

        #endregion
    
        #region Function Imports
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public int UP_GetLoginUsers()
        {
            // The untyped ExecuteFunction returns the number of rows affected, not a result set of
            // users.
            return base.ExecuteFunction("UP_GetLoginUsers");
        }
        #endregion

    }
}
#pragma warning restore 1591
