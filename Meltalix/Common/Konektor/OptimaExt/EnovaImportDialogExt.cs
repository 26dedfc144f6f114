/*
 * Exposes two events: InfoEvent carries a text message, and ProgresStepEvent carries an empty
 * message that marks one step. Private helpers raise them only when a handler is attached.
 * ImportDoEnova walks the given Dane list and, for each record's NIP, calls KontrahentExistByNip
 * on the supplied program.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Meltalix.Data;
using Meltalix.Data.Items;
using Meltalix.Data.Interfaces;

using Common.Konektor.Classes;
using Common.Enums;
using Common.Konektor.Events;

namespace Common.Konektor.OptimaExt
{
    public class EnovaImportDialogExt
    {
        #region Events...
        public event InfoEventHandler InfoEvent;
        public event InfoEventHandler ProgresStepEvent;

        private void AddEvent(string msg) {
            InfoEvent?.Invoke(this, new InfoEvent(msg));
        }
        private void AddStepEvent()
        {
            ProgresStepEvent?.Invoke(this, new InfoEvent(""));
        }
        #endregion


        /// <summary>
        /// An empty list makes no calls to the program.
        /// </summary>
        public void ImportDoEnova(List<Dane> dane, IProgramFKClass optima, KategoriaKodOpisClass kategoria, bool zakupCheck, string rejZakupowyEdit, string rejSprzedazowyEdit, string formyPlatnosciEdit)
        {

            foreach (Dane d in dane)
            {
                optima.KontrahentExistByNip(d.NIP);

            }
        }



    }
}
