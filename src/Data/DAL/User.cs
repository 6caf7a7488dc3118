/*
 * Maps one security user row for the Entity Framework ObjectContext and exposes it through the
 * linking user and audit interfaces. Each mapped scalar property keeps its column value in a
 * private field, and its setter wraps the write in ReportPropertyChanging and
 * ReportPropertyChanged so the context can track the edit; the key does this only when the value
 * differs. UserRights and UserRoles reach the related join entities through the relationship
 * manager, and RoleNames walks UserRoles to each Role. Most interface members after the mapped
 * ones are aliases of mapped columns, unmapped auto-properties, or fixed values whose setters
 * discard input. Archived keeps DeleteDate and Active in step.
 */
using System;
using System.Data;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Talmevik.LinkingMedinetAdapterContracts.DataContracts;
using Talmevik.LinkingMedinetAdapterCore;

namespace GarleLia.Data.DAL
{
  /// <summary>
  /// IsReference=true makes the data contract serializer keep object identity, so the User and
  /// UserRole back references are written as references and do not nest without end.
  /// </summary>
  [EdmEntityTypeAttribute(NamespaceName="Talmevik.Sercurity", Name="User")]
  [Serializable()]
  [DataContractAttribute(IsReference=true)]
  public class User : EntityObject, ILinkingSecurityUser, ILinkingAuditable
  {
    /// <summary>
    /// Backing fields for the mapped columns, written only through the properties so the context
    /// sees each edit. On a new instance the nullable fields are null and the byte field is 0.
    /// </summary>
    private string _Name;
    private string _Password;
    private string _FullName;
    private string _Description;
    private Nullable<DateTime> _CreateDate;
    private Nullable<DateTime> _LastLogin;
    private byte _AccessPatientsType;
    private Nullable<int> _LinkID;
    private Nullable<Guid> _ReferGUID;
    /// <summary>
    /// Entity key, Guid.Empty until CreateUser or the setter assigns it.
    /// </summary>
    private Guid _userGUID;
    private Nullable<DateTime> _DeleteDate;
    private Nullable<int> _FailCount;
    private Nullable<bool> _Active;
    private Nullable<int> _DoctorId;
    private Nullable<Guid> _PracnetUserGuid;
    private Nullable<Guid> _DomainUserGuid;

    /// <summary>
    /// Sets only the key, so every nullable column stays null and AccessPatientsType stays 0 on the
    /// returned object.
    /// </summary>
    public static User CreateUser(global::System.Guid userGUID)
    {
      return new User { userGUID = userGUID };
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public string Name
    {
      get { return _Name; }
      set
      {
        // Changing comes before the write and Changed after it, because the context records the
        // original value on the first call and marks the property modified on the second.
        ReportPropertyChanging("Name");
        // The true argument lets null through because the column is nullable; with false a null
        // would raise a constraint error.
        _Name = StructuralObject.SetValidValue(value, true);
        ReportPropertyChanged("Name");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public string Password
    {
      get { return _Password; }
      set
      {
        ReportPropertyChanging("Password");
        _Password = StructuralObject.SetValidValue(value, true);
        ReportPropertyChanged("Password");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public string FullName
    {
      get { return _FullName; }
      set
      {
        ReportPropertyChanging("FullName");
        _FullName = StructuralObject.SetValidValue(value, true);
        ReportPropertyChanged("FullName");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public string Description
    {
      get { return _Description; }
      set
      {
        ReportPropertyChanging("Description");
        _Description = StructuralObject.SetValidValue(value, true);
        ReportPropertyChanged("Description");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<DateTime> CreateDate
    {
      get { return _CreateDate; }
      set
      {
        ReportPropertyChanging("CreateDate");
        _CreateDate = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("CreateDate");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<DateTime> LastLogin
    {
      get { return _LastLogin; }
      set
      {
        ReportPropertyChanging("LastLogin");
        _LastLogin = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("LastLogin");
      }
    }

    /// <summary>
    /// The one non-nullable scalar besides the key, so a fresh User holds 0 here until it is
    /// assigned.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    [DataMemberAttribute()]
    public byte AccessPatientsType
    {
      get { return _AccessPatientsType; }
      set
      {
        ReportPropertyChanging("AccessPatientsType");
        _AccessPatientsType = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("AccessPatientsType");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<int> LinkID
    {
      get { return _LinkID; }
      set
      {
        ReportPropertyChanging("LinkID");
        _LinkID = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("LinkID");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<Guid> ReferGUID
    {
      get { return _ReferGUID; }
      set
      {
        ReportPropertyChanging("ReferGUID");
        _ReferGUID = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("ReferGUID");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public Guid userGUID
    {
      get { return _userGUID; }
      set
      {
        // Assigning the same key again raises no notification. A different key is reported, and
        // the ObjectContext rejects a key change on an entity it is tracking.
        if (_userGUID != value)
        {
          ReportPropertyChanging("userGUID");
          _userGUID = StructuralObject.SetValidValue(value);
          ReportPropertyChanged("userGUID");
        }
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<DateTime> DeleteDate
    {
      get { return _DeleteDate; }
      set
      {
        ReportPropertyChanging("DeleteDate");
        _DeleteDate = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("DeleteDate");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<int> FailCount
    {
      get { return _FailCount; }
      set
      {
        ReportPropertyChanging("FailCount");
        _FailCount = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("FailCount");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<bool> Active
    {
      get { return _Active; }
      set
      {
        ReportPropertyChanging("Active");
        _Active = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("Active");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<int> DoctorId
    {
      get { return _DoctorId; }
      set
      {
        ReportPropertyChanging("DoctorId");
        _DoctorId = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("DoctorId");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<Guid> PracnetUserGuid
    {
      get { return _PracnetUserGuid; }
      set
      {
        ReportPropertyChanging("PracnetUserGuid");
        _PracnetUserGuid = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("PracnetUserGuid");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<Guid> DomainUserGuid
    {
      get { return _DomainUserGuid; }
      set
      {
        ReportPropertyChanging("DomainUserGuid");
        _DomainUserGuid = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("DomainUserGuid");
      }
    }

    [XmlIgnoreAttribute()]
    [SoapIgnoreAttribute()]
    [DataMemberAttribute()]
    [EdmRelationshipNavigationPropertyAttribute("Talmevik.Sercurity", "TSecurityUserTSecurityUserRight", "TSecurityUserRight")]
    public EntityCollection<UserRight> UserRights
    {
      get
      {
        // The collection is fetched from the relationship manager by association and end name, so
        // adds and removes on it become relationship changes the context saves. Its association
        // name matches UserRight.User, which is the inverse end.
        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<UserRight>("Talmevik.Sercurity.TSecurityUserTSecurityUserRight", "TSecurityUserRight");
      }
      set
      {
        // Null is ignored. A non-null collection, such as one from a deserializer, is attached as
        // this end's related collection.
        if (value != null)
        {
          ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<UserRight>("Talmevik.Sercurity.TSecurityUserTSecurityUserRight", "TSecurityUserRight", value);
        }
      }
    }

    [XmlIgnoreAttribute()]
    [SoapIgnoreAttribute()]
    [DataMemberAttribute()]
    [EdmRelationshipNavigationPropertyAttribute("Talmevik.Sercurity", "TSecurityUserTSecurityUserRole", "TSecurityUserRole")]
    public EntityCollection<UserRole> UserRoles
    {
      get
      {
        // Same pattern as UserRights, over the association whose other end is UserRole.User.
        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<UserRole>("Talmevik.Sercurity.TSecurityUserTSecurityUserRole", "TSecurityUserRole");
      }
      set
      {
        if (value != null)
        {
          ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<UserRole>("Talmevik.Sercurity.TSecurityUserTSecurityUserRole", "TSecurityUserRole", value);
        }
      }
    }

    public System.Guid RecordCreatedGUID
    {
      // Always Guid.Empty, and assignments are dropped, so this audit value is never stored.
      get { return Guid.Empty; }
      set { }
    }

    public DateTime RecordCreatedDate
    {
       // Falls back to the current local time when no CreateDate is stored, so two reads of an
       // unsaved user can differ. The setter goes through CreateDate and is therefore tracked.
       get { return CreateDate ?? DateTime.Now; } 
       set { CreateDate = value;}
    }

    public Guid? LinkedCreatedGUID
    {
      // Returns a non-null Guid.Empty, unlike the other Linked audit members, which return null.
      get { return Guid.Empty; }
      set { }
    }

    /// <summary>
    /// Update and delete audit IDs and the update date are not kept on this entity: each of these
    /// returns null and ignores assignment.
    /// </summary>
    public Guid? UpdatedGUID
    {
      get { return null; }
      set { }
    }

    public Guid? LinkedUpdatedGUID
    {
      get { return null; }
      set { }
    }

    public DateTime? UpdatedDate
    { 
      get { return null; }
      set { }
    }

    public Guid? DeletedGUID
    {
      get { return null; }
      set { }
    }

    public Guid? LinkedDeletedGUID
    {
      get { return null; }
      set { }
    }

    public DateTime? DeletedDate
    {
      // Alias of DeleteDate, so writes are tracked and share the column that Archived reads.
      get { return DeleteDate; }
      set { DeleteDate = value; }
    }

    /// <summary>
    /// Plain auto-property without Edm or DataMember attributes, so the context does not save it
    /// and the data contract serializer does not carry it.
    /// </summary>
    public string LinkCode { get; set; }

    public Guid GUID
    {
      // Alias of the entity key; assigning a different value goes through the key setter's change
      // check.
      get { return userGUID; }
      set { userGUID = value; }
    }

    public string UserName
    {
      get { return Name; }
      set { Name = value; }
    }

    public Guid? LinkedContactGUID { get; set; }

    /// <summary>
    /// Separate from the mapped LastLogin column and, like LinkCode, neither saved nor serialized.
    /// </summary>
    public DateTime? LastLogonDate { get; set; }

    /// <summary>
    /// Alias of PracnetUserGuid, so writes are tracked.
    /// </summary>
    public Guid? LinkedUserGuid
    {
      get { return PracnetUserGuid; }
      set { PracnetUserGuid = value; }
    }

    /// <summary>
    /// Concatenates the names of linkable roles only, each followed by the delimiter. For roles A,
    /// X and B with only A and B linkable, the result is "A" + delimiter + "B" + delimiter. With no
    /// linkable role the seed null is returned, not an empty string. Each UserRole's Role is loaded
    /// by the context's lazy loading when it is first read. The setter discards input.
    /// </summary>
    public string RoleNames
    {
      get
      {
        // A UserRole with no Role throws here, because role.Role.Name is read before the filter
        // runs.
        return UserRoles
          .Select(role => role.Role.Name)
          .Where(roleName => LinkingConstants.LinkableUserRoles.Contains(roleName))
          .Aggregate((string)null, (current, roleName) => current + roleName + LinkingConstants.RoleStringDelimiter);
      }
      set { }
    }

    public Boolean Archived
    {
       get
       {
         // Reading this also sets Active to match DeleteDate where it was out of step. Such a read
         // therefore marks the entity modified.
         if (Active != !DeleteDate.HasValue)
           Active = !DeleteDate.HasValue;
         // True exactly when DeleteDate has a value; Active is only corrected, never consulted for
         // the result.
         return DeleteDate.HasValue;
       }
       set
       {
         if (value)
         {
           // Takes the local time of this assignment, so setting true again on an archived user
           // moves the date forward.
           DeleteDate = DateTime.Now;
           Active = false;
         }
         else
         {
           // Clearing the date and setting Active to true together leaves the getter nothing to
           // correct on its next read.
           DeleteDate = null;
           Active = true;
         }
       }
    }
  }
}
