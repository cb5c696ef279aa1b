/*
 * Defines the row shape sent to a DataTables grid and the classes its server-side request binds
 * into: paging by start and length, a global search, per-column descriptors, and sort orders.
 */
using System;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Technical.Models.DataTables;

public class UserDataTablesViewModel
{
    public long? Id { get; set; }
    public string LastName { get; set; }
    public string FirstName { get; set; }
    public string Login { get; set; }
    public string Email { get; set; }
    public DateTime? LastConnection { get; set; }
}

public class DataTableAjaxPostModel
{
    public int draw { get; set; }
    public int start { get; set; }
    public int length { get; set; }
    public List<Column> columns { get; set; }
    public Search search { get; set; }
    public List<Order> order { get; set; }
}

public class Search
{
    public string value { get; set; }
    public string regex { get; set; }
}

public class Column
{
    public string data { get; set; }
    public string name { get; set; }
    public bool searchable { get; set; }
    public bool orderable { get; set; }
    public Search search { get; set; }
}

public class Order
{
    /// <summary>
    /// Index into the request's columns list, used to look up that column's data name for sorting.
    /// </summary>
    public int column { get; set; }
    public string dir { get; set; }
}
