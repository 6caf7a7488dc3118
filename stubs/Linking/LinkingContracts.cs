// Stand-in for the data contracts of the linked practice system, another program that this
// library does not ship: only the two interfaces that GarleLia.Data.DAL.User implements, declaring
// the members User implements for them.
using System;

namespace Talmevik.LinkingMedinetAdapterContracts.DataContracts
{
    /// <summary>
    /// Who created, updated and deleted a record, here and in the linked system.
    /// </summary>
    public interface ILinkingAuditable
    {
        Guid RecordCreatedGUID { get; set; }
        DateTime RecordCreatedDate { get; set; }
        Guid? LinkedCreatedGUID { get; set; }
        Guid? UpdatedGUID { get; set; }
        Guid? LinkedUpdatedGUID { get; set; }
        DateTime? UpdatedDate { get; set; }
        Guid? DeletedGUID { get; set; }
        Guid? LinkedDeletedGUID { get; set; }
        DateTime? DeletedDate { get; set; }
    }

    /// <summary>
    /// A security user as the linked system sees it.
    /// </summary>
    public interface ILinkingSecurityUser
    {
        string LinkCode { get; set; }
        Guid GUID { get; set; }
        string UserName { get; set; }
        Guid? LinkedContactGUID { get; set; }
        DateTime? LastLogonDate { get; set; }
        Guid? LinkedUserGuid { get; set; }
        string RoleNames { get; set; }
        bool Archived { get; set; }
    }
}
