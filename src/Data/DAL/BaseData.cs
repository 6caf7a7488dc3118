/*
 * Gives every data-access subclass the one shared security context held by
 * ContextManager.Instance.
 */
namespace GarleLia.Data.DAL
{
    public abstract class BaseData
    {
        public SercurityContext Context
        {
            get
            {
                return ContextManager.Instance.Context;
            }
        }
    }    
}
