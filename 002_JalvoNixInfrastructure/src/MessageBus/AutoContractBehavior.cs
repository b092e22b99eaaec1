/*
 * Collects a process-wide list of types and makes every operation of a contract know them, so
 * data-contract serialization can handle subtypes sent in place of declared types. Types are added
 * through the static AddType and AddTypes methods, and they must be added before a channel is
 * built. During client or dispatch setup, each operation receives the whole list in its
 * KnownTypes. Where an operation has no serializer behavior of its own, one is added whose
 * CreateSerializer merges the list into every serializer it makes, and it is applied at once to
 * the runtime operations that already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace JalvoNix.Infrastructure.MessageBus
{
	public class AutoContractBehavior : IContractBehavior
	{
		/// <summary>
		/// Shared by all instances and read only when a behavior is applied, so types added after a
		/// channel is built do not reach it. Duplicate entries are kept.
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
				IOperationBehavior serializer = AddKnownTypesSerializer(op);
				// Null means a serializer behavior was already present. Otherwise the new one is
				// applied only to runtime operations of that name that exist, including the
				// callback side of a duplex contract.
				if (serializer != null && dispatchRuntime.Operations.Contains(op.Name))
					serializer.ApplyDispatchBehavior(op, dispatchRuntime.Operations[op.Name]);
				if (serializer != null && dispatchRuntime.CallbackClientRuntime.Operations.Contains(op.Name))
					serializer.ApplyClientBehavior(op, dispatchRuntime.CallbackClientRuntime.Operations[op.Name]);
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
				IOperationBehavior serializer = AddKnownTypesSerializer(od);
				if (serializer != null && clientRuntime.Operations.Contains(od.Name))
					serializer.ApplyClientBehavior(od, clientRuntime.Operations[od.Name]);
				if (serializer != null && clientRuntime.CallbackDispatchRuntime.Operations.Contains(od.Name))
					serializer.ApplyDispatchBehavior(od, clientRuntime.CallbackDispatchRuntime.Operations[od.Name]);
			}
		}

		/// <summary>
		/// .NET gives every operation a DataContractSerializerOperationBehavior, which hands the known types
		/// above to its serializers. Mono gives none and builds the operation's formatter before this behavior
		/// runs, without the known types for sync operations: there the operation gets a serializer behavior
		/// that adds them, and the caller applies it to the operations already built.
		/// </summary>
		private static IOperationBehavior AddKnownTypesSerializer(OperationDescription operation)
		{
			if (operation.Behaviors.Find<DataContractSerializerOperationBehavior>() != null)
				return null;
			var serializer = new KnownTypesSerializerOperationBehavior(operation);
			operation.Behaviors.Add(serializer);
			return serializer;
		}

		private class KnownTypesSerializerOperationBehavior : DataContractSerializerOperationBehavior
		{
			public KnownTypesSerializerOperationBehavior(OperationDescription operation) : base(operation)
			{
			}

			public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
			{
				// A null list becomes empty, and Union drops duplicates: passed {A, B} with the
				// static list {B, C}, the serializer gets {A, B, C}.
				return base.CreateSerializer(type, name, ns, (knownTypes ?? new Type[0]).Union(_knownTypes).ToList());
			}
		}
	}
}
