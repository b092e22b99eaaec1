/*
 * Request message types for selecting and deselecting sections of one attribute inside an
 * infoscape. Each type is a plain data holder derived from Request. A sender creates an instance,
 * sets its properties and passes it on. Nothing here checks the values, so an unset SectionIndex
 * or ToSectionIndex stays at the int default of 0. The single-section requests carry SectionIndex,
 * while the anchor-point requests carry only ToSectionIndex and no start index. Every ToString
 * prints the class name and then each field in declaration order.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Options;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	#region ICompressedViewService

	#region SelectSection
	/// <summary>
	/// Names one section by infoscape, attribute and index. The index is not range-checked here, so
	/// negative or oversized values pass through unchanged.
	/// </summary>
	public class ICompressedViewService_SelectSectionRequest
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
			// With SectionIndex 3 the text ends in ",SectionIndex = 3}", with no space after the
			// comma or before the brace. Keys appear as their own ToString text, and a key that is
			// null adds nothing, because C# string concatenation treats null as empty.
			return "ICompressedViewService_SelectSectionRequest { InfoscapeKey = " + this.InfoscapeKey + ",AttributeKey = " + this.AttributeKey + ",SectionIndex = " + this.SectionIndex + "}";
		}
	}
	#endregion

	#region SelectSectionsFromAnchorPoint
	/// <summary>
	/// Holds only the end index of the range. The message itself does not say where the range
	/// starts.
	/// </summary>
	public class ICompressedViewService_SelectSectionsFromAnchorPointRequest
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
			return "ICompressedViewService_SelectSectionsFromAnchorPointRequest { InfoscapeKey = " + this.InfoscapeKey + ",AttributeKey = " + this.AttributeKey + ",ToSectionIndex = " + this.ToSectionIndex + "}";
		}
	}
	#endregion

	#region DeselectSection
	/// <summary>
	/// Has the same three fields as the select request, so only the type tells a handler to
	/// deselect rather than select.
	/// </summary>
	public class ICompressedViewService_DeselectSectionRequest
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
			return "ICompressedViewService_DeselectSectionRequest { InfoscapeKey = " + this.InfoscapeKey + ",AttributeKey = " + this.AttributeKey + ",SectionIndex = " + this.SectionIndex + "}";
		}
	}
	#endregion

	#region DeselectSectionsFromAnchorPoint
	/// <summary>
	/// Mirrors the select anchor-point request field for field. Both can be built from the same
	/// inputs and differ only in type and ToString text.
	/// </summary>
	public class ICompressedViewService_DeselectSectionsFromAnchorPointRequest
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
			return "ICompressedViewService_DeselectSectionsFromAnchorPointRequest { InfoscapeKey = " + this.InfoscapeKey + ",AttributeKey = " + this.AttributeKey + ",ToSectionIndex = " + this.ToSectionIndex + "}";
		}
	}
	#endregion

	#endregion
}
