using System;

namespace Common.Scan.View.Inputs
{
    /// <summary>
    /// Handles a button of an input's popup.
    /// </summary>
    public delegate void KntBtnClickHandler(object sender, EventArgs e);
}
