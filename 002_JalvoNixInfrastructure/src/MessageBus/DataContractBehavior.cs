/*
 * Lifts the limit on how many objects a data-contract serializer may read or write in one message.
 * Attached as a contract behavior on the client, it adds itself to every operation, and its
 * operation-level methods then set MaxItemsInObjectGraph to int.MaxValue on that operation's
 * serializer behavior.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace JalvoNix.Infrastructure.MessageBus
{
	public class DataContractBehavior : IContractBehavior, IOperationBehavior
	{
		#region Implementation of IContractBehavior

		public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
		{
			
		}

		public void ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
		{
		}

		public void ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
			foreach (OperationDescription op in contractDescription.Operations)
			{
				// The same instance can be added to every operation because it holds no state.
				op.Behaviors.Add(this);
			}
		}

		public void AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

		#endregion

		#region Implementation of IOperationBehavior

		public void Validate(OperationDescription operationDescription)
		{
			
		}

		public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
		{
			// Find also matches subclasses, so a serializer behavior that AutoContractBehavior
			// added to an operation without one is found and adjusted as well.
			DataContractSerializerOperationBehavior dataContractBehavior =
				operationDescription.Behaviors.Find<DataContractSerializerOperationBehavior>();
			dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
		}

		public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
		{
			DataContractSerializerOperationBehavior dataContractBehavior =
				operationDescription.Behaviors.Find<DataContractSerializerOperationBehavior>();
			dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
		}

		public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
		{
		}

		#endregion
	}
}
