/*
 * Names a registered cell range by display name and sheet; RangeName formats them as
 * "[SheetName]!DisplayName".
 */
namespace PrinoNex.Implementation
{
    public class RangeInformation
    {
        public string DisplayName { get; set; }
        public string SheetName { get; set; }
        public string RangeName => GetRangeName();

        private string GetRangeName()
        {
            return $"[{SheetName}]!{DisplayName}";
        }
    }
}
