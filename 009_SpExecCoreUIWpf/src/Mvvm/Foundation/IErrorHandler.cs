/*
 * Declares a settable callback that receives exceptions for the implementer to handle.
 */
using System;

namespace SpExec.Core.UI.Wpf.Mvvm.Foundation
{
    public interface IErrorHandler
    {
         Action<Exception> ErrorHandlingFunc {get; set;}
    }
}
