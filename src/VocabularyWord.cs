namespace MyVocabulary
{
    /// <summary>
    /// One entry of the vocabulary file. Every field starts empty, since an entry may lack any
    /// of its elements.
    /// </summary>
    public class VocabularyWord
    {
        public string Word { get; set; } = string.Empty;
        public string Translation { get; set; } = string.Empty;
        public string PartOfSpeech { get; set; } = string.Empty;
        public string Examples { get; set; } = string.Empty;
        public string Remarks { get; set; } = string.Empty;
    }
}
