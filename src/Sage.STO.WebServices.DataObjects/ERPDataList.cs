/*
 * Holds the changes GetChanges reads, in ascending identity order.
 */
using System.Collections.Generic;

namespace Sage.STO.WebServices.DataObjects
{
    public class ERPDataList
    {
        public List<DataChange> DataChanges { get; set; } = new List<DataChange>();
    }
}
