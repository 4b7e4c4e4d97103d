// Stand-in for the SQL Server EF6 provider, run on PostgreSQL: the provider manifest. It lists the PostgreSQL store
// types (and the SQL Server names a model may give in HasColumnType, which the DDL writes as their PostgreSQL
// equivalents) and maps EDM types to them: int -> int4, long -> int8, short -> int2, byte -> tinyint (int2),
// bool -> bool, decimal -> numeric(p,s), double -> float8, float -> float4, string -> varchar(n) or text,
// DateTime -> timestamp, TimeSpan -> time, DateTimeOffset -> timestamptz, Guid -> uuid, byte[] -> bytea.
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace EntityFramework.PostgreSql
{
    sealed class PgProviderManifest : DbXmlEnabledProviderManifest
    {
        public const string Namespace = "PostgreSql";

        public PgProviderManifest() : base(XmlReader.Create(new StringReader(Xml()))) { }

        static string Xml()
        {
            const string text = "<MaxLength Minimum=\"1\" Maximum=\"1073741823\" DefaultValue=\"1073741823\" Constant=\"false\" /><Unicode DefaultValue=\"true\" Constant=\"false\" /><FixedLength DefaultValue=\"false\" Constant=\"false\" />";
            const string binary = "<MaxLength Minimum=\"1\" Maximum=\"1073741823\" DefaultValue=\"1073741823\" Constant=\"false\" /><FixedLength DefaultValue=\"false\" Constant=\"false\" />";
            const string number = "<Precision Minimum=\"1\" Maximum=\"38\" DefaultValue=\"18\" Constant=\"false\" /><Scale Minimum=\"0\" Maximum=\"38\" DefaultValue=\"2\" Constant=\"false\" />";
            const string time = "<Precision Minimum=\"0\" Maximum=\"7\" DefaultValue=\"6\" Constant=\"false\" />";
            var types = new[]
            {
                ("bool", "Boolean", ""), ("bit", "Boolean", ""), ("tinyint", "Byte", ""), ("int2", "Int16", ""), ("smallint", "Int16", ""),
                ("int4", "Int32", ""), ("int", "Int32", ""), ("int8", "Int64", ""), ("bigint", "Int64", ""),
                ("float4", "Single", ""), ("real", "Single", ""), ("float8", "Double", ""), ("float", "Double", ""),
                ("numeric", "Decimal", number), ("decimal", "Decimal", number),
                ("varchar", "String", text), ("bpchar", "String", text), ("text", "String", text), ("nvarchar", "String", text),
                ("nchar", "String", text), ("char", "String", text), ("ntext", "String", text), ("xml", "String", text),
                ("timestamp", "DateTime", time), ("datetime", "DateTime", time), ("datetime2", "DateTime", time), ("smalldatetime", "DateTime", time),
                ("date", "DateTime", time), ("time", "Time", time), ("timestamptz", "DateTimeOffset", time), ("datetimeoffset", "DateTimeOffset", time),
                ("uuid", "Guid", ""), ("uniqueidentifier", "Guid", ""), ("bytea", "Binary", binary), ("varbinary", "Binary", binary),
                ("binary", "Binary", binary), ("image", "Binary", binary),
            };
            var sb = new StringBuilder($"<ProviderManifest Namespace=\"{Namespace}\" xmlns=\"http://schemas.microsoft.com/ado/2006/04/edm/providermanifest\"><Types>");
            foreach (var (name, kind, facets) in types)
                sb.Append($"<Type Name=\"{name}\" PrimitiveTypeKind=\"{kind}\">")
                  .Append(facets == "" ? "" : "<FacetDescriptions>" + facets + "</FacetDescriptions>").Append("</Type>");
            // No store functions are declared, where SqlProviderManifest lists the SQL Server
            // ones.
            return sb.Append("</Types><Functions /></ProviderManifest>").ToString();
        }

        /// <summary>
        /// Every information type throws here, where SqlProviderManifest returns readers for its
        /// store schema definition and mapping.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType)
            => throw new ProviderIncompatibleException("The PostgreSQL stand-in provider has no " + informationType + ".");

        PrimitiveType Store(string name) => StoreTypeNameToStorePrimitiveType[name];

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            switch (kind)
            {
                // The Unicode facet is never read: a string always becomes text, varchar(n) or
                // bpchar(n), where SqlProviderManifest chooses between the n- and non-n SQL Server
                // types by that facet.
                case PrimitiveTypeKind.String:
                    var maxLength = MaxLength(edmType);
                    var isFixed = edmType.Facets.TryGetValue(FixedLengthFacetName, false, out var f) && f.Value is bool b && b;
                    return maxLength == null
                        ? TypeUsage.CreateStringTypeUsage(Store("text"), true, false)
                        : TypeUsage.CreateStringTypeUsage(Store(isFixed ? "bpchar" : "varchar"), true, isFixed, maxLength.Value);
                case PrimitiveTypeKind.Binary:
                    // Length and fixed-length facets are dropped, so every binary becomes bytea,
                    // where SqlProviderManifest gives binary(n), varbinary(n) or varbinary(max).
                    return TypeUsage.CreateBinaryTypeUsage(Store("bytea"), false);
                case PrimitiveTypeKind.Decimal:
                    return edmType.Facets.TryGetValue(PrecisionFacetName, false, out var p) && p.Value is byte precision
                        && edmType.Facets.TryGetValue(ScaleFacetName, false, out var s) && s.Value is byte scale
                        ? TypeUsage.CreateDecimalTypeUsage(Store("numeric"), precision, scale)
                        : TypeUsage.CreateDecimalTypeUsage(Store("numeric"), 18, 2);
                case PrimitiveTypeKind.Boolean: return TypeUsage.CreateDefaultTypeUsage(Store("bool"));
                case PrimitiveTypeKind.Byte: case PrimitiveTypeKind.SByte: return TypeUsage.CreateDefaultTypeUsage(Store("tinyint"));
                case PrimitiveTypeKind.Int16: return TypeUsage.CreateDefaultTypeUsage(Store("int2"));
                case PrimitiveTypeKind.Int32: return TypeUsage.CreateDefaultTypeUsage(Store("int4"));
                case PrimitiveTypeKind.Int64: return TypeUsage.CreateDefaultTypeUsage(Store("int8"));
                case PrimitiveTypeKind.Single: return TypeUsage.CreateDefaultTypeUsage(Store("float4"));
                case PrimitiveTypeKind.Double: return TypeUsage.CreateDefaultTypeUsage(Store("float8"));
                case PrimitiveTypeKind.DateTime: return TypeUsage.CreateDefaultTypeUsage(Store("timestamp"));
                case PrimitiveTypeKind.Time: return TypeUsage.CreateDefaultTypeUsage(Store("time"));
                case PrimitiveTypeKind.DateTimeOffset: return TypeUsage.CreateDefaultTypeUsage(Store("timestamptz"));
                case PrimitiveTypeKind.Guid: return TypeUsage.CreateDefaultTypeUsage(Store("uuid"));
                default: throw new ProviderIncompatibleException($"The PostgreSQL stand-in provider has no store type for {kind}.");
            }
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var store = (PrimitiveType)storeType.EdmType;
            var edm = PrimitiveType.GetEdmPrimitiveType(store.PrimitiveTypeKind);
            switch (store.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                    var isFixed = store.Name == "bpchar" || store.Name == "char" || store.Name == "nchar";
                    var maxLength = store.Name == "text" || store.Name == "ntext" || store.Name == "xml" ? null : MaxLength(storeType);
                    return maxLength == null ? TypeUsage.CreateStringTypeUsage(edm, true, isFixed) : TypeUsage.CreateStringTypeUsage(edm, true, isFixed, maxLength.Value);
                case PrimitiveTypeKind.Binary:
                    var binaryLength = MaxLength(storeType);
                    return binaryLength == null ? TypeUsage.CreateBinaryTypeUsage(edm, false) : TypeUsage.CreateBinaryTypeUsage(edm, false, binaryLength.Value);
                case PrimitiveTypeKind.Decimal:
                    return storeType.Facets.TryGetValue(PrecisionFacetName, false, out var p) && p.Value is byte precision
                        && storeType.Facets.TryGetValue(ScaleFacetName, false, out var s) && s.Value is byte scale
                        ? TypeUsage.CreateDecimalTypeUsage(edm, precision, scale)
                        : TypeUsage.CreateDecimalTypeUsage(edm);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        static int? MaxLength(TypeUsage type)
            => type.Facets.TryGetValue(MaxLengthFacetName, false, out var f) && !f.IsUnbounded && f.Value is int n && n < 1073741823 ? n : (int?)null;

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '~';
            return true;
        }

        /// <summary>
        /// '[' is left alone, as PostgreSQL's LIKE has no bracket classes; SqlProviderManifest
        /// escapes it with '~' as well.
        /// </summary>
        public override string EscapeLikeArgument(string argument)
            => new StringBuilder(argument).Replace("~", "~~").Replace("%", "~%").Replace("_", "~_").ToString();

        public override bool SupportsInExpression() => true;
    }
}
