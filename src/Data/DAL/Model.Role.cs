/*
 * Entity Framework entity for a role, keyed by roleGUID, with optional Name and Description, and
 * linked one-to-many to RoleRight and UserRole by the relationships declared in Model.Context.cs.
 * Property setters report to the change tracker so that edits made through RoleData reach the
 * database on SaveChanges. RoleRights and UserRoles are read from the RelationshipManager on each
 * access; the data layer relies on them to refuse deletion of a role in use and to replace its
 * links.
 */
#pragma warning disable 1591

namespace GarleLia.Data.DAL
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.Data.Entity.Core.Metadata.Edm;
    
    /// <summary>
    /// IsReference on the data contract preserves shared instances, so a role reached again through
    /// its links is serialized as a reference rather than a second copy.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="Talmevik.Sercurity", Name="Role")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Role : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Role object.
        /// </summary>
        /// <param name="roleGUID">Initial value of the roleGUID property.</param>
        public static Role CreateRole(global::System.Guid roleGUID)
        {
            // Creates a detached role holding only its key; it is not tracked until added to a
            // context.
            return new Role
            {
                roleGUID = roleGUID
            };
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Without the surrounding notifications, a rename would not be marked as modified,
                // and RoleData.Update would save nothing.
                this.ReportPropertyChanging("Name");
                // The true flag lets Name be null, as the attribute declares.
                _Name = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Name");
            }
        }
        private string _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                this.ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Description");
            }
        }
        private string _Description;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid roleGUID
        {
            get
            {
                return _roleGUID;
            }
            set
            {
                // An unchanged key raises no notifications.
                if (_roleGUID != value)
                {
                    this.ReportPropertyChanging("roleGUID");
                    _roleGUID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("roleGUID");
                }
            }
        }
        private global::System.Guid _roleGUID;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Talmevik.Sercurity", "TSecurityRoleTSecurityRoleRight", "TSecurityRoleRight")]
        public EntityCollection<RoleRight> RoleRights
        {
            get
            {
                // Each read looks the collection up afresh by the relationship name
                // "Talmevik.Sercurity.TSecurityRoleTSecurityRoleRight" and the RoleRight end; the
                // returned collection is live, so DeleteObject on a link removes it from here.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<RoleRight>("Talmevik.Sercurity.TSecurityRoleTSecurityRoleRight", "TSecurityRoleRight");
            }
            set
            {
                // Null is ignored, so a role's link collection can be replaced but never cleared
                // by assignment.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<RoleRight>("Talmevik.Sercurity.TSecurityRoleTSecurityRoleRight", "TSecurityRoleRight", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Talmevik.Sercurity", "TSecurityRoleTSecurityUserRole", "TSecurityUserRole")]
        public EntityCollection<UserRole> UserRoles
        {
            get
            {
                // Read by RoleData.Delete: with lazy loading, the first Count on a tracked role
                // loads its user assignments.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<UserRole>("Talmevik.Sercurity.TSecurityRoleTSecurityUserRole", "TSecurityUserRole");
            }
            set
            {
                // A non-null value is attached as the role's user-assignment collection, for
                // example after deserialization; null leaves the current one as it is.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<UserRole>("Talmevik.Sercurity.TSecurityRoleTSecurityUserRole", "TSecurityUserRole", value);
                }
            }
        }

        #endregion

    }
}
#pragma warning restore 1591
