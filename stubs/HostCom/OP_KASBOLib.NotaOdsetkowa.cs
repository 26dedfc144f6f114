// Stand-in for the accounting host's COM automation API, library OP_KASBOLib: the interest note the
// cash/bank module issues to a contractor for payments made (or still due) after their due date, one
// row per late document. Objects keep what is set on them; Save keeps the note with its rows.
using System;
using System.Runtime.InteropServices;
using CDNHeal;

namespace OP_KASBOLib
{
    public partial interface INotaOdsetkowa
    {
        int ID { get; }
        string NumerPelny { get; set; }
        DateTime DataDok { get; set; }
        IKontrahent Podmiot { get; set; }
        CDNBase.ICollection Elementy { get; }
    }

    [ProgId("CDN.NotyOdsetkowe")]
    public partial class NotaOdsetkowa : HostObject, INotaOdsetkowa
    {
        public string NumerPelny { get; set; } = string.Empty;
        public DateTime DataDok { get; set; }
        public IKontrahent Podmiot { get; set; }
        public CDNBase.ICollection Elementy { get; } = new HostItems<NotaOdsetkowaElement>();
    }

    public partial interface INotaOdsetkowaElement
    {
        string NumerDokumentu { get; set; }
        decimal Kwota { get; set; }
        DateTime Termin { get; set; }
        /// <summary>The day the document was paid; null while it is unpaid.</summary>
        DateTime? DataZaplaty { get; set; }
        int DniZwloki { get; set; }
        decimal Odsetki { get; set; }
    }

    [ProgId("CDN.NotaOdsetkowaElement")]
    public partial class NotaOdsetkowaElement : HostObject, INotaOdsetkowaElement
    {
        public string NumerDokumentu { get; set; } = string.Empty;
        public decimal Kwota { get; set; }
        public DateTime Termin { get; set; }
        public DateTime? DataZaplaty { get; set; }
        public int DniZwloki { get; set; }
        public decimal Odsetki { get; set; }
    }
}
