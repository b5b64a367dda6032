/*
 * Enumerates three format choices, EU, UK and US, in declared order.
 */
namespace SpExec.Core.UI.Wpf.Localization.Engine
{
  public enum OddsFormatType
  {
    EU,
    UK,
    US
  }
}
