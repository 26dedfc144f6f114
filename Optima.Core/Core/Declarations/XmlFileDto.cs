namespace Optima.Core.Declarations
{
    /// <summary>
    /// A generated XML file of a declaration; the present code only passes it on.
    /// </summary>
    public class XmlFileDto
    {
    }
}
