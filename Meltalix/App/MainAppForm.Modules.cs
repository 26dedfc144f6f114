namespace Meltalix.App
{
    using Common.Scan.View.Modules;
    using Meltalix.Business;

    public partial class MainAppForm
    {
        partial void AddModules(ContextApp context)
        {
            // Modules are added in this order, each with its caption and the shared context.
            AddModule(new ScanPanelBase(), "Dokumenty skanowane", context);
            AddModule(new Common.Konektor.View.Modules.FakturyOnlineModule(), "Faktury online", context);
        }
    }
}
