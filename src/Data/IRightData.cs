/*
 * Declares the data operations on rights: create from a name and description returning a Guid,
 * delete and update by ID, and find all rights or one by key.
 */
using System;
using System.Collections.Generic;

using GarleLia.Data.DAL;

namespace GarleLia.Data
{
    public interface IRightData
    {
        #region  IRightData interface methods
        Guid Create(string rightName, string rightDescription);
        void Delete(Guid rightID);
        void Update(Guid rightID, string rightName, string rightDescription);

        List<Right> FindAll();
        Right FindByPK(Guid rightID);
        #endregion
    }
}
