/*
 * An ordered batch of changes passed to ExecuteTransactions together.
 */
using System.Collections.Generic;

namespace Sage.STO.WebServices.DataObjects
{
    public class TransactionList
    {
        public List<DataChange> TransactionsList { get; set; } = new List<DataChange>();
    }
}
