// Stand-in for SAP's ADO.NET provider (Sap.Data.Hana), which no package registry serves. It holds only
// the members the SAP HANA connector calls. No HANA server can run here: Open reaches the server's
// TCP port and, as the HANA wire protocol is not part of this stand-in, fails with a HanaException
// either way, so the connector reports its own connection error.
using System.Data;
using System.Data.Common;
using System.Net.Sockets;

namespace Sap.Data.Hana;

public class HanaException : DbException
{
    public HanaException(string message, Exception inner = null) : base(message, inner) { }
}

public class HanaConnectionStringBuilder : DbConnectionStringBuilder
{
    public string Server { get => Get("Server"); set => this["Server"] = value; }
    public string UserID { get => Get("UserID"); set => this["UserID"] = value; }
    public string Password { get => Get("Password"); set => this["Password"] = value; }

    public HanaConnectionStringBuilder() { }
    public HanaConnectionStringBuilder(string connectionString) { ConnectionString = connectionString; }

    private string Get(string key) => TryGetValue(key, out var value) ? value?.ToString() : null;

    public override string ToString() => ConnectionString;
}

public class HanaConnection : DbConnection
{
    private ConnectionState _state = ConnectionState.Closed;

    public HanaConnection() { }
    public HanaConnection(string connectionString) { ConnectionString = connectionString; }

    public override string ConnectionString { get; set; }
    public override string Database => string.Empty;
    public override string DataSource => new HanaConnectionStringBuilder(ConnectionString ?? "").Server;
    public override string ServerVersion => string.Empty;
    /// <summary>
    /// State always stays Closed in this stub, because Open never sets it. The real HanaConnection
    /// reports Open after a successful Open.
    /// </summary>
    public override ConnectionState State => _state;

    public override void Open()
    {
        // Server is "host:port"; 30015 is the SQL port of a HANA instance 00.
        var server = DataSource ?? string.Empty;
        var parts = server.Split(':');
        var port = parts.Length > 1 && int.TryParse(parts[1], out var p) ? p : 30015;
        try
        {
            using var client = new TcpClient();
            client.Connect(parts[0], port);
        }
        catch (Exception ex)
        {
            throw new HanaException($"Cannot connect to SAP HANA server '{server}': {ex.Message}", ex);
        }
        throw new HanaException($"SAP HANA server '{server}' answered, but the HANA protocol is not available in this stand-in");
    }

    public override void Close() => _state = ConnectionState.Closed;
    public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();
    /// <summary>
    /// Starting a transaction throws NotSupportedException here. The real provider begins a
    /// HanaTransaction on the open connection.
    /// </summary>
    protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException();
    protected override DbCommand CreateDbCommand() => new HanaCommand { Connection = this };
}

public class HanaCommand : DbCommand
{
    private readonly HanaParameterCollection _parameters = new();

    public override string CommandText { get; set; }
    public override int CommandTimeout { get; set; }
    public override CommandType CommandType { get; set; }
    public override bool DesignTimeVisible { get; set; }
    public override UpdateRowSource UpdatedRowSource { get; set; }
    protected override DbConnection DbConnection { get; set; }
    protected override DbParameterCollection DbParameterCollection => _parameters;
    protected override DbTransaction DbTransaction { get; set; }

    /// <summary>
    /// Cancel and Prepare do nothing here. The real HanaCommand acts on the server.
    /// </summary>
    public override void Cancel() { }
    public override void Prepare() { }
    /// <summary>
    /// CreateParameter throws here. The real provider returns a new HanaParameter.
    /// </summary>
    protected override DbParameter CreateDbParameter() => throw new NotSupportedException();
    /// <summary>
    /// Every execute method throws InvalidOperationException whatever the connection state. The
    /// real HanaCommand runs CommandText on its open connection.
    /// </summary>
    public override int ExecuteNonQuery() => throw NotOpen();
    public override object ExecuteScalar() => throw NotOpen();
    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => throw NotOpen();

    private Exception NotOpen() => new InvalidOperationException("The SAP HANA connection is not open");

    private sealed class HanaParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> _items = new();
        public override int Count => _items.Count;
        public override object SyncRoot => _items;
        public override int Add(object value) { _items.Add((DbParameter)value); return _items.Count - 1; }
        public override void AddRange(Array values) { foreach (var v in values) Add(v); }
        public override void Clear() => _items.Clear();
        public override bool Contains(object value) => _items.Contains((DbParameter)value);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((System.Collections.ICollection)_items).CopyTo(array, index);
        public override System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
        public override int IndexOf(object value) => _items.IndexOf((DbParameter)value);
        public override int IndexOf(string parameterName) => _items.FindIndex(p => p.ParameterName == parameterName);
        public override void Insert(int index, object value) => _items.Insert(index, (DbParameter)value);
        public override void Remove(object value) => _items.Remove((DbParameter)value);
        public override void RemoveAt(int index) => _items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => RemoveAt(IndexOf(parameterName));
        protected override DbParameter GetParameter(int index) => _items[index];
        protected override DbParameter GetParameter(string parameterName) => _items[IndexOf(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => _items[index] = value;
        protected override void SetParameter(string parameterName, DbParameter value) => _items[IndexOf(parameterName)] = value;
    }
}

public class HanaDataAdapter : DbDataAdapter
{
    /// <summary>
    /// Fill on this adapter first opens the closed connection, as DbDataAdapter does, so it fails
    /// with the HanaException from Open. The real adapter fills the table from the query result.
    /// </summary>
    public HanaDataAdapter(string selectCommandText, HanaConnection connection)
    {
        SelectCommand = new HanaCommand { CommandText = selectCommandText, Connection = connection };
    }
}
