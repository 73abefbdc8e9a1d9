using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model
{
    /// <summary>
    /// The user's registration as the licensing wizard stores it (ProductInfo.seprodinfo): the
    /// registration fields by name and whether the user accepts advertisements.
    /// </summary>
    [DataContract]
    public class EULAProductInfo
    {
        [DataMember]
        public RegInfoFields RegInfo { get; set; } = new RegInfoFields();

        [DataMember]
        public bool AcceptAdvertisements { get; set; }
    }

    /// <summary>The registration fields (UserDemographicsConstants.RegInfo*Field) and their values.</summary>
    [CollectionDataContract(ItemName = "Field", KeyName = "Name", ValueName = "Value")]
    public class RegInfoFields : Dictionary<string, string>
    {
        /// <summary>The field's value, or null when the field was not stored.</summary>
        public string GetValueIfExist(string fieldName)
        {
            string value;
            return TryGetValue(fieldName, out value) ? value : null;
        }
    }
}
