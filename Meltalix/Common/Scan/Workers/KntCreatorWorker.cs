using Common.FK.Core;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;

namespace Common.Scan.Workers
{
    /// <summary>
    /// Creates an invoice's contractor in the accounting program (its NIP, or the code the invoice
    /// names, as the code).
    /// </summary>
    public class KntCreatorWorker
    {
        public IKontrahentItem Kontrahent { get; private set; }

        public void Create(MeltalixOCR.DaneFaktury.Kontrahent knt, IProgramFKClass program, IContextApp context)
        {
            var nip = (knt.NIP ?? string.Empty).Replace("-", "").Replace(" ", "");
            var item = new KontrahentItem { NIP = nip, Nazwa = knt.Nazwa, Akronim = string.IsNullOrEmpty(knt.Kod) ? nip : knt.Kod };
            var creator = program.GetPodmiotCreator(context);
            if (!creator.Create(item))
                throw new Exception(creator.Error);
            // The program's own record of the new contractor, with its id there, where it gives one.
            Kontrahent = creator.ReturnObject as IKontrahentItem ?? item;
        }
    }
}
