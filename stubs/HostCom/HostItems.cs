// Stand-in for the accounting host's COM automation API: the collection of an object's parts (a
// register entry's VAT rows, a document's lines, ...). AddNew creates a part and keeps it; the parts
// are saved with their owner.
using System.Collections.Generic;
using System.Linq;
using CDNBase;

public class HostItems<T> : CDNHlmn.ItemCollection, IAdoCollection where T : HostObject, new()
{
    public override object AddNew(object Original = null)
    {
        var created = new T { ID = Count == 0 ? 1 : this.Cast<HostObject>().Max(o => o.ID) + 1 };
        Add(created);
        return created;
    }

    public void Delete(string Where)
    {
        var id = HostStore.IdOf(Where);
        RemoveAll(o => ((HostObject)o).ID == id);
    }
}
