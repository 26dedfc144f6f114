/*
 * Groups the DRA settings subservice and the send-to-ZUS subservice behind two read-only
 * properties.
 */
using Optima.Core.Declarations.Dra.Subservices;

namespace Optima.Core.Declarations.Dra
{
    public interface IDraService
    {
        IDraSettingsService SettingsService { get; }
        ISendToZusService SendToZusService { get; }
    }
}
