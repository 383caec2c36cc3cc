// Stand-in for Google.ProtocolBuffers.IFieldDescriptorLite (protobuf-csharp-port Lite): only named as a type by IGeneratedExtensionLite.
namespace Google.ProtocolBuffers
{
    public interface IFieldDescriptorLite
    {
    }
}
