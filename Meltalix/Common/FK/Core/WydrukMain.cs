/*
 * Writes a document printout to a TMP folder under MobConstants.PROGRAM_DATA_DIR and returns the
 * file path, dispatching on the parameter's Rodzaj. Faktura goes through the IWydruk from
 * WydrukInit, which names the file itself. NotaOdsetkowa builds a custom report by reflection and
 * exports it to PDF. Both paths pass the document number through ClearNr before it reaches a file
 * name.
 */
using Common.FK.Core.WydrukParams;
using Common.FK.Items;
using Meltalix.App;
using Meltalix.Data.Interfaces;
using System;
using System.IO;

namespace Common.FK.Core;

public class WydrukMain
{
    private readonly IProgramFKClass program;

    public WydrukMain(IProgramFKClass program)
    {
        this.program = program;
    }

    public string Drukuj(IWydrukParam wydrukParam, string idWydruk)
    {
        var tmp_path = Path.Combine(MobConstants.PROGRAM_DATA_DIR, "TMP");
        // CreateDirectory does nothing when the folder already exists, so repeated calls reuse the
        // same folder.
        Directory.CreateDirectory(tmp_path);

        switch (wydrukParam.Rodzaj)
        {
            case RodzajWydruku.Faktura:
                return DrukujFakture((WydrukFakturaParam)wydrukParam, idWydruk, tmp_path);

            case RodzajWydruku.NotaOdsetkowa:
                return DrukujNoteOdsetk((WydrukNotaParam)wydrukParam, idWydruk, tmp_path);
            default:
                throw new Exception($"Brak typu wydruku {wydrukParam.Rodzaj}");
        }
    }

    private string DrukujFakture(WydrukFakturaParam p, string idWydruk, string tmp_path)
    {
        var wydruk = WydrukInit.InitWydruk(program);
        var nrFaktury = ClearNr(p.NrFaktury);

        if (wydruk.Print(p.IdDokumentu, idWydruk, tmp_path, nrFaktury, "TrN_TrNID"))
            return wydruk.FileName;

        throw new Exception(wydruk.Error);
    }

    private string DrukujNoteOdsetk(WydrukNotaParam p, string idWydruk, string tmp_path)
	{
		// idWydruk must be numeric here, because Convert.ToInt32 throws FormatException for other
		// text; the invoice path passes it on as a string.
		var wydruk = this.program.GetCustomWydruk(Convert.ToInt32(idWydruk));
		
		if (wydruk == null) throw new Exception("Brak wydruku z ID " + idWydruk);

		var nota = this.program.GetNotaOdsetkowa(p.IdDokumentu) ?? throw new Exception("Brak noty z ID " + p.IdDokumentu);

		var instance = (ICustomReport)Activator.CreateInstance(wydruk.WydrukInstance);

		instance.Init(nota);

		var fileName = Path.Combine(tmp_path, "Nota odsetkowa " + ClearNr(nota.Numer) + ".pdf");
		instance.ExportToPdfFile(fileName);

		return fileName;
	}

    /// <summary>
    /// Replaces every character that is not a letter or digit with an underscore; for example, "FS
    /// 7/A" becomes "FS_7_A". A null name throws.
    /// </summary>
    private static string ClearNr(string nazwa)
    {
        var chars = nazwa;
        for (int i = 0; i < chars.Length; i++)
        {
            char c = chars[i];
            if (!char.IsLetterOrDigit(c))
                nazwa = nazwa.Replace(c.ToString(), "_");
        }

        return nazwa;
    }
}
