/*
 * Exposes the Windows Installer automation objects as COM interfaces so managed code can query an
 * installer package database. A caller gets an Installer, opens a package with OpenDatabase,
 * passes SQL to OpenView, runs it with Execute, and then calls Fetch again and again to read rows
 * as Record objects. The order matters: a view has to be executed before Fetch returns rows. In
 * Windows Installer automation, Fetch returns null once no rows remain.
 */
namespace WindowsInstaller {
    
    /// <summary>
    /// TypeIdentifier with ComImport makes the runtime treat this interface as the same type as any
    /// other declaration that has the same GUID. InterfaceIsDual allows calls through either the
    /// vtable or IDispatch.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("000C109D-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface Database {
        /// <summary>
        /// Each DispId has to match the dispatch ID of the member in the Windows Installer type
        /// library, or late-bound calls will reach the wrong member.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        WindowsInstaller.View OpenView([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Sql);
    }

    /// <summary>
    /// Usually the root object, from which a Database is obtained.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("000C1090-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface Installer {
        /// <summary>
        /// OpenMode is marshaled as a VARIANT (UnmanagedType.Struct), so any value the installer
        /// accepts as an open mode can be passed as an object. DatabasePath travels as a BSTR.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        WindowsInstaller.Database OpenDatabase([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string DatabasePath, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object OpenMode);
    }

    /// <summary>
    /// A single row returned by View.Fetch, or a parameter set passed to View.Execute.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("000C1093-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface Record {
        
        /// <summary>
        /// IndexerName makes the C# indexer show up as the StringData property, so record[n] reads
        /// or writes field n as a BSTR. Windows Installer numbers data fields from 1.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerNameAttribute("StringData")]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        string this[[System.Runtime.InteropServices.InAttribute()] int Field] {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// FieldCount uses DispId 0, which makes it the default member of the dispatch interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        int FieldCount {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            get;
        }
    }

    /// <summary>
    /// A prepared SQL query on an open Database.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("000C109C-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface View {
        
        /// <summary>
        /// Params can stay null when the SQL has no parameter markers; otherwise its fields fill
        /// the markers in order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Execute([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] WindowsInstaller.Record Params = null);
        
        /// <summary>
        /// Returns the next row of the executed query, so callers loop over Fetch until the result
        /// is null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        WindowsInstaller.Record Fetch();
    }
}
