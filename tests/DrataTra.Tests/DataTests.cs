using System;
using System.Data.Common;
using System.IO;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The data layer: DbHelper on a database file through the SQL Server Compact stand-in, and
    /// RecordRepository's connection check.
    /// </summary>
    public class DataTests
    {
        [Fact]
        public void DbHelperRunsParameterisedStatementsAndRollsBack()
        {
            // An empty file is an empty database.
            string file = Path.GetTempFileName();
            try
            {
                DbHelper helper = new DbHelper();
                helper.SetConnectionString("Data Source=" + file);
                using (DbConnection connection = helper.CreateConnection())
                {
                    helper.OpenConnection(connection);
                    ConnectionScope scope = new ConnectionScope(connection, null);
                    using (DbCommand create = helper.CreateCommand(scope, "CREATE TABLE Sample (Id int, Name nvarchar(20))"))
                    {
                        create.ExecuteNonQuery();
                    }
                    InsertRow(helper, scope, 1, "first");

                    ConnectionScope transactionScope = new ConnectionScope(connection, connection.BeginTransaction());
                    InsertRow(helper, transactionScope, 2, null);
                    helper.RollbackTransactionHandleNull(transactionScope.GetTransaction());

                    using (DbCommand select = helper.CreateCommand(scope, "SELECT Id, Name FROM Sample WHERE Id >= @id ORDER BY Id"))
                    {
                        helper.AddParameter(select, "@id", 1);
                        using (DbDataReader reader = select.ExecuteReader())
                        {
                            Assert.True(reader.Read());
                            Assert.Equal(1, (int)reader["Id"]);
                            Assert.Equal("first", (string)reader["Name"]);
                            Assert.False(reader.Read());
                        }
                    }
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void CheckConnectionOnANewFileEndsInTheProbeQueryError()
        {
            string file = Path.GetTempFileName();
            try
            {
                RecordRepository repository = RecordRepository.Create(new DbHelper());
                SourceException result = repository.CheckConnection(new ConnectionCheckRequest("Data Source=" + file));
                // The probe query is hidden (a "#id" marker), so the database rejects it.
                Assert.True(result.HasError());
                Assert.Equal(DatabaseErrorCode.GetDataReaderError, result.GetErrorCode());
                Assert.IsAssignableFrom<DbException>(result.GetException());
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static void InsertRow(DbHelper helper, ConnectionScope scope, int id, string name)
        {
            using (DbCommand insert = helper.CreateCommand(scope, "INSERT INTO Sample (Id, Name) VALUES (@id, @name)"))
            {
                helper.AddParameter(insert, "@id", id);
                helper.AddParameter(insert, "@name", name);
                Assert.Equal(1, insert.ExecuteNonQuery());
            }
        }
    }
}
