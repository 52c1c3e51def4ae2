/*
 * Binds the generic entity workflow in Entity to a Companies data wrapper built from the stored
 * user name, password and company name. Entity.ExecuteTransactions routes each DataChange to
 * Create, Update or Delete here, and these hand it to the single cached wrapper from
 * oSageStoDataWrapper. Create passes the caller's foreign ID in CrudParameters, and Update passes
 * CrudParameters with no foreign ID. Delete turns one specific not-found failure into a success.
 */
using System;
using Sage.STO.WebServices.DataObjects;
using Sage.STO.WebServices.Framework;
namespace Sage.STO.WebServices.BusinessLogic
{
    public class Company : Entity
    {
        private static string ENTITY_NAME = "company";

        /// <summary>
        /// A new Companies wrapper is built on every read, but the base class reads it only once
        /// per instance and caches it in oSageStoDataWrapper, so all calls share that first
        /// wrapper.
        /// </summary>
        protected override SageStoDataWrapper DataAccessor
        {
            get { return new Companies(this.UserName, this.Password, this.CompanyName); }
        }

        public override string Name
        {
            get { return ENTITY_NAME; }
        }

        public Company(string userName, string password, string companyName)
            : base(userName, password, companyName)
        {
        }

        public override ERPTransactionResult Create(DataChange dataChange, string foreignID)
        {
            Logger.Debug(string.Format("Sage.STO.WebServices.BusinessLogic.Account.Create({0}, {1})", dataChange, foreignID));

            if (null == dataChange) { throw new ArgumentNullException("dataChange"); }
            if (null == foreignID) { throw new ArgumentNullException("foreignID"); }
            // An empty foreign ID gets an ArgumentException, while a null one gets the
            // ArgumentNullException above.
            if (foreignID.Length < 1) { throw new ArgumentException("Parameter must be specified.", "foreignID"); }

            CrudParameters crudParameters = new CrudParameters();

            // The foreign ID reaches the wrapper only through CrudParameters, not through
            // dataChange.
            crudParameters.ForeignId = foreignID;

            ERPTransactionResult result = this.oSageStoDataWrapper.Create(dataChange, crudParameters);
            Logger.Debug("Sage.STO.WebServices.BusinessLogic.Account.Create called successfully.");
            return result;
        }

        public override ERPTransactionResult Update(DataChange dataChange)
        {
            Logger.Debug(string.Format("Sage.STO.WebServices.BusinessLogic.Account.Update({0})", dataChange));

            if (null == dataChange) { throw new ArgumentNullException("dataChange"); }

            // Unlike Create, no foreign ID is set here, so the wrapper gets default
            // CrudParameters.
            CrudParameters crudParameters = new CrudParameters();

            ERPTransactionResult result = this.oSageStoDataWrapper.Update(dataChange, crudParameters);
            Logger.Debug("Sage.STO.WebServices.BusinessLogic.Account.Update called successfully.");
            return result;
        }

        public override ERPTransactionResult Delete(DataChange dataChange)
        {
            Logger.Debug(string.Format("Sage.STO.WebServices.BusinessLogic.Account.Delete({0})", dataChange));

            if (null == dataChange) { throw new ArgumentNullException("dataChange"); }

            ERPTransactionResult result = this.oSageStoDataWrapper.Delete(dataChange);

            // Deleting something that does not exist counts as a success
            if (result.Status == ERPTransactionStatusEnum.Failed && result.Message == "Entity cannot be found.")
            {
                // This needs an exact, case-sensitive match on the message text. A failure with
                // any other wording is still returned as Failed.
                result.Status = ERPTransactionStatusEnum.Success;
            }

            Logger.Debug("Sage.STO.WebServices.BusinessLogic.Account.Delete called sucessfully.");
            return result;
        }

        public override void CreateEntities()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
