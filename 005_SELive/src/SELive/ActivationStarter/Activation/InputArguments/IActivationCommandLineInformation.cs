/*
 * Contract for activation details taken from the command line: activation ID, role, subscription
 * and user information.
 */
using SELive.ActivationStarter.Enums;

namespace SELive.ActivationStarter.Activation.InputArguments
{
	public interface IActivationCommandLineInformation
	{
		string ActivationIDString { get; set; }
		SERole SEAppRole { get; set; }
		int SubscriptionID { get; set; }
		string UserInfo { get; set; }
	}
}
