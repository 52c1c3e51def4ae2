/*
 * Points the shared data wrapper at the company table and its company_changes table.
 */
namespace Sage.STO.WebServices.DataObjects
{
    public class Companies : SageStoDataWrapper
    {
        protected override string TableName
        {
            get { return "company"; }
        }

        public Companies(string userName, string password, string companyName)
            : base(userName, password, companyName)
        {
        }
    }
}
