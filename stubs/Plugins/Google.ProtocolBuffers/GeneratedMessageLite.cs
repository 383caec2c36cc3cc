// Stand-in for Google.ProtocolBuffers.GeneratedMessageLite (protobuf-csharp-port Lite): base of every generated message.
using System.Collections.Generic;
using System.IO;

namespace Google.ProtocolBuffers
{
    public abstract class GeneratedMessageLite<TMessage, TBuilder> : IMessageLite<TMessage>
        where TMessage : GeneratedMessageLite<TMessage, TBuilder>
        where TBuilder : GeneratedBuilderLite<TMessage, TBuilder>
    {
        protected abstract TMessage ThisMessage { get; }

        public abstract TMessage DefaultInstanceForType { get; }

        public abstract bool IsInitialized { get; }

        public abstract int SerializedSize { get; }

        public abstract void WriteTo(CodedOutputStream output);

        public abstract void PrintTo(TextWriter writer);

        public abstract TBuilder CreateBuilderForType();

        public abstract TBuilder ToBuilder();

        public byte[] ToByteArray()
        {
            byte[] result = new byte[SerializedSize];
            CodedOutputStream output = CodedOutputStream.CreateInstance(result, 0, result.Length);
            WriteTo(output);
            // This stub never checks that WriteTo filled the array, so a shortfall comes back as
            // trailing zero bytes; protobuf-csharp-port throws InvalidOperationException instead.
            return result;
        }

        public ByteString ToByteString()
        {
            return new ByteString(ToByteArray());
        }

        public void WriteTo(Stream output)
        {
            byte[] bytes = ToByteArray();
            output.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Writes a varint length before the message bytes.
        /// </summary>
        public void WriteDelimitedTo(Stream output)
        {
            uint length = (uint)SerializedSize;
            while (length > 0x7F)
            {
                output.WriteByte((byte)((length & 0x7F) | 0x80));
                length >>= 7;
            }
            output.WriteByte((byte)length);
            WriteTo(output);
        }

        IBuilderLite IMessageLite.WeakCreateBuilderForType()
        {
            return CreateBuilderForType();
        }

        IBuilderLite IMessageLite.WeakToBuilder()
        {
            return ToBuilder();
        }

        IMessageLite IMessageLite.WeakDefaultInstanceForType
        {
            get { return DefaultInstanceForType; }
        }

        /// <summary>
        /// Prints "name: value" when the field is present; a message value is printed in braces.
        /// </summary>
        protected static void PrintField(string name, bool hasValue, object value, TextWriter writer)
        {
            if (!hasValue)
            {
                return;
            }
            IMessageLite message = value as IMessageLite;
            if (message != null)
            {
                writer.WriteLine("{0} {{", name);
                message.PrintTo(writer);
                writer.WriteLine("}");
            }
            else
            {
                // Here strings print unquoted and unescaped, bools as True/False and numbers in
                // the current culture; protobuf-csharp-port quotes and escapes strings, prints
                // true/false and uses the invariant culture.
                writer.WriteLine("{0}: {1}", name, value);
            }
        }

        protected static void PrintField<T>(string name, IList<T> value, TextWriter writer)
        {
            foreach (T element in value)
            {
                PrintField(name, true, element, writer);
            }
        }
    }
}
