/*
 * Tests the account entity from the factory with fixed credentials, building batches from
 * comma-separated strings as the example program does. Each test uses a new Guid as the foreign id
 * prefix, so its rows cannot collide with rows left by earlier runs. One test checks what the
 * factory returns for different entity names. One checks the result of each change and that a
 * batch stops at a create with no foreign id. One checks that GetChanges returns only entries
 * after a given identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.STO.WebServices.BusinessLogic;
using Sage.STO.WebServices.DataObjects;
using Xunit;

namespace Sage.STO.WebServices.Tests
{
    public class CompanyTests
    {
        private static Entity CreateAccount()
        {
            return new EntityFactory().Create("sto", "sto", "demo", "account");
        }

        private static TransactionList CreateTransactions(params string[] changes)
        {
            TransactionList transactions = new TransactionList();
            foreach (string change in changes)
            {
                string[] parts = change.Split(',');
                DataChange dataChange = new DataChange();
                dataChange.ChangeType = Enum.Parse<ERPTransactionActionEnum>(parts[0]);
                // An empty second part leaves foreignid out, so "create,,No id" gives a ChangeList
                // holding only name.
                if (parts[1].Length > 0)
                {
                    dataChange.ChangeList[SageStoDataWrapper.CHANGES_FOREIGNID] = parts[1];
                }
                if (parts.Length > 2)
                {
                    dataChange.ChangeList["name"] = parts[2];
                }
                transactions.TransactionsList.Add(dataChange);
            }
            return transactions;
        }

        [Fact]
        public void FactoryGivesCompanyForAccountOnly()
        {
            EntityFactory factory = new EntityFactory();
            // "Account" with a capital A is expected to give a Company, "contact" null, and an
            // empty name to throw.
            Assert.IsType<Company>(factory.Create("sto", "sto", "demo", "Account"));
            Assert.Null(factory.Create("sto", "sto", "demo", "contact"));
            Assert.Throws<ArgumentNullException>(() => factory.Create("sto", "sto", "demo", ""));
        }

        [Fact]
        public void ExecuteTransactionsAppliesChangesAndStopsAtCreateWithoutForeignId()
        {
            string id = Guid.NewGuid().ToString();
            TransactionList transactions = CreateTransactions(
                string.Format("create,{0}-a,Acme", id),
                string.Format("create,{0}-b,Beta", id),
                string.Format("update,{0}-a,Acme 2", id),
                string.Format("delete,{0}-b", id),
                string.Format("delete,{0}-missing", id),
                "create,,No id",
                string.Format("create,{0}-c,Never", id));

            ERPTransactionResult[] results = CreateAccount().ExecuteTransactions(transactions);

            // Seven changes give six results: the sixth, the create without an id, fails and the
            // seventh is never run.
            Assert.Equal(6, results.Length);
            Assert.All(results.Take(5), result => Assert.Equal(ERPTransactionStatusEnum.Success, result.Status));
            Assert.Equal(ERPTransactionStatusEnum.Failed, results[5].Status);
            Assert.Equal("No foreign id was specified in the DataChange object.", results[5].Message);
            // The delete of the missing id is expected to keep Success status but carry the
            // not-found message.
            Assert.Equal("Entity cannot be found.", results[4].Message);
            // Deleting the -c id finds nothing, which shows the last create never ran.
            Assert.Equal("Entity cannot be found.", CreateAccount().ExecuteTransactions(CreateTransactions(string.Format("delete,{0}-c", id)))[0].Message);
        }

        [Fact]
        public void GetChangesGivesTheChangesAfterAnIdentity()
        {
            Entity account = CreateAccount();
            string id = Guid.NewGuid().ToString();
            account.ExecuteTransactions(CreateTransactions(string.Format("create,{0},Acme", id)));
            // The newest entry after identity 0 belongs to this test's create, so later reads
            // start after it.
            string lastIdentity = account.GetChanges("0").DataChanges.Last().ChangeList["identity"].ToString();
            account.ExecuteTransactions(CreateTransactions(string.Format("update,{0},Acme 2", id), string.Format("delete,{0}", id)));

            List<DataChange> changes = account.GetChanges(lastIdentity).DataChanges;

            // Only the update and the delete follow that identity, in that order.
            Assert.Equal(new[] { ERPTransactionActionEnum.update, ERPTransactionActionEnum.delete }, changes.Select(change => change.ChangeType));
            Assert.All(changes, change => Assert.Equal(id, change.ChangeList[SageStoDataWrapper.CHANGES_FOREIGNID]));
            // The delete entry is expected to carry the name Acme 2 as well.
            Assert.All(changes, change => Assert.Equal("Acme 2", change.ChangeList["name"]));
            // An empty identity is expected to throw ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => account.GetChanges(""));
        }
    }
}
