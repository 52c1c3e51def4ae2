/*
 * Writes debug and error lines to standard error with a DEBUG or ERROR prefix; the exception
 * overload appends the exception's text after the message and logs it as an error.
 */
using System;

namespace Sage.STO.WebServices.Framework
{
    public static class Logger
    {
        public static void Debug(string message)
        {
            Console.Error.WriteLine(string.Format("DEBUG {0}", message));
        }

        public static void Error(string message)
        {
            Console.Error.WriteLine(string.Format("ERROR {0}", message));
        }

        public static void Error(string message, Exception exception)
        {
            Error(string.Format("{0} {1}", message, exception));
        }
    }
}
