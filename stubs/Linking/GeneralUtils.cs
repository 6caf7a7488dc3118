// Stand-in for the common utility library of another program that this library does not ship:
// only the two methods that GarleLia.Data.DAL.UserData calls.
using System;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Reflection;

namespace Talmevik.Common.Utility
{
    public static class GeneralUtils
    {
        /// <summary>
        /// The version of the running application.
        /// </summary>
        public static string MedinetBuildDate()
        {
            Assembly application = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
            return application.GetName().Version.ToString();
        }

        /// <summary>
        /// The clock of the store behind the context.
        /// </summary>
        public static DateTime GetServerDateTime(ObjectContext context)
        {
            return context.CreateQuery<DateTime>("CurrentDateTime()").AsEnumerable().First();
        }
    }
}
