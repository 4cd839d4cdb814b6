// Stand-in for the maker's toolkit (Torrimex.Toolkit), which can't be had here: it holds only the
// member this library calls, and publishes an exception by writing it to standard error.
using System;

namespace Torrimex.Toolkit.ExceptionManagement
{
    /// <summary>
    /// Publishes exceptions.
    /// </summary>
    public class ExceptionManager
    {
        /// <summary>
        /// Publishes the exception by writing it to standard error.
        /// </summary>
        /// <param name="exception">the exception to publish</param>
        public static void Publish(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }
}
