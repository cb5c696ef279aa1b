/*
 * Keeps named values that can each be a string, a bool or a long, and a list that collects them.
 */
using System;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Technical.Models.Tests.EditableList;

public class EditableItemModel
{
    /// <summary>
    /// Leaves ValueType at the enum's default value, so GetValue depends on which case that value
    /// falls into.
    /// </summary>
    public EditableItemModel()
    {
    }

    /// <summary>
    /// Each typed constructor sets ValueType to match the one value field it fills; the other two
    /// fields keep their defaults.
    /// </summary>
    public EditableItemModel(string name, string value)
    {
        ValueType = ValueTypes.String;
        Name = name;
        Value = value;
    }

    public EditableItemModel(string name, bool value)
    {
        ValueType = ValueTypes.Bool;
        Name = name;
        BoolValue = value;
    }

    public EditableItemModel(string name, long value)
    {
        ValueType = ValueTypes.Integer;
        Name = name;
        IntValue = value;
    }

    public ValueTypes ValueType { get; set; }

    public string Name { get; set; }
    public string Value { get; set; }
    public bool BoolValue { get; set; }
    public long IntValue { get; set; }

    /// <summary>
    /// Reads only the field that matches ValueType, for example a bool item built with true returns
    /// "True" and an integer item built with 42 returns "42".
    /// </summary>
    public string GetValue()
    {
        switch (ValueType)
        {
            case ValueTypes.Bool:
                return BoolValue.ToString();
            case ValueTypes.Integer:
                return IntValue.ToString();
            case ValueTypes.String:
                return Value;
            default:
                // Any ValueType value outside the three handled cases ends here with an exception.
                throw new Exception("Unhandled valuetype " + ValueType.ToString());
        }
    }
}

/// <summary>
/// Params starts as an empty list, so callers can add items at once without a null check.
/// </summary>
public class EditableListModel
{
    public EditableListModel()
    {
        Params = new List<EditableItemModel>();
    }

    public List<EditableItemModel> Params { get; set; }
}
