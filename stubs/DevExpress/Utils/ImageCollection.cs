// Stand-in for the DevExpress WinForms suite: DevExpress.Utils.ImageCollection, a component holding a list of images.
namespace DevExpress.Utils
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;

    public class ImageCollection : Component, ISupportInitialize
    {
        public List<Image> Images { get; } = new List<Image>();
        public void BeginInit() { }
        public void EndInit() { }
    }
}
