/*
 * Entity Framework entity keyed by UserGUID, with a nullable UserName and a nullable
 * PracnetUserGuid. Unlike the other entities it declares no navigation properties, so it is read
 * and written only on its own, through the context's SecurityUserViews set. Setters follow the
 * same tracked-change pattern as the other entities, so edits reach the database only through
 * SaveChanges.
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
    /// This type carries the same serialization attributes as the other entities, though it has no
    /// relationships that could form cycles.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="Talmevik.Sercurity", Name="SecurityUserView")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class SecurityUserView : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new SecurityUserView object.
        /// </summary>
        /// <param name="userGUID">Initial value of the UserGUID property.</param>
        public static SecurityUserView CreateSecurityUserView(global::System.Guid userGUID)
        {
            // Sets only the key; both other properties start null.
            return new SecurityUserView
            {
                UserGUID = userGUID
            };
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid UserGUID
        {
            get
            {
                return _UserGUID;
            }
            set
            {
                // The key setter reports a change only when the value differs.
                if (_UserGUID != value)
                {
                    this.ReportPropertyChanging("UserGUID");
                    // This is called without a nullable flag because the key is a non-nullable
                    // Guid.
                    _UserGUID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("UserGUID");
                }
            }
        }
        private global::System.Guid _UserGUID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                this.ReportPropertyChanging("UserName");
                // The true flag permits a null UserName, as the attribute declares.
                _UserName = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("UserName");
            }
        }
        private string _UserName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Guid> PracnetUserGuid
        {
            get
            {
                return _PracnetUserGuid;
            }
            set
            {
                // Nullable Guid passes through the nullable overload of SetValidValue, so clearing
                // the value with null is allowed.
                this.ReportPropertyChanging("PracnetUserGuid");
                _PracnetUserGuid = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PracnetUserGuid");
            }
        }
        private Nullable<global::System.Guid> _PracnetUserGuid;

        #endregion

    }
}
#pragma warning restore 1591
