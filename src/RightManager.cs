/*
 * Static front for right records. Creating, updating and deleting a right require the current
 * thread's principal to be in the "Admin" role, while the lookups have no role check. Every call
 * goes to the IRightData object taken from DataManager when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GarleLia.Data.DAL;

namespace GarleLia
{
    public sealed class RightManager
    {
        private static Data.IRightData c_rightData;

        static RightManager()
        {
            c_rightData = Data.DataManager.RightData;
        }

        public static Guid Create(string rightName, string rightDescription)
        {
            // Throws before touching the store, so a caller outside the Admin role changes
            // nothing.
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            return c_rightData.Create(rightName, rightDescription);
        }

        public static void Delete(Guid rightID)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            c_rightData.Delete(rightID);
        }

        public static void Update(Guid rightID, string rightName, string rightDescription)
        {
            if (!Thread.CurrentPrincipal.IsInRole("Admin"))
                throw new SecurityException("User must be in the Admin role to perform this action!");

            c_rightData.Update(rightID, rightName, rightDescription);
        }

        public static List<Right> FindAll()
        {
            return c_rightData.FindAll();
        }

        public static Right FindByPK(Guid rightID)
        {
            return c_rightData.FindByPK(rightID);
        }

    }

}
