/*
 * Holds one shared SercurityContext for the data layer, built from the static ConnectionString on
 * the first Instance read, and reopens its connection whenever the context is read. NewInstance
 * builds a separate context that is not shared, and ResetInstance drops the shared one so the next
 * Instance read builds it again.
 */
using System.Data;

namespace GarleLia.Data.DAL
{
    public class ContextManager
    {
        #region Class members

        /// <summary>
        /// Only the constructor reads this, so it must be set before the first Instance read; a
        /// null value uses the context's parameterless constructor.
        /// </summary>
        public static string ConnectionString;

        private static readonly object _lockContext = new object();
        #endregion

        #region Private members

        private SercurityContext _context;
        private static ContextManager _instance = null;
        #endregion

        #region Constructors
        private ContextManager()
        {
            if (ConnectionString != null)
                _context = new SercurityContext(ConnectionString);
            else
                _context = new SercurityContext();
        }
        #endregion

        #region Public Members

        public SercurityContext Context
        {
            get
            {
                if (_context != null)
                {
                    // Failures while reopening are swallowed, so the context is returned even when
                    // its connection could not be opened.
                    try
                    {
                        // A broken connection is closed first because Open works only on a closed
                        // connection.
                        if (_context.Connection.State == ConnectionState.Broken)
                        {
                            _context.Connection.Close();
                            _context.Connection.Open();
                        }
                        else if (_context.Connection.State == ConnectionState.Closed)
                        {
                            _context.Connection.Open();
                        }
                    }
                    catch { }
                }
                return _context;
            }
        }

        public static ContextManager Instance
        {
            get
            {
                lock (_lockContext)
                {
                    if (_instance == null)
                    {
                        _instance = new ContextManager();
                    }
                }

                return _instance;
            }
        }

        public static ContextManager NewInstance
        {
            get { return new ContextManager(); }
        }

        public static void ResetInstance()
        {
            _instance = null;
        }
        #endregion
    }
}
