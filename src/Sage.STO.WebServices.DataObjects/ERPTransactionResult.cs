/*
 * Outcome of one change; Status starts as Success, the enum's first value.
 */
namespace Sage.STO.WebServices.DataObjects
{
    public class ERPTransactionResult
    {
        public ERPTransactionStatusEnum Status { get; set; }
        public string Message { get; set; }
    }
}
