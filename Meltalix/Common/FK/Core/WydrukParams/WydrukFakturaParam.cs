/*
 * Its fixed Rodzaj routes WydrukMain.Drukuj to DrukujFakture; both strings default to empty.
 */
namespace Common.FK.Core.WydrukParams;

public class WydrukFakturaParam : IWydrukParam
{
    public string IdDokumentu { get; set; } = string.Empty;
    public string NrFaktury { get; set; } = string.Empty;

    public RodzajWydruku Rodzaj => RodzajWydruku.Faktura;
}
