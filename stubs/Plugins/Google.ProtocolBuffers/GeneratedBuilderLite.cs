// Stand-in for Google.ProtocolBuffers.GeneratedBuilderLite (protobuf-csharp-port Lite): base of every generated builder.
using System;
using System.Collections.Generic;
using System.IO;

namespace Google.ProtocolBuffers
{
    public abstract class GeneratedBuilderLite<TMessage, TBuilder> : IBuilderLite
        where TMessage : GeneratedMessageLite<TMessage, TBuilder>
        where TBuilder : GeneratedBuilderLite<TMessage, TBuilder>
    {
        protected abstract TBuilder ThisBuilder { get; }

        protected abstract TMessage MessageBeingBuilt { get; }

        public abstract TMessage DefaultInstanceForType { get; }

        public abstract TBuilder Clear();

        public abstract TBuilder Clone();

        public abstract TMessage BuildPartial();

        public abstract TBuilder MergeFrom(TMessage other);

        public abstract TBuilder MergeFrom(CodedInputStream input, ExtensionRegistry extensionRegistry);

        public virtual TBuilder MergeFrom(CodedInputStream input)
        {
            return MergeFrom(input, ExtensionRegistry.Empty);
        }

        /// <summary>
        /// The Lite runtime cannot merge a message of another type: nothing is copied.
        /// </summary>
        public virtual TBuilder MergeFrom(IMessageLite other)
        {
            return ThisBuilder;
        }

        public TBuilder MergeFrom(ByteString data)
        {
            return MergeFrom(data, ExtensionRegistry.Empty);
        }

        public TBuilder MergeFrom(ByteString data, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(data.Bytes, extensionRegistry);
        }

        public TBuilder MergeFrom(byte[] data)
        {
            return MergeFrom(data, ExtensionRegistry.Empty);
        }

        public TBuilder MergeFrom(byte[] data, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(CodedInputStream.CreateInstance(data, 0, data.Length), extensionRegistry);
        }

        public TBuilder MergeFrom(Stream input)
        {
            return MergeFrom(input, ExtensionRegistry.Empty);
        }

        /// <summary>
        /// Reads the stream to its end as one message.
        /// </summary>
        public TBuilder MergeFrom(Stream input, ExtensionRegistry extensionRegistry)
        {
            MemoryStream copy = new MemoryStream();
            input.CopyTo(copy);
            return MergeFrom(copy.ToArray(), extensionRegistry);
        }

        public TBuilder MergeDelimitedFrom(Stream input)
        {
            return MergeDelimitedFrom(input, ExtensionRegistry.Empty);
        }

        /// <summary>
        /// Reads a varint length, then exactly that many bytes as one message.
        /// </summary>
        public TBuilder MergeDelimitedFrom(Stream input, ExtensionRegistry extensionRegistry)
        {
            int length = 0;
            for (int shift = 0; ; shift += 7)
            {
                int b = input.ReadByte();
                if (b < 0)
                {
                    throw new IOException("The stream ended inside a message length.");
                }
                length |= (b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                {
                    break;
                }
            }
            byte[] data = new byte[length];
            input.ReadExactly(data, 0, length);
            return MergeFrom(data, extensionRegistry);
        }

        /// <summary>
        /// Throws when a required field is missing.
        /// </summary>
        public TMessage Build()
        {
            if (MessageBeingBuilt != null && !MessageBeingBuilt.IsInitialized)
            {
                // Here a missing required field gives an InvalidOperationException, while
                // protobuf-csharp-port throws its UninitializedMessageException.
                throw new InvalidOperationException("Message " + typeof(TMessage).Name + " is missing required fields.");
            }
            return BuildPartial();
        }

        /// <summary>
        /// Build for parsed input: a missing required field is a protocol error.
        /// </summary>
        public TMessage BuildParsed()
        {
            if (MessageBeingBuilt != null && !MessageBeingBuilt.IsInitialized)
            {
                // The library throws InvalidProtocolBufferException, an IOException subclass,
                // where this stub throws a plain IOException.
                throw new IOException("Parsed message " + typeof(TMessage).Name + " is missing required fields.");
            }
            return BuildPartial();
        }

        /// <summary>
        /// Skips a field this message does not know; returns false for an end-group tag.
        /// </summary>
        protected virtual bool ParseUnknownField(CodedInputStream input, ExtensionRegistry extensionRegistry, uint tag)
        {
            return input.SkipField(tag);
        }

        protected void AddRange<T>(IEnumerable<T> source, IList<T> destination)
        {
            ThrowHelper.ThrowIfNull(source, "source");
            foreach (T element in source)
            {
                ThrowHelper.ThrowIfNull(element, "source");
                destination.Add(element);
            }
        }

        IBuilderLite IBuilderLite.WeakMergeFrom(CodedInputStream input)
        {
            return MergeFrom(input);
        }

        IBuilderLite IBuilderLite.WeakMergeFrom(CodedInputStream input, ExtensionRegistry registry)
        {
            return MergeFrom(input, registry);
        }

        IMessageLite IBuilderLite.WeakBuild()
        {
            return Build();
        }
    }
}
