/*
 * Checks that SpeechLiveUserProperty.PropertyName stores an assigned name without its trailing '*'
 * marker and spaces, and when it raises PropertyChanged.
 */
using System.Collections.Generic;
using SpExec.Property.UI.UserProperty;
using Xunit;

namespace SpExec.Property.UI.UserProperty.Tests
{
    public class SpeechLiveUserPropertyTests
    {
        [Fact]
        public void PropertyName_TrimsTrailingMarkersAndNotifiesOnlyOnChange()
        {
            var property = new SpeechLiveUserProperty();
            var raised = new List<string>();
            property.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            property.PropertyName = "Department * ";
            Assert.Equal("Department", property.PropertyName);
            Assert.Equal(new[] { "PropertyName" }, raised);

            // Assigning the name that is already stored raises nothing, so raised keeps its single
            // entry.
            property.PropertyName = "Department";
            Assert.Single(raised);

            // The untrimmed value is compared, so a marked name notifies again.
            property.PropertyName = "Department*";
            Assert.Equal("Department", property.PropertyName);
            Assert.Equal(2, raised.Count);
        }
    }
}
