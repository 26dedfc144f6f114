/*
 * Its fixed Rodzaj sends WydrukMain.Drukuj to the NotaOdsetkowa path, which looks the note up by
 * IdDokumentu.
 */
namespace Common.FK.Core.WydrukParams;

public class WydrukNotaParam : IWydrukParam
{
    public string IdDokumentu { get; set; } = string.Empty;

    public RodzajWydruku Rodzaj => RodzajWydruku.NotaOdsetkowa;
}
