using System;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Xml;

namespace RaltaLor.Model
{
	/// <summary>
    /// Structure to hold value like name,Id &amp; outline
	/// </summary>
	public class Region
	{
        /// <summary>
        /// Parameterised constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="id"></param>
        /// <param name="outline"></param>
		public Region(string name, string id, RectangleF outline)
		{
			Name = name;
			Id = id;
			Outline = outline;
		}

        /// <summary>
        /// Constructor
        /// </summary>
		public Region()
		{
			Name = string.Empty;
		}
		
		/// <summary>
		/// Clone a region
		/// </summary>
		/// <returns></returns>
		public Region Clone()
		{
			Region clone = new Region(Name, Id, Outline);
			return clone;
		}

        public string Name
        {
			get;
			set;
		}

        public string Id
		{
			get;
			set;
		}

        public RectangleF Outline
		{
			get;
			set;
		}

		/// <summary>
		/// Save this class in xml document
		/// </summary>
		/// <param name="xmlDocument"></param>
		/// <param name="xmlParentElement"></param>
		public void SaveToXmlDocument(XmlDocument xmlDocument, XmlElement xmlParentElement)
		{
			XmlElement childElement = xmlDocument.CreateElement("Region");

			xmlParentElement.AppendChild(childElement);

			childElement.InnerText = Name;

			XmlAttribute attribute;
			attribute = xmlDocument.CreateAttribute("Id");
			attribute.Value = Id;
			childElement.Attributes.Append(attribute);
				
			attribute = xmlDocument.CreateAttribute("Left");
			// Written and read with the invariant culture, so a file loads the same on any locale.
			attribute.Value = Outline.Left.ToString(CultureInfo.InvariantCulture);
			childElement.Attributes.Append(attribute);

			attribute = xmlDocument.CreateAttribute("Top");
			attribute.Value = Outline.Top.ToString(CultureInfo.InvariantCulture);
			childElement.Attributes.Append(attribute);

			attribute = xmlDocument.CreateAttribute("Right");
			attribute.Value = Outline.Right.ToString(CultureInfo.InvariantCulture);
			childElement.Attributes.Append(attribute);

			attribute = xmlDocument.CreateAttribute("Bottom");
			attribute.Value = Outline.Bottom.ToString(CultureInfo.InvariantCulture);
			childElement.Attributes.Append(attribute);
		}

		/// <summary>
		/// Load region from xml node
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public bool LoadFromXmlDocument(XmlNode node)
		{

            //    <Region Id="{28699301-99E8-4265-A708-50DA24C95E94}" Left="74.232241" Top="368.9307" Right="740.2908" Bottom="387.5253">Second line</Region>
			if(!string.IsNullOrEmpty(node.InnerText))
			{
				Name = node.InnerText;
			}
			else
			{
				Name = "-";
			}

			XmlAttribute idAttribute = node.Attributes.GetNamedItem("Id") as XmlAttribute;
			XmlAttribute leftAttribute = node.Attributes.GetNamedItem("Left") as XmlAttribute;
			XmlAttribute topAttribute = node.Attributes.GetNamedItem("Top") as XmlAttribute;
			XmlAttribute rightAttribute = node.Attributes.GetNamedItem("Right") as XmlAttribute;
			XmlAttribute bottomAttribute = node.Attributes.GetNamedItem("Bottom") as XmlAttribute;
			// Coordinates are stored as edges in the XML and converted to a width and height here.
			if (leftAttribute   != null && topAttribute    != null && 
				rightAttribute  != null && bottomAttribute != null)
			{
                // (left,top) (right,bottom) used to be (left,top) (width,height)
                RectangleF outline = new RectangleF(
					(float)Convert.ToDouble(leftAttribute.Value, CultureInfo.InvariantCulture),
					(float)Convert.ToDouble(topAttribute.Value, CultureInfo.InvariantCulture),
					Convert.ToSingle(Convert.ToDouble(rightAttribute.Value, CultureInfo.InvariantCulture) - Convert.ToDouble(leftAttribute.Value, CultureInfo.InvariantCulture)),
					Convert.ToSingle(Convert.ToDouble(bottomAttribute.Value, CultureInfo.InvariantCulture) - Convert.ToDouble(topAttribute.Value, CultureInfo.InvariantCulture)));
				Outline = outline;
				// A region without an Id gets a new GUID, so loading it twice gives different Ids.
				if (idAttribute != null && !string.IsNullOrEmpty(idAttribute.Value))
				{
					Id = idAttribute.Value;
				}
				else
				{
					Id = System.Guid.NewGuid().ToString();
				}
				return true;
			}
			// If any edge is missing this returns false, but Name has already been set.
			return false;
		}
	}
}
