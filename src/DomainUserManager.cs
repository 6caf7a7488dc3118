/*
 * Looks up users in Active Directory through System.DirectoryServices.AccountManagement when the
 * machine belongs to a domain, and maps each account found to a DomainUser. Every query runs
 * against Environment.UserDomainName. Any exception along the way is absorbed, so callers get null
 * or an empty list instead of an error. GetLoginUserID goes through GetADUserByName to return the
 * directory Guid of the Windows account running the process.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using GarleLia.Data.DAL;

namespace GarleLia
{
    public class DomainUserManager
    {

        /// <summary>
        /// True when the machine name and the user's domain name differ, ignoring case. A local
        /// logon reports the machine name as its domain, so equal names mean no domain and both
        /// lookups return nothing.
        /// </summary>
        public static bool IsJoinDomain
        {
            get { return !Environment.MachineName.Equals(Environment.UserDomainName, StringComparison.CurrentCultureIgnoreCase); }
        }


        /// <summary>
        /// Asks the domain to validate the name and password; any failure, including an unreachable
        /// domain, gives false.
        /// </summary>
        private bool Authenticate(string domain, string usr, string pwd)
        {
            try
            {
                PrincipalContext result = new PrincipalContext(ContextType.Domain, domain);
                return result.ValidateCredentials(usr, pwd);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null when the process's Windows account has no domain entry or the machine is
        /// not joined to a domain.
        /// </summary>
        public static Guid? GetLoginUserID()
        {
            DomainUser u = GetADUserByName(Environment.UserName);
            if (u != null)
            {
                return u.ID;
            }

            return null;
        }

        public static DomainUser GetADUserByName(string userName)
        {
            if (IsJoinDomain)
            {
                try
                {
                    string domain = Environment.UserDomainName;
                    using PrincipalContext pContext = new PrincipalContext(ContextType.Domain, domain);
                    using UserPrincipal adUser = new UserPrincipal(pContext);
                    using PrincipalSearcher pSearcher = new PrincipalSearcher(adUser);

                    // Filters on sAMAccountName, the short logon name, so the search matches the
                    // plain user name rather than a display name.
                    pSearcher.QueryFilter.SamAccountName = userName;

                    using PrincipalSearchResult<System.DirectoryServices.AccountManagement.Principal> found = pSearcher.FindAll();
                    // Returns the first result whose underlying DirectoryEntry maps without error
                    // and ignores any later matches.
                    foreach (System.DirectoryServices.AccountManagement.Principal p in found)
                    {
                        using DirectoryEntry de = p.GetUnderlyingObject() as DirectoryEntry;
                        if (de != null)
                        {
                            try
                            {
                                // DisplayName puts givenName before sn, so "Ann" and "Lee" give
                                // "Ann, Lee". Missing name parts leave just the comma, while a
                                // missing account name or mail becomes an empty string.
                                DomainUser u = new DomainUser
                                {
                                    DisplayName = string.Format("{0}, {1}", de.Properties["givenName"].Value, de.Properties["sn"].Value),
                                    UserName = de.Properties["samAccountName"].Value == null ? "" : de.Properties["samAccountName"].Value.ToString(),
                                    Email = de.Properties["mail"].Value == null ? "" : de.Properties["mail"].Value.ToString(),
                                    ID = de.Guid
                                };
                                return u;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        public static List<DomainUser> GetADUsers()
        {
            // The list is created up front, so an unjoined machine or a failed search returns an
            // empty list rather than null.
            List<DomainUser> result = new List<DomainUser>();
            if (IsJoinDomain)
            {
                try
                {
                    string domain = Environment.UserDomainName;

                    using PrincipalContext pContext = new PrincipalContext(ContextType.Domain, domain);
                    using UserPrincipal adUser = new UserPrincipal(pContext);
                    using PrincipalSearcher pSearcher = new PrincipalSearcher(adUser);

                    using PrincipalSearchResult<System.DirectoryServices.AccountManagement.Principal> found = pSearcher.FindAll();
                    // With no SamAccountName filter, the query-by-example searcher matches every
                    // user account in the domain.
                    foreach (System.DirectoryServices.AccountManagement.Principal p in found)
                    {
                        using DirectoryEntry de = p.GetUnderlyingObject() as DirectoryEntry;
                        if (de != null)
                        {
                            // An entry that fails to map is skipped, and the remaining entries
                            // still go into the list.
                            try
                            {
                                DomainUser u = new DomainUser();
                                u.DisplayName = string.Format("{0}, {1}", de.Properties["givenName"].Value, de.Properties["sn"].Value);
                                u.UserName = de.Properties["samAccountName"].Value == null ? "" : de.Properties["samAccountName"].Value.ToString();
                                u.Email = de.Properties["mail"].Value == null ? "" : de.Properties["mail"].Value.ToString();
                                u.ID = de.Guid;
                                result.Add(u);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return result;
        }
    }
}
