/*
 * Runs inserts, updates, deletes and change reads through Npgsql against a PostgreSQL table whose
 * name each subclass supplies. The constructor only builds a connection string, and each call
 * opens and disposes its own connection, so no connection is shared between calls. Create, Update
 * and Delete all go through Execute, which binds every entry of the field dictionary as a named
 * parameter and marks the result Failed when no row is affected. GetChanges reads the matching
 * <table>_changes table and turns each row back into a DataChange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;

namespace Sage.STO.WebServices.DataObjects
{
    public abstract class SageStoDataWrapper
    {
        /// <summary>
        /// Key and column that Update and Delete match rows on; Create fills it from
        /// CrudParameters.
        /// </summary>
        public const string CHANGES_FOREIGNID = "foreignid";

        private string _connectionString;

        protected abstract string TableName { get; }

        public SageStoDataWrapper(string userName, string password, string companyName)
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder();
            // With STO_HOST unset the host is localhost; the database is the company name.
            builder.Host = Environment.GetEnvironmentVariable("STO_HOST") ?? "localhost";
            builder.Username = userName;
            builder.Password = password;
            builder.Database = companyName;
            _connectionString = builder.ConnectionString;
        }

        public ERPTransactionResult Create(DataChange dataChange, CrudParameters crudParameters)
        {
            // Works on a copy, so setting the foreign id leaves the caller's ChangeList unchanged.
            Dictionary<string, object> fields = new Dictionary<string, object>(dataChange.ChangeList);
            fields[CHANGES_FOREIGNID] = crudParameters.ForeignId;
            // Both lists come from the same Keys in one order, so columns and parameters line up:
            // keys name and foreignid on table company give "INSERT INTO company (name, foreignid)
            // VALUES (@name, @foreignid)".
            return Execute(string.Format("INSERT INTO {0} ({1}) VALUES (@{2})", TableName, string.Join(", ", fields.Keys), string.Join(", @", fields.Keys)), fields);
        }

        public ERPTransactionResult Update(DataChange dataChange, CrudParameters crudParameters)
        {
            // Every key, foreignid included, goes into SET, so {foreignid, name} gives "foreignid
            // = @foreignid, name = @name", and the WHERE reuses @foreignid.
            string columns = string.Join(", ", dataChange.ChangeList.Keys.Select(field => string.Format("{0} = @{0}", field)));
            return Execute(string.Format("UPDATE {0} SET {1} WHERE {2} = @{2}", TableName, columns, CHANGES_FOREIGNID), dataChange.ChangeList);
        }

        public ERPTransactionResult Delete(DataChange dataChange)
        {
            // Rows are matched only on the ChangeList's foreignid entry.
            return Execute(string.Format("DELETE FROM {0} WHERE {1} = @{1}", TableName, CHANGES_FOREIGNID), dataChange.ChangeList);
        }

        public ERPDataList GetChanges(string lastIdentity)
        {
            ERPDataList result = new ERPDataList();
            using (NpgsqlConnection connection = new NpgsqlConnection(_connectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(string.Format("SELECT * FROM {0}_changes WHERE identity > @identity ORDER BY identity", TableName), connection))
            {
                connection.Open();
                // long.Parse throws on text that is not a whole number; "0" returns every row with
                // a positive identity.
                command.Parameters.AddWithValue("identity", long.Parse(lastIdentity));
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DataChange change = new DataChange();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // Every column, identity and action included, is copied under its
                            // column name.
                            change.ChangeList[reader.GetName(i)] = reader.GetValue(i);
                        }
                        // The action column must hold the exact text create, update or delete; it
                        // is then removed so ChangeList keeps only column values.
                        change.ChangeType = Enum.Parse<ERPTransactionActionEnum>((string)change.ChangeList["action"]);
                        change.ChangeList.Remove("action");
                        result.DataChanges.Add(change);
                    }
                }
            }
            return result;
        }

        private ERPTransactionResult Execute(string sql, Dictionary<string, object> fields)
        {
            ERPTransactionResult result = new ERPTransactionResult();
            using (NpgsqlConnection connection = new NpgsqlConnection(_connectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                foreach (KeyValuePair<string, object> field in fields)
                {
                    // Null values are sent as DBNull.Value so the column is written as SQL NULL.
                    command.Parameters.AddWithValue(field.Key, field.Value ?? DBNull.Value);
                }
                // ExecuteNonQuery returns the affected row count, so zero means no row matched,
                // such as a delete of an unknown foreign id; connection or SQL errors are thrown
                // to the caller instead.
                if (command.ExecuteNonQuery() < 1)
                {
                    result.Status = ERPTransactionStatusEnum.Failed;
                    result.Message = "Entity cannot be found.";
                }
            }
            return result;
        }
    }
}
