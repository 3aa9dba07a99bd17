/*
 * Exception that carries an ErrorCodes value, built either around an inner exception with an empty
 * message or from a message alone.
 */
using System;

namespace AxUnit.Runner.Core
{
   public class ExpectedException : Exception
   {
      public ErrorCodes ErrorCode { get; }

      public ExpectedException(Exception inner, ErrorCodes errorcode) : base(string.Empty, inner)
      {
         ErrorCode = errorcode;
      }

      public ExpectedException(string message, ErrorCodes errorcode) : base(message)
      {
         ErrorCode = errorcode;
      }
   }
}
