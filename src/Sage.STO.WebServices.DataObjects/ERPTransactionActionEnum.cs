/*
 * The three change actions, parsed from their exact lowercase names.
 */
namespace Sage.STO.WebServices.DataObjects
{
    public enum ERPTransactionActionEnum
    {
        create,
        update,
        delete
    }
}
