// Stand-in for BitStrap's inspector attributes: [Button] (an inspector button for a method) and [ReadOnly]
// (a field shown read-only). They only mark code; nothing reads them outside the editor.
using System;

namespace BitStrap
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ReadOnlyAttribute : Attribute { }
}
