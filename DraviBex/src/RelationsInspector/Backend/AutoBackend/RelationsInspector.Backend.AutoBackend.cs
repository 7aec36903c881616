/*
 * Declares three attributes with no members: one for classes and two for fields or properties.
 * They only mark the code they annotate.
 */
using System;
using RelationsInspector;

namespace RelationsInspector.Backend.AutoBackend
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AutoBackendAttribute : System.Attribute
    { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class RelatedAttribute : System.Attribute
    { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class RelatingAttribute : System.Attribute
    { }
}
