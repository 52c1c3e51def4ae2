/*
 * Message templates, each with one {0} placeholder for string.Format to fill.
 */
namespace Sage.STO.WebServices.Resources
{
    public static class Strings
    {
        public const string ProcessChangeFailed = "Processing the change failed: {0}";
        public const string UnexpectedTransEnumValue = "Unexpected transaction action: {0}";
    }
}
