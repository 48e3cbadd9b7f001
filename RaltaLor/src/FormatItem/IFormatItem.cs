using RaltaLor.Model;

namespace RaltaLor.FormatItem
{
    /// <summary>
    /// One item of an output template: a piece of read data, text, a key press or a condition.
    /// </summary>
    public interface IFormatItem
    {
        string Description { get; }
        string Type { get; }
        string Value { get; set; }
        ValueFormat Format { get; }
        bool IsConfigurable { get; }

        /// <summary>
        /// Level of indentation in the rule builder
        /// </summary>
        int Level { get; set; }

        ReaderDataType ReaderDataType { get; }

        IFormatItem Clone();
    }
}
