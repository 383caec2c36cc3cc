// Stand-in for Google.ProtocolBuffers.GeneratedExtensionLite (protobuf-csharp-port Lite): base of the repo's GeneratedRepeatExtensionLite; no extension is declared.
namespace Google.ProtocolBuffers
{
    public class GeneratedExtensionLite<TContainingType, TExtensionType>
        where TContainingType : IMessageLite
    {
        // Only what the enum conversion below needs is kept.
        private readonly IEnumLiteMap m_enumTypeMap;
        private readonly Descriptors.FieldType m_type;

        public GeneratedExtensionLite(string fullName, TContainingType containingTypeDefaultInstance, TExtensionType defaultValue, IMessageLite messageDefaultInstance, IEnumLiteMap enumTypeMap, int number, Descriptors.FieldType type, bool isPacked)
        {
            m_enumTypeMap = enumTypeMap;
            m_type = type;
        }

        public virtual object ToReflectionType(object value)
        {
            return SingularToReflectionType(value);
        }

        public virtual object FromReflectionType(object value)
        {
            return SingularFromReflectionType(value);
        }

        /// <summary>
        /// An enum value is reflected as its number; any other value as itself.
        /// </summary>
        public object SingularToReflectionType(object value)
        {
            IEnumLite enumValue = value as IEnumLite;
            return enumValue != null ? (object)enumValue.Number : value;
        }

        public object SingularFromReflectionType(object value)
        {
            if (m_type == Descriptors.FieldType.Enum && value is int)
            {
                return m_enumTypeMap.FindValueByNumber((int)value);
            }
            return value;
        }
    }
}
