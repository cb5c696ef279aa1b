/*
 * Plain data shapes for drawing node graphs: link records, simple and richer nodes, and containers
 * that pair node lists with link lists.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Technical.Models;

/// <summary>
/// A link between two nodes, identified by nullable source and target numbers, plus a free-text
/// type.
/// </summary>
public class LinksGraphViewModel
{
    public long? source { get; set; }
    public long? target { get; set; }
    public string type { get; set; }
}

/// <summary>
/// A node with a text label and optional coordinates; null x or y means no position is set.
/// </summary>
public class TelerikNode
{
    public string text { get; set; }
    public long? x { get; set; }
    public long? y { get; set; }
}

/// <summary>
/// An edge given by nullable from and to numbers.
/// </summary>
public class TelerikLink
{
    public long? from { get; set; }
    public long? to { get; set; }
}

/// <summary>
/// A node with an id, person-style name fields, an image, a title and a colour scheme, on top of
/// optional coordinates.
/// </summary>
public class TelerikImproveNode
{
    public long? x { get; set; }
    public long? y { get; set; }
    public long? id { get; set; }
    public string firstName { get; set; }
    public string lastName { get; set; }
    public string image { get; set; }
    public string title { get; set; }

    public string colorScheme { get; set; }
}

/// <summary>
/// Neither list is created here, so both are null until a caller assigns them.
/// </summary>
public class TelerikData
{
    public List<TelerikNode> nodes { get; set; }
    public List<TelerikLink> links { get; set; }
}

public class TelerikDataImprove
{
    public List<TelerikImproveNode> nodes { get; set; }
    public List<TelerikLink> links { get; set; }
}
