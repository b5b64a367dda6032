/*
 * Two-state result of checking whether an application executable is on disk.
 */
namespace SELive.ActivationStarter.Enums
{
	public enum SEAppFileExists
	{
		Exists,
		NotExists
	}
}
