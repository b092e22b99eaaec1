/*
 * Request messages for storing and fetching layouts at three levels: the main window, the
 * workspace and each infoscape. There are also requests to save layouts and to set or load
 * collapsed groups for one infoscape. Set requests carry the layout to store. Their Get
 * counterparts carry only what identifies the target, so the main window and workspace Get
 * requests carry no data at all. The workspace layout travels as a plain string, while the main
 * window and infoscape layouts use DTO types.
 */
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Options;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	#region ILayoutService

	#region SetMainWindowLayout
	public class ILayoutService_SetMainWindowLayoutRequest
		: Request
	{
		private MainWindowLayoutDto l_MainWindowLayoutDto;

	public MainWindowLayoutDto MainWindowLayoutDto
		{
			get { return this.l_MainWindowLayoutDto; }
			set { this.l_MainWindowLayoutDto = value; }
		}

		public override string ToString()
		{
			return "ILayoutService_SetMainWindowLayoutRequest { MainWindowLayoutDto = " + this.MainWindowLayoutDto + "}";
		}
	}
	#endregion

	#region GetMainWindowLayout
	/// <summary>
	/// Has no fields, so every instance is interchangeable and the type alone identifies the
	/// request.
	/// </summary>
	public class ILayoutService_GetMainWindowLayoutRequest
		: Request
	{
	public override string ToString()
		{
			return "ILayoutService_GetMainWindowLayoutRequest { }";
		}
	}
	#endregion

	#region SetWorkspaceLayout
	public class ILayoutService_SetWorkspaceLayoutRequest
		: Request
	{
		/// <summary>
		/// Stored as given. An empty or null string is not rejected at this level.
		/// </summary>
		private string l_Layout;

		public string Layout
		{
			get { return this.l_Layout; }
			set { this.l_Layout = value; }
		}

		public override string ToString()
		{
			// A null Layout yields text ending in "Layout = }" because concatenation treats null
			// as empty. A long layout string is printed in full.
			return "ILayoutService_SetWorkspaceLayoutRequest { Layout = " + this.Layout + "}";
		}
	}
	#endregion

	#region GetWorkspaceLayout
	public class ILayoutService_GetWorkspaceLayoutRequest
		: Request
	{
		public override string ToString()
		{
			return "ILayoutService_GetWorkspaceLayoutRequest { }";
		}
	}
	#endregion

	#region SetInfoscapeLayout
	/// <summary>
	/// Pairs the target infoscape key with the layout to store. The two are separate properties,
	/// and nothing here checks that they belong together.
	/// </summary>
	public class ILayoutService_SetInfoscapeLayoutRequest
		: Request
	{
		private InfoscapeKey l_InfoscapeKey;
		private InfoscapeLayoutDto l_InfoscapeLayoutDto;

		public InfoscapeKey InfoscapeKey
		{
			get { return this.l_InfoscapeKey; }
			set { this.l_InfoscapeKey = value; }
		}
		public InfoscapeLayoutDto InfoscapeLayoutDto
		{
			get { return this.l_InfoscapeLayoutDto; }
			set { this.l_InfoscapeLayoutDto = value; }
		}

		public override string ToString()
		{
			return "ILayoutService_SetInfoscapeLayoutRequest { InfoscapeKey = " + this.InfoscapeKey + ",InfoscapeLayoutDto = " + this.InfoscapeLayoutDto + "}";
		}
	}
	#endregion

	#region GetInfoscapeLayout
	/// <summary>
	/// Carries only the infoscape key. Unlike the main window and workspace Get requests, it must
	/// name which infoscape's layout is wanted.
	/// </summary>
	public class ILayoutService_GetInfoscapeLayoutRequest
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
			return "ILayoutService_GetInfoscapeLayoutRequest { InfoscapeKey = " + this.InfoscapeKey + "}";
		}
	}
	#endregion

	#region SaveLayouts
	/// <summary>
	/// Names no target and carries no data, so it cannot limit saving to one level or one
	/// infoscape.
	/// </summary>
	public class ILayoutService_SaveLayoutsRequest
		: Request
	{
		public override string ToString()
		{
			return "ILayoutService_SaveLayoutsRequest { }";
		}
	}
	#endregion

	#region SetCollapsedGroups
	/// <summary>
	/// Carries only the infoscape key. No list of groups is part of this message.
	/// </summary>
	public class ILayoutService_SetCollapsedGroupsRequest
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
			return "ILayoutService_SetCollapsedGroupsRequest { InfoscapeKey = " + this.InfoscapeKey + "}";
		}
	}
	#endregion

	#region LoadCollapsedGroups
	/// <summary>
	/// Has the same single field as the set request; only the type distinguishes loading from
	/// setting.
	/// </summary>
	public class ILayoutService_LoadCollapsedGroupsRequest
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
			return "ILayoutService_LoadCollapsedGroupsRequest { InfoscapeKey = " + this.InfoscapeKey + "}";
		}
	}
	#endregion

	#endregion
}
