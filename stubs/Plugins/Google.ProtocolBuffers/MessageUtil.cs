// Stand-in for Google.ProtocolBuffers.MessageUtil (protobuf-csharp-port): finds a message type's default instance by reflection.
using System;
using System.Reflection;

namespace Google.ProtocolBuffers
{
    public static class MessageUtil
    {
        /// <summary>
        /// Reads the public static DefaultInstance property that every generated message has.
        /// </summary>
        public static IMessageLite GetDefaultMessage(Type type)
        {
            ThrowHelper.ThrowIfNull(type, "type");
            PropertyInfo property = type.GetProperty("DefaultInstance", BindingFlags.Public | BindingFlags.Static);
            if (property == null)
            {
                throw new ArgumentException(type.FullName + " has no public static DefaultInstance property");
            }
            IMessageLite message = property.GetValue(null, null) as IMessageLite;
            if (message == null)
            {
                throw new ArgumentException(type.FullName + ".DefaultInstance is not a message");
            }
            return message;
        }
    }
}
