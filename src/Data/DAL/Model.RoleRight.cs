/*
 * Entity Framework entity for one link between a role and a right, keyed by role_rightGUID, with
 * no other scalar data. Each link is on the many side of two relationships, so it holds exactly
 * one Right and one Role, exposed both as the entity and as the EntityReference that carries it.
 * Setting Right or Role through these properties updates the relationship in the state manager,
 * which is how RoleData.SaveRole and RoleRightData.Create attach new links.
 */
#pragma warning disable 1591

namespace GarleLia.Data.DAL
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.Data.Entity.Core.Metadata.Edm;
    
    /// <summary>
    /// The entity type name and namespace must match the conceptual model that the context loads.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="Talmevik.Sercurity", Name="RoleRight")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class RoleRight : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new RoleRight object.
        /// </summary>
        /// <param name="role_rightGUID">Initial value of the role_rightGUID property.</param>
        public static RoleRight CreateRoleRight(global::System.Guid role_rightGUID)
        {
            // Only the key is set; Right and Role remain empty until assigned.
            return new RoleRight
            {
                role_rightGUID = role_rightGUID
            };
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid role_rightGUID
        {
            get
            {
                return _role_rightGUID;
            }
            set
            {
                // Reassigning the same key is a no-op and is not reported as a change.
                if (_role_rightGUID != value)
                {
                    this.ReportPropertyChanging("role_rightGUID");
                    _role_rightGUID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("role_rightGUID");
                }
            }
        }
        private global::System.Guid _role_rightGUID;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Talmevik.Sercurity", "TSecurityRightTSecurityRoleRight", "TSecurityRight")]
        public Right Right
        {
            get
            {
                // Returns the Value of the many-to-one reference; this is null while no right is
                // related.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Right>("Talmevik.Sercurity.TSecurityRightTSecurityRoleRight", "TSecurityRight").Value;
            }
            // Assigning sets the reference's Value, which also places this link in the new right's
            // RoleRights collection; assigning null removes the relationship.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Right>("Talmevik.Sercurity.TSecurityRightTSecurityRoleRight", "TSecurityRight").Value = value;
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Right> RightReference
        {
            get
            {
                // Gives access to the EntityReference itself, for example to check IsLoaded or
                // call Load explicitly.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Right>("Talmevik.Sercurity.TSecurityRightTSecurityRoleRight", "TSecurityRight");
            }
            set
            {
                // A null reference object is ignored; a non-null one replaces the current
                // reference, as when a serialized link is read back.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Right>("Talmevik.Sercurity.TSecurityRightTSecurityRoleRight", "TSecurityRight", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Talmevik.Sercurity", "TSecurityRoleTSecurityRoleRight", "TSecurityRole")]
        public Role Role
        {
            get
            {
                // This is the Role end of the link. The LINQ queries in RoleRightData filter on
                // Role.roleGUID through this property, and the query provider turns that into a
                // join.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Role>("Talmevik.Sercurity.TSecurityRoleTSecurityRoleRight", "TSecurityRole").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Role>("Talmevik.Sercurity.TSecurityRoleTSecurityRoleRight", "TSecurityRole").Value = value;
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Role> RoleReference
        {
            get
            {
                // Exposes the role's EntityReference in the same way as RightReference does for
                // the right.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Role>("Talmevik.Sercurity.TSecurityRoleTSecurityRoleRight", "TSecurityRole");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Role>("Talmevik.Sercurity.TSecurityRoleTSecurityRoleRight", "TSecurityRole", value);
                }
            }
        }

        #endregion

    }
}
#pragma warning restore 1591
