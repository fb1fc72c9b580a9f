/*
 * Exception signalling an unauthorized request, with no message of its own.
 */
using System;

namespace PrineMex.SA.Recognition
{
    public class UnauthorizedException : Exception
    {
        public UnauthorizedException()
        {
                
        }
    }
}
