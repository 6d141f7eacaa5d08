// Stand-in for the sample storage client's table service (Microsoft.Samples.ServiceHosting.StorageClient);
// hands on to WindowsAzure.Storage's table client. A request that can't reach the server surfaces as
// DataServiceRequestException, as it did from the data services client.
using System;
using System.Collections.Generic;
using System.Data.Services.Client;
using System.Linq;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;

namespace Microsoft.Samples.ServiceHosting.StorageClient
{
    public abstract class TableStorageEntity
    {
        public string PartitionKey { get; set; }
        public string RowKey { get; set; }
    }

    public static class TableStorage
    {
        // One table for each IQueryable<T> property of the context type, named after the property.
        public static void CreateTablesFromModel(Type serviceContextType, StorageAccountInfo account)
        {
            CloudTableClient client = TableStorageDataServiceContext.CreateClient(account);
            foreach (var property in serviceContextType.GetProperties())
                if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(IQueryable<>))
                    TableStorageDataServiceContext.Request(() => client.GetTableReference(property.Name).CreateIfNotExists());
        }
    }

    public class TableStorageDataServiceContext
    {
        private readonly CloudTableClient client;
        // What AddObject added and UpdateObject marked, by table, until SaveChanges writes them.
        private readonly List<KeyValuePair<string, TableStorageEntity>> tracked = new List<KeyValuePair<string, TableStorageEntity>>();
        // The table of each entity that the queries handed out.
        private readonly Dictionary<TableStorageEntity, string> read = new Dictionary<TableStorageEntity, string>();

        public TableStorageDataServiceContext(StorageAccountInfo accountInfo)
        {
            client = CreateClient(accountInfo);
        }

        internal static CloudTableClient CreateClient(StorageAccountInfo account)
        {
            return new CloudTableClient(account.AccountUri, account.Credentials);
        }

        internal static T Request<T>(Func<T> request)
        {
            try
            {
                return request();
            }
            catch (StorageException ex)
            {
                throw new DataServiceRequestException(ex.Message, ex);
            }
        }

        // The query goes to the table each time it is enumerated; LINQ operators run on the rows fetched.
        public IQueryable<T> CreateQuery<T>(string entitySetName) where T : TableStorageEntity, new()
        {
            return new EnumerableQuery<T>(Rows<T>(entitySetName));
        }

        private IEnumerable<T> Rows<T>(string entitySetName) where T : TableStorageEntity, new()
        {
            var table = client.GetTableReference(entitySetName);
            var rows = Request(() => table.ExecuteQuery(new TableQuery<DynamicTableEntity>()).ToList());
            foreach (DynamicTableEntity row in rows)
            {
                T entity = new T();
                TableEntity.ReadUserObject(entity, row.Properties, new OperationContext());
                entity.PartitionKey = row.PartitionKey;
                entity.RowKey = row.RowKey;
                read[entity] = entitySetName;
                yield return entity;
            }
        }

        public void AddObject(string entitySetName, object entity)
        {
            tracked.Add(new KeyValuePair<string, TableStorageEntity>(entitySetName, (TableStorageEntity)entity));
        }

        public void UpdateObject(object entity)
        {
            AddObject(read[(TableStorageEntity)entity], entity);
        }

        public void SaveChanges()
        {
            foreach (var pair in tracked)
            {
                var row = new DynamicTableEntity(pair.Value.PartitionKey, pair.Value.RowKey);
                row.Properties = TableEntity.WriteUserObject(pair.Value, new OperationContext());
                Request(() => client.GetTableReference(pair.Key).Execute(TableOperation.InsertOrReplace(row)));
            }
            tracked.Clear();
            read.Clear();
        }
    }
}
