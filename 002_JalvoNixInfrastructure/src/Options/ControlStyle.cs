/*
 * Serializable option choosing SlateGray or LightGray; data contracts transmit member names.
 */
using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Options
{
   [DataContract]
   public enum ControlStyle
   {
      [EnumMember]
      SlateGray,
      [EnumMember]
      LightGray,
   }
}
