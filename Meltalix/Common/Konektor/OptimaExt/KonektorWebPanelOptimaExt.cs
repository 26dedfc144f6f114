/*
 * Carries the same info and step events as the other OptimaExt classes. The static GetWartosciFvat
 * returns a new dictionary keyed netto, vat and brutto.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Meltalix.Data.Interfaces;

using Common.Core;
using Common.Konektor.Events;

namespace Common.Konektor.OptimaExt
{
    public class KonektorWebPanelOptimaExt
    {
        #region Events...
        public event InfoEventHandler InfoEvent;
        public event InfoEventHandler ProgresStepEvent;

        private void AddEvent(string msg)
        {
            InfoEvent?.Invoke(this, new InfoEvent(msg));
        }
        private void AddStepEvent()
        {
            ProgresStepEvent?.Invoke(this, new InfoEvent(""));
        }
        #endregion


        public static Dictionary<string, decimal> GetWartosciFvat(IProgramFKClass optima,int? id_dok)
        {
            // All three values start at zero, and the method returns them unchanged, whatever the
            // program or document id.
            var ret = new Dictionary<string, decimal> {{"netto",0}, {"vat",0}, {"brutto",0}};

            return ret;
        }


    }
}
