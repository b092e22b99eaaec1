/*
 * Request messages for changing an infoscape: switching its view type, and adding or removing
 * value lists and chart views. Creation requests name the infoscape plus the attribute or
 * attributes involved. Removal requests carry only the key of the value list or chart view to
 * drop. Each class is a settable data holder derived from Request, with a ToString that lists its
 * fields in declaration order.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Options;
using System;
using System.Collections.Generic;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	#region IInfoscapeService

	#region SwitchView
	public class IInfoscapeService_SwitchViewRequest
		: Request
	{
		private InfoscapeKey l_InfoscapeKey;
		private ViewType l_ViewType;

		public InfoscapeKey InfoscapeKey
		{
			get { return this.l_InfoscapeKey; }
			set { this.l_InfoscapeKey = value; }
		}
		public ViewType ViewType
		{
			get { return this.l_ViewType; }
			set { this.l_ViewType = value; }
		}

		public override string ToString()
		{
			return "IInfoscapeService_SwitchViewRequest { InfoscapeKey = " + this.InfoscapeKey + ",ViewType = " + this.ViewType + "}";
		}
	}
	#endregion

	#region CreateValueList
	/// <summary>
	/// Ties a new value list to one attribute of one infoscape, plus a reference string supplied by
	/// the caller.
	/// </summary>
	public class IInfoscapeService_CreateValueListRequest
		: Request
	{
		private InfoscapeKey l_InfoscapeKey;
		private AttributeKey l_AttributeKey;
		/// <summary>
		/// The reference is held as a plain string and is not parsed or checked as a Guid, so any
		/// text, including null or empty, is accepted here.
		/// </summary>
		private String l_ReferenceGuid;

		public InfoscapeKey InfoscapeKey
		{
			get { return this.l_InfoscapeKey; }
			set { this.l_InfoscapeKey = value; }
		}
		public AttributeKey AttributeKey
		{
			get { return this.l_AttributeKey; }
			set { this.l_AttributeKey = value; }
		}
		public String ReferenceGuid
		{
			get { return this.l_ReferenceGuid; }
			set { this.l_ReferenceGuid = value; }
		}

		public override string ToString()
		{
			return "IInfoscapeService_CreateValueListRequest { InfoscapeKey = " + this.InfoscapeKey + ",AttributeKey = " + this.AttributeKey + ",ReferenceGuid = " + this.ReferenceGuid + "}";
		}
	}
	#endregion

	#region RemoveValueList
	/// <summary>
	/// Carries only the value list key, which is enough to identify the list without naming its
	/// infoscape or attribute.
	/// </summary>
	public class IInfoscapeService_RemoveValueListRequest
	: Request
	{
		private ValueListKey l_ValueListKey;

	public ValueListKey ValueListKey
		{
			get { return this.l_ValueListKey; }
			set { this.l_ValueListKey = value; }
		}

		public override string ToString()
		{
			return "IInfoscapeService_RemoveValueListRequest { ValueListKey = " + this.ValueListKey + "}";
		}
	}
	#endregion

	#region CreateChartView
	public class IInfoscapeService_CreateChartViewRequest
		: Request
	{
		private InfoscapeKey l_InfoscapeKey;
		/// <summary>
		/// The sequence is stored by reference as given. A lazily built sequence is evaluated only
		/// when a reader enumerates it, and later changes to an underlying collection show through.
		/// </summary>
		private IEnumerable<AttributeKey> l_Attributes;

		public InfoscapeKey InfoscapeKey
		{
			get { return this.l_InfoscapeKey; }
			set { this.l_InfoscapeKey = value; }
		}
		public IEnumerable<AttributeKey> Attributes
		{
			get { return this.l_Attributes; }
			set { this.l_Attributes = value; }
		}

		public override string ToString()
		{
			// Concatenation uses the sequence object's own ToString, so the individual attribute
			// keys are not enumerated here. A null sequence gives text ending in "Attributes = }".
			return "IInfoscapeService_CreateChartViewRequest { InfoscapeKey = " + this.InfoscapeKey + ",Attributes = " + this.Attributes + "}";
		}
	}
	#endregion

	#region RemoveChartView
	/// <summary>
	/// Holds only the chart view key; no infoscape key is carried alongside it.
	/// </summary>
	public class IInfoscapeService_RemoveChartViewRequest
		: Request
	{
		private ChartViewKey l_ChartViewKey;

	public ChartViewKey ChartViewKey
		{
			get { return this.l_ChartViewKey; }
			set { this.l_ChartViewKey = value; }
		}

		public override string ToString()
		{
			return "IInfoscapeService_RemoveChartViewRequest { ChartViewKey = " + this.ChartViewKey + "}";
		}
	}
	#endregion

	#endregion
}
