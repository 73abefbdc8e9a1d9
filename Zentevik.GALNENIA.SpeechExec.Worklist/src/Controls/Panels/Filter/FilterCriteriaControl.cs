/*
 * Provides one row of a worklist filter: a column combo, an operator combo, a value editor and a
 * remove button. SelectableColumns fills the column combo. Choosing a column runs
 * cbName_SelectionChanged, which rebuilds the value editor's list and edit type and then the
 * operator list. The nameChanging flag holds back the child ValueChanged events during that
 * rebuild, and ValueChanged is raised once at the end. FilterItem reads the three editors into a
 * new GridFilterItem or writes an item back into them. An item given to the constructor is only
 * applied on Load.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.TemplateForms;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.Filter
{
	public class FilterCriteriaControl : System.Windows.Forms.UserControl
	{
		#region private constants
		/// <summary>
		/// Used as the MaximumSize width of panName and panOperator, so the splitters cannot widen
		/// those panels past it.
		/// </summary>
		private const int MaxNameWidth 		= 200;
		private const int MaxOperatorWidth	= 150;
		#endregion private constants

		#region private fields
		/// <summary>
		/// Holds the item passed to the constructor until Load applies it; each FilterItem get
		/// replaces it with a freshly built item.
		/// </summary>
		private GridFilterItem filterItem;
		/// <summary>
		/// Private copy bound to cbName and used by the FilterItem getter to look up the datatype;
		/// it stays null until SelectableColumns is set.
		/// </summary>
		private GridColumnCollection selectableColumns;
		private bool locked;
		/// <summary>
		/// True while cbName_SelectionChanged rebuilds the editor and operator list, so the
		/// operator and value handlers do not raise ValueChanged for intermediate states.
		/// </summary>
		private bool nameChanging = false;
		#endregion private fields

		private System.ComponentModel.IContainer components;

		#region Controls
		private CustomComboBox cbName;
		private CustomComboBox cbOperator;
		private CustomEditControl edValue;
		private Infragistics.Win.Misc.UltraButton btnExit;
		private System.Windows.Forms.Panel panName;
		private System.Windows.Forms.Panel panOperator;
		private System.Windows.Forms.Panel panValue;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;
		#endregion Controls

		public FilterCriteriaControl()
		{
			Trace.LogEnter("FilterCriteriaControl", "FilterCriteriaControl");
			//	This call is required by the Windows.Forms Designer.
			InitializeComponent();
			TemplateFormWrapper.I.InitLinkButtonAppearance2019(btnExit);
		}


		/// <summary>
		/// The item is only stored here; FilterCriteriaControl_Load pushes it into the editors, so
		/// SelectableColumns should be set before the control loads.
		/// </summary>
		public FilterCriteriaControl(GridFilterItem filterItem) : this()
		{
			Trace.LogEnter("FilterCriteriaControl", "FilterCriteriaControl");
			this.filterItem = filterItem;
		}

		#region public properties

		#region properties bound to columns

		public string FilterColumnName
		{
			get
			{
				// Falls back to the combo's text when no list item is selected.
				if (cbName.SelectedItem != null)
				{
					return cbName.SelectedItem.DisplayText;
				}
				else
				{
					return cbName.Text;
				}
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FilterColumnId
		{
			get
			{
				// cbName's ValueMember is "UniqueID", so this is the selected column's id; the
				// as-cast yields null when nothing is selected.
				return cbName.Value as string;
			}
			set
			{
				cbName.Value = value;
			}
		}
		#endregion properties bound to columns

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FilterOperatorEnum FilterOperator
		{
			get
			{
				// Operator items carry ExecId values built in UpdateOperatorList; a null Value
				// makes the Id access throw.
				return (FilterOperatorEnum) ((ExecId) cbOperator.Value).Id;
			}
			set
			{
				// Wrapped in ExecId so it matches the values stored in the operator list.
				cbOperator.Value = new ExecId((int) value);
			}
		}

		/// <summary>
		/// Criteria to evaluate
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object FilterComparisonValue
		{
			get{return edValue.Value;}
			set{edValue.Value = value;}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GridFilterItem FilterItem
		{
			get
			{
				// A new item is built on every get; the comparison value goes through ToString, so
				// the value editor must hold a non-null value.
				filterItem = new GridFilterItem(this.FilterColumnId, this.FilterColumnName, this.FilterOperator, this.FilterComparisonValue.ToString());
				// The datatype is copied only when the id matches a selectable column; otherwise
				// the item keeps its default datatype.
				if (selectableColumns[filterItem.UniqueID] != null)
				{
					filterItem.Datatype = selectableColumns[filterItem.UniqueID].Datatype;
				}
				return filterItem;
			}
			set
			{
				// A null item is ignored and the editors keep their current contents.
				if (value != null)
				{
					// The column is set first; if that raises cbName's SelectionChanged, the
					// operator list and editor type are rebuilt before the operator and value are
					// applied.
					this.FilterColumnId		 = value.UniqueID;
					this.FilterOperator		 = value.Operator;
					this.FilterComparisonValue = value.Value;
				}
			}
		}

		public GridColumnCollection SelectableColumns
		{
			set
			{
				// Copies the columns into a collection owned by this control; the GridColumn
				// objects themselves are shared with the caller.
				selectableColumns = new GridColumnCollection();
				foreach (GridColumn column in value)
				{
					selectableColumns.Add(column);
				}
				cbName.DataSource = selectableColumns;
			}
		}

		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public bool Locked
		{
			get
			{
				return locked;
			}
			set
			{
				locked = value;
				this.btnExit.Enabled = !locked;
				// Locking disables the remove button and makes all three editors read-only;
				// unlocking reverses all of them.
				cbName.ReadOnly = cbOperator.ReadOnly = edValue.ReadOnly = locked;
			}
		}

		#region events

		[Browsable(true)]
		[Category("Property changed")]
		[Description("Occurs when remove label (x) is clicked.")]
		public event EventHandler RemoveClicked;
		[Browsable(true)]
		[Category("Property changed")]
		[Description("Occurs when value changed.")]
		public event EventHandler ValueChanged;
		#endregion events

		#endregion public properties

		public void DropDownNameList()
		{
			Trace.LogEnter("FilterCriteriaControl", "DropDownNameList");
			cbName.DoDropDown();
		}

		public void DropDownOperatorList()
		{
			Trace.LogEnter("FilterCriteriaControl", "DropDownOperatorList");
			cbOperator.DoDropDown();
		}

		public void CloseDropDown()
		{
			Trace.LogEnter("FilterCriteriaControl", "CloseDropDown");
			cbName.CloseDropDown(true);
			cbOperator.CloseDropDown(true);
		}

		public int AdjustWidth()
		{
			Trace.LogEnter("FilterCriteriaControl", "AdjustWidth");
			return AdjustWidth(0);
		}

		public int AdjustWidth(int width)
		{
			Trace.LogEnter("FilterCriteriaControl", "AdjustWidth", "{0}", width);
			// Without a parent there is nothing to size against, so the width is left unchanged
			// and 0 is returned.
			if (this.Parent == null)
			{
				return 0;
			}
			int controlsPerRow = 0;
			if (width == 0)
			{
				// Example: a parent 1000 wide and MinimumSize width 320 give (1000-15)/(320+5) = 3
				// per row; with only 2 controls in the parent this is capped to 2. The width then
				// becomes (1000-10)/2 - 3*5 = 480. With one control per row the width is 1000-20 =
				// 980.
				controlsPerRow = (this.Parent.ClientRectangle.Width - 15) / (MinimumSize.Width + 5);
				controlsPerRow = (controlsPerRow > this.Parent.Controls.Count) ? this.Parent.Controls.Count : controlsPerRow;
				width = (controlsPerRow > 1) ? (this.Parent.ClientRectangle.Width - 10) / controlsPerRow - (controlsPerRow + 1) * 5 : this.Parent.ClientRectangle.Width - 20;
			}
			if (this.Width != width)
			{
				this.Width = width;
			}
			// This is 0 when an explicit width was passed, since no row count is computed then.
			return controlsPerRow;
		}

		public void RefreshTooltips()
		{
			Trace.LogEnter("FilterCriteriaControl", "RefreshTooltips");
			cbName.RefreshTooltip();
			cbOperator.RefreshTooltip();
		}

		public void ClearValue()
		{
			Trace.LogEnter("FilterCriteriaControl", "ClearValue");
			this.edValue.Clear();
		}

		#region events

		private void FilterCriteriaControl_MouseMove(object sender, MouseEventArgs e)
		{
			Trace.LogEnter("FilterCriteriaControl", "FilterCriteriaControl_MouseMove");
			cbName.ShowTextOnly();
			cbOperator.ShowTextOnly();
		}

		private void FilterCriteriaControl_Load(object sender, EventArgs e)
		{
			Trace.LogEnter("FilterCriteriaControl", "FilterCriteriaControl_Load");
			// Applies the constructor's item once the control is loaded.
			if (filterItem != null)
			{
				this.FilterItem = filterItem;
			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			Trace.LogEnter("FilterCriteriaControl", "btnExit_Click");
			//	exit from this control: pass event to parent
            if (RemoveClicked != null)
            {
                // The control does not remove itself; the subscriber decides what removing means.
                RemoveClicked(this, EventArgs.Empty);
            }
		}

		private void cbName_SelectionChanged(object sender, EventArgs e)
		{
			Trace.LogEnter("FilterCriteriaControl", "cbName_SelectionChanged");
			GridColumn column = null;
			if (cbName.SelectedItem != null)
			{
				// ListObject is the bound GridColumn; if it is anything else, column stays null
				// and the handler does nothing.
				column	= (cbName.SelectedItem.ListObject as GridColumn);
			}
			if (column != null)
			{
				try
				{
					nameChanging = true;
					UpdateEditValueList(column.EnumValues, column.Datatype);
					switch (column.Datatype)
					{
						case enGridColumnDataTypes.Decimal:
							edValue.EditType = EditType.Double;
							break;
						case enGridColumnDataTypes.Int:
							edValue.EditType = EditType.Int;
							break;
						case enGridColumnDataTypes.String:
						case enGridColumnDataTypes.Enum:
							edValue.EditType = EditType.List;
							break;
						case enGridColumnDataTypes.EnumSet:
							edValue.EditType = EditType.CheckedList;
							break;
						case enGridColumnDataTypes.Date:
							edValue.EditType = EditType.Date;
							break;
						case enGridColumnDataTypes.DateTime:
							edValue.EditType = EditType.DateTime;
							break;
						case enGridColumnDataTypes.Bool:
						default:
							// Bool and unlisted datatypes use a list only when the column supplies
							// enum values, otherwise free text.
							edValue.EditType = (column.EnumValues != null) ? EditType.List : EditType.Text;
							break;

					}
					// The operator list is rebuilt last and tries to keep the previous operator.
					UpdateOperatorList(column.Datatype);
				}
				finally
				{
					// Runs even if the rebuild throws, so the flag is reset and ValueChanged is
					// raised exactly once per column change.
					nameChanging = false;
					if (ValueChanged != null)
					{
						ValueChanged(this, EventArgs.Empty);
					}
				}
			}
		}


		private void cbOperator_SelectionChanged(object sender, EventArgs e)
		{
			Trace.LogEnter("FilterCriteriaControl", "cbOperator_SelectionChanged");
			// Suppressed while a column change is rebuilding the operator list.
			if (!nameChanging)
			{
				if (ValueChanged != null)
				{
					ValueChanged(this, EventArgs.Empty);
				}
			}
		}

		private void edValue_ValueChanged(object sender, EventArgs e)
		{
			Trace.LogEnter("FilterCriteriaControl", "edValue_ValueChanged");
			if (!nameChanging)
			{
				if (ValueChanged != null)
				{
					ValueChanged(this, EventArgs.Empty);
				}
			}
		}

		private void edValue_KeyDown(object sender, KeyEventArgs e)
		{
			Trace.LogEnter("FilterCriteriaControl", "edValue_KeyDown");
			// Only Return is forwarded to this control's KeyDown, so handlers subscribed to the
			// row see Enter pressed in the value editor.
			if (e.KeyCode == Keys.Return)
			{
				this.OnKeyDown(e);
			}
		}		

		private void UpdateEditValueList(EnumValueCollection enumValues, enGridColumnDataTypes dataType)
		{
			Trace.LogEnter("FilterCriteriaControl", "UpdateEditValueList");

            // String columns also get a drop-down list of the column's enum values, so only listed
            // values can be chosen.
            if ((dataType == enGridColumnDataTypes.Enum) || (dataType == enGridColumnDataTypes.String))
            {
                edValue.ListDataSource   = enumValues;
                edValue.ListDropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            }
            else if ((dataType == enGridColumnDataTypes.Bool) && (enumValues != null))
            {
                // For Bool the data source is dropped and plain display texts are added, so the
                // list holds strings rather than EnumValue objects.
                edValue.ListDataSource	= null;
                edValue.ListItems.Clear();
                foreach (EnumValue val in enumValues)
                {
                    edValue.ListItems.Add(val.Text);
                }
            }
			else if (dataType == enGridColumnDataTypes.EnumSet)
			{
				// The text is cleared and the checked list is rebuilt from EnumValue objects;
				// enumValues must be non-null here because the loop enumerates it. Other datatypes
				// leave the editor's list untouched.
				edValue.Text = "";
				edValue.CheckedListItems.Clear();
				foreach (EnumValue val in enumValues)
				{
					edValue.CheckedListItems.Add(val);
				}
			}
		}

		private void UpdateOperatorList(enGridColumnDataTypes dataType)
		{
			Trace.LogEnter("FilterCriteriaControl", "UpdateOperatorList");
			FilterOperatorEnum[] operators = null;
			// Datatypes not listed leave operators null, and the current operator list is kept.
			switch (dataType)
			{
				case enGridColumnDataTypes.EnumSet:
					operators = new FilterOperatorEnum[]{FilterOperatorEnum.EnumSet, FilterOperatorEnum.IsEqualTo, FilterOperatorEnum.NotEqual};
					break;
				case enGridColumnDataTypes.Enum:
				case enGridColumnDataTypes.String:
					operators = new FilterOperatorEnum[]{FilterOperatorEnum.IsEqualTo, FilterOperatorEnum.NotEqual};
					break;
				case enGridColumnDataTypes.Date:
				case enGridColumnDataTypes.DateTime:
				case enGridColumnDataTypes.Decimal:
				case enGridColumnDataTypes.Int:
					operators = new FilterOperatorEnum[]{FilterOperatorEnum.GreaterThan, FilterOperatorEnum.LessThan, FilterOperatorEnum.IsEqualTo, 
															 FilterOperatorEnum.GreateOrEqualThan, FilterOperatorEnum.LessOrEqualThan, FilterOperatorEnum.NotEqual};
					break;
				case enGridColumnDataTypes.Bool:
					operators = new FilterOperatorEnum[]{FilterOperatorEnum.EnumSet, FilterOperatorEnum.NotEnumSet, 
															FilterOperatorEnum.GreaterThan, FilterOperatorEnum.LessThan, FilterOperatorEnum.IsEqualTo, 
															FilterOperatorEnum.GreateOrEqualThan, FilterOperatorEnum.LessOrEqualThan, FilterOperatorEnum.NotEqual,
															FilterOperatorEnum.IsNull, FilterOperatorEnum.NotNull};
					break;
			}
			if (operators != null && operators.Length > 0)
			{
				ValueListItem valueItem = cbOperator.SelectedItem;
				// The previous operator is matched by its localized text rather than its id.
				// Example: switching from an Int column with GreaterThan to a String column finds
				// no match, so index 0 (IsEqualTo) is selected.
				string selectedString = (valueItem != null) ? valueItem.DisplayText : "";
				ExecId selectedId = null;
				EnumValueCollection operatorItems = new EnumValueCollection();
				foreach (FilterOperatorEnum op in operators)
				{
					ExecId id = new ExecId((int) op);
					string opText = FilteringHelper.getFilterOperatorStringLocalized(op);
					operatorItems.Add(new EnumValue(id, opText));
					if (selectedId == null && selectedString == opText)
					{
						selectedId = id;
					}
				}
				cbOperator.DataSource = operatorItems;
				cbOperator.SelectedItem = null;
				if (selectedId != null)
				{
					cbOperator.Value = selectedId;
				}
				else
				{
					cbOperator.SelectedIndex = 0;
				}
			}
		}

		private void FilterCriteriaControl_SizeChanged(object sender, EventArgs e)
		{
			// Only traces; it does no resizing.
			Trace.LogEnter("FilterCriteriaControl", "FilterCriteriaControl_SizeChanged");
		}
		#endregion events

		private void EditorValueChanged(object sender, System.EventArgs e)
		{
			Trace.LogEnter("FilterCriteriaControl", "EditorValueChanged");
			// Unlike the child handlers, this raises ValueChanged without checking nameChanging.
			if (ValueChanged != null)
			{
				ValueChanged(this, EventArgs.Empty);
			}
		}
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// The container is disposed only on an explicit Dispose, not from a finalizer.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Controls are added in reverse visual order because WinForms docks the last-added control
		/// first: panName is leftmost, then splitter1, panOperator and splitter2, and panValue
		/// fills the rest. The 320 MinimumSize width set here is the divisor used by AdjustWidth.
		/// </summary>
		private void InitializeComponent()
		{
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.btnExit = new Infragistics.Win.Misc.UltraButton();
			this.panName = new System.Windows.Forms.Panel();
			this.cbName = new CustomComboBox();
			this.panOperator = new System.Windows.Forms.Panel();
			this.cbOperator = new CustomComboBox();
			this.panValue = new System.Windows.Forms.Panel();
			this.edValue = new CustomEditControl();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panName.SuspendLayout();
			this.panOperator.SuspendLayout();
			this.panValue.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnExit
			// 
			this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			appearance1.TextHAlignAsString = "Center";
			appearance1.TextVAlignAsString = "Middle";
			this.btnExit.Appearance = appearance1;
			this.btnExit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnExit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnExit.Location = new System.Drawing.Point(113, 4);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(18, 18);
			this.btnExit.TabIndex = 3;
			this.btnExit.Text = "×";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// panName
			// 
			this.panName.Controls.Add(this.cbName);
			this.panName.Dock = System.Windows.Forms.DockStyle.Left;
			this.panName.Location = new System.Drawing.Point(0, 0);
			this.panName.MaximumSize = new System.Drawing.Size(MaxNameWidth, 0);
			this.panName.MinimumSize = new System.Drawing.Size(80, 0);
			this.panName.Name = "panName";
			this.panName.Size = new System.Drawing.Size(95, 24);
			this.panName.TabIndex = 4;
			// 
			// cbName
			// 
			this.cbName.DataSource = null;
			this.cbName.DisplayMember = "Text";
			this.cbName.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.cbName.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cbName.Location = new System.Drawing.Point(0, 3);
			this.cbName.Name = "cbName";
			this.cbName.Size = new System.Drawing.Size(95, 21);
			this.cbName.TabIndex = 0;
			this.cbName.ValueMember = "UniqueID";
			this.cbName.SelectionChanged += new System.EventHandler(this.cbName_SelectionChanged);
			// 
			// panOperator
			// 
			this.panOperator.Controls.Add(this.cbOperator);
			this.panOperator.Dock = System.Windows.Forms.DockStyle.Left;
			this.panOperator.Location = new System.Drawing.Point(100, 0);
			this.panOperator.MaximumSize = new System.Drawing.Size(MaxOperatorWidth, 0);
			this.panOperator.MinimumSize = new System.Drawing.Size(70, 0);
			this.panOperator.Name = "panOperator";
			this.panOperator.Size = new System.Drawing.Size(82, 24);
			this.panOperator.TabIndex = 5;
			// 
			// cbOperator
			// 
			this.cbOperator.DataSource = null;
			this.cbOperator.DisplayMember = "Text";
			this.cbOperator.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.cbOperator.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cbOperator.Location = new System.Drawing.Point(0, 3);
			this.cbOperator.Name = "cbOperator";
			this.cbOperator.Size = new System.Drawing.Size(82, 21);
			this.cbOperator.TabIndex = 1;
			this.cbOperator.ToolTipActive = false;
			this.cbOperator.ValueMember = "Value";
			this.cbOperator.SelectionChanged += new System.EventHandler(this.cbOperator_SelectionChanged);
			// 
			// panValue
			// 
			this.panValue.Controls.Add(this.edValue);
			this.panValue.Controls.Add(this.btnExit);
			this.panValue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panValue.Location = new System.Drawing.Point(187, 0);
			this.panValue.MinimumSize = new System.Drawing.Size(100, 0);
			this.panValue.Name = "panValue";
			this.panValue.Size = new System.Drawing.Size(133, 24);
			this.panValue.TabIndex = 6;
			// 
			// edValue
			// 
			this.edValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.edValue.ListDataSource = null;
			this.edValue.ListDisplayMember = "Text";
			this.edValue.ListValueMember = "Value";
			this.edValue.Location = new System.Drawing.Point(3, 2);
			this.edValue.Name = "edValue";
			this.edValue.Size = new System.Drawing.Size(106, 21);
			this.edValue.TabIndex = 2;
			this.edValue.ValueChanged += new System.EventHandler(this.edValue_ValueChanged);
			this.edValue.KeyDown += new KeyEventHandler(this.edValue_KeyDown);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(95, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(5, 24);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// splitter2
			// 
			this.splitter2.Location = new System.Drawing.Point(182, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(5, 24);
			this.splitter2.TabIndex = 8;
			this.splitter2.TabStop = false;
			// 
			// FilterCriteriaControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panValue);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.panOperator);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panName);
			this.Margin = new Padding(4, 2, 4, 2);
			this.MinimumSize = new System.Drawing.Size(320, 24);
			this.Name = "FilterCriteriaControl";
			this.Size = new System.Drawing.Size(320, 24);
			this.Load += new System.EventHandler(this.FilterCriteriaControl_Load);
			this.SizeChanged += new System.EventHandler(this.FilterCriteriaControl_SizeChanged);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FilterCriteriaControl_MouseMove);
			this.panName.ResumeLayout(false);
			this.panOperator.ResumeLayout(false);
			this.panValue.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
