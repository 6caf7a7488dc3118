/*
 * Maps the join entity that links one User to one Role through its Guid key and two
 * EntityReferences, and it has no other columns. The User end shares its association name with
 * User.UserRoles, and User.RoleNames reads each entry's Role to get the role name. Each end has a
 * plain property over the reference's Value and a Reference property over the EntityReference
 * itself, whose setter ignores null.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace GarleLia.Data.DAL
{
  [EdmEntityTypeAttribute(NamespaceName="Talmevik.Sercurity", Name="UserRole")]
  [Serializable()]
  [DataContractAttribute(IsReference=true)]
  public class UserRole : EntityObject
  {
    /// <summary>
    /// Entity key, Guid.Empty until CreateUserRole or the setter assigns it.
    /// </summary>
    private Guid _user_roleGUID;

    public static UserRole CreateUserRole(global::System.Guid user_roleGUID)
    {
      return new UserRole { user_roleGUID = user_roleGUID};
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public Guid user_roleGUID
    {
      get { return _user_roleGUID; }
      set
      {
        // Same-value assignments raise no notification; a different key on a tracked entity is
        // rejected by the context.
        if (_user_roleGUID != value)
        {
          ReportPropertyChanging("user_roleGUID");
          _user_roleGUID = StructuralObject.SetValidValue(value);
          ReportPropertyChanged("user_roleGUID");
        }
      }
    }

    [XmlIgnoreAttribute()]
    [SoapIgnoreAttribute()]
    [DataMemberAttribute()]
    [EdmRelationshipNavigationPropertyAttribute("Talmevik.Sercurity", "TSecurityUserTSecurityUserRole", "TSecurityUser")]
    public User User
    {
      get
      {
        // Inverse end of User.UserRoles; null when no user is related or the reference has not
        // been loaded.
        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("Talmevik.Sercurity.TSecurityUserTSecurityUserRole", "TSecurityUser").Value;
      }
      set
      {
        ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("Talmevik.Sercurity.TSecurityUserTSecurityUserRole", "TSecurityUser").Value = value;
      }
    }

    /// <summary>
    /// Hidden from designers. Exposes the EntityReference for Load, IsLoaded or attaching a
    /// deserialized reference.
    /// </summary>
    [BrowsableAttribute(false)]
    [DataMemberAttribute()]
    public EntityReference<User> UserReference
    {
      get
      {
        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("Talmevik.Sercurity.TSecurityUserTSecurityUserRole", "TSecurityUser");
      }
      set
      {
        if (value != null)
        {
          ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("Talmevik.Sercurity.TSecurityUserTSecurityUserRole", "TSecurityUser", value);
        }
      }
    }

    [XmlIgnoreAttribute()]
    [SoapIgnoreAttribute()]
    [DataMemberAttribute()]
    [EdmRelationshipNavigationPropertyAttribute("Talmevik.Sercurity", "TSecurityRoleTSecurityUserRole", "TSecurityRole")]
    public Role Role
    {
      get
      {
        // Loaded on first read by the context's lazy loading, so User.RoleNames can read the name.
        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Role>("Talmevik.Sercurity.TSecurityRoleTSecurityUserRole", "TSecurityRole").Value;
      }
      // Assigning null clears the link to the current Role, after which User.RoleNames throws when
      // it reaches this entry.
      set
      {
        ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Role>("Talmevik.Sercurity.TSecurityRoleTSecurityUserRole", "TSecurityRole").Value = value;
      }
    }

    [BrowsableAttribute(false)]
    [DataMemberAttribute()]
    public EntityReference<Role> RoleReference
    {
      get
      {
        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Role>("Talmevik.Sercurity.TSecurityRoleTSecurityUserRole", "TSecurityRole");
      }
      set
      {
        // Null is ignored. A non-null reference is attached as this end's reference through
        // InitializeRelatedReference.
        if (value != null)
        {
          ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Role>("Talmevik.Sercurity.TSecurityRoleTSecurityUserRole", "TSecurityRole", value);
        }
      }
    }
  }
}
