/*
 * Request messages for option settings. One request sets a whole OptionCollection and one sets a
 * ChartOption. Two fieldless requests ask for the default options and for the chart option. Each
 * is a Request subclass with settable properties and a ToString listing its fields.
 */
using JalvoNix.Infrastructure.Options;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	#region IOptionService

	#region SetOptions
	public class IOptionService_SetOptionsRequest
		: Request
	{
		private OptionCollection l_Options;

		public OptionCollection Options
		{
			get { return this.l_Options; }
			set { this.l_Options = value; }
		}

		public override string ToString()
		{
			return "IOptionService_SetOptionsRequest { Options = " + this.Options + "}";
		}
	}
	#endregion

	#region GetDefaultOptions
	/// <summary>
	/// Fieldless, so nothing in it selects which defaults are meant; the type alone identifies the
	/// request.
	/// </summary>
	public class IOptionService_GetDefaultOptionsRequest
		: Request
	{
		public override string ToString()
		{
			return "IOptionService_GetDefaultOptionsRequest { }";
		}
	}
	#endregion

	#region GetChartOption
	public class IOptionService_GetChartOptionRequest
		: Request
	{
		public override string ToString()
		{
			return "IOptionService_GetChartOptionRequest { }";
		}
	}
	#endregion

	#region SetChartOption
	/// <summary>
	/// The chart option is stored by reference as given, with no copy or check.
	/// </summary>
	public class IOptionService_SetChartOptionRequest
		: Request
	{
		private ChartOption l_ChartOption;

		public ChartOption ChartOption
		{
			get { return this.l_ChartOption; }
			set { this.l_ChartOption = value; }
		}

		public override string ToString()
		{
			return "IOptionService_SetChartOptionRequest { ChartOption = " + this.ChartOption + "}";
		}
	}
	#endregion

	#endregion
}
