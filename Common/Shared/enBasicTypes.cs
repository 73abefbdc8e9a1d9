namespace Zentevik.GALNENIA.SpeechExec.Shared
{
    /// <summary>
    /// The value types of dictation properties and of displayed properties. The parts of the
    /// program name the same type in several ways; those names share one value.
    /// </summary>
    public enum enBasicTypes
    {
        String = 0,
        eString = String,
        sze_typ_string = String,
        Int = 1,
        NUMBER = Int,
        Bool = 2,
        sze_typ_bool = Bool,
        DateTime = 3,
        ENUM = 4,
        MULTIENUM = 5,
        Directory = 6,
    }
}
