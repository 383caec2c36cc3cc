// Stand-in for Google.ProtocolBuffers.ExtensionRegistry (protobuf-csharp-port Lite): the generated code only passes the empty one around.
namespace Google.ProtocolBuffers
{
    public sealed class ExtensionRegistry
    {
        private static readonly ExtensionRegistry s_empty = new ExtensionRegistry();

        private ExtensionRegistry()
        {
        }

        public static ExtensionRegistry Empty
        {
            get { return s_empty; }
        }
    }
}
