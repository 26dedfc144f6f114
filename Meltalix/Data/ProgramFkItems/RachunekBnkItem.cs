/*
 * Bank account entry whose number is normalised each time it is read.
 */
using Meltalix.Data.Items;
using System;

namespace Meltalix.Data.ProgramFkItems
{
    public class RachunekBnkItem
    {
        public int Id { set; get; }

        public String NrRachunku
        {
            // Stored as given, but spaces and hyphens are stripped on every read, so "12 34-56"
            // comes back as "123456".
            get { return nrRachunku.Replace(" ", "").Replace("-", ""); }
            set { nrRachunku = value; }
        }

        private String nrRachunku = string.Empty;

        public string NazwaBanku { set; get; } = string.Empty;
    }
}
