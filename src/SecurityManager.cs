/*
 * Checks passwords and effective rights through the ISecurityData store. It hashes passwords the
 * same way UserManager does when storing them, so a login hash has the same form as the stored
 * one.
 */
using System;
using System.Text;

namespace GarleLia
{
    public sealed class SecurityManager
    {
        private static Data.ISecurityData c_securityData;

        static SecurityManager()
        {
            c_securityData = Data.DataManager.SecurityData;
        }

        public static bool Authenticate(string userName, string userPwd)
        {
            // An empty password is passed on unhashed, matching how UserManager stores empty
            // passwords; a null password throws here because Length is read.
            if (userPwd.Length > 0)
            {
                userPwd = HashData(userPwd);
            }

            return c_securityData.Authenticate(userName, userPwd);
        }

        public static string[] EffectiveRights(Guid userID)
        {
            return c_securityData.EffectiveRights(userID);
        }


        public static string HashData(string data)
        {
            System.Text.Encoding encoding = System.Text.Encoding.Unicode;
            byte[] bytes = encoding.GetBytes(data);

            System.Security.Cryptography.SHA1Managed hasher = new System.Security.Cryptography.SHA1Managed();
            byte[] hash = hasher.ComputeHash(bytes);

            System.Text.StringBuilder h = new System.Text.StringBuilder("");

            // Each byte is written as uppercase hex without padding, so 0x0A gives "A" and 0xFF
            // gives "FF". The result is at most 40 characters, and changing this format would stop
            // new hashes from matching stored ones.
            foreach (byte b in hash)
                h.AppendFormat("{0:X}", b);

            return h.ToString();
        }

        public static byte[] HashData(byte[] data)
        {
            System.Security.Cryptography.SHA1Managed hasher = new System.Security.Cryptography.SHA1Managed();
            return hasher.ComputeHash(data);
        }

    }

}
