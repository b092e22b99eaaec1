/*
 * Chart kinds marked for data-contract serialization, with each member opted in through EnumMember
 * and given a fixed explicit number. That keeps the numbers stable if members move, while 0, the
 * default value, names no member.
 */
using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Common
{
    [DataContract]
    public enum ChartType
    {
        [EnumMember]
        Bar                     = 1,
        [EnumMember]
        Column                  = 2,
        [EnumMember]
        Pie                     = 11,
        [EnumMember]
        Doughnut                = 12,
        [EnumMember]
        Line                    = 21,
    }
}
