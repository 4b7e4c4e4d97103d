/*
 * Declares the third CAPICOM store interface, the only store version here with Open and Close,
 * together with enums for store location, open mode and certificate chain inclusion. Each enum
 * carries a TypeIdentifier naming the CAPICOM type library scope, so its numbers must stay equal
 * to the library's.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
// 
// The following binding logic is obtained from CAPICOM 2.1.0.2 SDK Redistributable
// http://www.microsoft.com/downloads/details.aspx?FamilyID=860ee43a-a843-4df1-9120-b2e28a7a4a93&displaylang=en
// 

namespace CAPICOM
{
    [Guid("F701F8EC-31C7-48FB-B621-5DE417C3A607")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Certificates")]
    public interface IStore3 : IStore2
    {
        [DispId(0)]
        new ICertificates Certificates
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;

        }

        /// <summary>
        /// Optional defaults are compiled into each calling site, so Open() with no arguments opens
        /// the current user's "My" store read-only; changing a default here reaches a caller only
        /// after that caller is rebuilt.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void Open([In]
        CAPICOM_STORE_LOCATION StoreLocation = CAPICOM_STORE_LOCATION.CAPICOM_CURRENT_USER_STORE,
        [In, 
        MarshalAs(UnmanagedType.BStr)]
        string StoreName = "My", 
        [In]
        CAPICOM_STORE_OPEN_MODE OpenMode = CAPICOM_STORE_OPEN_MODE.CAPICOM_STORE_OPEN_READ_ONLY);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        void Close();

    }


    [TypeIdentifier("bd26b198-ee42-4725-9b23-afa912434229", "CAPICOM.CAPICOM_STORE_LOCATION")]
    public enum CAPICOM_STORE_LOCATION
    {
        CAPICOM_MEMORY_STORE = 0,
        CAPICOM_LOCAL_MACHINE_STORE = 1,
        CAPICOM_CURRENT_USER_STORE = 2,
        CAPICOM_ACTIVE_DIRECTORY_USER_STORE = 3,
        CAPICOM_SMART_CARD_USER_STORE = 4
    }

    [TypeIdentifier("bd26b198-ee42-4725-9b23-afa912434229", "CAPICOM.CAPICOM_STORE_OPEN_MODE")]
    public enum CAPICOM_STORE_OPEN_MODE
    {
        CAPICOM_STORE_OPEN_READ_ONLY = 0,
        CAPICOM_STORE_OPEN_READ_WRITE = 1,
        CAPICOM_STORE_OPEN_MAXIMUM_ALLOWED = 2,
        /// <summary>
        /// EXISTING_ONLY (128) and INCLUDE_ARCHIVED (256) occupy bits above the access values 0 to
        /// 2, so they can be ORed with an access mode; for example READ_WRITE | EXISTING_ONLY gives
        /// 129.
        /// </summary>
        CAPICOM_STORE_OPEN_EXISTING_ONLY = 128,
        CAPICOM_STORE_OPEN_INCLUDE_ARCHIVED = 256,
    }

    [TypeIdentifier("bd26b198-ee42-4725-9b23-afa912434229", "CAPICOM.CAPICOM_CERTIFICATE_INCLUDE_OPTION")]
    public enum CAPICOM_CERTIFICATE_INCLUDE_OPTION
    {
        CAPICOM_CERTIFICATE_INCLUDE_CHAIN_EXCEPT_ROOT = 0,
        CAPICOM_CERTIFICATE_INCLUDE_WHOLE_CHAIN = 1,
        CAPICOM_CERTIFICATE_INCLUDE_END_ENTITY_ONLY = 2,
        /// <summary>
        /// NONE is 256 instead of following 2, so these values must not be treated as a contiguous
        /// range.
        /// </summary>
        CAPICOM_CERTIFICATE_INCLUDE_NONE = 256
    }


}
