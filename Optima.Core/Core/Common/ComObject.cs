/*
 * Maps COM wrapper types to a descriptor that pairs a ProgId string with a key name, so callers
 * can get the descriptor for a type they hold. The static constructor fills a fixed read-only
 * dictionary with descriptors kept as static fields of private nested classes. Most entries are
 * registered twice, under the I-prefixed type and its counterpart, and both point to one shared
 * instance. GetByType checks that built-in table first, then an optional extension table that
 * SetMappingExtension may install once, and throws NotSupportedException when neither has the
 * type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CDNDeklaracje;
using CDNHeal;
using CDNHlmn;
using CDNKPRR;
using CDNPlcfg;
using CDNPrac;
using CDNRVAT;
using CDNSrtb;
using CDNTwrb1;
using CDNWypb;
using OP_KALBLib;
using OP_KASBOLib;

namespace Optima.Core.Common;

/// <summary>
/// Immutable pair of ProgId and IdKey. The built-in instances exist only as the nested-class fields
/// below, while the public constructor lets extension tables supply their own.
/// </summary>
public class ComObject
{
    /// <summary>
    /// ProgId string handed to the COM layer, such as "CDN.Kontrahenci" for Kontrahent; it is not
    /// checked for null or format.
    /// </summary>
    public readonly string ProgId;

    /// <summary>
    /// Key name stored with the ProgId, such as "KNT_KNTID". It is null for SerwisKPR, SerwisRyc,
    /// PracSerwis, PoliczSkladniki and RenumeracjaRaportowKBCOM, so any reader of this field must
    /// handle null.
    /// </summary>
    public readonly string IdKey;

    /// <summary>
    /// Stays null until SetMappingExtension runs; it is not readonly because it is assigned after
    /// type initialization, at most once.
    /// </summary>
    private static ReadOnlyDictionary<Type, ComObject> _mappingExtended;

    /// <summary>
    /// Built-in type table, assigned once in the static constructor and never changed afterwards.
    /// </summary>
    private static readonly ReadOnlyDictionary<Type, ComObject> _mapping;

    /// <summary>
    /// Reading the nested classes' fields here triggers their own static initialization, so every
    /// descriptor exists before the table is stored and before any lookup can run.
    /// </summary>
    static ComObject()
    {
        // The indexer form of this initializer assigns rather than adds, so a repeated key would
        // silently keep the last value instead of throwing. Keys match by exact Type, and some
        // entries list only the I-prefixed type (ITowar, ICena, IDeklaracja2, IKalendarzObj), so
        // their counterparts are not found.
        _mapping = new ReadOnlyDictionary<Type, ComObject>(new Dictionary<Type, ComObject>
        {
            [typeof(IDokKodyJPKV7)] = CDN_Pliki_JPK.DokKodyKJPKV7,
            [typeof(DokKodyJPKV7)] = CDN_Pliki_JPK.DokKodyKJPKV7,

            [typeof(IDeklaracja2)] = CDN_Deklaracje.Deklaracja,
            [typeof(IKedu)] = CDN_Deklaracje.Kedu,
            [typeof(Kedu)] = CDN_Deklaracje.Kedu,

            [typeof(IVAT)] = CDN_RejestryVat.VAT,
            [typeof(VAT)] = CDN_RejestryVat.VAT,
            [typeof(IVATElement)] = CDN_RejestryVat.VATElement,
            [typeof(VATElement)] = CDN_RejestryVat.VATElement,
            [typeof(KatStawkaVAT)] = CDN_RejestryVat.KatStawkiVAT,
            [typeof(IKatStawkaVAT)] = CDN_RejestryVat.KatStawkiVAT,
            [typeof(IEwidencjaDodatkowa)] = CDN_RejestryVat.EwidencjaDodatkowa,
            [typeof(EwidencjaDodatkowa)] = CDN_RejestryVat.EwidencjaDodatkowa,
            [typeof(KwotaDodatkowa)] = CDN_RejestryVat.KwotyDodatkowe,
            [typeof(IKwotaDodatkowa)] = CDN_RejestryVat.KwotyDodatkowe,

            [typeof(IKontrahent)] = CDN_Kontrahenci.Kontrahent,
            [typeof(Kontrahent)] = CDN_Kontrahenci.Kontrahent,
            [typeof(IBank)] = CDN_Kontrahenci.Bank,
            [typeof(Bank)] = CDN_Kontrahenci.Bank,
            [typeof(IPracownik)] = CDN_Kontrahenci.Pracownik,
            [typeof(Pracownik)] = CDN_Kontrahenci.Pracownik,
            [typeof(IOperator)] = CDN_Kontrahenci.Operator,
            [typeof(Operator)] = CDN_Kontrahenci.Operator,
            [typeof(IUrzad)] = CDN_Kontrahenci.Urzad,
            [typeof(Urzad)] = CDN_Kontrahenci.Urzad,

            [typeof(ITowar)] = CDN_Towary.Towar,

            [typeof(IRenumeracjaRaportowKBCOM)] = CDN_RaportyKB.RenumeracjaRaportowKBCOM,
            [typeof(RenumeracjaRaportowKBCOM)] = CDN_RaportyKB.RenumeracjaRaportowKBCOM,
            [typeof(IRaportKB)] = CDN_RaportyKB.RaportKB,
            [typeof(RaportKB)] = CDN_RaportyKB.RaportKB,

            [typeof(ISerwisKPR)] = CDN_KPR.SerwisKPR,
            [typeof(SerwisKPR)] = CDN_KPR.SerwisKPR,
            [typeof(ISerwisRyc)] = CDN_KPR.SerwisRyc,
            [typeof(SerwisRyc)] = CDN_KPR.SerwisRyc,

            [typeof(IPracSerwis)] = CDN_PlCfg.PracSerwis,
            [typeof(PracSerwis)] = CDN_PlCfg.PracSerwis,

            [typeof(IDefinicjaDokumentu)] = CDN_DefinicjeDokumentow.DeficinicjaDokumentow,
            [typeof(DefinicjaDokumentu)] = CDN_DefinicjeDokumentow.DeficinicjaDokumentow,
            [typeof(IDokumentST)] = CDN_DokumentyST.DokumentST,
            [typeof(DokumentST)] = CDN_DokumentyST.DokumentST,
            [typeof(IDokumentHaMag)] = CDN_DokumentyHaMag.DokumentHaMag,
            [typeof(DokumentHaMag)] = CDN_DokumentyHaMag.DokumentHaMag,

            [typeof(IKategoria)] = CDN_Kategorie.Kategoria,
            [typeof(Kategoria)] = CDN_Kategorie.Kategoria,
            [typeof(IKalendarzObj)] = CDN_Kalendarze.Kalendarz,
            [typeof(ISrodekTrwaly)] = CDN_SrodkiTrwale.SrodekTrwaly,
            [typeof(SrodekTrwaly)] = CDN_SrodkiTrwale.SrodekTrwaly,
            [typeof(IStrefa)] = CDN_Strefy.Strefa,
            [typeof(Strefa)] = CDN_Strefy.Strefa,
            [typeof(IOpisDzienWolny)] = CDN_OpisyDzienWolny.OpisDzienWolny,
            [typeof(OpisDzienWolny)] = CDN_OpisyDzienWolny.OpisDzienWolny,
            [typeof(IListaPlac)] = CDN_LPL.ListaPlac,
            [typeof(ListaPlac)] = CDN_LPL.ListaPlac,
            [typeof(IWaluta)] = CDN_Waluty.Waluta,
            [typeof(Waluta)] = CDN_Waluty.Waluta,
            [typeof(IRachunek)] = CDN_Rachunki.Rachunek,
            [typeof(Rachunek)] = CDN_Rachunki.Rachunek,
            [typeof(IZdarzenieKB)] = CDN_ZdarzeniaKB.ZdarzenieKB,
            [typeof(ZdarzenieKB)] = CDN_ZdarzeniaKB.ZdarzenieKB,
            [typeof(ITypKursuWaluty)] = CDN_TypyKursowWalut.TypKursuWaluty,
            [typeof(TypKursuWaluty)] = CDN_TypyKursowWalut.TypKursuWaluty,
            [typeof(IKartaKr)] = CDN_KartyKr.KartaKr,
            [typeof(KartaKr)] = CDN_KartyKr.KartaKr,
            [typeof(IZaklad)] = CDN_Zaklady.Zaklad,
            [typeof(Zaklad)] = CDN_Zaklady.Zaklad,
            [typeof(IFormaPlatnosci)] = CDN_FormyPlatnosci.FormaPlatnosci,
            [typeof(FormaPlatnosci)] = CDN_FormyPlatnosci.FormaPlatnosci,
            [typeof(IPoliczSkladniki)] = CDN_PoliczSkladniki.PoliczSkladniki,
            [typeof(PoliczSkladniki)] = CDN_PoliczSkladniki.PoliczSkladniki,
            [typeof(ICena)] = CDN_TwrCeny.TwrCeny,
            [typeof(IElementHaMag)] = CDN_ElementHaMag.ElementHaMag,
            [typeof(ElementHaMag)] = CDN_ElementHaMag.ElementHaMag,
            [typeof(IDefAtrybut)] = CDN_DefAtrybuty.DefAtrybut,
            [typeof(DefAtrybut)] = CDN_DefAtrybuty.DefAtrybut,
            [typeof(IDokAtrybut)] = CDN_DokAtrybuty.DokAtrybut,
            [typeof(DokAtrybut)] = CDN_DokAtrybuty.DokAtrybut,
            [typeof(IZapisKB)] = CDN_ZapisyKB.ZapisKB,
            [typeof(ZapisKB)] = CDN_ZapisyKB.ZapisKB,
            [typeof(IZaliczka)] = CDN_Zaliczki.Zaliczki,
            [typeof(Zaliczka)] = CDN_Zaliczki.Zaliczki
        });
    }

    /// <summary>
    /// Accepts any values, including a null idKey, without validation.
    /// </summary>
    public ComObject(string progId, string idKey)
    {
        ProgId = progId;
        IdKey = idKey;
    }

    /// <summary>
    /// Generic form for compile-time types; GetByType&lt;IKontrahent&gt;() returns the same
    /// instance as GetByType(typeof(IKontrahent)).
    /// </summary>
    public static ComObject GetByType<T>()
    {
        return GetByType(typeof(T));
    }

    /// <summary>
    /// Exact-type lookup with no inheritance walk: a type derived from a listed class, or an
    /// unlisted interface it implements, falls through to the exception.
    /// </summary>
    public static ComObject GetByType(Type comType)
    {
        // The built-in table wins, so an extension entry for a type already listed here is never
        // returned.
        if (_mapping.TryGetValue(comType, out var obj))
        {
            return obj;
        }

        // When no extension was set, the null-conditional yields null and ?? turns it into false,
        // skipping this branch.
        if (_mappingExtended?.TryGetValue(comType, out var element) ?? false)
        {
            return element;
        }

        // Reached for any type absent from both tables.
        throw new NotSupportedException($"Type {comType} is not supported. Please update class comObject if you think if should be.");
    }

    /// <summary>
    /// Installs extra mappings that are consulted after the built-in table. ReadOnlyDictionary
    /// wraps rather than copies the passed dictionary, so later changes the caller makes to it stay
    /// visible to GetByType.
    /// </summary>
    public static void SetMappingExtension(IDictionary<Type, ComObject> extendedMapping)
    {
        if (_mappingExtended == null)
        {
            _mappingExtended = new ReadOnlyDictionary<Type, ComObject>(extendedMapping);
        }
        else
        {
            // A second call throws even with the same dictionary; once an extension is set, it
            // cannot be replaced or cleared.
            throw new InvalidOperationException("SetMappingExtension can only be called once.");
        }
    }

    /// <summary>
    /// Each private holder class below groups related descriptors. They are reached only through
    /// the type tables, never directly by callers.
    /// </summary>
    private static class CDN_Pliki_JPK
    {
        public static readonly ComObject DokKodyKJPKV7 = new("CDN.PlikiJPK", "JPK_JPKID");
    }

    private static class CDN_Deklaracje
    {
        public static readonly ComObject Deklaracja = new("CDNDeklaracje.Deklaracje", "DkN_DkNID");
        public new static readonly ComObject Kedu = new("CDNDeklaracje.KeduKolekcja", "DKK_DkkID");
    }

    private static class CDN_RejestryVat
    {
        public new static readonly ComObject VAT = new("CDN.RejestryVat", "VAN_VANID");
        public new static readonly ComObject VATElement = new("CDN.VATElement", "VaT_VaTID");
        public static readonly ComObject EwidencjaDodatkowa = new("CDN.EwidencjeDodatkowe", "EDN_EDNID");
        public new static readonly ComObject KatStawkiVAT = new("CDN.KatStawkiVAT", "KaV_KaVID");
        public static readonly ComObject KwotyDodatkowe = new("CDN.KwotyDodatkowe", "Kdd_KddID");
    }

    private static class CDN_Kontrahenci
    {
        public static readonly ComObject Kontrahent = new("CDN.Kontrahenci", "KNT_KNTID");
        public static readonly ComObject Bank = new("CDN.Banki", "BNa_BNaId");
        public static readonly ComObject Pracownik = new("CDN.Pracownicy", "Pra_PraID");
        public static readonly ComObject Operator = new("CDN.Operatorzy", "Ope_OpeId");
        public static readonly ComObject Urzad = new("CDN.Urzedy", "URZ_URZID");
    }

    private static class CDN_Towary
    {
        public static readonly ComObject Towar = new("CDN.Towary", "Twr_TwrId");
    }

    private static class CDN_RaportyKB
    {
        public static readonly ComObject RenumeracjaRaportowKBCOM = new("CDN.RenumeracjaRaportowKBCOM", null);
        public static readonly ComObject RaportKB = new("CDN.RaportyKB", "BRp_BRpID");
    }

    private static class CDN_KPR
    {
        /// <summary>
        /// Both services here have a null IdKey, so only their ProgId carries information.
        /// </summary>
        public static readonly ComObject SerwisKPR = new("CDN.SerwisKPR", null);
        public static readonly ComObject SerwisRyc = new("CDN.SerwisRyc", null);
    }

    private static class CDN_PlCfg
    {
        public static readonly ComObject PracSerwis = new("CDNPlCfg.PracSerwis", null);
    }

    private static class CDN_DefinicjeDokumentow
    {
        public static readonly ComObject DeficinicjaDokumentow = new("CDN.DefinicjeDokumentow", "DdF_DdFId");
    }

    private static class CDN_DokumentyST
    {
        public static readonly ComObject DokumentST = new("CDN.DokumentyST", "SrH_SrHID");
    }

    private static class CDN_DokumentyHaMag
    {
        public static readonly ComObject DokumentHaMag = new("CDN.DokumentyHaMag", "Trn_TrnID");
    }

    private static class CDN_Kategorie
    {
        public static readonly ComObject Kategoria = new("CDN.Kategorie", "KAT_KATID");
    }

    private static class CDN_Kalendarze
    {
        public static readonly ComObject Kalendarz = new("CDN.Kalendarze", "Kal_KalId");
    }

    private static class CDN_SrodkiTrwale
    {
        public static readonly ComObject SrodekTrwaly = new("CDN.SrodkiTrwale", "SrT_SrTID");
    }

    private static class CDN_Strefy
    {
        public static readonly ComObject Strefa = new("CDN.Strefy", "Dst_Standardowy");
    }

    private static class CDN_OpisyDzienWolny
    {
        public static readonly ComObject OpisDzienWolny = new("CDN.OpisyDzienWolny", "ODW_Standardowy");
    }

    private static class CDN_LPL
    {
        public static readonly ComObject ListaPlac = new("CDNWyplaty.ListyPlac", "LPL_LplId");
    }

    private static class CDN_Waluty
    {
        public static readonly ComObject Waluta = new("CDN.Waluty", "WNa_WNaID");
    }

    private static class CDN_Rachunki
    {
        public static readonly ComObject Rachunek = new("CDN.Rachunki", "BRa_BRaID");
    }

    private static class CDN_ZdarzeniaKB
    {
        public static readonly ComObject ZdarzenieKB = new("CDN.ZdarzeniaKB", "BZd_BZdID");
    }

    private static class CDN_TypyKursowWalut
    {
        public static readonly ComObject TypKursuWaluty = new("CDN.TypyKursowWalut", "WKu_WKuID");
    }

    private static class CDN_KartyKr
    {
        public static readonly ComObject KartaKr = new("CDN.KartyKr", "KKr_KKrID");
    }

    private static class CDN_Zaklady
    {
        public static readonly ComObject Zaklad = new("CDN.Zaklady", "Zak_ZakID");
    }

    private static class CDN_FormyPlatnosci
    {
        public static readonly ComObject FormaPlatnosci = new("CDN.FormyPlatnosci", "FPl_FPlId");
    }

    private static class CDN_PoliczSkladniki
    {
        public static readonly ComObject PoliczSkladniki = new("CDNWyplaty.PoliczSkladniki", null);
    }

    private static class CDN_TwrCeny
    {
        public static readonly ComObject TwrCeny = new("CDN.TwrCeny", "TwC_TwCID");
    }

    private static class CDN_ElementHaMag
    {
        public static readonly ComObject ElementHaMag = new("CDN.ElementHaMag", "Tre_TreID");
    }

    private static class CDN_DefAtrybuty
    {
        public static readonly ComObject DefAtrybut = new("CDN.DefAtrybuty", "DeA_DeAID");
    }

    private static class CDN_DokAtrybuty
    {
        public static readonly ComObject DokAtrybut = new("CDN.DokAtrybuty", "DAt_DAtId");
    }

    private static class CDN_ZapisyKB
    {
        public static readonly ComObject ZapisKB = new("CDN.ZapisyKB", "BZp_BZpID");
    }

    private static class CDN_Zaliczki
    {
        public static readonly ComObject Zaliczki = new("CDN.Zaliczki", "Zal_ZalID");
    }
}
