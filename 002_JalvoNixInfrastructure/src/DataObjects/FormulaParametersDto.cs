using System.Runtime.Serialization;

namespace JalvoNix.Infrastructure.DataObjects
{
    /// <summary>
    /// Defines a formula attribute by its formula text.
    /// </summary>
    [DataContract]
    public class FormulaParametersDto
    {
        [DataMember]
        public string Formula { get; set; }
    }
}
