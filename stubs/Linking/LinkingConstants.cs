// Stand-in for the constants of the linked practice system's adapter, another program that this
// library does not ship: only the members that GarleLia.Data.DAL.User.RoleNames reads.
namespace Talmevik.LinkingMedinetAdapterCore
{
    public static class LinkingConstants
    {
        /// <summary>
        /// The roles that are handed on to the linked system.
        /// </summary>
        public static readonly string[] LinkableUserRoles = { "Admin", "Doctor", "Nurse", "Secretary" };

        /// <summary>
        /// Follows each role name in a role string.
        /// </summary>
        public const string RoleStringDelimiter = ";";
    }
}
