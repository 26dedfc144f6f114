/*
 * Offers the same pair of events as the other OptimaExt classes: an info message, and a step
 * notification sent with an empty message. ImportWpisy switches to the wait cursor and walks every
 * row of the supplied table, reading each row's NIP through the column index mapped under "nip".
 * It raises one step event per row, so a progress handler can count rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Meltalix.Data;
using Meltalix.Data.Items;
using Meltalix.Data.Interfaces;

using Common.Core;
using Common.Konektor.Events;

using Common.Enums;

namespace Common.Konektor.OptimaExt 
{
    public class Importers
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

        
        

        public void ImportWpisy(IProgramFKClass optima, DataTable tabela, Dictionary<string, int> powiazania, TypPlikuKonektor typ, KategoriaKodOpisClass kategoria,bool is_zakupowy,string nazwa_rejestru,string forma_platnosci)
        {
            Cursor.Current = Cursors.WaitCursor;

            foreach (DataRow row in tabela.Rows)
            {
                // powiazania maps field names to column indexes. A mapping with no "nip" key
                // throws KeyNotFoundException on the first row.
                string nip = row[powiazania["nip"]].ToString();

                AddStepEvent();
            }

        }

    }
}
