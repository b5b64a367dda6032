/*
 * Proxy choice; only CustomProxyServer alters the binding's proxy in ApplyProxyBindingSettings.
 */
namespace SpExec.WebDrive.Client
{
    public enum WebDriveConnectionProxyType
    {
        UseDefaultProxy = 1,
        CustomProxyServer = 2,
    }
}
