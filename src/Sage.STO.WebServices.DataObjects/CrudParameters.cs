/*
 * Carries the foreign id that Create writes into the new row.
 */
namespace Sage.STO.WebServices.DataObjects
{
    public class CrudParameters
    {
        public string ForeignId { get; set; }
    }
}
