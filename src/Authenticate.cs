using System;
using System.Collections.Generic;
using System.Linq;


namespace GarleLia
{
    /// <summary>
    /// Process-wide holder of the current user's rights. Right names are stored as
    /// "&lt;type&gt;_&lt;right&gt;", for example "Order_edit".
    /// </summary>
    public class Authenticate
    {
        public const string EditRight = "edit";
        public const string ViewRight = "view";


        /// <summary>
        /// Created on first access. Rights stay empty until Refresh is called.
        /// </summary>
        public static Authenticate Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Authenticate();
                }
                return _instance;
            }
        }

        static Authenticate _instance;

        private List<string> _rights;
        /// <summary>
        /// List of Authenticate: getting from Security
        /// </summary>
        public List<string> Rights
        {
            // Refresh swaps in a new list, so a reference taken earlier keeps the old rights.
            get { return _rights; }
        }

        /// <summary>
        /// Use Authenticate or not
        /// </summary>
        public bool UseAuthenticate { get; set; }

        private Guid? _userId;
        public Guid? UserId
        {
            get { return _userId; }
        }

        private Authenticate()
        {
            _rights = new List<string>();
            UseAuthenticate = true;
        }

        /// <summary>
        /// Refresh Authenticate from the SecurityManager
        /// </summary>
        public void Refresh()
        {
            // This is null when the thread principal is not a CustomIdentity, and rights are then
            // queried with Guid.Empty.
            _userId = Principal.CustomIdentity.GetCurrentUserGuid();
            _rights = SecurityManager.EffectiveRights(_userId != null ? _userId.Value : Guid.Empty).ToList();
        }

        /// <summary>
        /// Get Authenticate list by type name
        /// </summary>
        public List<string> GetAuthenticateRights(string typeName)
        {
            // Replace strips every "<type>_" occurrence, not just the prefix. For "Order",
            // "Order_edit" gives "edit".
            return _rights.Where(r => r.StartsWith(typeName + "_")).Select(r => r.Replace(typeName + "_", "")).ToList();
        }

        /// <summary>
        /// Check user whether can edit or not
        /// </summary>
        /// <param name="typeName">Authenticate group name</param>
        /// <returns></returns>
        public bool CanEdit(string typeName)
        {
            // When checks are off, every type name counts as editable, and CanView behaves the
            // same way.
            if (!UseAuthenticate)
                return true;

            return _rights.Contains(typeName + "_" + EditRight);
        }

        /// <summary>
        /// Check user whether can view or not
        /// </summary>
        /// <param name="typeName">Authenticate group name</param>
        /// <returns></returns>
        public bool CanView(string typeName)
        {
            if (!UseAuthenticate)
                return true;

            return _rights.Contains(typeName + "_" + ViewRight);
        }
    }
}
