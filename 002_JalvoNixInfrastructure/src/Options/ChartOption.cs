/*
 * A chart option with a list of colour strings, starting empty, and OtherValuesColor.
 */
using System.Collections.Generic;

namespace JalvoNix.Infrastructure.Options
{
  public class ChartOption : Option
  {
    public List<string> Colors { get; set; }

    public string OtherValuesColor { get; set; }

    public ChartOption() => Colors = new List<string>();
  }
}
