/*
 * Turns each command-line argument into a change, runs the batch against an account entity from
 * the factory, prints each result's status and message, then prints each change returned by
 * GetChanges("0").
 */
using System;
using Sage.STO.WebServices.BusinessLogic;
using Sage.STO.WebServices.DataObjects;

namespace Sage.STO.WebServices.Example
{
    public class Program
    {
        // Each argument is one change: action,foreignid[,name], for example create,crm-1,Acme
        public static void Main(string[] args)
        {
            Entity account = new EntityFactory().Create("sto", "sto", "demo", "account");
            TransactionList transactions = new TransactionList();
            foreach (string arg in args)
            {
                // Split keeps only the first three parts, so "create,crm-1,Acme, Inc" saves the
                // name as "Acme" and drops " Inc".
                string[] parts = arg.Split(',');
                DataChange change = new DataChange();
                // Parsing is case-sensitive, so "Create" throws; only create, update or delete
                // pass.
                change.ChangeType = Enum.Parse<ERPTransactionActionEnum>(parts[0]);
                change.ChangeList[SageStoDataWrapper.CHANGES_FOREIGNID] = parts[1];
                // Without a third part no name entry is added.
                if (parts.Length > 2)
                {
                    change.ChangeList["name"] = parts[2];
                }
                transactions.TransactionsList.Add(change);
            }

            foreach (ERPTransactionResult result in account.ExecuteTransactions(transactions))
            {
                Console.WriteLine(string.Format("{0} {1}", result.Status, result.Message));
            }

            foreach (DataChange change in account.GetChanges("0").DataChanges)
            {
                Console.WriteLine(string.Format("{0} {1} {2} {3}", change.ChangeList["identity"], change.ChangeType, change.ChangeList["foreignid"], change.ChangeList["name"]));
            }
        }
    }
}
