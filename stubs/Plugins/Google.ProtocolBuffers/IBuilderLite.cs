// Stand-in for Google.ProtocolBuffers.IBuilderLite (protobuf-csharp-port Lite): the untyped builder the codecs drive.
namespace Google.ProtocolBuffers
{
    public interface IBuilderLite
    {
        IBuilderLite WeakMergeFrom(CodedInputStream input);
        IBuilderLite WeakMergeFrom(CodedInputStream input, ExtensionRegistry registry);
        IMessageLite WeakBuild();
    }
}
