/*
 * An exception type that only forwards its message to Exception.
 */
using System;

namespace Tomato.Exceptions
{
    public class NotFoundComponentException : Exception
    {
        public NotFoundComponentException(string message) : base(message)
        {
        }
    }
}
