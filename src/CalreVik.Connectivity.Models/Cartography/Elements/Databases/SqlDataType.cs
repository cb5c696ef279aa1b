/*
 * Describes a column's SQL type through a name, an optional size, precision and scale, and
 * identity and nullability flags. FullTypeName builds a display string from these on first read
 * and caches it.
 */
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases;

[DataContract]
public class SqlDataType
{
    /// <summary>
    /// Size wins over precision and scale. For example, TypeName "varchar" with Size 50 gives
    /// "varchar(50)". With no Size, a precision of 10 and a scale of 2 give "decimal(10,2)" for
    /// TypeName "decimal", and only one of precision or scale falls back to the bare TypeName. The
    /// result is built only while the cache is null or empty, so changing Size afterwards does not
    /// alter it. Setting the property to "" forces a rebuild on the next read.
    /// </summary>
    public string FullTypeName
    {
        get
        {
            if (string.IsNullOrEmpty(_fullTypeName))
            {
                if (Size != null)
                {
                    _fullTypeName = TypeName + "(" + Size + ")";
                }
                else if (NumericPrecision != null && NumericScale != null)
                {
                    _fullTypeName = TypeName + "(" + NumericPrecision.Value + "," + NumericScale.Value + ")";
                }
                else
                {
                    _fullTypeName = TypeName;
                }
            }

            return _fullTypeName;
        }
        set => _fullTypeName = value;
    }

    /// <summary>
    /// DataContractSerializer does not run field initializers, so after deserialization this field
    /// is null. The IsNullOrEmpty check covers that case, and this field is not serialized.
    /// </summary>
    private string _fullTypeName = "";


    [DataMember]
    public string? TypeName { get; set; }

    [DataMember]
    public int? Size { get; set; }

    [DataMember]
    public int? NumericPrecision { get; set; }

    [DataMember]
    public int? NumericScale { get; set; }

    [DataMember]
    public bool IsIdentity { get; set; }

    [DataMember]
    public bool AllowsNull { get; set; }
}
