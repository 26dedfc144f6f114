/*
 * Defines list views by overriding the same four members of ListDefinitionBase in each class: the
 * key column, the FROM clause with its joins, a mandatory WHERE filter and the ProcedureId. The
 * four TraNag-based classes share the key TrN_TrNID and alias TraNag as A, Kategorie as B and
 * Magazyny as C. They differ in the document type number in their filter and in their extra joins.
 * Every top-level join in these FROM clauses is LEFT OUTER, so a main-table row is kept even when
 * the joined row is absent.
 */
using Optima.Base.ListDefinitions;

namespace Optima.Common.ListDefinitions.Handel
{
	public class RWSListDefinition : ListDefinitionBase
	{
		public override string GetKeyField()
		{
			return "TrN_TrNID";
		}

		public override string GetFrom()
		{
			return
				"CDN.TraNag A " +
				" LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.TrN_KatID " +
				" LEFT OUTER JOIN CDN.Magazyny C ON C.Mag_MagId = A.TrN_MagZrdId ";
		}

		public override string GetMandatoryFilter()
		{
			// Keeps only TraNag rows of document type 318; the sibling classes use 345, 314 and
			// 309 in the same place.
			return "TrN_TypDokumentu = 318";
		}

		protected override ProcedureId GetProcedureIdCore()
		{
			return ProcedureId.RWSLista;
		}
	}
	
	public class TFListDefinition : ListDefinitionBase
	{
		public override string GetKeyField()
		{
			return "TrN_TrNID";
		}

		public override string GetFrom()
		{
			// PodmiotyView is matched on both the id and the subject type column, so a header
			// links only to the subject of its own type.
			return
				"CDN.TraNag A " +
				" LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.TrN_KatID " +
				" LEFT OUTER JOIN CDN.Magazyny C ON C.Mag_MagId = A.TrN_MagZrdId " +
				" LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp ";
		}

		public override string GetMandatoryFilter()
		{
			return "TrN_TypDokumentu = 345";
		}

		protected override ProcedureId GetProcedureIdCore()
		{
			return ProcedureId.TFLista;
		}
	}

	public class WKAListDefinition : ListDefinitionBase
	{
		public override string GetKeyField()
		{
			return "TrN_TrNID";
		}

		public override string GetFrom()
		{
			// D brings in TraNagRelacje rows whose TrR_FaTyp is 314, the same number as this
			// class's filter; a header with several such rows appears once per row.
			return
				"CDN.TraNag A " +
				" LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.TrN_KatID " +
				" LEFT OUTER JOIN CDN.Magazyny C ON C.Mag_MagId = A.TrN_MagZrdId " +
				" LEFT OUTER JOIN CDN.TraNagRelacje D ON D.TrR_TrnId = A.TrN_TrNId AND D.TrR_FaTyp = 314 " +
				" LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp ";
		}

		public override string GetMandatoryFilter()
		{
			return "TrN_TypDokumentu = 314";
		}

		protected override ProcedureId GetProcedureIdCore()
		{
			return ProcedureId.WKALista;
		}
	}

	    /// <summary>
	    /// Reads from CDN.Towary, so the key field names a Towary column, and no mandatory filter
	    /// applies, so this view differs from the others in this file.
	    /// </summary>
	    public class ZasListDefinition : ListDefinitionBase
    {
        public override string GetKeyField()
        {
            return "Twr_TwrId";
        }

        public override string GetFrom()
        {
            // B keeps, per product, the TwrIlosci row with a null TwI_MagId and the latest
            // TwI_Data not after getdate(): the grouped subquery finds that date, and the join
            // back fetches that row's quantities. K is Towary joined to itself to expose the code
            // of the product in Twr_ESklepFantomID as Twr_FantomKod. C takes only the price row
            // whose number equals Twr_TwCNumer, and M takes only units with TwJZ_eSklepID 0.
            return
                "CDN.Towary " +
                "A LEFT OUTER JOIN ( " +
                    "select il.twi_twrid, il.TwI_Data, il.TwI_Ilosc, il.TwI_Rezerwacje " +
                    ",il.TwI_RezerwacjeZlecenia , il.TwI_Zamowienia , il.TwI_Braki" +
                    ",il.TwI_Wartosc , il.TwI_MagId from  cdn.twrilosci il  inner  " +
                        "join (SELECT TwI_TwrId, max(TwI_Data) as [data] From CDN.TwrIlosci " +
                        "Where   " +
                        "TwI_MagId Is Null " +
                        "And TwI_Data <= getdate() group by TwI_TwrId) " +
                    "as il_data on il.TwI_TwrId = il_data.TwI_TwrId " +
                    "and il.twi_data = il_data.data And IL.TwI_MagId is null) " +
                " B " +
                "on Twr_TwrId = b.TwI_TwrId " +
                "LEFT OUTER JOIN CDN.TwrCeny C ON C.TwC_TwrID = A.Twr_TwrId " +
                "AND Twr_TwCNumer = TwC_TwCNumer " +
                "LEFT OUTER JOIN CDN.TwrCenyZakView D ON D.TwCZV_TwrID = C.TwC_TwrID " +
                "LEFT OUTER JOIN CDN.Kontrahenci E ON E.Knt_KntId = A.Twr_KntId " +
                "LEFT OUTER JOIN CDN.Kategorie F ON F.Kat_KatID = A.Twr_KatId  " +
                "LEFT OUTER JOIN CDN.Kategorie G ON G.Kat_KatID = A.Twr_KatZakId " +
                "LEFT OUTER JOIN CDN.Producenci H ON H.Prd_PrdId = A.Twr_PrdId " +
                "LEFT OUTER JOIN CDN.Marki I ON I.Mrk_MrkId = A.Twr_MrkId  " +

                "LEFT OUTER JOIN CDN.KodyCn L ON L.KCN_KCNId = A.Twr_KCNId " +
				
                "LEFT OUTER JOIN CDN.KodyJPKV7 N ON A.Twr_KV7ID = N.KV7_KV7ID " +

                "LEFT OUTER JOIN (select Twr_TwrId AS TwrID,Twr_Kod as Twr_FantomKod " +
					"from CDN.Towary)K on  K.TwrId = A.Twr_ESklepFantomID " +

                "LEFT OUTER JOIN CDN.TwrJMZ M on A.Twr_IloscMinJM = M.TwJZ_JM and A.Twr_Twrid = M.TwJZ_Twrid and M.TwJZ_eSklepID = 0 ";
        }

        public override string GetMandatoryFilter()
        {
            return string.Empty; 
        }

        protected override ProcedureId GetProcedureIdCore()
        {
            return ProcedureId.ZasLista;
        }
    }

    public class ZDListDefinition : ListDefinitionBase
    {
        public override string GetKeyField()
        {
            return "TrN_TrNID";
        }

        public override string GetFrom()
        {
            // PodmiotyView is joined three times, as Pod, Odb and Oddzial, each on its own id and
            // type column pair of the header, so the three subjects' columns stay apart.
            return
                "CDN.TraNag A " +
                " LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.TrN_KatID " +
                " LEFT OUTER JOIN CDN.Magazyny C ON C.Mag_MagId = A.TrN_MagZrdId " +
                " LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp " +
                " LEFT OUTER JOIN CDN.PodmiotyView Odb ON Odb.Pod_PodId = A.TrN_OdbId AND A.Trn_OdbiorcaTyp = Odb.Pod_PodmiotTyp " +
                " LEFT OUTER JOIN CDN.PodmiotyView Oddzial ON Oddzial.Pod_PodId = A.TrN_OdbDocId AND A.Trn_OdbiorcaDocTyp = Oddzial.Pod_PodmiotTyp ";
        }

        public override string GetMandatoryFilter()
        {
            return "TrN_TypDokumentu = 309";
        }

        protected override ProcedureId GetProcedureIdCore()
        {
            return ProcedureId.ZDLista;
        }
    }
}
