/*
 * Exception that carries only a message string, passed to Exception.
 */
using System;

namespace PellaRa.DataLayer
{
    public class OptimizationException : Exception
    {
        public OptimizationException(string message)
            : base(message)
        {
        }
    }
}
