// Stand-in for the SQL Server ADO.NET provider that 004_JallavikCmsInstrumentation's
// DatabaseTraceListener reaches through DbProviderFactories: a provider, registered under the
// invariant name "MariaDbProcedureProvider" in the configuration's <system.data><DbProviderFactories>,
// whose commands take any DbParameter (SqlParameter included) and run stored procedure calls on
// MariaDB through MySqlConnector, passing each parameter's name, value and direction and handing
// output values back. Only what the listener calls; the rest throws NotSupportedException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace MariaDbProcedureProvider
{
    /// <summary>
    /// Only connections are made here: CreateCommand and CreateParameter keep DbProviderFactory's
    /// defaults and return null, unlike SqlClientFactory.
    /// </summary>
    public sealed class MariaDbProcedureFactory : DbProviderFactory
    {
        public static readonly MariaDbProcedureFactory Instance = new MariaDbProcedureFactory();

        public override DbConnection CreateConnection()
        {
            return new MariaDbProcedureConnection();
        }
    }

    /// <summary>
    /// ConnectionTimeout is not overridden, so it reports DbConnection's fixed default of 15
    /// seconds whatever the connection string holds, unlike SqlConnection.
    /// </summary>
    public sealed class MariaDbProcedureConnection : DbConnection
    {
        internal readonly MySqlConnection Inner = new MySqlConnection();

        public override string ConnectionString
        {
            get { return this.Inner.ConnectionString; }
            set { this.Inner.ConnectionString = value; }
        }

        public override string Database { get { return this.Inner.Database; } }

        public override string DataSource { get { return this.Inner.DataSource; } }

        public override string ServerVersion { get { return this.Inner.ServerVersion; } }

        public override ConnectionState State { get { return this.Inner.State; } }

        public override void Open()
        {
            this.Inner.Open();
        }

        public override void Close()
        {
            this.Inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            this.Inner.ChangeDatabase(databaseName);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new MariaDbProcedureTransaction(this, this.Inner.BeginTransaction(isolationLevel));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new MariaDbProcedureCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class MariaDbProcedureTransaction : DbTransaction
    {
        private readonly MariaDbProcedureConnection connection;
        internal readonly MySqlTransaction Inner;

        internal MariaDbProcedureTransaction(MariaDbProcedureConnection connection, MySqlTransaction inner)
        {
            this.connection = connection;
            this.Inner = inner;
        }

        protected override DbConnection DbConnection { get { return this.connection; } }

        public override IsolationLevel IsolationLevel { get { return this.Inner.IsolationLevel; } }

        public override void Commit()
        {
            this.Inner.Commit();
        }

        public override void Rollback()
        {
            this.Inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class MariaDbProcedureCommand : DbCommand
    {
        private readonly MariaDbProcedureParameterCollection parameters = new MariaDbProcedureParameterCollection();

        public override string CommandText { get; set; }

        /// <summary>
        /// CommandTimeout is stored but never passed to MySqlCommand, so it has no effect, unlike
        /// SqlCommand's; it also starts at 0, not 30.
        /// </summary>
        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public override bool DesignTimeVisible { get; set; }

        protected override DbConnection DbConnection { get; set; }

        protected override DbTransaction DbTransaction { get; set; }

        protected override DbParameterCollection DbParameterCollection { get { return this.parameters; } }

        // Runs the call on MariaDB, then copies the output values back into the given parameters.
        public override int ExecuteNonQuery()
        {
            MariaDbProcedureTransaction transaction = (MariaDbProcedureTransaction)this.DbTransaction;
            using (MySqlCommand command = new MySqlCommand(this.CommandText, ((MariaDbProcedureConnection)this.DbConnection).Inner, transaction == null ? null : transaction.Inner))
            {
                command.CommandType = this.CommandType;
                foreach (DbParameter parameter in this.parameters)
                {
                    command.Parameters.Add(new MySqlParameter(parameter.ParameterName, parameter.Value) { Direction = parameter.Direction });
                }

                if (this.CommandType == CommandType.StoredProcedure)
                    this.AddOmittedParameters(command);

                int result = command.ExecuteNonQuery();

                for (int i = 0; i < this.parameters.Count; i++)
                {
                    if (this.parameters[i].Direction != ParameterDirection.Input)
                        this.parameters[i].Value = command.Parameters[i].Value;
                }
                return result;
            }
        }

        // A procedure parameter the caller leaves out is passed as NULL, as SQL Server does for a
        // parameter whose default is NULL; MariaDB procedures have no defaults.
        private void AddOmittedParameters(MySqlCommand command)
        {
            List<string> names = new List<string>();
            using (MySqlCommand query = new MySqlCommand(
                "SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION",
                command.Connection, command.Transaction))
            {
                query.Parameters.AddWithValue("@name", this.CommandText);
                using (MySqlDataReader reader = query.ExecuteReader())
                {
                    while (reader.Read())
                        names.Add(reader.GetString(0));
                }
            }

            foreach (string name in names)
            {
                if (!command.Parameters.Contains(name))
                    command.Parameters.Add(new MySqlParameter(name, null));
            }
        }

        public override object ExecuteScalar()
        {
            throw new NotSupportedException();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            throw new NotSupportedException();
        }

        protected override DbParameter CreateDbParameter()
        {
            throw new NotSupportedException();
        }

        public override void Prepare()
        {
            throw new NotSupportedException();
        }

        public override void Cancel()
        {
            throw new NotSupportedException();
        }
    }

    public sealed class MariaDbProcedureParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> items = new List<DbParameter>();

        public override int Count { get { return this.items.Count; } }

        public override object SyncRoot { get { throw new NotSupportedException(); } }

        public override int Add(object value)
        {
            this.items.Add((DbParameter)value);
            return this.items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            throw new NotSupportedException();
        }

        public override void Clear()
        {
            this.items.Clear();
        }

        public override bool Contains(object value)
        {
            throw new NotSupportedException();
        }

        public override bool Contains(string value)
        {
            throw new NotSupportedException();
        }

        public override void CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        public override IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            throw new NotSupportedException();
        }

        public override int IndexOf(string parameterName)
        {
            throw new NotSupportedException();
        }

        public override void Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        public override void Remove(object value)
        {
            throw new NotSupportedException();
        }

        public override void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        public override void RemoveAt(string parameterName)
        {
            throw new NotSupportedException();
        }

        protected override DbParameter GetParameter(int index)
        {
            return this.items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            throw new NotSupportedException();
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            throw new NotSupportedException();
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            throw new NotSupportedException();
        }
    }
}
