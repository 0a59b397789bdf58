/*
 * Library-specific exception that carries only a message.
 */
using System;

namespace Branono
{
    public class BranonoLibraryException : Exception
    {
        public BranonoLibraryException(string message) : base(message)
        {
        }
    }
}
