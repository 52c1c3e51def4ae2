/*
 * One change: its action plus column values keyed by column name.
 */
using System.Collections.Generic;

namespace Sage.STO.WebServices.DataObjects
{
    public class DataChange
    {
        public ERPTransactionActionEnum ChangeType { get; set; }
        public Dictionary<string, object> ChangeList { get; set; } = new Dictionary<string, object>();
    }
}
