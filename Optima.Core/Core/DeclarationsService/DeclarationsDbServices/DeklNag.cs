/*
 * Maps the CDN.DeklNag declaration header with its collection of DeklElem rows. As an IStampable
 * it carries an OptimaStamp and exposes type, subtype, id, name and description values derived
 * from its own columns.
 */
using Optima.Core.Common.OptimaDbContext;
using Optima.Core.Common.OptimaStampObject;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Optima.Core.DeclarationsService.DeclarationsDbServices
{
    [Prefix("DkN_")]
    [Table("DeklNag", Schema = "CDN")]
    public class DeklNag : IStampable
    {
        [Key]
        public int DkN_DkNID { get; set; }

        public int DkN_PraID { get; set; }

        public short DkN_TypDeklar { get; set; }

        public int DkN_RokMiesiac { get; set; }

        public byte DkN_Wersja { get; set; }

        public int DkN_Numer { get; set; }

        public byte DkN_Zablokowana { get; set; }

        public virtual ICollection<DeklElem> DeklElems { get; set; }

        public OptimaStamp Stamp { get; set; }

        /// <summary>
        /// Entity Framework can use this private constructor when loading; both constructors start
        /// with an empty row list, so DeklElems is not null on a new header.
        /// </summary>
        private DeklNag() =>
            this.DeklElems = new List<DeklElem>();

        public DeklNag(OptimaStamp stamp)
        {
            this.DeklElems = new List<DeklElem>();
            this.Stamp = stamp;
            // The stamp is linked back to this header through Parent.
            this.Stamp.Parent = this;
        }

        /// <summary>
        /// The declaration type is offset by 30000, so DkN_TypDeklar 5 gives ObjectType 30005, and
        /// the version serves as the subtype.
        /// </summary>
        public int ObjectType => 30000 + this.DkN_TypDeklar;

        public int ObjectSubType => this.DkN_Wersja;

        public int ObjectId => this.DkN_DkNID;

        public string ObjectName => "Deklaracja";

        public string Description => $"Deklaracja {this.DkN_TypDeklar} {this.DkN_RokMiesiac} w wersji {this.DkN_Wersja}";
    }
}
