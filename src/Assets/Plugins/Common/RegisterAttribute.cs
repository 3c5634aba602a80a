/*
 * Carries the service type and key under which DependencyInjection registers the class it marks.
 */
using System;

namespace Autofac
{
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
