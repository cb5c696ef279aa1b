/*
 * Declares COM interop types for SSIS pipeline component metadata, so that managed code can call a
 * native COM object through these interfaces without any implementation of its own. A component's
 * metadata exposes its custom property collection, and the 130 interface adds its runtime
 * connection collection and a class ID string. Both collections are walked through GetEnumerator.
 * IDTSCustomProperty100 describes a single property by name, object type and value, and
 * IDTSRuntimeConnection100 describes a single connection by its connection manager ID. No state
 * lives on the managed side: every getter and setter forwards to the COM object.
 */
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;

namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
    /// <summary>
    /// TypeIdentifier with a scope and identifier lets the runtime treat this local enum as the
    /// same type as the enum of that name in any other assembly carrying the same identity. Each
    /// value is a distinct power of two, so values can be OR-ed together: for example OT_INPUT |
    /// OT_OUTPUT gives 64 + 256 = 320.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier("4BC2EDB4-2CF0-486B-8D06-D59768E794FF", "Microsoft.SqlServer.Dts.Pipeline.Wrapper.DTSObjectType")]
    public enum DTSObjectType
    {
        //
        // Résumé :
        //     No object type is specified.
        OT_UNSPECIFIED = 0,
        //
        // Résumé :
        //     A source adapter.
        OT_SOURCEADAPTER = 1,
        //
        // Résumé :
        //     A destination adapter.
        OT_DESTINATIONADAPTER = 2,
        //
        // Résumé :
        //     A transformation.
        OT_TRANSFORM = 4,
        //
        // Résumé :
        //     A component.
        OT_COMPONENT = 8,
        //
        // Résumé :
        //     A component viewer.
        OT_COMPONENTVIEWER = 16,
        //
        // Résumé :
        //     A path.
        OT_PATH = 32,
        //
        // Résumé :
        //     An input.
        OT_INPUT = 64,
        //
        // Résumé :
        //     A virtual input.
        OT_VIRTUALINPUT = 128,
        //
        // Résumé :
        //     An output.
        OT_OUTPUT = 256,
        //
        // Résumé :
        //     An input column.
        OT_INPUTCOLUMN = 512,
        //
        // Résumé :
        //     An output column.
        OT_OUTPUTCOLUMN = 1024,
        //
        // Résumé :
        //     A virtual input column.
        OT_VIRTUALINPUTCOLUMN = 2048,
        //
        // Résumé :
        //     A property.
        OT_PROPERTY = 4096,
        //
        // Résumé :
        //     A runtime connection.
        OT_RUNTIMECONNECTION = 8192,
        //
        // Résumé :
        //     An external metadata column.
        OT_EXTERNALMETADATACOLUMN = 16384,
    }

    /// <summary>
    /// ComImport plus Guid makes every call a COM call on the interface with that identifier, so
    /// the member signatures and their order must line up with the COM definition or calls will hit
    /// the wrong slot.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier]
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("C5C8827B-60EC-4B5A-9D14-724A5683811F")]
    public interface IDTSComponentMetaData100 :
        IDTSObject100
    {
        /// <summary>
        /// The getter returns the live COM collection wrapped as an interface, not a managed copy.
        /// </summary>
        [System.Runtime.InteropServices.DispId(105)]
        IDTSCustomPropertyCollection100 CustomPropertyCollection
        {
            // InternalCall on a ComImport member means the body comes from the runtime's COM
            // dispatch, which is why no implementation is written.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(105)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }

    //
    // Résumé :
    //     Represents a custom property of the component.
    [System.Reflection.DefaultMember("Item")]
    [System.Runtime.InteropServices.TypeIdentifier]
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("3C88E98B-D1B8-4D9E-B66E-E8A9A687618A")]
    public interface IDTSCustomPropertyCollection100 : System.Collections.IEnumerable
    {
        //
        // Résumé :
        //     Returns an enumerator that can iterate through the component custom property
        //     collection.
        //
        // Retourne :
        //     An enumerator that can iterate the component custom property collection.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Inherits IDTSComponentMetaData100, so an object cast to this interface still exposes
    /// CustomPropertyCollection alongside the members added here.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier]
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("C5E40750-CEE2-4313-B388-4A1BC3688FE3")]
    public interface IDTSComponentMetaData130 : IDTSComponentMetaData100
    {
        /// <summary>
        /// Gives access to the component's runtime connections, which are enumerated through
        /// IDTSRuntimeConnectionCollection100.
        /// </summary>
        [System.Runtime.InteropServices.DispId(114)]
        IDTSRuntimeConnectionCollection100 RuntimeConnectionCollection
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(114)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Readable and writable; the string travels as a COM BSTR in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispId(101)]
        string ComponentClassID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(101)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The In attribute marks the value as passed only into the COM object, so nothing is
            // copied back after the call.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(101)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
    }

    /// <summary>
    /// Describes one custom property; reading or writing a member goes straight to the underlying
    /// COM object.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier]
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("DFA58FE7-01A6-45E0-8BF5-8AF650FF5503")]
    public interface IDTSCustomProperty100 : IDTSObject100
    {
        [System.Runtime.InteropServices.DispId(13)]
        string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(13)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(13)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// Read-only; the result is one of the DTSObjectType values declared above.
        /// </summary>
        [System.Runtime.InteropServices.DispId(14)]
        DTSObjectType ObjectType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(14)]
            get;
        }

        /// <summary>
        /// Marshalled as UnmanagedType.Struct, which for an object means a COM VARIANT, so the
        /// managed value arrives as a boxed primitive, a string, or null.
        /// </summary>
        [System.Runtime.InteropServices.DispId(101)]
        object Value
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(101)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            // Assigning converts the managed object back into a VARIANT, so only types that can be
            // marshalled that way can be stored.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(101)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
    }

    /// <summary>
    /// Shares the enumeration pattern of IDTSCustomPropertyCollection100, but for runtime
    /// connections.
    /// </summary>
    [System.Reflection.DefaultMember("Item")]
    [System.Runtime.InteropServices.TypeIdentifier]
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("83C9E3B7-2F3F-457D-8E09-EFAC08AE5A28")]
    public interface IDTSRuntimeConnectionCollection100 : System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM identifier for the new-enumerator member; the custom
        /// marshaler wraps the returned COM enumerator as an IEnumerator whose Current is an
        /// untyped object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Describes one runtime connection of a component.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier]
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("AD284E5F-02E6-4908-A96C-AE248F18CE1A")]
    public interface IDTSRuntimeConnection100 : IDTSObject100
    {
        /// <summary>
        /// Read and written as a BSTR; the property holds the identifier of the connection manager
        /// this runtime connection is bound to.
        /// </summary>
        [System.Runtime.InteropServices.DispId(101)]
        string ConnectionManagerID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(101)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(101)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
    }
}
