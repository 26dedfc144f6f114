using DevExpress.XtraGrid.Views.Grid;
using Fk.InsertNexo.ApiItems;
using Meltalix.Data.Items;
using MeltalixOCR.DaneFaktury;
using System;

namespace Common.Scan.View.ViewControl.InsertNexo
{
    /// <summary>
    /// The details panel of the nexo posting control: the entry's register, VAT period, currency
    /// and VAT lines, shown simple or complex.
    /// </summary>
    public interface IInsertNexoSzczegolyControl
    {
        DateTime OkresVat { get; }
        decimal RazemBrutto { get; }
        bool WidokZlozony { get; }
        GridView GridView { get; }
        void LoadDataSources();
        void SetScanSource(Faktura faktura);
        void NewFaktura(Faktura faktura);
        void GetDataFromFK(RejestrVatInsertNexoItem rVat);
        void CommitData(RejestrVatInsertNexoItem rVat);
        bool ValidateData();
        void AddPozycjaVat();
        void DeletePozycjaVat();
        void SetReadOnly();
        void KontrahentChange(KontrahentItem kontrahent);
        void AfterInit();
        void ChangeDataDokumentu(DateTime data);
        void LoadWidokProsty();
        void LoadWidokZlozony();
    }
}
