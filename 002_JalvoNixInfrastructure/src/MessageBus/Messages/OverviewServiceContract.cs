/*
 * Request messages for the overview: capping how many sections an infoscape shows, clearing its
 * selection, and selecting or deselecting sections one at a time or up to a target index. The four
 * select and deselect classes have the same fields as their ICompressedViewService counterparts
 * and differ only in type name and ToString text. Each class is a plain Request subclass with
 * settable properties, and none validates its values. ToString lists the fields in declaration
 * order, without a space after each comma.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Options;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	#region IOverviewService

	#region SetMaxSectionCount
	/// <summary>
	/// MaxSectionCount is a plain int with no bounds check. Zero or negative values are stored as
	/// given, and if the property is never set it stays 0.
	/// </summary>
	public class IOverviewService_SetMaxSectionCountRequest
		: Request
	{
		private InfoscapeKey l_InfoscapeKey;
		private int l_MaxSectionCount;

		public InfoscapeKey InfoscapeKey
		{
			get { return this.l_InfoscapeKey; }
			set { this.l_InfoscapeKey = value; }
		}
		public int MaxSectionCount
		{
			get { return this.l_MaxSectionCount; }
			set { this.l_MaxSectionCount = value; }
		}

		public override string ToString()
		{
			// For MaxSectionCount 10 the text ends in ",MaxSectionCount = 10}". The infoscape key
			// appears as its own ToString text.
			return "IOverviewService_SetMaxSectionCountRequest { InfoscapeKey = " + this.InfoscapeKey + ",MaxSectionCount = " + this.MaxSectionCount + "}";
		}
	}
	#endregion

	#region ClearSelection
	/// <summary>
	/// Names only the infoscape. No attribute or index is carried, so the message cannot target
	/// part of a selection.
	/// </summary>
	public class IOverviewService_ClearSelectionRequest
	: Request
	{
		private InfoscapeKey l_InfoscapeKey;

	public InfoscapeKey InfoscapeKey
		{
			get { return this.l_InfoscapeKey; }
			set { this.l_InfoscapeKey = value; }
		}

		public override string ToString()
		{
			return "IOverviewService_ClearSelectionRequest { InfoscapeKey = " + this.InfoscapeKey + "}";
		}
	}
	#endregion

	#region SelectSection
	/// <summary>
	/// Identifies one section by infoscape, attribute and index. The index is passed through
	/// without any range check.
	/// </summary>
	public class IOverviewService_SelectSectionRequest
		: Request
	{
		private InfoscapeKey l_InfoscapeKey;
		private AttributeKey l_AttributeKey;
		private int l_SectionIndex;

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
		public int SectionIndex
		{
			get { return this.l_SectionIndex; }
			set { this.l_SectionIndex = value; }
		}

		public override string ToString()
		{
			// With SectionIndex 2 the text ends in ",SectionIndex = 2}". A null key contributes an
			// empty string.
			return "IOverviewService_SelectSectionRequest { InfoscapeKey = " + this.InfoscapeKey + ",AttributeKey = " + this.AttributeKey + ",SectionIndex = " + this.SectionIndex + "}";
		}
	}
	#endregion

	#region SelectSectionsFromAnchorPoint
	/// <summary>
	/// Carries only the end index of the range. No start index is part of the message.
	/// </summary>
	public class IOverviewService_SelectSectionsFromAnchorPointRequest
		: Request
	{
		private InfoscapeKey l_InfoscapeKey;
		private AttributeKey l_AttributeKey;
		private int l_ToSectionIndex;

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
		public int ToSectionIndex
		{
			get { return this.l_ToSectionIndex; }
			set { this.l_ToSectionIndex = value; }
		}

		public override string ToString()
		{
			return "IOverviewService_SelectSectionsFromAnchorPointRequest { InfoscapeKey = " + this.InfoscapeKey + ",AttributeKey = " + this.AttributeKey + ",ToSectionIndex = " + this.ToSectionIndex + "}";
		}
	}
	#endregion

	#region DeselectSection
	/// <summary>
	/// Has the same fields as the overview select request, so only the type tells a handler to
	/// deselect.
	/// </summary>
	public class IOverviewService_DeselectSectionRequest
		: Request
	{
		private InfoscapeKey l_InfoscapeKey;
		private AttributeKey l_AttributeKey;
		private int l_SectionIndex;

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
		public int SectionIndex
		{
			get { return this.l_SectionIndex; }
			set { this.l_SectionIndex = value; }
		}

		public override string ToString()
		{
			return "IOverviewService_DeselectSectionRequest { InfoscapeKey = " + this.InfoscapeKey + ",AttributeKey = " + this.AttributeKey + ",SectionIndex = " + this.SectionIndex + "}";
		}
	}
	#endregion

	#region DeselectSectionsFromAnchorPoint
	/// <summary>
	/// Mirrors the overview select anchor-point request field for field and carries only the end
	/// index.
	/// </summary>
	public class IOverviewService_DeselectSectionsFromAnchorPointRequest
		: Request
	{
		private InfoscapeKey l_InfoscapeKey;
		private AttributeKey l_AttributeKey;
		private int l_ToSectionIndex;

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
		public int ToSectionIndex
		{
			get { return this.l_ToSectionIndex; }
			set { this.l_ToSectionIndex = value; }
		}

		public override string ToString()
		{
			// An unset ToSectionIndex prints as 0, which cannot be told apart from an explicit 0.
			return "IOverviewService_DeselectSectionsFromAnchorPointRequest { InfoscapeKey = " + this.InfoscapeKey + ",AttributeKey = " + this.AttributeKey + ",ToSectionIndex = " + this.ToSectionIndex + "}";
		}
	}
	#endregion

	#endregion
}
