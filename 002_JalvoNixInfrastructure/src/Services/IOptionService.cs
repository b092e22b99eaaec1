/*
 * Gives asynchronous access to option settings: a whole OptionCollection can be set, defaults
 * fetched, and the chart option read or written on its own.
 */
using System.Threading.Tasks;

using JalvoNix.Attributes;
using JalvoNix.Infrastructure.Options;

namespace JalvoNix.Infrastructure.Services
{
    [FunctionUnit]
    [Lifetime(Lifetime.Session)]
    public interface IOptionService
    {
        Task SetOptions(OptionCollection options);

        Task<OptionCollection> GetDefaultOptions();

        Task<ChartOption> GetChartOption();

        Task SetChartOption(ChartOption chartOption);
    }
}
