/*
 * Abstract base that keeps per-caller credentials and turns batches of DataChange records into
 * create, update and delete calls on a data wrapper supplied by the subclass. ExecuteTransactions
 * feeds the changes in order to ProcessChange, which routes each one on ChangeType. For a create,
 * ProcessChange first reads the foreign ID from the change's own ChangeList. GetChanges forwards
 * an incremental read to the same wrapper. The wrapper is created lazily from DataAccessor on
 * first use and then kept for the instance's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.STO.WebServices.DataObjects;
using Sage.STO.WebServices.Framework;
using Sage.STO.WebServices.Resources;

namespace Sage.STO.WebServices.BusinessLogic
{
    public abstract class Entity
    {
        private List<Entity> entities;
        private SageStoDataWrapper _SageStoDataWrapper;
        private string _userName;
        private string _password;
        private string _companyName;

        public bool IgnoreInactiveEntities = false;

        protected string UserName
        {
            get { return _userName; }
        }
        protected string Password
        {
            get { return _password; }
        }
        protected string CompanyName
        {
            get { return _companyName; }
        }

        /// <summary>
        /// Subclasses usually build the wrapper from UserName, Password and CompanyName. It is read
        /// only through oSageStoDataWrapper.
        /// </summary>
        protected abstract SageStoDataWrapper DataAccessor { get; }

        protected List<Entity> Entities
        {
            get
            {
                if (entities == null)
                {
                    entities = new List<Entity>();
                }
                return entities;
            }
        }

        /// <summary>
        /// The first access stores the DataAccessor result, and later accesses return that same
        /// object.
        /// </summary>
        protected SageStoDataWrapper oSageStoDataWrapper
        {
            get
            {
                if (null == _SageStoDataWrapper)
                {
                    _SageStoDataWrapper = this.DataAccessor;
                }
                return _SageStoDataWrapper;
            }
        }

        public Entity(string userName, string password, string companyName)
        {
            _userName = userName;
            _password = password;
            _companyName = companyName;
        }

        public virtual ERPTransactionResult[] ExecuteTransactions(TransactionList changeList)
        {

            Logger.Debug(string.Format("Sage.STO.WebServices.BusinessLogic.Entity.ExecuteTransactions({0})", changeList));

            if (null == changeList) { throw new ArgumentNullException("changeList"); }

            List<ERPTransactionResult> result = new List<ERPTransactionResult>();

            // Changes run in list order. Only a thrown exception stops the batch; a Failed result
            // that is returned normally does not. For example, with three changes where the second
            // throws, the array holds the first result and one Failed entry carrying the exception
            // message, and the third change never runs.
            foreach (DataChange change in changeList.TransactionsList)
            {
                try
                {
                    result.Add(this.ProcessChange(change));
                }
                catch (Exception x)
                {
                    Logger.Error(string.Format(Strings.ProcessChangeFailed, x.Message));
                    result.Add(new ERPTransactionResult { Status = ERPTransactionStatusEnum.Failed, Message = x.Message });
                    // The break means the result array can be shorter than the input list, so
                    // callers cannot pair results with changes past the first failure.
                    break;
                }
            }

            Logger.Debug("Sage.STO.WebServices.BusinessLogic.Entity.ExecuteTransactions called successfully.");
            return result.ToArray();
        }

        public virtual ERPDataList GetChanges(string lastIdentity)
        {
            Logger.Debug(string.Format("Sage.STO.WebServices.BusinessLogic.Entity.GetChanges({0})", lastIdentity));

            // Both null and empty input raise ArgumentNullException.
            if (string.IsNullOrEmpty(lastIdentity)) { throw new ArgumentNullException("lastIdentity"); }

            try
            {
                ERPDataList changeList = oSageStoDataWrapper.GetChanges(lastIdentity);
                Logger.Debug(string.Format("Completed: Sage.STO.WebServices.BusinessLogic.Entity.GetChanges({0})", lastIdentity));
                return changeList;
            }
            catch (Exception x)
            {
                Logger.Error(x.Message, x);
                // The exception is rethrown as a plain Exception with the same message and the
                // original as InnerException, so callers see only the base type.
                throw new Exception(x.Message, x);
            }
        }
        private ERPTransactionResult ProcessChange(DataChange change)
        {
            Logger.Debug(string.Format("Sage.STO.WebServices.BusinessLogic.Entity.ProcessChange({0})", change));

            if (null == change) { throw new ArgumentNullException("change"); }

            ERPTransactionResult result = null;

            switch (change.ChangeType)
            {
                case ERPTransactionActionEnum.create:

                    // A create must carry the foreign ID inside its ChangeList under
                    // CHANGES_FOREIGNID. If the key is missing, the exception thrown here ends the
                    // whole batch in ExecuteTransactions.
                    if (!change.ChangeList.ContainsKey(SageStoDataWrapper.CHANGES_FOREIGNID))
                    {
                        throw new Exception("No foreign id was specified in the DataChange object.");
                    }

                    string foreignID = change.ChangeList[SageStoDataWrapper.CHANGES_FOREIGNID].ToString();

                    result = this.Create(change, foreignID);
                    break;

                case ERPTransactionActionEnum.update:

                    result = this.Update(change);
                    break;

                case ERPTransactionActionEnum.delete:

                    result = this.Delete(change);
                    break;

                default:

                    // Any ChangeType other than create, update or delete is logged and thrown.
                    // ExecuteTransactions then records it as a Failed result and stops.
                    Logger.Error(string.Format(Strings.UnexpectedTransEnumValue, change.ChangeType));

                    throw new ArgumentOutOfRangeException(string.Format(Strings.UnexpectedTransEnumValue, change.ChangeType));


            }

            Logger.Debug("Sage.STO.WebServices.BusinessLogic.Entity.ProcessChange called successfully.");

            return result;
        }

        /// <summary>
        /// Subclasses implement these three operations, which ProcessChange calls with arguments it
        /// has already checked for null.
        /// </summary>
        public abstract ERPTransactionResult Create(DataChange detailsToCreate, string foreignID);
        public abstract ERPTransactionResult Update(DataChange detailsToUpdate);
        public abstract ERPTransactionResult Delete(DataChange detailsToDelete);

        public abstract void CreateEntities();
        public abstract string Name { get; }
    }
}
