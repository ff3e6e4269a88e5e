// Stand-in for the Apex Utility AI package: Apex.Serialization attributes (editor/serializer metadata only).
using System;

namespace Apex.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class ApexSerializationAttribute : Attribute
    {
        public object defaultValue { get; set; }
    }
}
