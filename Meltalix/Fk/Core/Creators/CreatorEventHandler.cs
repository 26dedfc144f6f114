namespace Fk.Core.Creators
{
    /// <summary>
    /// End of a creation started by CreateAsync: the creator and whether it created the object.
    /// </summary>
    public delegate void CreatorEventHandler(object sender, bool created);
}
