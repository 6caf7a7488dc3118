/*
 * Entity Framework entity for a right, keyed by rightGUID, with optional Name and Description, and
 * linked one-to-many to RoleRight and UserRight through relationships declared by the assembly
 * attributes in Model.Context.cs. Scalar setters notify the change tracker before and after each
 * assignment, which is what lets SaveChanges see the new value. The navigation collections have no
 * backing fields: each read asks the RelationshipManager for the collection by relationship name.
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
    /// Serializable plus DataContract with IsReference keeps object identity when serializing, so
    /// the Right to RoleRights to Right cycle is written once instead of looping.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="Talmevik.Sercurity", Name="Right")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Right : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Right object.
        /// </summary>
        /// <param name="rightGUID">Initial value of the rightGUID property.</param>
        public static Right CreateRight(global::System.Guid rightGUID)
        {
            // Only the key is set; Name and Description stay null, which the model allows.
            return new Right
            {
                rightGUID = rightGUID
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
                // The changing and changed calls bracket the assignment so the state manager marks
                // Name as modified; writing _Name directly would bypass tracking, and SaveChanges
                // would not persist it.
                this.ReportPropertyChanging("Name");
                // The true argument accepts null, matching IsNullable=true on the attribute.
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
        public global::System.Guid rightGUID
        {
            get
            {
                return _rightGUID;
            }
            set
            {
                // Assigning the key its current value does nothing, so no change is reported.
                if (_rightGUID != value)
                {
                    this.ReportPropertyChanging("rightGUID");
                    // No nullable flag is passed here, because Guid is a value type and the key is
                    // declared non-nullable.
                    _rightGUID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("rightGUID");
                }
            }
        }
        private global::System.Guid _rightGUID;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Talmevik.Sercurity", "TSecurityRightTSecurityRoleRight", "TSecurityRoleRight")]
        public EntityCollection<RoleRight> RoleRights
        {
            get
            {
                // The relationship name and the role name of the end must match the assembly-level
                // EdmRelationshipAttribute exactly, or the lookup fails at run time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<RoleRight>("Talmevik.Sercurity.TSecurityRightTSecurityRoleRight", "TSecurityRoleRight");
            }
            set
            {
                // A null assignment is ignored; a non-null collection is attached in place of the
                // current one, as happens when a serialized right is read back.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<RoleRight>("Talmevik.Sercurity.TSecurityRightTSecurityRoleRight", "TSecurityRoleRight", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Talmevik.Sercurity", "TSecurityRightTSecurityUserRight", "TSecurityUserRight")]
        public EntityCollection<UserRight> UserRights
        {
            get
            {
                // This follows the same pattern for the UserRight end. With lazy loading on in the
                // context, the first read on a tracked right queries its user links.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<UserRight>("Talmevik.Sercurity.TSecurityRightTSecurityUserRight", "TSecurityUserRight");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<UserRight>("Talmevik.Sercurity.TSecurityRightTSecurityUserRight", "TSecurityUserRight", value);
                }
            }
        }

        #endregion

    }
}
#pragma warning restore 1591
