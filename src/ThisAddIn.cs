/*
 * Hands the host a single ribbon, a new BibliographyRibbon on each call.
 */
using Microsoft.Office.Tools.Ribbon;

namespace WordBibliographyAddin
{
    public partial class ThisAddIn
    {
        protected override RibbonBase[] CreateRibbonObjects()
        {
            return new RibbonBase[] { new BibliographyRibbon() };
        }
    }
}
