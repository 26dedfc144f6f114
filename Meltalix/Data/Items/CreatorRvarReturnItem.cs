/*
 * Holds an identifier together with the document number and book number returned for a created
 * record.
 */
using System;

namespace Meltalix.Data.Items
{
    public class CreatorRvarReturnItem
    {
        public String Id { set; get; } = string.Empty;

        public string NrDokumentu { set; get; } = string.Empty;

        public string NrKsiegowy { set; get; } = string.Empty;
    }
}
