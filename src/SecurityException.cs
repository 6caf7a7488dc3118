/*
 * Defines the exception that the security classes throw for failed permission checks and unknown
 * users, plus a SecurityDataException subtype; both derive from SystemException.
 */
using System;

namespace GarleLia
{
    public class SecurityException : SystemException
    {
        /// <summary>
        /// Without a message, the base class supplies its default text.
        /// </summary>
        public SecurityException()
        { }

        public SecurityException(string message, Exception innerException) : base(message, innerException)
        { }

        public SecurityException(string message) : base(message)
        { }
    }

    public class SecurityDataException : SecurityException
    {
        public SecurityDataException()
        { }

        public SecurityDataException(string message, Exception innerException) : base(message, innerException)
        { }

        public SecurityDataException(string message) : base(message)
        { }
    }



}
