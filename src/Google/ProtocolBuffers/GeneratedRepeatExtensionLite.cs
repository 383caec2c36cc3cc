/*
 * Defines a repeated protobuf extension whose value is an IList of the element type, with a new
 * empty List as its default. Both overrides turn a whole list between typed and reflection form by
 * passing each element through the base class's singular conversion.
 */
using System.Collections;
using System.Collections.Generic;
using Google.ProtocolBuffers.Descriptors;

namespace Google.ProtocolBuffers {
  public class GeneratedRepeatExtensionLite<TContainingType, TExtensionType> : GeneratedExtensionLite<TContainingType, IList<TExtensionType>> where TContainingType : IMessageLite {
    public GeneratedRepeatExtensionLite(string fullName, TContainingType containingTypeDefaultInstance, IMessageLite messageDefaultInstance, IEnumLiteMap enumTypeMap, int number, FieldType type, bool isPacked) : base(fullName, containingTypeDefaultInstance, new List<TExtensionType>(), messageDefaultInstance, enumTypeMap, number, type, isPacked) {}

    /// <summary>
    /// Builds a fresh List&lt;object&gt; in the source order, converting each element separately.
    /// </summary>
    public override object ToReflectionType(object value) {
      IList<object> result = new List<object>();
      foreach (object o in (IEnumerable)value) {
        result.Add(SingularToReflectionType(o));
      }
      return result;
    }

    /// <summary>
    /// The cast to TExtensionType throws InvalidCastException if the singular conversion returns an
    /// incompatible object.
    /// </summary>
    public override object FromReflectionType(object value) {
      IList<TExtensionType> result = new List<TExtensionType>();
      foreach (object o in (IEnumerable)value) {
        result.Add((TExtensionType) SingularFromReflectionType(o));
      }
      return result;
    }
  }
}
