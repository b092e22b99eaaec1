/*
 * Holds a provider's type and name as a settable pair, supplied through the constructor and
 * exposed via IProviderInfo.
 */
using PrinoNex;

namespace PellaRa.DataLayer
{
    public class ProviderInfo : IProviderInfo
    {
        public ProviderInfo(ProviderType _type, string _strName)
        {
            ProviderType = _type;
            Name = _strName;
        }
        /// <summary>
        /// The empty default runs before the constructor body, so the constructor's argument
        /// replaces it, even when that argument is null.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        public ProviderType ProviderType { get; set; }
    }
}
