/*
 * Signals that an operation does not support the given application type, and names that type in
 * the message.
 */
using System;

using SELive.ActivationStarter.Enums;

namespace SELive.ActivationStarter.Exceptions
{
    internal class SEAppTypeNotSupportedException : ApplicationException
    {
        public SEAppTypeNotSupportedException(SEAppType appType)
            : base(string.Format("The specified SE apptype {0} is not supported for this operation!", appType))
        { }
    }
}
