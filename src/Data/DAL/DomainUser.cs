/*
 * Carries one directory user's names, mail and directory Guid, as filled in by DomainUserManager.
 */
using System;

namespace GarleLia.Data.DAL
{
    public class DomainUser
    {
        public string UserName { get; set; }
        public string Description { get; set; }
        public string Email { get; set; }
        public string DisplayName { get; set; }
        public Guid? ID { get; set; }
    }
}
