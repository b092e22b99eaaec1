/*
 * Serializable option placing the value list docked left or floating.
 */
using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.Options
{
   [DataContract]
   public enum ValueListPosition
   {
      [EnumMember]
      DockLeft,
      [EnumMember]
      Floating,
   }
}
