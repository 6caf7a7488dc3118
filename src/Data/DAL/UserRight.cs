/*
 * Maps the join entity between a User and a Right, carrying its own Guid key and a nullable Enable
 * flag. Its User end uses the same association name as User.UserRights, so adding an entry there
 * and setting User here describe one relationship. For each end, the plain property reads or
 * writes the Value of the EntityReference fetched from the relationship manager, and the matching
 * Reference property exposes that EntityReference itself.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace GarleLia.Data.DAL
{
  [EdmEntityTypeAttribute(NamespaceName="Talmevik.Sercurity", Name="UserRight")]
  [Serializable()]
  [DataContractAttribute(IsReference=true)]
  public class UserRight : EntityObject
  {
    /// <summary>
    /// Holds three states, null, true or false; this class attaches no meaning to null.
    /// </summary>
    private Nullable<bool> _Enable;
    private Guid _user_rightGUID;

    /// <summary>
    /// Sets only the key, so Enable is null and neither reference is set.
    /// </summary>
    public static UserRight CreateUserRight(global::System.Guid user_rightGUID)
    {
      return new UserRight { user_rightGUID = user_rightGUID };
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<bool> Enable
    {
      get { return _Enable; }
      set
      {
        ReportPropertyChanging("Enable");
        _Enable = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("Enable");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public Guid user_rightGUID
    {
      get { return _user_rightGUID; }
      set
      {
        // Same-value assignments raise no notification; a different key on a tracked entity is
        // rejected by the context.
        if (_user_rightGUID != value)
        {
          ReportPropertyChanging("user_rightGUID");
          _user_rightGUID = StructuralObject.SetValidValue(value);
          ReportPropertyChanged("user_rightGUID");
        }
      }
    }

    [XmlIgnoreAttribute()]
    [SoapIgnoreAttribute()]
    [DataMemberAttribute()]
    [EdmRelationshipNavigationPropertyAttribute("Talmevik.Sercurity", "TSecurityRightTSecurityUserRight", "TSecurityRight")]
    public Right Right
    {
      get
      {
        // Null when no Right is related or when the reference has not been loaded.
        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Right>("Talmevik.Sercurity.TSecurityRightTSecurityUserRight", "TSecurityRight").Value;
      }
      // Assigning null removes the relationship to the current Right; assigning another Right
      // replaces it.
      set
      {
        ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Right>("Talmevik.Sercurity.TSecurityRightTSecurityUserRight", "TSecurityRight").Value = value;
      }
    }

    /// <summary>
    /// Hidden from designers. Gives access to the EntityReference itself, for example to call Load
    /// or to check IsLoaded.
    /// </summary>
    [BrowsableAttribute(false)]
    [DataMemberAttribute()]
    public EntityReference<Right> RightReference
    {
      get
      {
        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Right>("Talmevik.Sercurity.TSecurityRightTSecurityUserRight", "TSecurityRight");
      }
      set
      {
        // Null is ignored. A non-null reference, such as one from deserialization, is attached
        // through InitializeRelatedReference.
        if (value != null)
        {
          ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Right>("Talmevik.Sercurity.TSecurityRightTSecurityUserRight", "TSecurityRight", value);
        }
      }
    }

    [XmlIgnoreAttribute()]
    [SoapIgnoreAttribute()]
    [DataMemberAttribute()]
    [EdmRelationshipNavigationPropertyAttribute("Talmevik.Sercurity", "TSecurityUserTSecurityUserRight", "TSecurityUser")]
    public User User
    {
      get
      {
        // Inverse end of User.UserRights, sharing its association name, so setting it also changes
        // that collection.
        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("Talmevik.Sercurity.TSecurityUserTSecurityUserRight", "TSecurityUser").Value;
      }
      set
      {
        ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("Talmevik.Sercurity.TSecurityUserTSecurityUserRight", "TSecurityUser").Value = value;
      }
    }

    [BrowsableAttribute(false)]
    [DataMemberAttribute()]
    public EntityReference<User> UserReference
    {
      get
      {
        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("Talmevik.Sercurity.TSecurityUserTSecurityUserRight", "TSecurityUser");
      }
      set
      {
        if (value != null)
        {
          ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("Talmevik.Sercurity.TSecurityUserTSecurityUserRight", "TSecurityUser", value);
        }
      }
    }
  }
}
