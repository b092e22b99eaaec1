/*
 * Describes a provider by its name and ProviderType, both settable.
 */
using PrinoNex;
using System.Data.OleDb;
using Microsoft.Win32;

namespace PellaRa.DataLayer
{
    public interface IProviderInfo
    {
        string Name { get; set; }
        ProviderType ProviderType { get; set; }
    }
}
