using System;

namespace Autofac
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(Type type, object key)
        {
            Type = type;
            Key = key;
        }
        public Type Type { get; }
        public object Key { get; }
    }
}
