/*
 * Success is zero, so a new result counts as successful until set to Failed.
 */
namespace Sage.STO.WebServices.DataObjects
{
    public enum ERPTransactionStatusEnum
    {
        Success,
        Failed
    }
}
