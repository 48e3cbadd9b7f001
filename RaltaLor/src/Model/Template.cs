/*
 * Holds one template: document settings, regions, an ordered list of format items and the
 * destination application. It converts all of these to and from an XML document.
 * LoadFromXmlDocument resets the settings to their defaults and reads the root attributes. It then
 * loads the regions, and only after that builds format items against those regions and reads the
 * destination settings. SaveToXmlDocument writes the same parts back in a fixed element order.
 * Assigning Regions prunes extracted-text format items whose Id matches no region, and
 * ReaderDataTypes ORs together the reader data types of every format item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using RaltaLor.FormatItem;

namespace RaltaLor.Model
{
    public class Template : IDestinationApplication
    {
        #region Static Data

        /// <summary>
        /// Static and writable, so changing it affects every template constructed or loaded
        /// afterwards that has no Languages attribute.
        /// </summary>
        public static string DefaultLanguage = "English";

        #endregion

        #region Private Data

        private List<Region> _regions;

        #endregion

        #region Construction

        public Template()
        {
            // Regions is assigned before Format. The setter therefore sees a null Format and
            // returns without pruning.
            this.Regions = new List<Region>();
            this.Format = new List<IFormatItem>();
            this.Languages = DefaultLanguage;
            this.CorrectDocumentOrientation = false;
            SelectedOpenDocumentHasFocus = false;
        }

        #endregion

        #region Property Methods

        public string Name { get; set; }

        public string Languages { get; set; }
        public string LanguageCodes { get; set; }

        public string Illumination { get; set; }

        public bool CorrectDocumentOrientation { get; set; }

        public List<Region> Regions
        {
            get { return _regions; }
            // Pruning keeps the order of the remaining items. For example, Format [A, extracted Id
            // 3, extracted Id 5] with region Ids 3 and 7 becomes [A, extracted Id 3], where A is
            // any item that is not extracted text.
            set
            {
                _regions = value;

                //If we have a format already this means we have just loaded a template
                //which has gone through the UI, if we have any extratced text QR items that
                //are not the region then get rid of them
                if (this.Format == null)
                {
                    return;
                }

                // A new list is built rather than editing the old one, so code still holding the
                // old Format list keeps the unpruned contents.
                var copy = Format;

                this.Format = new List<IFormatItem>();

                foreach (var item in copy)
                {
                    if (item is FormatItemExtractedText)
                    {
                        var extracted = item as FormatItemExtractedText;

                        foreach (var region in this.Regions)
                        {
                            if (extracted.Id != region.Id)
                            {
                                continue;
                            }

                            this.Format.Add(extracted);

                            // Stops at the first matching region, so an extracted item is added
                            // once even when several regions share its Id.
                            break;
                        }

                        continue;
                    }

                    this.Format.Add(item);
                }
            }
        }

        /// <summary>
        /// A public field, not a property. It is cleared in place on load and replaced with a new
        /// list by the Regions setter.
        /// </summary>
        public List<IFormatItem> Format;

        public DestinationApplicationSelection DestinationApplication { get; set; }
        public string SelectedOpenDocument { get; set; }
        public bool SelectedOpenDocumentHasFocus { get; set; }
        public string ApplicationName { get; set; }

        #endregion

        #region Construction

        /// <summary>
        /// The defaults here differ from the constructor's: CorrectDocumentOrientation becomes true
        /// and Illumination becomes "Colour". They hold only when the root element lacks the
        /// matching attribute.
        /// </summary>
        public void LoadFromXmlDocument(string name, XmlDocument xmlDocument)
        {
            this.Name = name;

            this.CorrectDocumentOrientation = true;
            this.Languages = DefaultLanguage;
            this.Illumination = "Colour";

            if (xmlDocument.DocumentElement.Attributes != null)
            {
                var attribute = xmlDocument.DocumentElement.Attributes.GetNamedItem("CorrectDocumentOrientation") as XmlAttribute;

                if (attribute != null)
                {
                    // Convert.ToBoolean accepts only "true" or "false" (case-insensitive). Any
                    // other text throws FormatException out of this method.
                    this.CorrectDocumentOrientation = System.Convert.ToBoolean(attribute.Value);
                }

                attribute = xmlDocument.DocumentElement.Attributes.GetNamedItem("Languages") as XmlAttribute;

                if (attribute != null)
                {
                    this.Languages = attribute.Value;
                }

                attribute = xmlDocument.DocumentElement.Attributes.GetNamedItem("Illumination") as XmlAttribute;

                if (attribute != null)
                {
                    this.Illumination = attribute.Value;
                }
            }

            XmlNode formatXmlNode = null;
            XmlNode destinationApplicationXmlNode = null;

            // Format and DestinationApplication nodes are only recorded here. They are read after
            // the loop, so format items resolve against every region whatever the element order.
            // Regions from earlier loads or UI edits are discarded, as the format items are below.
            this.Regions.Clear();
            foreach (XmlNode node in xmlDocument.DocumentElement)
            {
                if (node.Name == "Region")
                {
                    Region region = new Region();

                    // A region whose own load reports failure is dropped, so format items cannot
                    // resolve against it.
                    if (region.LoadFromXmlDocument(node))
                    {
                        this.Regions.Add(region);
                    }

                    continue;
                }

                if (node.Name == "Format")
                {
                    // If several Format elements exist, each later one overwrites the earlier one,
                    // so only the last is read. The same holds for DestinationApplication.
                    formatXmlNode = node;
                    continue;
                }

                if (node.Name == "DestinationApplication")
                {
                    destinationApplicationXmlNode = node;
                }
            }

            // Both Regions and Format are cleared in place, so the Regions setter does not run
            // during a load.
            this.Format.Clear();

            if (formatXmlNode != null)
            {
                var serialiser = new FormatItemSerialiser();

                foreach (XmlNode node in formatXmlNode)
                {
                    // Items are built with the freshly loaded regions available, and an item the
                    // serialiser returns as null is skipped.
                    var formatItem = serialiser.LoadFromXmlDocument(node, this.Regions);

                    if (formatItem != null)
                    {
                        this.Format.Add(formatItem);
                    }
                }
            }

            if (destinationApplicationXmlNode != null)
            {
                foreach (XmlNode node in destinationApplicationXmlNode.ChildNodes)
                {
                    if (node.Name == "Selection")
                    {
                        // Enum.Parse is case-sensitive and throws ArgumentException for an unknown
                        // name. If no Selection element exists, DestinationApplication keeps its
                        // previous value.
                        DestinationApplication = (DestinationApplicationSelection)System.Enum.Parse(typeof(DestinationApplicationSelection), node.InnerText);
                        continue;
                    }

                    if (node.Name == "SelectedOpenDocument")
                    {
                        SelectedOpenDocument = node.InnerText;

                        // If HasFocus is absent, SelectedOpenDocumentHasFocus keeps its previous
                        // value, which is false on a new template.
                        var focusHasFocus = node.Attributes.GetNamedItem("HasFocus") as XmlAttribute;

                        if (focusHasFocus != null)
                        {
                            SelectedOpenDocumentHasFocus = System.Convert.ToBoolean(focusHasFocus.InnerText);
                        }

                        continue;
                    }

                    if (node.Name == "ApplicationPath")
                    {
                        // The ApplicationPath element fills ApplicationName, matching what
                        // SaveToXmlDocument writes for the Installed case.
                        ApplicationName = node.InnerText;
                    }
                }
            }
        }

        /// <summary>
        /// Output order is the root attributes, then one element per region, then Format, then
        /// DestinationApplication.
        /// </summary>
        public XmlDocument SaveToXmlDocument()
        {
            XmlDocument templateXmlDocument = new XmlDocument();

            templateXmlDocument.PreserveWhitespace = true;

            XmlElement xmlRootElement = templateXmlDocument.CreateElement("Template");

            templateXmlDocument.AppendChild(xmlRootElement);

            XmlAttribute correctDocumentOrientationAttribute = templateXmlDocument.CreateAttribute("CorrectDocumentOrientation");

            correctDocumentOrientationAttribute.Value = this.CorrectDocumentOrientation.ToString();

            xmlRootElement.Attributes.Append(correctDocumentOrientationAttribute);

            XmlAttribute languagesAttribute = templateXmlDocument.CreateAttribute("Languages");

            languagesAttribute.Value = this.Languages;

            xmlRootElement.Attributes.Append(languagesAttribute);

            XmlAttribute illuminationAttribute = templateXmlDocument.CreateAttribute("Illumination");

            illuminationAttribute.Value = this.Illumination;

            xmlRootElement.Attributes.Append(illuminationAttribute);

            if (this.Regions != null)
            {
                foreach (Region region in this.Regions)
                {
                    region.SaveToXmlDocument(templateXmlDocument, xmlRootElement);
                }
            }

            // A Format element is written even when the list is empty, so reloading yields an
            // empty list rather than leaving old items.
            if (this.Format != null)
            {
                XmlElement xmlFormatElement = templateXmlDocument.CreateElement("Format");

                xmlRootElement.AppendChild(xmlFormatElement);

                var serialiser = new FormatItemSerialiser();

                foreach (var formatItem in Format)
                {
                    serialiser.SaveToXmlDocument(formatItem, templateXmlDocument, xmlFormatElement);
                }
            }

            var destinationApplicationNode = templateXmlDocument.CreateElement("DestinationApplication");

            xmlRootElement.AppendChild(destinationApplicationNode);

            var destinationApplicationNodeSelection = templateXmlDocument.CreateElement("Selection");

            destinationApplicationNodeSelection.InnerText = DestinationApplication.ToString();

            // Only Running and Installed add a child element. Any other selection writes just the
            // Selection element.
            switch (DestinationApplication)
            {
                case DestinationApplicationSelection.Running:
                {
                    var selectedOpenDocumentNode = templateXmlDocument.CreateElement("SelectedOpenDocument");

                    selectedOpenDocumentNode.InnerText = SelectedOpenDocument;

                    destinationApplicationNode.AppendChild(selectedOpenDocumentNode);

                    var withFocusNode = templateXmlDocument.CreateAttribute("HasFocus");

                    // bool.ToString writes "True" or "False", which Convert.ToBoolean reads back
                    // on load.
                    withFocusNode.InnerText = SelectedOpenDocumentHasFocus.ToString();

                    selectedOpenDocumentNode.Attributes.Append(withFocusNode);
                }
                break;

                case DestinationApplicationSelection.Installed:
                {
                    var applicationPathNode = templateXmlDocument.CreateElement("ApplicationPath");

                    applicationPathNode.InnerText = this.ApplicationName;
                    destinationApplicationNode.AppendChild(applicationPathNode);
                }
                break;
            }

            // Selection is appended last, after any SelectedOpenDocument or ApplicationPath child.
            // Load matches children by name, so this order does not affect reading.
            destinationApplicationNode.AppendChild(destinationApplicationNodeSelection);

            return templateXmlDocument;
        }

        #endregion

        #region Properties

        public ReaderDataType ReaderDataTypes
        {
            get
            {
                ReaderDataType returnValue = ReaderDataType.None;

                if (Format != null)
                {
                    // Distinct removes repeats before the bitwise OR. For example, item types A,
                    // B, A give None | A | B. A null or empty Format returns None.
                    Format.Select(item => item.ReaderDataType).Distinct().ToList().ForEach(readerDataType => returnValue |= readerDataType);
                }

                return returnValue;
            }
        }
        #endregion
    }
}
