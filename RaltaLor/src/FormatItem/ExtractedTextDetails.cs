/*
 * Settable record of one extracted text piece with index, region, id, text, four float edges and
 * level; FormatItemExtractedText receives lists of it.
 */
namespace RaltaLor.FormatItem {
    public class ExtractedTextDetails {
        public int Index { get; set; } 
        public string Region { get; set; } 
        public string Id { get; set; } 
        public string Text { get; set; } 
        public float Left { get; set; } 
        public float Top { get; set; } 
        public float Right { get; set; } 
        public float Bottom { get; set; } 
        public int Level { get; set; }
    }
}
