// Stand-in for the accounting host's COM automation API: the base of every host object of the
// stand-in. Its ProgId names the host's table; a new object serves as that table's collection too,
// as the host's CreateObject(ProgId) does.
using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using CDNBase;

public abstract class HostObject : IAdoCollection
{
    public int ID { get; set; }

    internal AdoSession Session { get; set; }

    internal ILogin Login { get; set; }

    public string ProgId => GetType().GetCustomAttributes(typeof(ProgIdAttribute), true).Cast<ProgIdAttribute>().Single().Value;

    public int Count => HostStore.All(Login?.Firm, ProgId).Count();

    public object AddNew(object Original = null)
    {
        Session?.Untrack(this);
        var created = (HostObject)Activator.CreateInstance(GetType());
        created.Login = Login;
        created.Session = Session;
        Session?.Track(created);
        return created;
    }

    public void Delete(string Where)
    {
        Session?.Untrack(this);
        HostStore.Delete(Login?.Firm, ProgId, Where);
    }

    /// <summary>Deletes an object of the table from the store.</summary>
    public void Delete(object Item) => Delete("ID=" + ((HostObject)Item).ID);

    public IEnumerator GetEnumerator() => HostStore.All(Login?.Firm, ProgId).GetEnumerator();

    /// <summary>What the host does when the object is first saved (numbering, ...).</summary>
    internal virtual void OnFirstSave()
    {
    }
}
