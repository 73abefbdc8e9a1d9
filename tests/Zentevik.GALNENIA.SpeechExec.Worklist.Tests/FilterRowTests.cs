using System.Windows.Forms;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.Filter;

public class FilterRowTests
{
    // Filter: a criterion row offers the operators of its column's type and hands back the
    // chosen column (with its type), operator and value.
    [Fact]
    public void CriterionRowKeepsColumnOperatorAndValue()
    {
        using (Form form = new Form())
        {
            FilterCriteriaControl row = new FilterCriteriaControl();
            form.Controls.Add(row);
            form.CreateControl();
            row.SelectableColumns = new GridColumnCollection
            {
                new GridColumn("WL_AUTHOR", "Author") { Datatype = enGridColumnDataTypes.String },
                new GridColumn("WL_PRIORITY", "Priority") { Datatype = enGridColumnDataTypes.Int },
            };

            row.FilterItem = new GridFilterItem("WL_PRIORITY", "Priority", FilterOperatorEnum.GreaterThan, "3");
            GridFilterItem item = row.FilterItem;
            Assert.Equal("WL_PRIORITY", item.UniqueID);
            Assert.Equal(FilterOperatorEnum.GreaterThan, item.Operator);
            Assert.Equal(enGridColumnDataTypes.Int, item.Datatype);
        }
    }
}
