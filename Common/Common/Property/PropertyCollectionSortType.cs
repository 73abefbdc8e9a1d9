namespace Zentevik.GALNENIA.SpeechExec.Common.Property
{
    /// <summary>
    /// How <see cref="PropertyColl.getAsOrderedCollection"/> orders: by the priority the given
    /// order list gives (its first entry first), or the other way round.
    /// </summary>
    public enum PropertyCollectionSortType
    {
        PriorityAscending = 0,
        PriorityDescending = 1,
    }
}
