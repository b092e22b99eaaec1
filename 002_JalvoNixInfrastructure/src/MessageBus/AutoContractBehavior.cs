using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace JalvoNix.Infrastructure.MessageBus
{
	/// <summary>
	/// Contract behavior that copies every type in the shared static list into the known types of
	/// each operation, on both the client and the dispatch side.
	/// </summary>
	public class AutoContractBehavior : IContractBehavior
	{
		/// <summary>
		/// Shared by all instances and filled from the ConnectionBase static constructor. A type
		/// added after a channel factory has opened does not reach that factory's endpoint.
		/// </summary>
		public static List<Type> _knownTypes = new List<Type>();

		public static void AddType<T>()
		{
			_knownTypes.Add(typeof(T));
		}

		public static void AddType(Type type)
		{
			_knownTypes.Add(type);
		}

		public static void AddTypes(params Type[] types)
		{
			foreach (Type t in types)
			{
				_knownTypes.Add(t);
			}
		}

		public static void AddTypes(IEnumerable<Type> types)
		{
			foreach (Type t in types)
			{
				_knownTypes.Add(t);
			}
		}

		public void ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
		{
			foreach (OperationDescription op in contractDescription.Operations)
			{
				foreach (Type t in _knownTypes)
				{
					op.KnownTypes.Add(t);
				}
			}
		}

		public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
		{
		}

		public void AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

		public void ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
			foreach (OperationDescription od in contractDescription.Operations)
			{
				foreach (Type t in _knownTypes)
				{
					od.KnownTypes.Add(t);
				}
			}
		}
	}
}
