using System.Drawing;

namespace Common.Scan.View.Properties
{
    /// <summary>
    /// The images of the scanned-documents screens; their files are not in the repository, so each
    /// is a blank 16x16 image.
    /// </summary>
    public static class Resources
    {
        public static Bitmap pozycje_szczegółowe => new Bitmap(16, 16);
        public static Bitmap CRM_TeczkiKlientow_usuń_kontrahenta => new Bitmap(16, 16);
        public static Bitmap podst_dane_faktury_1 => new Bitmap(16, 16);
        public static Bitmap PLATFORMA_Synchronizuj_Listę_Klientów => new Bitmap(16, 16);
        public static Bitmap dodaj_nową_pozycję_ => new Bitmap(16, 16);
        public static Bitmap usuń_wybrane_pozycje_ => new Bitmap(16, 16);
        public static Bitmap _16x16_pobieranie_wyciągów => new Bitmap(16, 16);
    }
}
