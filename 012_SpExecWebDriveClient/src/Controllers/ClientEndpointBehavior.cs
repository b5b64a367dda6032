/*
 * Adds one given message inspector to the client runtime of each endpoint this behavior is applied
 * to, so that it sees every request and reply; the binding, dispatch and validation hooks do
 * nothing.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace SpExec.WebDrive.Client.Controllers
{
    /// <summary>
    /// Adds a message inspector to the client runtime of an endpoint.
    /// </summary>
    public class ClientEndpointBehavior : IEndpointBehavior
    {
        private readonly IClientMessageInspector _inspector;

        public ClientEndpointBehavior(IClientMessageInspector inspector)
        {
            _inspector = inspector;
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // WCF applies this when the client opens, so the behavior must be on the endpoint
            // before the first call.
            clientRuntime.MessageInspectors.Add(_inspector);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
