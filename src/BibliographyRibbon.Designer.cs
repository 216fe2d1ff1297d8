namespace WordBibliographyAddin
{
    partial class BibliographyRibbon
    {
        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabReferences;

        private void InitializeComponent()
        {
            this.tabReferences = this.Factory.CreateRibbonTab();
            this.grpStyles = this.Factory.CreateRibbonGroup();
            this.btnAddStyle = this.Factory.CreateRibbonButton();
            this.btnEditStyle = this.Factory.CreateRibbonButton();
            this.grpSources = this.Factory.CreateRibbonGroup();
            this.btnImportSources = this.Factory.CreateRibbonButton();
            this.btnExportSources = this.Factory.CreateRibbonButton();
            // 
            // tabReferences
            // 
            this.tabReferences.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tabReferences.ControlId.OfficeId = "TabReferences";
            this.tabReferences.Groups.Add(this.grpStyles);
            this.tabReferences.Groups.Add(this.grpSources);
            this.tabReferences.Label = "TabReferences";
            this.tabReferences.Name = "tabReferences";
            // 
            // grpStyles
            // 
            this.grpStyles.Items.Add(this.btnAddStyle);
            this.grpStyles.Items.Add(this.btnEditStyle);
            this.grpStyles.Label = "Styles";
            this.grpStyles.Name = "grpStyles";
            // 
            // btnAddStyle
            // 
            this.btnAddStyle.Description = "Copy an XSL bibliography style into Word\'s styles folder.";
            this.btnAddStyle.Label = "Add Style";
            this.btnAddStyle.Name = "btnAddStyle";
            this.btnAddStyle.ScreenTip = "Add Style";
            this.btnAddStyle.SuperTip = "Copy an XSL bibliography style into Word\'s styles folder.";
            this.btnAddStyle.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAddStyle_Click);
            // 
            // btnEditStyle
            // 
            this.btnEditStyle.Description = "Open a bibliography style from Word\'s styles folder in an editor.";
            this.btnEditStyle.Label = "Edit Style";
            this.btnEditStyle.Name = "btnEditStyle";
            this.btnEditStyle.ScreenTip = "Edit Style";
            this.btnEditStyle.SuperTip = "Open a bibliography style from Word\'s styles folder in an editor.";
            this.btnEditStyle.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnEditStyle_Click);
            // 
            // grpSources
            // 
            this.grpSources.Items.Add(this.btnImportSources);
            this.grpSources.Items.Add(this.btnExportSources);
            this.grpSources.Label = "Sources";
            this.grpSources.Name = "grpSources";
            // 
            // btnImportSources
            // 
            this.btnImportSources.Description = "Add each entry of a BibTeX file to the bibliography sources.";
            this.btnImportSources.Label = "Import Sources";
            this.btnImportSources.Name = "btnImportSources";
            this.btnImportSources.ScreenTip = "Import Sources";
            this.btnImportSources.SuperTip = "Add each entry of a BibTeX file to the bibliography sources.";
            this.btnImportSources.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnImportSource_Click);
            // 
            // btnExportSources
            // 
            this.btnExportSources.Description = "Write the bibliography sources to a BibTeX file.";
            this.btnExportSources.Label = "Export Sources";
            this.btnExportSources.Name = "btnExportSources";
            this.btnExportSources.ScreenTip = "Export Sources";
            this.btnExportSources.SuperTip = "Write the bibliography sources to a BibTeX file.";
            this.btnExportSources.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnExportSources_Click);
            // 
            // BibliographyRibbon
            // 
            this.Name = "BibliographyRibbon";
            this.RibbonType = "Microsoft.Word.Document";
            this.Tabs.Add(this.tabReferences);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.BibliographyRibbon_Load);
        }
    }
}
