/*
 * Maps one row of a login-duration table as an Entity Framework entity: a Guid key plus seven
 * nullable columns for a computer name, Windows and Med user names, start and last-notify times, a
 * version string and a Med user ID. Every setter reports the change to the ObjectContext around
 * the write, and the key setter does so only when the value differs. The class declares no
 * navigation property, so nothing here relates a row to a User entity.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace GarleLia.Data.DAL
{
  [EdmEntityTypeAttribute(NamespaceName="Talmevik.Sercurity", Name="UserLoginDuration")]
  [Serializable()]
  [DataContractAttribute(IsReference=true)]
  public class UserLoginDuration : EntityObject
  {
    /// <summary>
    /// Entity key, Guid.Empty until CreateUserLoginDuration or the GuidID setter assigns it.
    /// </summary>
    private Guid _GuidID;
    private string _ComputerName;
    private string _WinUser;
    private string _MedUser;
    private Nullable<DateTime> _StartTime;
    private Nullable<DateTime> _LastNotifyTime;
    private string _MedinetVersion;
    private Nullable<Guid> _MedUserID;

    /// <summary>
    /// Sets only the key; every other column starts as null.
    /// </summary>
    public static UserLoginDuration CreateUserLoginDuration(global::System.Guid guidID)
    {
      return new UserLoginDuration {GuidID = guidID};
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    [DataMemberAttribute()]
    public Guid GuidID
    {
      get { return _GuidID; }
      set
      {
        // Reassigning the same key raises no notification. A real change is reported, and the
        // context rejects it on an entity it is tracking.
        if (_GuidID != value)
        {
          ReportPropertyChanging("GuidID");
          _GuidID = StructuralObject.SetValidValue(value);
          ReportPropertyChanged("GuidID");
        }
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public string ComputerName
    {
      get { return _ComputerName; }
      set
      {
        ReportPropertyChanging("ComputerName");
        // The column is nullable, so SetValidValue with true accepts null here and in the other
        // string setters.
        _ComputerName = StructuralObject.SetValidValue(value, true);
        ReportPropertyChanged("ComputerName");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public string WinUser
    {
      get { return _WinUser; }
      set
      {
        ReportPropertyChanging("WinUser");
        _WinUser = StructuralObject.SetValidValue(value, true);
        ReportPropertyChanged("WinUser");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public string MedUser
    {
      get { return _MedUser; }
      set
      {
        ReportPropertyChanging("MedUser");
        _MedUser = StructuralObject.SetValidValue(value, true);
        ReportPropertyChanged("MedUser");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<DateTime> StartTime
    {
      get { return _StartTime; }
      set
      {
        ReportPropertyChanging("StartTime");
        _StartTime = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("StartTime");
      }
    }

    /// <summary>
    /// Stored independently of StartTime; nothing in this class checks that it is not earlier than
    /// StartTime.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<DateTime> LastNotifyTime
    {
      get { return _LastNotifyTime; }
      set
      {
        ReportPropertyChanging("LastNotifyTime");
        _LastNotifyTime = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("LastNotifyTime");
      }
    }

    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public string MedinetVersion
    {
      get { return _MedinetVersion; }
      set
      {
        ReportPropertyChanging("MedinetVersion");
        _MedinetVersion = StructuralObject.SetValidValue(value, true);
        ReportPropertyChanged("MedinetVersion");
      }
    }

    /// <summary>
    /// A plain nullable Guid column with no association or navigation property behind it.
    /// </summary>
    [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    [DataMemberAttribute()]
    public Nullable<Guid> MedUserID
    {
      get { return _MedUserID; }
      set
      {
        ReportPropertyChanging("MedUserID");
        _MedUserID = StructuralObject.SetValidValue(value);
        ReportPropertyChanged("MedUserID");
      }
    }
  }
}
