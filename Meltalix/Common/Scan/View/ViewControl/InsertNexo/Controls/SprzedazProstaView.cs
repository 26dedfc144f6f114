using Meltalix.Business;

namespace Common.Scan.View.ViewControl.InsertNexo.Controls
{
    /// <summary>
    /// The simple details of a nexo sales entry: those of a purchase, on the sales registers.
    /// </summary>
    public class SprzedazProstaView : ZakupProstyView
    {
        public SprzedazProstaView(ContextApp context, FkViewParams fkViewParams, bool widokZlozony, BaseInsertNexoControl parent)
            : base(context, fkViewParams, widokZlozony, parent)
        {
        }
    }
}
