using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.Filter
{
    internal class FilterPanel : System.Windows.Forms.UserControl
    {
        private Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterList filterList;
        private GridColumnCollection selectableColumns;
        private Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType locked;
        private bool isFilterActive;
        
        private System.Drawing.Color colorBackActiveFilter = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.FilteringMenuItemBackground;
        private System.Drawing.Color colorBackActiveFilter2 = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.FilteringMenuItemBackground;
        private System.Drawing.Color colorBackNormal = System.Drawing.Color.White;

        private bool displayOneCriteriaPerRow = true;
        private int criteriaPerRow = 1;
        private String comboItemGuidNewFilter, comboItemGuidFilterOptions, comboItemGuidSeparator;
        private bool selectedFilterChanged = false;

         /// <summary>
         /// Maximum length of context menu item text. Displays ellipsis when text is longer than this constant.
         /// </summary>
       private static int MaxContextMenuTextLength = 40;

        public FilterPanel()
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(FilterPanel));
            InitializeComponent();
            InitFilterPanel();
            ApplyStyleColors();
            comboItemGuidNewFilter = Guid.NewGuid().ToString("N");
            comboItemGuidFilterOptions = Guid.NewGuid().ToString("N");
            comboItemGuidSeparator = Guid.Empty.ToString("N");
            toolTip.SetToolTip(btnAddCriteria, btnAddCriteria.Text);
            toolTip.SetToolTip(btnApplyFilter, btnApplyFilter.Text);
            toolTip.SetToolTip(btnSaveFilter, btnSaveFilter.Text);
            toolTip.SetToolTip(btnClearCriterias, btnClearCriterias.Text);
        }

        void ApplyStyleColors()
        {
            lblButtonsPanelUpperLine.Appearance.BorderColor = lblDividerLine.Appearance.BorderColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.BorderColor;
            panButtons.Appearance.BackColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.PanelBackground2;
        }

        private void InitFilterPanel()
        {
            this.BackColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.PanelBackground;
        }

        public void Initialize()
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(Initialize));

            if (DesignMode)
            {
                return;
            }

            cbLogicalOperator.Items.Clear();
            var item = cbLogicalOperator.Items.Add(FilterLogicalOperatorEnum.AND, Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.FILTER_LOGICAL_OPERATOR_AND);
            cbLogicalOperator.Items.Add(FilterLogicalOperatorEnum.OR, Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.FILTER_LOGICAL_OPERATOR_OR);
            cbLogicalOperator.SelectedItem = item;

            // The 3 following statements have been moved here to avoid exception on Designer loading.
            cbFilter.NullText = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.FILTER_NEW_FILTER;
            cbFilter.NullTextAppearance.FontData.Italic = Infragistics.Win.DefaultableBoolean.True;
            pbLock.Image = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResources.Locked;

            btnAddCriteria.Appearance.Image = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResources.FilterAddCriteriaButton;
            btnSaveFilter.Appearance.Image = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResources.FilterSaveButton;
            btnClearCriterias.Appearance.Image = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResources.FilterClearButton;
            // Check if there are no criterias set
            if (this.panFilterCriteria.Controls.Count == 0)
            {
                btnApplyFilter.Appearance.Image = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResources.mnu_view_filtered_view_s;
            }
            else
            {
                btnApplyFilter.Appearance.Image = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResources.mnu_view_filtered_view_on_s;
            }
            new System.Collections.Generic.List<Infragistics.Win.Misc.UltraButton>() { this.btnAddCriteria, this.btnSaveFilter, this.btnClearCriterias, this.btnApplyFilter }.ForEach(b => Zentevik.GALNENIA.SpeechExec.UICommon.Forms.TemplateForms.TemplateFormWrapper.I.InitLinkButtonAppearance2019(b));
        }

        [Browsable(true)]
        [DefaultValue(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool DisplayOneCriteriaPerRow
        {
            get
            {
                return displayOneCriteriaPerRow;
            }
            set
            {
                displayOneCriteriaPerRow = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridColumnCollection SelectableColumns
        {
            get
            {
                return selectableColumns;
            }
            set
            {
                selectableColumns = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridFilter SelectedFilter
        {
            get
            {
                GridFilter filter = null;
                if (this.cbFilter.SelectedItem != null)
                {
                    filter = this.filterList.GetFilterByGuid(this.cbFilter.SelectedItem.DataValue as string);
                }

                return filter;
            }

            set
            {
                selectedFilterChanged = false;
                if (value != null)
                {
                    ResetSelectedFilterNameToOriginal();

                    this.cbFilter.Value = value.Guid;
                    this.cbLogicalOperator.Value = value.LogicalOperator;
                    UpdateFilterCriteriasInUI(value.FilterItems);
                    if (this.locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None)
                    {
                        UpdateLockIndicators();
                    }

                    UpdateApplyButtonText();
                }
                else
                {
                    ClearSelectedFilter();
                }
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridFilter DisplayedFilter
        {
            get
            {
                if (this.filterList == null)
                {
                    return null;
                }

                GridFilter filter = null;
                if (this.cbFilter.SelectedItem != null)
                {
                    filter = this.filterList.GetFilterByGuid(this.cbFilter.SelectedItem.DataValue as string);
                }
                else
                {
                    filter = GridFilterManager.createGridFilter((FilterLogicalOperatorEnum)(int)this.cbLogicalOperator.Value, null, this.cbFilter.NullText,
                                                                    this.cbFilter.NullText == UICommon.Resources.UICommonStrings.FILTER_QUICK_FILTER ?
                                                                        System.Guid.NewGuid().ToString() : comboItemGuidNewFilter);
                }

                System.Collections.Generic.List<Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilterItem> filterConditions = new System.Collections.Generic.List<Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilterItem>();
                foreach (FilterCriteriaControl condition in this.panFilterCriteria.Controls)
                {
                    try
                    {
                        filterConditions.Add(condition.FilterItem);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogErrorC(ex, "DisplayedFilter");
                    }
                }

                filter.FilterItems = filterConditions.ToArray();
                return filter;
            }

            set
            {
                if (this.filterList == null || value == null)
                {
                    return;
                }

                if (value != null)
                {
                    if (this.filterList.GetFilterByGuid(value.Guid) != null)
                    {
                        cbFilter.Value = value.Guid;
                        cbFilter.Tag = value.Guid;
                    }
                    else
                    {
                        cbFilter.SelectedItem = null;
                        cbFilter.Tag = null;
                    }

                    this.UpdateFilterNameCombo(value.Name == UICommon.Resources.UICommonStrings.FILTER_QUICK_FILTER);
                    this.cbLogicalOperator.Value = value.LogicalOperator;
                    this.UpdateFilterCriteriasInUI(value.FilterItems);
                    if (this.locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None)
                    {
                        this.UpdateLockIndicators();
                    }
                }
                else
                {
                    this.ClearSelectedFilter();
                }
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterList FilterList
        {
            get
            {
                return this.filterList;
            }

            set
            {
                this.filterList = value;

                this.cbFilter.DisplayMember = "Name";
                this.cbFilter.ValueMember = "Guid";

                this.BindFiltersToCombo(filterList.Filters);
                btnAddCriteria.Select();

                this.UpdateApplyButtonText();
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType Locked
        {
            get { return this.locked; }
            set
            {
                this.btnSaveFilter.Enabled = btnClearCriterias.Enabled =
                    value == Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None;
                this.btnAddCriteria.Enabled =
                    value != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.All;

                this.cbFilter.ReadOnly =
                    value == Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.Full;

                //if user does not have full lock rights
                if (value != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None
                    //if previously user had full lock rights
                    && locked == Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None)
                {

                    ctxMenuFilters.Height = ctxMenuFilters.Height - ctxMenuFilters.Items[0].Height - ctxMenuFilters.Items[1].Height;
                    ctxMenuFilters.Items[0].Visible = false;
                    ctxMenuFilters.Items[1].Visible = false;

                }
                //if user has full lock rights
                if (value == Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None
                    //if previously user did not have full lock rights
                    && locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None)
                {
                    ctxMenuFilters.Items[0].Visible = true;
                    ctxMenuFilters.Items[1].Visible = true;
                    ctxMenuFilters.Height = ctxMenuFilters.Height + ctxMenuFilters.Items[0].Height + ctxMenuFilters.Items[1].Height;

                }

                if (filterList.DefaultFilterGuid != filterList.QuickFilter.Guid)
                {
                    this.cbLogicalOperator.ReadOnly =
                        value != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None;
                    foreach (FilterCriteriaControl criteria in this.panFilterCriteria.Controls)
                    {
                        criteria.Locked =
                            value != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None;
                    }
                }

                //if user has no lock rights (logged as user)
                if (value == Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.Full)
                {
                    this.btnApplyFilter.Appearance.Image = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResources.mnu_view_filtered_view_on_s;
                    this.btnApplyFilter.Text = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.FilterApplyQuickFilter;
                    toolTip.SetToolTip(btnApplyFilter, btnApplyFilter.Text);
                }

                this.locked = value;
                this.UpdateLockIndicators();
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool IsFilterActive
        {
            set
            {
                isFilterActive = value;

                if (isFilterActive && colorBackActiveFilter != System.Drawing.Color.Empty)
                {
                    if (colorBackActiveFilter2 != System.Drawing.Color.Empty)
                    {
                        panHeader.Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;

                        panHeader.Appearance.BackColor2 = panFilterCriteria.BackColor = colorBackActiveFilter;

                        this.BackColor = panLock.BackColor = panFilterCriteria.BackColor = colorBackActiveFilter;
                        panHeader.Appearance.BackColor = colorBackActiveFilter2;
                    }
                    else
                    {
                        panHeader.Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;

                        this.BackColor = panLock.BackColor = panFilterCriteria.BackColor = panHeader.Appearance.BackColor = colorBackActiveFilter;
                    }
                }
                else
                {
                    panHeader.Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;

                    this.BackColor = panLock.BackColor = panFilterCriteria.BackColor = panHeader.Appearance.BackColor = colorBackNormal;
                }
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(System.Drawing.Color), "247, 190, 87")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public System.Drawing.Color BackColorActiveFilter
        {
            get { return colorBackActiveFilter; }
            set
            {
                colorBackActiveFilter = value;
                if (isFilterActive)
                {
                    panLock.BackColor = panFilterCriteria.BackColor = colorBackActiveFilter;

                    if (colorBackActiveFilter2 != System.Drawing.Color.Empty)
                    {
                        panHeader.Appearance.BackGradientStyle =
                            Infragistics.Win.GradientStyle.Vertical;
                        panHeader.Appearance.BackColor2 = colorBackActiveFilter;
                        panHeader.Appearance.BackColor = colorBackActiveFilter2;
                    }
                    else
                    {
                        panHeader.Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;
                        panHeader.Appearance.BackColor = colorBackActiveFilter;
                    }
                }
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(System.Drawing.Color), "IndianRed")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public System.Drawing.Color BackColorActiveFilter2
        {
            get { return colorBackActiveFilter2; }
            set
            {
                colorBackActiveFilter2 = value;
                if (isFilterActive && colorBackActiveFilter != System.Drawing.Color.Empty)
                {
                    panHeader.Appearance.BackGradientStyle =
                        Infragistics.Win.GradientStyle.Vertical;
                    panHeader.Appearance.BackColor2 = colorBackActiveFilter;
                    panHeader.Appearance.BackColor = colorBackActiveFilter2;
                }
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(System.Drawing.Color), "White")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public System.Drawing.Color BackColorNormal
        {
            get { return colorBackNormal; }
            set
            {
                colorBackNormal = value;
                if (!isFilterActive)
                {
                    panHeader.Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;
                    this.panFilterCriteria.BackColor = panHeader.BackColor = colorBackNormal;
                    this.panLock.BackColor = colorBackNormal;
                }
            }
        }

        #region Events

        [Browsable(true)]
        [Category("Filter")]
        [Description("Occurs after a criteria has been added to the filter panel.")]
        public event CriteriaEventHandler AfterCriteriaAdded;

        [Browsable(true)]
        [Category("Filter")]
        [Description("Occurs after a criteria has been removed from the filter panel.")]
        public event CriteriaEventHandler AfterCriteriaRemoved;

        [Browsable(true)]
        [Category("Filter")]
        [Description("Occurs when user selects filter options item in filter selection combo.")]
        public event System.EventHandler FilterOptionsSelected;

        #endregion

        #region Public methods

        public void EnableTabStop()
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(EnableTabStop));
            this.cbLogicalOperator.TabStop = true;
            this.cbFilter.TabStop = true;
            this.btnAddCriteria.TabStop = true;
            this.btnApplyFilter.TabStop = true;
            this.btnClearCriterias.TabStop = true;
            this.btnSaveFilter.TabStop = true;
            this.TabStop = true;
        }

        public void ClearSelectedFilter()
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(ClearSelectedFilter));
            this.cbFilter.SelectedItem = null;
            this.cbFilter.Tag = null;
            this.cbLogicalOperator.Value = FilterLogicalOperatorEnum.AND;
            this.ClearCriterias();
        }

        public void ClearCriterias()
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(ClearCriterias));
            this.panFilterCriteria.SuspendLayout();
            this.panFilterCriteria.Controls.Clear();
            this.panFilterCriteria.ResumeLayout();
        }

        public void ClearCriteriasValue()
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(ClearCriteriasValue));
            foreach (FilterCriteriaControl criteria in this.panFilterCriteria.Controls)
            {
                criteria.ClearValue();
            }
        }

        public bool SaveChanges()
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(SaveChanges));
            string filterName = this.cbFilter.Text.Trim();
            using (FrmFilterName frm = new FrmFilterName(filterName, GetCurrentFiltersName(filterName.ToLower())))
            {
                frm.Icon = global::Zentevik.GALNENIA.SpeechExec.Worklist.Properties.AppSpecificResources.AppIcon;
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return false;
                }
                else
                {
                    filterName = frm.FilterName;
                    if (filterName == "")
                    {
                        return false;
                    }
                }
            }

            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                System.Collections.Generic.List<Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilterItem> filterConditions = new System.Collections.Generic.List<Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilterItem>();
                foreach (FilterCriteriaControl condition in this.panFilterCriteria.Controls)
                {
                    filterConditions.Add(condition.FilterItem);
                }

                String filterGuid = cbFilter.SelectedItem != null ? cbFilter.SelectedItem.DataValue as string  
                                  : cbFilter.Tag != null ? cbFilter.Tag as string 
                                  : Guid.NewGuid().ToString();

                GridFilter filter = GridFilterManager.createGridFilter((FilterLogicalOperatorEnum)(int)this.cbLogicalOperator.Value,
                    filterConditions.ToArray(), filterName,
                    string.IsNullOrEmpty(filterGuid) ? Guid.NewGuid().ToString() : filterGuid);

                this.filterList.AddOrUpdateUserFilter(filter);

                this.BindFiltersToCombo(this.filterList.Filters);

                this.UpdateFilterNameCombo(false);
                if (this.cbFilter.SelectedItem == null)
                {
                    this.cbFilter.Value = filter.Guid;
                }
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            return true;
        }

        public void RefreshTooltips()
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(RefreshTooltips));
            toolTip.RemoveAll();
            toolTip.SetToolTip(btnAddCriteria, btnAddCriteria.Text);
            toolTip.SetToolTip(btnApplyFilter, btnApplyFilter.Text);
            toolTip.SetToolTip(btnSaveFilter, btnSaveFilter.Text);
            toolTip.SetToolTip(btnClearCriterias, btnClearCriterias.Text);

            string txt = toolTip.GetToolTip(cbFilter);
            if (!string.IsNullOrEmpty(txt))
            {
                toolTip.SetToolTip(cbFilter, txt);
            }

            foreach (FilterCriteriaControl criteria in this.panFilterCriteria.Controls)
            {
                criteria.RefreshTooltips();
            }
        }

        #endregion

        #region Internal methods

        internal void ApplyQuickFilter()
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(ApplyQuickFilter));
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                System.Collections.Generic.List<Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilterItem> filterItems = new System.Collections.Generic.List<Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilterItem>();
                foreach (FilterCriteriaControl condition in this.panFilterCriteria.Controls)
                {
                    filterItems.Add(condition.FilterItem);
                }

                if (cbFilter.SelectedItem != null && !selectedFilterChanged)
                {
                    Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilter currentFilter = this.filterList.GetFilterByGuid(cbFilter.SelectedItem.DataValue as string);
                    this.filterList.DefaultFilterGuid = currentFilter.Guid;

                    this.SaveFilterListSettItem(true, false);

                    Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityHandlers
                        .changeFilteringOfDictationList(true);
                    System.Collections.Specialized.StringCollection unmatchSetingsColumns =
                        new System.Collections.Specialized.StringCollection();
                    string filterString = Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilterStringFactory.createGridFilterString(currentFilter, selectableColumns, ref unmatchSetingsColumns);
                    Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement.FolderDSManager.I.setFileListFilter(currentFilter, filterString);

                    Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityController
                        .enableFunctionality(Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityID.MNU_VIEW_FILTERED_VIEW);
                    Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.MainToolbarController
                        .setStateToolAdditionalText(Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityID.MNU_VIEW_FILTERED_VIEW,
                                                    currentFilter.Name, true);
                    if (this.locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None)
                    {
                        Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityController
                            .lockFunctionality(Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityID.MNU_VIEW_FILTERED_VIEW);
                    }

                    Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings.LocalPreferencesManager.I.storeFilteringInfo(
                        RoleInfo.UserRoleAsInt, true, currentFilter);
                }
                else
                {
                    GridFilter quickFilter = GridFilterManager.createGridFilter((FilterLogicalOperatorEnum)(int)this.cbLogicalOperator.Value, filterItems.ToArray(), "", Guid.NewGuid().ToString());
                    this.filterList.ApplyQuickFilter(quickFilter);

                    GridFilter filter = this.filterList.DefaultFilter;

                    SaveFilterListSettItem(true, false);

                    if (filter != null)
                    {
                        this.UpdateFilterNameCombo(true);

                        Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityHandlers
                            .changeFilteringOfDictationList(true);
                        System.Collections.Specialized.StringCollection unmatchSetingsColumns =
                            new System.Collections.Specialized.StringCollection();
                        string filterString = Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilterStringFactory.createGridFilterString(filter, selectableColumns, ref unmatchSetingsColumns);
                        Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement.FolderDSManager.I.setFileListFilter(filter, filterString);

                        Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityController.enableFunctionality(Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityID.MNU_VIEW_FILTERED_VIEW);

                        Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.MainToolbarController.setStateToolAdditionalText(Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityID.MNU_VIEW_FILTERED_VIEW,
                                                                    filter.Name, true);
                        if (this.locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None)
                        {
                            Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityController.lockFunctionality(Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityID.MNU_VIEW_FILTERED_VIEW);
                        }

                        Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings.LocalPreferencesManager.I.storeFilteringInfo(RoleInfo.UserRoleAsInt, true,
                            filter);
                    }
                    else
                    {
                        this.UpdateFilterNameCombo(false);

                        Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityHandlers
                            .changeFilteringOfDictationList(false);
                        Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement.FolderDSManager.I.setFileListFilter(filter, "");

                        Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityController
                            .disableFunctionality(Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityID.MNU_VIEW_FILTERED_VIEW);
                        Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.MainToolbarController
                            .setStateToolAdditionalText(Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityID.MNU_VIEW_FILTERED_VIEW,
                                                        "", false);
                        if (this.locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None)
                        {
                            Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.MainToolbarController
                                .setStateToolEnabledState(Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement.FunctionalityID.MNU_VIEW_FILTERED_VIEW, false);
                        }

                        Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings.LocalPreferencesManager.I.storeFilteringInfo(RoleInfo.UserRoleAsInt, false,
                            filter);
                    }
                }
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        #endregion

        #region Event handlers

        protected override void OnSizeChanged(EventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(OnSizeChanged));

            base.OnSizeChanged(e);

            if (this.DisplayOneCriteriaPerRow)
            {
                foreach (FilterCriteriaControl condition in this.panFilterCriteria.Controls)
                {
                    if (condition.Width != panFilterCriteria.ClientSize.Width - flowManager.HorizontalGap)
                    {
                        condition.Width = panFilterCriteria.ClientSize.Width - flowManager.HorizontalGap;
                    }
                }
            }
        }

        private void ScrollConditionlIntoView(FilterCriteriaControl ctrlCriteria)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(ScrollConditionlIntoView));
            this.panFilterCriteria.ScrollControlIntoView(ctrlCriteria);
        }

        private FilterCriteriaControl AddNewCriteria()
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(AddNewCriteria));
            return this.AddNewCriteria(null);
        }

        private FilterCriteriaControl AddNewCriteria(Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilterItem filterItem)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(AddNewCriteria));
            FilterCriteriaControl filterCondition = new FilterCriteriaControl(filterItem);
            filterCondition.SelectableColumns = this.selectableColumns;
            filterCondition.FilterItem = filterItem;

            foreach (FilterCriteriaControl criteria in this.panFilterCriteria.Controls)
            {
                criteria.CloseDropDown();
            }

            this.flowManager.SuspendLayout();
            this.panFilterCriteria.Controls.Add(filterCondition);
            filterCondition.KeyDown += new KeyEventHandler(this.OnCriteriaKeyDown);
            filterCondition.RemoveClicked += new System.EventHandler(this.CriteriaRemoveClicked);
            if (!displayOneCriteriaPerRow)
            {
                filterCondition.LocationChanged += new System.EventHandler(this.CriteriaLocationChanged);
            }
            else
            {
                filterCondition.Width = panFilterCriteria.ClientSize.Width - flowManager.HorizontalGap;
                filterCondition.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            }

            this.flowManager.ResumeLayout();
            this.flowManager.PerformLayout();

            if (this.AfterCriteriaAdded != null)
            {
                this.AfterCriteriaAdded(this, new CriteriaEventArgs(filterCondition));
            }

            return filterCondition;
        }

        private void AdjustChildrenControlSize()
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(AdjustChildrenControlSize));
            int width = this.displayOneCriteriaPerRow ?
                this.panFilterCriteria.ClientSize.Width - this.flowManager.HorizontalGap : 0;

            foreach (FilterCriteriaControl condition in this.panFilterCriteria.Controls)
            {
                if (condition.Width != width)
                {
                    if (width == 0)
                    {
                        int newCriteriaPerRow = condition.AdjustWidth();
                        if (this.criteriaPerRow != newCriteriaPerRow)
                        {
                            criteriaPerRow = newCriteriaPerRow;
                            if (this.locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None)
                            {
                                this.UpdateLockIndicators();
                            }
                        }
                        width = condition.Width;
                    }
                    else
                    {
                        condition.AdjustWidth(width);
                    }
                }
            }
        }

        private bool SaveFilterListSettItem(bool withoutSavingChanges, bool fireSettingChangedEvent)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(SaveFilterListSettItem), "{0}, {1}", withoutSavingChanges, fireSettingChangedEvent);

            if (withoutSavingChanges || this.SaveChanges())
            {
                bool quickFilterNameChanged = false;
                if (this.cbFilter.SelectedItem != null)
                {
                    Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilter currentFilter = this.filterList.GetFilterByGuid(this.cbFilter.SelectedItem.DataValue as string);
                    if (currentFilter != null && currentFilter.Name == UICommon.Resources.UICommonStrings.FILTER_QUICK_FILTER)
                    {
                        quickFilterNameChanged = true;

                        foreach (System.Windows.Forms.ToolStripItem item in ctxMenuFilters.Items)
                        {
                            if (currentFilter.Guid == item.Name)
                            {
                                currentFilter.Name = (string)item.Tag;
                                break;
                            }
                        }
                    }
                }

                Zentevik.GALNENIA.SpeechExec.Worklist.Controllers.UserSettController.I.setStringItemValue(SpeechExec.Common.Constants.SettingIDs.WL_Filters, this.filterList.ToBase64(), fireSettingChangedEvent);

                if (quickFilterNameChanged && this.cbFilter.SelectedItem != null)
                {
                    Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilter currentFilter = this.filterList.GetFilterByGuid(this.cbFilter.SelectedItem.DataValue as string);
                    if (currentFilter != null)
                    {
                        currentFilter.Name = UICommon.Resources.UICommonStrings.FILTER_QUICK_FILTER;
                    }
                }

                return true;
            }

            return false;
        }

        private void BindFiltersToCombo(Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilter[] filters)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(BindFiltersToCombo));
            ctxMenuFilters.AutoSize = true;
            ctxMenuFilters.SuspendLayout();
            ctxMenuFilters.Items.Clear();

            System.Windows.Forms.ToolStripItem newFilter = ctxMenuFilters.Items.Add(Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.FILTER_NEW_FILTER);
            newFilter.Font = new System.Drawing.Font(newFilter.Font, System.Drawing.FontStyle.Italic);
            newFilter.Name = comboItemGuidNewFilter;
            newFilter.AutoSize = false;
            newFilter.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            ctxMenuFilters.Items.Add(new System.Windows.Forms.ToolStripSeparator() { AutoSize = false });

            if (filters.Length != 0)
            {
                foreach (Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilter filter in filters)
                {
                    string itemName = filter.Name.Length <= MaxContextMenuTextLength ? filter.Name : filter.Name.Substring(0, MaxContextMenuTextLength-5) + "...";
                    System.Windows.Forms.ToolStripItem item = ctxMenuFilters.Items.Add(itemName);
                    item.Name = filter.Guid;
                    item.Tag = filter.Name;
                    item.AutoSize = false;
                }
                ctxMenuFilters.Items.Add(new System.Windows.Forms.ToolStripSeparator() { AutoSize = false });
            }

            System.Windows.Forms.ToolStripItem opts = ctxMenuFilters.Items.Add(Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.FILTER_FILTER_OPTIONS);

            opts.Name = comboItemGuidFilterOptions;
            opts.AutoSize = false;
            ctxMenuFilters.ResumeLayout();
            ctxMenuFilters.AutoSize = false;
            float scaleFactor = Zentevik.GALNENIA.SpeechExec.Internal.DpiHelper.GetScaleFactor(true);
            ctxMenuFilters.Height = (int)(ctxMenuFilters.Height * scaleFactor);
            if (cbFilter.Width > ctxMenuFilters.Width)
            {
                ctxMenuFilters.Width = cbFilter.Width;
            }
            foreach (System.Windows.Forms.ToolStripItem item in ctxMenuFilters.Items)
            {
                item.Width = ctxMenuFilters.Width - 1;
                item.Height = (int)(item.Height * scaleFactor);
                item.BackColor = System.Drawing.Color.White;
                item.ForeColor = global::SpeechExec.Core.UI.WinForms.Styling.StyleConstants2019.ForeColor;
            }

            cbFilter.DataSource = filters;
        }

        private System.Collections.Generic.List<string> GetCurrentFiltersName(string excludedName)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(GetCurrentFiltersName), "{0}", excludedName);
            System.Collections.Generic.List<string> filterNames = new System.Collections.Generic.List<string>();

            GridFilter[] currentFilters = this.filterList.Filters;

            foreach (Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilter filter in currentFilters)
            {
                if (filter.Name.ToLower() != excludedName)
                {
                    filterNames.Add(filter.Name.ToLower());
                }
            }
            return filterNames;
        }

        private void UpdateLockIndicators()
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(UpdateLockIndicators));
            if (this.locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None)
            {
                if (this.panFilterCriteria.Controls.Count > 0 && this.filterList.DefaultFilterGuid != this.filterList.QuickFilter.Guid)
                {
                    double criteriaLocked = 0;
                    for (int i = 0; i < panFilterCriteria.Controls.Count; i++)
                    {
                        if (((FilterCriteriaControl)panFilterCriteria.Controls[i]).Locked)
                        {
                            criteriaLocked++;
                        }
                    }

                    int pxScrollY = -panFilterCriteria.AutoScrollPosition.Y;

                    int criteriaHeight = panFilterCriteria.Controls[0].Height;
                    int allLinesCnt = (int)Math.Ceiling(criteriaLocked / criteriaPerRow);
                    this.lblLockMain.Top = this.lblLockTop.Top = criteriaHeight / 2 - pxScrollY;
                    this.lblLockBottom.Top = criteriaHeight * (allLinesCnt - 1) + criteriaHeight / 2 - pxScrollY;
                    this.lblLockMain.Height = this.lblLockBottom.Top - this.lblLockTop.Top;

                    this.pbLock.Top = this.lblLockMain.Top + this.lblLockMain.Height / 2 - this.pbLock.Height / 2;

                    panLock.Visible = true;
                    lblLockMain.Visible = lblLockTop.Visible = lblLockBottom.Visible = panFilterCriteria.Controls.Count > 1;
                }
                else
                {
                    panLock.Visible = false;
                }

                this.panMain.Refresh();

                if (cbFilter.ReadOnly)
                {
                    this.cbFilter.Appearance.Image = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResources.Locked;
                }

                if (cbLogicalOperator.ReadOnly)
                {
                    this.cbLogicalOperator.Appearance.Image = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResources.Locked;
                }
            }
            else
            {
                panLock.Visible = false;

                this.cbFilter.Appearance.Image = this.cbLogicalOperator.Appearance.Image = null;
            }
        }

        private void ResetSelectedFilterNameToOriginal()
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(ResetSelectedFilterNameToOriginal));
            if (this.cbFilter.SelectedItem != null)
            {
                Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilter currentFilter = this.filterList.GetFilterByGuid(this.cbFilter.SelectedItem.DataValue as string);
                if (currentFilter != null)
                {
                    foreach (System.Windows.Forms.ToolStripItem item in this.ctxMenuFilters.Items)
                    {
                        if (currentFilter.Guid == item.Name)
                        {
                            currentFilter.Name = (string)item.Tag;
                            break;
                        }
                    }
                }
            }
        }

        private void UpdateFilterNameCombo(bool setQuickFilterName)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(UpdateFilterNameCombo), "{0}" ,setQuickFilterName);

            if (setQuickFilterName)
            {
                if (this.cbFilter.SelectedItem != null)
                {
                    Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilter currentFilter = this.filterList.GetFilterByGuid(this.cbFilter.SelectedItem.DataValue as string);
                    if (currentFilter.Name != null)
                    {
                        currentFilter.Name = UICommon.Resources.UICommonStrings.FILTER_QUICK_FILTER;
                    }
                }
                else
                {
                    this.cbFilter.NullText = UICommon.Resources.UICommonStrings.FILTER_QUICK_FILTER;
                }

                this.cbFilter.Appearance.FontData.Italic =
                    Infragistics.Win.DefaultableBoolean.True;
            }
            else
            {
                ResetSelectedFilterNameToOriginal();
                this.cbFilter.NullText = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.FILTER_NEW_FILTER;
                this.cbFilter.Appearance.FontData.Italic =
                    Infragistics.Win.DefaultableBoolean.Default;
            }

            cbFilter.Invalidate();
        }

        private void UpdateFilterCriteriasInUI(Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilterItem[] filterItems)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(UpdateFilterCriteriasInUI));
            panFilterCriteria.SuspendLayout();
            while (this.panFilterCriteria.Controls.Count > filterItems.Length)
            {
                this.panFilterCriteria.Controls.RemoveAt(this.panFilterCriteria.Controls.Count - 1);
            }

            for (int i = 0; i < this.panFilterCriteria.Controls.Count; i++)
            {
                FilterCriteriaControl ctrl = this.panFilterCriteria.Controls[i] as FilterCriteriaControl;
                ctrl.FilterItem = filterItems[i];
                ctrl.Locked = this.locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None;
            }

            while (this.panFilterCriteria.Controls.Count < filterItems.Length)
            {
                this.AddNewCriteria(filterItems[this.panFilterCriteria.Controls.Count])
                    .Locked = this.locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None;
            }
            panFilterCriteria.ResumeLayout();
        }

        private void UpdateApplyButtonText()
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(UpdateApplyButtonText));
            if (this.Locked == Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.Full)
            {
                return;
            }

            if (this.panFilterCriteria.Controls.Count == 0)
            {
                this.btnApplyFilter.Appearance.Image = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResources.mnu_view_filtered_view_s;
                this.btnApplyFilter.Text = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.FilterClearFilter;
            }
            else
            {
                this.btnApplyFilter.Appearance.Image = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLResources.mnu_view_filtered_view_on_s;
                if (this.cbFilter.SelectedItem != null)
                {
                    Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilter currentFilter = this.filterList.GetFilterByGuid(this.cbFilter.SelectedItem.DataValue as string);
                    System.Collections.Generic.List<Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilterItem> definedFilterItems = new System.Collections.Generic.List<Zentevik.GALNENIA.SpeechExec.UICommon.Filtering.GridFilterItem>();
                    foreach (FilterCriteriaControl condition in this.panFilterCriteria.Controls)
                    {
                        definedFilterItems.Add(condition.FilterItem);
                    }

                    this.selectedFilterChanged = false;

                    if (currentFilter.LogicalOperator == (FilterLogicalOperatorEnum)(int)this.cbLogicalOperator.Value && currentFilter.FilterItems.Length == definedFilterItems.Count)
                    {
                        for (int i = 0; i < definedFilterItems.Count; i++)
                        {
                            if (currentFilter.FilterItems[i] != definedFilterItems[i])
                            {
                                this.selectedFilterChanged = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        this.selectedFilterChanged = true;
                    }

                    this.btnApplyFilter.Text = selectedFilterChanged ?
                        Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.FilterApplyQuickFilter :
                        Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.FilterSetAsDefault;
                }
                else
                {
                    this.btnApplyFilter.Text = Zentevik.GALNENIA.SpeechExec.Worklist.Resources.WLStrings.FilterApplyQuickFilter;
                }
            }
            toolTip.SetToolTip(btnApplyFilter, btnApplyFilter.Text);
        }
        #endregion

        #region Controls event handlers

        private void panFilterCriteria_ClientSizeChanged(object sender, System.EventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(panFilterCriteria_ClientSizeChanged));
            if (!this.displayOneCriteriaPerRow)
            {
                this.AdjustChildrenControlSize();
            }
            if (this.locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None)
            {
                this.flowManager.SuspendLayout();
                this.UpdateLockIndicators();
                this.flowManager.ResumeLayout();
            }
        }

        private void panFilterCriteria_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            if (this.locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None)
            {
                UpdateLockIndicators();
            }
        }

        private void panFilterCriteria_MouseWheel(object sender, MouseEventArgs e)
        {
            if (locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None && e.Delta != 0)
            {
                UpdateLockIndicators();
            }
        }

        private void panFilterCriteria_ControlAdded(object sender, System.Windows.Forms.ControlEventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(panFilterCriteria_ControlAdded));
            FilterCriteriaControl criteria = e.Control as FilterCriteriaControl;
            if (criteria != null)
            {
                criteria.ValueChanged += new System.EventHandler(this.FilterCriteriaValueChanged);
            }
            this.UpdateApplyButtonText();
            if (!this.displayOneCriteriaPerRow)
            {
                this.AdjustChildrenControlSize();
            }
        }

        private void panFilterCriteria_ControlRemoved(object sender, System.Windows.Forms.ControlEventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(panFilterCriteria_ControlRemoved));
            FilterCriteriaControl criteria = e.Control as FilterCriteriaControl;
            if (criteria != null)
            {
                try
                {
                    criteria.ValueChanged -= new System.EventHandler(this.FilterCriteriaValueChanged);
                }
                catch
                {
                }
            }

            this.UpdateApplyButtonText();
        }

        private void FilterCriteriaValueChanged(object sender, System.EventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(FilterCriteriaValueChanged));
            this.UpdateApplyButtonText();
        }

        private void OnCriteriaKeyDown(object sender, KeyEventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(OnCriteriaKeyDown));
            if (e.KeyCode == Keys.Return)
            {
                this.ApplyQuickFilter();
            }
        }

        private void CriteriaRemoveClicked(object sender, System.EventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(CriteriaRemoveClicked));
            FilterCriteriaControl criteria = sender as FilterCriteriaControl;
            if (criteria != null)
            {
                this.flowManager.SuspendLayout();

                if (criteria.ContainsFocus)
                {
                    this.panFilterCriteria.SelectNextControl(criteria, true, true, false, true);
                }

                this.panFilterCriteria.Controls.Remove(criteria);

                this.flowManager.ResumeLayout();

                if (this.AfterCriteriaRemoved != null)
                {
                    this.AfterCriteriaRemoved(this, new CriteriaEventArgs(criteria));
                }

                if (this.locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None)
                {
                    UpdateLockIndicators();
                }
            }
        }

        private void CriteriaLocationChanged(object sender, System.EventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(CriteriaLocationChanged));
            FilterCriteriaControl criteria = sender as FilterCriteriaControl;
            if (criteria != null)
            {
                criteria.AdjustWidth();
            }
        }

        private void ctxMenuFilters_Closing(object sender, System.Windows.Forms.ToolStripDropDownClosingEventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(ctxMenuFilters_Closing));
            if (this.cbFilter.DroppedDown)
            {
                e.Cancel = true;
            }
        }

        private void cbFilter_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(cbFilter_BeforeDropDown));
            if (!cbFilter.ReadOnly)
            {
                if (cbFilter.Width > ctxMenuFilters.Width)
                {
                    ctxMenuFilters.Width = cbFilter.Width;
                }
                ctxMenuFilters.Show(cbFilter, 0, cbFilter.Height);
            }
        }
        
        private void cbFilter_AfterCloseUp(object sender, System.EventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(cbFilter_AfterCloseUp));
            if (this.ctxMenuFilters.GetItemAt(this.ctxMenuFilters.PointToClient(System.Windows.Forms.Control.MousePosition)) == null
               || this.ctxMenuFilters.GetItemAt(this.ctxMenuFilters.PointToClient(System.Windows.Forms.Control.MousePosition)) is System.Windows.Forms.ToolStripSeparator)
            {
                this.ctxMenuFilters.Close();
            }
        }

        private void cbLogicalOperator_SelectionChanged(object sender, System.EventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(cbLogicalOperator_SelectionChanged));
            this.UpdateApplyButtonText();
        }

        private void ctxMenuFilters_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(ctxMenuFilters_ItemClicked));
            string guid = e.ClickedItem.Name;

            if (comboItemGuidNewFilter == guid)
            {
                UpdateFilterNameCombo(false);
                ClearSelectedFilter();
            }
            else if (comboItemGuidFilterOptions == guid)
            {
                if (FilterOptionsSelected != null)
                {
                    FilterOptionsSelected(this, System.EventArgs.Empty);
                }
            }
            else if (comboItemGuidSeparator == guid)
            {
                //do nothing 
            }
            else
            {
                cbFilter.Tag = guid;
                this.SelectedFilter = this.filterList.GetFilterByGuid(guid);
                this.UpdateFilterNameCombo(false);
            }
            panFilterCriteria.Focus();
        }

        private void lblLogicalOperator_SizeChanged(object sender, System.EventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(lblLogicalOperator_SizeChanged));
            this.cbLogicalOperator.Left = this.lblLogicalOperator.Right + 6;
        }

        private void btnAddCriteria_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(btnAddCriteria_Click));
            FilterCriteriaControl newCriteria = this.AddNewCriteria();
            this.ScrollConditionlIntoView(newCriteria);
            newCriteria.DropDownNameList();
            if (locked != Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering.FilterLockType.None)
            {
                this.UpdateLockIndicators();
            }
        }

        private void btnApplyFilter_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(btnApplyFilter_Click));
            this.ApplyQuickFilter();
        }

        private void btnSaveFilter_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(btnSaveFilter_Click));
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                if (this.SaveFilterListSettItem(false, true))
                {
                    this.UpdateApplyButtonText();
                }
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void btnClearCriterias_Click(object sender, System.EventArgs e)
        {
            Trace.LogEnter(nameof(FilterPanel), nameof(btnClearCriterias_Click));
            this.ClearCriteriasValue();
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(FilterPanel));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.ctxMenuFilters = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.flowManager = new Infragistics.Win.Misc.UltraFlowLayoutManager(this.components);
            this.panFilterCriteria = new System.Windows.Forms.Panel();
            this.btnAddCriteria = new Infragistics.Win.Misc.UltraButton();
            this.btnApplyFilter = new Infragistics.Win.Misc.UltraButton();
            this.btnSaveFilter = new Infragistics.Win.Misc.UltraButton();
            this.btnClearCriterias = new Infragistics.Win.Misc.UltraButton();
            this.panHeader = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblLogicalOperator = new Infragistics.Win.Misc.UltraLabel();
            this.lblDividerLine = new Infragistics.Win.Misc.UltraLabel();
            this.cbLogicalOperator = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cbFilter = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.panLock = new System.Windows.Forms.Panel();
            this.pbLock = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblLockMain = new Infragistics.Win.Misc.UltraLabel();
            this.lblLockBottom = new Infragistics.Win.Misc.UltraLabel();
            this.lblLockTop = new Infragistics.Win.Misc.UltraLabel();
            this.panMain = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panButtons = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblButtonsPanelUpperLine = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.flowManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panHeader)).BeginInit();
            this.panHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbLogicalOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFilter)).BeginInit();
            this.panLock.SuspendLayout();
            this.panMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panButtons)).BeginInit();
            this.panButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctxMenuFilters
            // 
            resources.ApplyResources(this.ctxMenuFilters, "ctxMenuFilters");
            this.ctxMenuFilters.BackColor = System.Drawing.Color.White;
            this.ctxMenuFilters.Name = "ctxMenuFilters";
            this.ctxMenuFilters.ShowImageMargin = false;
            this.ctxMenuFilters.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.ctxMenuFilters_Closing);
            this.ctxMenuFilters.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ctxMenuFilters_ItemClicked);
            // 
            // flowManager
            // 
            this.flowManager.ContainerControl = this.panFilterCriteria;
            this.flowManager.HorizontalAlignment = Infragistics.Win.Layout.DefaultableFlowLayoutAlignment.Near;
            this.flowManager.VerticalAlignment = Infragistics.Win.Layout.DefaultableFlowLayoutAlignment.Near;
            this.flowManager.VerticalGap = 0;
            // 
            // panFilterCriteria
            // 
            resources.ApplyResources(this.panFilterCriteria, "panFilterCriteria");
            this.panFilterCriteria.BackColor = System.Drawing.Color.White;
            this.panFilterCriteria.CausesValidation = false;
            this.panFilterCriteria.Name = "panFilterCriteria";
            this.panFilterCriteria.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panFilterCriteria_Scroll);
            this.panFilterCriteria.ClientSizeChanged += new System.EventHandler(this.panFilterCriteria_ClientSizeChanged);
            this.panFilterCriteria.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.panFilterCriteria_ControlAdded);
            this.panFilterCriteria.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.panFilterCriteria_ControlRemoved);
            this.panFilterCriteria.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.panFilterCriteria_MouseWheel);
            // 
            // btnAddCriteria
            // 
            resources.ApplyResources(this.btnAddCriteria, "btnAddCriteria");
            appearance1.ForeColor = System.Drawing.Color.Transparent;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.btnAddCriteria.Appearance = appearance1;
            this.btnAddCriteria.Name = "btnAddCriteria";
            this.btnAddCriteria.Click += new System.EventHandler(this.btnAddCriteria_Click);
            // 
            // btnApplyFilter
            // 
            resources.ApplyResources(this.btnApplyFilter, "btnApplyFilter");
            appearance6.ForeColor = System.Drawing.Color.Transparent;
            appearance6.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance6.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.btnApplyFilter.Appearance = appearance6;
            this.btnApplyFilter.Name = "btnApplyFilter";
            this.btnApplyFilter.Click += new System.EventHandler(this.btnApplyFilter_Click);
            // 
            // btnSaveFilter
            // 
            resources.ApplyResources(this.btnSaveFilter, "btnSaveFilter");
            appearance8.ForeColor = System.Drawing.Color.Transparent;
            appearance8.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance8.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.btnSaveFilter.Appearance = appearance8;
            this.btnSaveFilter.Name = "btnSaveFilter";
            this.btnSaveFilter.Click += new System.EventHandler(this.btnSaveFilter_Click);
            // 
            // btnClearCriterias
            // 
            resources.ApplyResources(this.btnClearCriterias, "btnClearCriterias");
            appearance9.ForeColor = System.Drawing.Color.Transparent;
            appearance9.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance9.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.btnClearCriterias.Appearance = appearance9;
            this.btnClearCriterias.Name = "btnClearCriterias";
            this.btnClearCriterias.Click += new System.EventHandler(this.btnClearCriterias_Click);
            // 
            // panHeader
            // 
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            resources.ApplyResources(appearance2.FontData, "appearance2.FontData");
            resources.ApplyResources(appearance2, "appearance2");
            appearance2.ForceApplyResources = "FontData|";
            this.panHeader.Appearance = appearance2;
            this.panHeader.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
            this.panHeader.Controls.Add(this.lblLogicalOperator);
            this.panHeader.Controls.Add(this.lblDividerLine);
            this.panHeader.Controls.Add(this.cbLogicalOperator);
            this.panHeader.Controls.Add(this.cbFilter);
            resources.ApplyResources(this.panHeader, "panHeader");
            this.panHeader.Name = "panHeader";
            // 
            // lblLogicalOperator
            // 
            appearance7.BackColor = System.Drawing.Color.Transparent;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            resources.ApplyResources(appearance7.FontData, "appearance10.FontData");
            resources.ApplyResources(appearance7, "appearance10");
            appearance7.ForceApplyResources = "FontData|";
            this.lblLogicalOperator.Appearance = appearance7;
            resources.ApplyResources(this.lblLogicalOperator, "lblLogicalOperator");
            this.lblLogicalOperator.Name = "lblLogicalOperator";
            this.lblLogicalOperator.StyleLibraryName = "NEWSTYLESET";
            this.lblLogicalOperator.StyleSetName = "ULTRALABEL_2019";
            this.lblLogicalOperator.SizeChanged += new System.EventHandler(this.lblLogicalOperator_SizeChanged);
            // 
            // lblDividerLine
            // 
            resources.ApplyResources(this.lblDividerLine, "lblDividerLine");
            this.lblDividerLine.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.lblDividerLine.Name = "lblDividerLine";
            // 
            // cbLogicalOperator
            // 
            this.cbLogicalOperator.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.cbLogicalOperator, "cbLogicalOperator");
            this.cbLogicalOperator.Name = "cbLogicalOperator";
            this.cbLogicalOperator.StyleLibraryName = "NEWSTYLESET";
            this.cbLogicalOperator.StyleSetName = "ULTRACOMBO_2019";
            this.cbLogicalOperator.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cbLogicalOperator.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cbLogicalOperator.SelectionChanged += new System.EventHandler(this.cbLogicalOperator_SelectionChanged);
            // 
            // cbFilter
            // 
            resources.ApplyResources(this.cbFilter, "cbFilter");
            appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            resources.ApplyResources(appearance3.FontData, "appearance3.FontData");
            resources.ApplyResources(appearance3, "appearance3");
            appearance3.ForceApplyResources = "FontData|";
            this.cbFilter.Appearance = appearance3;
            this.cbFilter.DisplayMember = "Name";
            this.cbFilter.DropDownListWidth = 1;
            this.cbFilter.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cbFilter.MaxDropDownItems = 1;
            this.cbFilter.MaxMRUItems = 0;
            this.cbFilter.Name = "cbFilter";
            this.cbFilter.Nullable = false;
            this.cbFilter.StyleLibraryName = "NEWSTYLESET";
            this.cbFilter.StyleSetName = "ULTRACOMBO_2019";
            this.cbFilter.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cbFilter.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cbFilter.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.cbFilter_BeforeDropDown);
            this.cbFilter.AfterCloseUp += new System.EventHandler(this.cbFilter_AfterCloseUp);
            // 
            // panLock
            // 
            this.panLock.BackColor = System.Drawing.Color.White;
            this.panLock.Controls.Add(this.pbLock);
            this.panLock.Controls.Add(this.lblLockMain);
            this.panLock.Controls.Add(this.lblLockBottom);
            this.panLock.Controls.Add(this.lblLockTop);
            resources.ApplyResources(this.panLock, "panLock");
            this.panLock.Name = "panLock";
            // 
            // pbLock
            // 
            this.pbLock.BorderShadowColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.pbLock, "pbLock");
            this.pbLock.Name = "pbLock";
            // 
            // lblLockMain
            // 
            this.lblLockMain.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            resources.ApplyResources(this.lblLockMain, "lblLockMain");
            this.lblLockMain.Name = "lblLockMain";
            // 
            // lblLockBottom
            // 
            this.lblLockBottom.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            resources.ApplyResources(this.lblLockBottom, "lblLockBottom");
            this.lblLockBottom.Name = "lblLockBottom";
            // 
            // lblLockTop
            // 
            this.lblLockTop.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            resources.ApplyResources(this.lblLockTop, "lblLockTop");
            this.lblLockTop.Name = "lblLockTop";
            // 
            // panMain
            // 
            resources.ApplyResources(this.panMain, "panMain");
            this.panMain.Controls.Add(this.panFilterCriteria);
            this.panMain.Controls.Add(this.panLock);
            this.panMain.Controls.Add(this.panHeader);
            this.panMain.Name = "panMain";
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 100;
            this.toolTip.ShowAlways = true;
            this.toolTip.StripAmpersands = true;
            // 
            // panButtons
            // 
            this.panButtons.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
            this.panButtons.Controls.Add(this.lblButtonsPanelUpperLine);
            this.panButtons.Controls.Add(this.btnAddCriteria);
            this.panButtons.Controls.Add(this.btnApplyFilter);
            this.panButtons.Controls.Add(this.btnClearCriterias);
            this.panButtons.Controls.Add(this.btnSaveFilter);
            resources.ApplyResources(this.panButtons, "panButtons");
            this.panButtons.Name = "panButtons";
            // 
            // lblButtonsPanelUpperLine
            // 
            this.lblButtonsPanelUpperLine.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            resources.ApplyResources(this.lblButtonsPanelUpperLine, "lblButtonsPanelUpperLine");
            this.lblButtonsPanelUpperLine.Name = "lblButtonsPanelUpperLine";
            // 
            // FilterPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.panButtons);
            this.Name = "FilterPanel";
            ((System.ComponentModel.ISupportInitialize)(this.flowManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panHeader)).EndInit();
            this.panHeader.ResumeLayout(false);
            this.panHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbLogicalOperator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFilter)).EndInit();
            this.panLock.ResumeLayout(false);
            this.panMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panButtons)).EndInit();
            this.panButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip ctxMenuFilters;
        private Infragistics.Win.Misc.UltraGroupBox panHeader;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cbLogicalOperator;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cbFilter;
        private Infragistics.Win.Misc.UltraLabel lblDividerLine;
        private Infragistics.Win.Misc.UltraLabel lblLogicalOperator;
        private System.Windows.Forms.Panel        panLock;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox  pbLock;
        private Infragistics.Win.Misc.UltraLabel                  lblLockMain;
        private Infragistics.Win.Misc.UltraLabel                  lblLockBottom;
        private Infragistics.Win.Misc.UltraLabel                  lblLockTop;
        private System.Windows.Forms.Panel        panMain;
        private Infragistics.Win.Misc.UltraFlowLayoutManager   flowManager;
        private Infragistics.Win.Misc.UltraButton btnAddCriteria;
        private Infragistics.Win.Misc.UltraButton btnApplyFilter;
        private Infragistics.Win.Misc.UltraButton btnSaveFilter;
        private Infragistics.Win.Misc.UltraButton btnClearCriterias;
        private System.Windows.Forms.Panel panFilterCriteria;
        private System.Windows.Forms.ToolTip toolTip;
        private Infragistics.Win.Misc.UltraGroupBox panButtons;
        private Infragistics.Win.Misc.UltraLabel lblButtonsPanelUpperLine;
    }
    
}
