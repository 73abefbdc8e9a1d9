/*
 * Holds the unknown words found for a vocabulary extension in a typed DataSet with one table.
 * AddWords turns a map from written form to the profiles the word was found for into rows. Each
 * row also gets its profile names and its distinct non-empty topics as comma-joined text. A new
 * row starts marked for adding to its relevant profiles, with an empty spoken form. Rows are read
 * through typed properties that turn empty cells into empty values, and the table raises its own
 * typed event before each row change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Data
{
    /// <summary>
    /// The validations of the word editor.
    /// </summary>
    public enum Validation
    {
        Word = 0,
    }

    /// <summary>
    /// Unknown words with the profiles they were found for and where they are to be added.
    /// </summary>
    public class DSUnknownWords : DataSet
    {
        public DSUnknownWords()
        {
            // The table only belongs to this set once it is added to Tables; UnknownWords keeps
            // the typed reference for callers.
            DataSetName = "DSUnknownWords";
            UnknownWords = new UnknownWordsDataTable();
            Tables.Add(UnknownWords);
        }

        public UnknownWordsDataTable UnknownWords { get; private set; }

        public delegate void UnknownWordsRowChangeEventHandler(object sender, UnknownWordsRowChangeEvent e);

        public class UnknownWordsRowChangeEvent : EventArgs
        {
            public UnknownWordsRowChangeEvent(UnknownWordsRow row, DataRowAction action) { Row = row; Action = action; }
            public UnknownWordsRow Row { get; private set; }
            public DataRowAction Action { get; private set; }
        }

        public class UnknownWordsDataTable : TypedDataTable<UnknownWordsRow>, IEnumerable<UnknownWordsRow>
        {
            /// <summary>
            /// The base is given a factory for UnknownWordsRow; the casts of NewRow and of Rows
            /// entries below rely on rows being of that type.
            /// </summary>
            public UnknownWordsDataTable() : base("UnknownWords", builder => new UnknownWordsRow(builder))
            {
                AddToVocabularyColumn = Columns.Add("AddToVocabulary", typeof(int));
                WrittenFormColumn = Columns.Add("WrittenForm", typeof(string));
                SpokenFormColumn = Columns.Add("SpokenForm", typeof(string));
                RelevantProfilesNamesColumn = Columns.Add("RelevantProfilesNames", typeof(string));
                RelevantTopicColumn = Columns.Add("RelevantTopic", typeof(string));
                // This column holds the profile array itself, not text; RelevantProfilesNames is
                // its readable form.
                RelevantProfilesColumn = Columns.Add("RelevantProfiles", typeof(DragonProfile[]));
                // New rows default to the int value of AddToRelevantProfiles (1), so AddWords
                // never sets this column.
                AddToVocabularyColumn.DefaultValue = (int)VocabularyExtensionAddType.AddToRelevantProfiles;
                SpokenFormColumn.DefaultValue = string.Empty;
            }

            public DataColumn AddToVocabularyColumn { get; private set; }
            public DataColumn WrittenFormColumn { get; private set; }
            public DataColumn SpokenFormColumn { get; private set; }
            public DataColumn RelevantProfilesNamesColumn { get; private set; }
            public DataColumn RelevantTopicColumn { get; private set; }
            public DataColumn RelevantProfilesColumn { get; private set; }

            public event UnknownWordsRowChangeEventHandler UnknownWordsRowChanging;

            /// <summary>
            /// Adds one row per word, with the profiles it was found for.
            /// </summary>
            public void AddWords(Dictionary<string, DragonProfile[]> words)
            {
                // Each key becomes one row; the profile array of each key must not be null, since
                // its names and topics are read.
                foreach (KeyValuePair<string, DragonProfile[]> word in words)
                {
                    var row = (UnknownWordsRow)NewRow();
                    row.WrittenForm = word.Key;
                    row.RelevantProfiles = word.Value;
                    // Example: profiles named A and B give "A, B"; an empty array gives an empty
                    // string.
                    row.RelevantProfilesNames = string.Join(", ", word.Value.Select(p => p.Name));
                    // Empty topics and duplicates are dropped: topics "Med", "", "Med" give "Med".
                    row.RelevantTopic = string.Join(", ", word.Value.Select(p => p.Topic).Where(t => t.Length > 0).Distinct());
                    // Adding the row raises the row-change events, UnknownWordsRowChanging among
                    // them.
                    Rows.Add(row);
                }
            }

            public UnknownWordsRow this[int index] => (UnknownWordsRow)Rows[index];

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                // The base call raises the standard RowChanging event first; the typed event
                // follows with the same row and action.
                base.OnRowChanging(e);
                UnknownWordsRowChanging?.Invoke(this, new UnknownWordsRowChangeEvent((UnknownWordsRow)e.Row, e.Action));
            }

            /// <summary>
            /// Lets callers use foreach and LINQ on typed rows; the cast assumes every row is an
            /// UnknownWordsRow.
            /// </summary>
            public IEnumerator<UnknownWordsRow> GetEnumerator() => Rows.Cast<UnknownWordsRow>().GetEnumerator();

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        }

        public class UnknownWordsRow : DataRow
        {
            internal UnknownWordsRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// The owning table, cast so that the typed column properties can be reached.
            /// </summary>
            private UnknownWordsDataTable T => (UnknownWordsDataTable)Table;

            /// <summary>
            /// This getter casts the cell directly and relies on the column default to fill it in
            /// new rows.
            /// </summary>
            public int AddToVocabulary { get => (int)this[T.AddToVocabularyColumn]; set => this[T.AddToVocabularyColumn] = value; }
            /// <summary>
            /// The string getters read DBNull or any non-string cell as an empty string.
            /// </summary>
            public string WrittenForm { get => this[T.WrittenFormColumn] as string ?? string.Empty; set => this[T.WrittenFormColumn] = value; }
            public string SpokenForm { get => this[T.SpokenFormColumn] as string ?? string.Empty; set => this[T.SpokenFormColumn] = value; }
            public string RelevantProfilesNames { get => this[T.RelevantProfilesNamesColumn] as string ?? string.Empty; set => this[T.RelevantProfilesNamesColumn] = value; }
            public string RelevantTopic { get => this[T.RelevantTopicColumn] as string ?? string.Empty; set => this[T.RelevantTopicColumn] = value; }
            /// <summary>
            /// A cell without an array reads as a new empty array.
            /// </summary>
            public DragonProfile[] RelevantProfiles { get => this[T.RelevantProfilesColumn] as DragonProfile[] ?? new DragonProfile[0]; set => this[T.RelevantProfilesColumn] = value; }
        }
    }
}
