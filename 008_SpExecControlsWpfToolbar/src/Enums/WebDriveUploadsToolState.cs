/*
 * Three states for the upload tool: empty queue, non-empty queue, conflict.
 */
namespace SpExec.Controls.Wpf.Toolbar.Enums
{
    public enum WebDriveUploadsToolState
    {
        EmptyQueue, NotEmptyQueue, Conflict
    }
}
