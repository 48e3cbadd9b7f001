using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using RaltaLor.FormatItem;

namespace RaltaLor.Model
{
    /// <summary>
    /// Singleton that stores each template as "&lt;name&gt;&lt;extension&gt;" in one folder and
    /// raises OnTemplatesUpdated after create, delete and rename.
    /// </summary>
    public class TemplateManager
    {
        #region Types

        public delegate void TemplatesUpdated(object sender, EventArgs e);

        #endregion

        #region Fields

        private static TemplateManager _templateManager = null;

        private bool _initialised = false;
        private string _templateFolder = null;

        #endregion

        #region Public Data

        public static string ProductName { get; set; }
        public static string TemplateFileExtension { get; private set; }

        #endregion

        #region Static Access

        /// <summary>
        /// The instance is created on first call. ProductName must be set before that. Otherwise
        /// the constructor's folder lookup throws, which is swallowed, and both the folder and
        /// TemplateFileExtension stay null.
        /// </summary>
        public static TemplateManager Instance()
        {
            if (_templateManager == null)
            {
                _templateManager = new TemplateManager();
            }

            return _templateManager;
        }

        #endregion

        #region Property Methods

        /// <summary>
        /// Folder where Templates are stored
        /// </summary>
        public string DefaultTemplateFolder
        {
            get
            {
                // Result is "<Personal>\My SydeVan Data\<ProductName>\Templates". Each level is
                // created if missing, and the first level is created even when ProductName is
                // unset and the getter throws.
                string templateFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                templateFolder += @"\My SydeVan Data";

                if (!Directory.Exists(templateFolder))
                {
                    Directory.CreateDirectory(templateFolder);
                }

                if (string.IsNullOrEmpty(TemplateManager.ProductName))
                {
                    throw new InvalidOperationException("Error TemplateManager(): product name not set!");
                }

                templateFolder += "\\";
                templateFolder += TemplateManager.ProductName;

                if (!Directory.Exists(templateFolder))
                {
                    Directory.CreateDirectory(templateFolder);
                }

                templateFolder += @"\Templates";

                if (!Directory.Exists(templateFolder))
                {
                    Directory.CreateDirectory(templateFolder);
                }

                return templateFolder;
            }
        }

        /// <summary>
        /// Constructor for Template manager
        ///
        /// Creates a singleton instance of the Template manager
        ///
        /// Template manager deals with the storage and retrevial
        /// of templates, along with creation and deletion
        /// </summary>
        private TemplateManager()
        {
            try
            {
                // Get the path to the templates folder
                _templateFolder = DefaultTemplateFolder;
                _initialised = Directory.Exists(_templateFolder);
                TemplateFileExtension = ".xml";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Get / set the template folder
        /// </summary>
        public string TemplateFolder
        {
            get
            {
                // Falls back to the default when no folder is set or the folder was removed. This
                // can recreate the default folders.
                if (string.IsNullOrEmpty(_templateFolder) || !Directory.Exists(_templateFolder))
                {
                    _templateFolder = DefaultTemplateFolder;
                }

                return _templateFolder;
            }

            set
            {
                // CreateDirectory creates the folder if needed and throws on an invalid path. An
                // empty value is ignored.
                if (!string.IsNullOrEmpty(value) && Directory.CreateDirectory(value).Exists)
                {
                    _templateFolder = value;
                }
            }
        }

        /// <summary>
        /// Last error reported by the template manager
        /// </summary>
        public string LastError { get; private set; }

        /// <summary>
        /// Get list of available templates
        /// </summary>
        public List<string> TemplateNames
        {
            get
            {
                List<string> template_names = new List<string>();

                // Make sure we have a template folder
                if (Directory.Exists(_templateFolder))
                {
                    // Get all files in this folder
                    try
                    {
                        foreach (string filename in
                                 Directory.EnumerateFiles(_templateFolder, "*" + TemplateFileExtension))
                        {
                            template_names.Add(Path.GetFileNameWithoutExtension(filename));
                        }
                    }

                    catch
                    {
                    }
                }

                return template_names;
            }
        }
        #endregion

        #region Private methods for template management
        /// <summary>
        /// Get filename of template from name
        /// </summary>
        /// <param name="name">Template name</param>
        /// <returns>Full path of template file</returns>
        private string GetTemplateFilename(string name)
        {
            string filename = null;
            
            try
            {
                // The extension is appended after combining. For example, folder "C:\T", name
                // "Inv" and ".xml" give "C:\T\Inv.xml". Returns null with LastError set if Combine
                // throws.
                filename = Path.Combine(_templateFolder, name) + TemplateFileExtension;
            }
            catch (Exception e)
            {
                this.LastError = e.Message;
            }

            return filename;
        }

        /// <summary>
        /// Returns the filename of a template, checks that the file exists
        /// </summary>
        /// <param name="name">Name of the template</param>
        /// <returns>Filename if template found, otherwise null</returns>
        private string GetTemplateFilenameCheckExists(string name)
        {
            string filename = null;

            try
            {
                filename = Path.Combine(_templateFolder, name) + TemplateFileExtension;

                // A missing file returns null and sets LastError. It is not an exception.
                if (!File.Exists(filename))
                {
                    this.LastError = "The template '" + name + "' does not exist";
                    return null;
                }
            }
            catch (Exception e)
            {
                this.LastError = e.Message;
            }

            return filename;
        }
        #endregion

        #region Public methods for template management
        /// <summary>
        /// Create a new template
        /// </summary>
        /// <param name="name">Name of new template</param>
        /// <returns>Template object if created</returns>
        public Template CreateTemplate(string name)
        {
            // Validate the template name first
            if (!ValidateTemplateName(name))
            {
                LastError = "The template '" + name + "' contains one or more illegal characters";
                return null;
            }

            // Get filename from name
            string filename = GetTemplateFilename(name);

            if (string.IsNullOrEmpty(filename))
            {
                return null;
            }

            // Check if template already exists
            if (File.Exists(filename))
            {
                LastError = "The template '" + name + "' already exists";
                return null;
            }

            // Create new default template object
            Template template = new Template();
            template.Name = name;

            // The new template is written to disk at once with default settings. The event fires
            // only if the write succeeds.
            if (!SaveTemplate(template))
            {
                return null;
            }

            FireTemplatesUpdatedEvent();

            return template;
        }

        /// <summary>
        /// Loads a template config from file
        /// </summary>
        /// <param name="name">Name of the template</param>
        /// <returns>Template object if loaded, null if an error occured / does not exist</returns>
        public Template LoadTemplate(string name)
        {
            // Get filename of template
            string filename = GetTemplateFilenameCheckExists(name);

            if (string.IsNullOrEmpty(filename))
            {
                return null;
            }

            try
            {
                // Open xml document
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, DTDs or external entities referenced in the file are not
                // fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.PreserveWhitespace = true;
                // Whitespace is preserved to match SaveToXmlDocument.
                xmlDoc.Load(filename);

                Template template = new Template();

                template.LoadFromXmlDocument(name, xmlDoc);

                return template;
            }
            catch (Exception e)
            {
                LastError = e.Message;
            }

            return null;
        }

        /// <summary>
        /// Get template as Xml
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetTemplateAsXml(string name)
        {
            // Get filename of template
            string filename = GetTemplateFilenameCheckExists(name);

            if (string.IsNullOrEmpty(filename))
            {
                return null;
            }

            // Open xml document
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Load errors here are not caught and reach the caller.
            doc.Load(filename);

            return doc.InnerXml;
        }

        /// <summary>
        /// Delete a template
        /// </summary>
        /// <param name="name">Name of template to delete</param>
        /// <returns>True</returns>
        public bool DeleteTemplate(string name)
        {
            string filename = GetTemplateFilenameCheckExists(name);

            if (string.IsNullOrEmpty(filename))
            {
                return false;
            }

            // Delete errors are not caught. The event fires only after the file is removed.
            File.Delete(filename);

            FireTemplatesUpdatedEvent();

            return true;
        }

        /// <summary>
        /// Check if template name has any illegal characters
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool ValidateTemplateName(string name)
        {
            int nInvalidCharacter = 0; // keep this for later when we come to report errors
            return ValidateTemplateName(name, out nInvalidCharacter);
        }

        /// <summary>
        /// Validate template name, compile a list of errors
        /// </summary>
        /// <param name="name"></param>
        /// <param name="firstError"></param>
        /// <returns></returns>
        public bool ValidateTemplateName(string name,
                                         out int firstError) // out - this shows that the method valid templte name is going to set the parameter first error for us
                                                             // and we are going to get the first error back to use
        {
            // Null or empty names are invalid but report firstError 0. Otherwise firstError is the
            // index of the first invalid file-name character, or -1 when valid. For example, "a/b"
            // gives 1.
            bool isValid = false;

            if (string.IsNullOrEmpty(name))
            {
                firstError = 0; // 0 to show that there is no errors, although technically it is a character they are not allowed - they are not allowed to specify no characters!
            }
            else
            {
                firstError = name.IndexOfAny(Path.GetInvalidFileNameChars()); // saying here that we have to go off and find the invalid characters
                isValid = firstError == -1; // assigning on or false to a boo - if first error is negative one - will get asigned true - otherwise it would get assigned false
            }

            return isValid;
        }

        /// <summary>
        /// Renames a template
        /// </summary>
        /// <param name="name">Current name of template</param>
        /// <param name="newName">New name for the template</param>
        /// <returns>True if renamed correctly</returns>
        public bool RenameTemplate(string name, string newName)
        {
            // Validate the new name
            if (!ValidateTemplateName(newName))
            {
                LastError = "The template '" + newName + "' contains one or more illegal characters";
                return false;
            }

            // Get filename of current template
            string origFilename = GetTemplateFilenameCheckExists(name);

            if (string.IsNullOrEmpty(origFilename))
            {
                return false;
            }

            // Get new filename
            string newFilename = GetTemplateFilename(newName);

            if (string.IsNullOrEmpty(newFilename))
            {
                return false;
            }

            // Check if template with new name already exists
            if (File.Exists(newFilename))
            {
                this.LastError = "The template '" + newName + "' already exists";
                return false;
            }

            // Only the file moves. Template.Name inside an already loaded object is not changed.
            File.Move(origFilename, newFilename);

            FireTemplatesUpdatedEvent();

            return true;
        }

        /// <summary>
        /// Saves a template config to file
        /// </summary>
        /// <param name="template"></param>
        public bool SaveTemplate(Template template)
        {
            // Get filename of template first
            string filename = GetTemplateFilename(template.Name);

            if (string.IsNullOrEmpty(filename))
            {
                return false;
            }

            // Serialise the template to xml
            XmlDocument xmlDoc = template.SaveToXmlDocument();

            try
            {
                if (xmlDoc != null)
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Encoding = Encoding.UTF8;
                    settings.OmitXmlDeclaration = false;
                    settings.NewLineOnAttributes = false;
                    settings.Indent = true;

                    // Save xml document
                    using (XmlWriter xmlOut = XmlWriter.Create(filename, settings))
                        xmlDoc.Save(xmlOut);
                }
            }
            catch (Exception e)
            {
                LastError = e.Message;
                // Clearing xmlDoc makes the method return false after a write failure.
                xmlDoc = null;
            }

            return xmlDoc != null;
        }

        public event TemplatesUpdated OnTemplatesUpdated;

        private void FireTemplatesUpdatedEvent()
        {
            if (OnTemplatesUpdated != null)
            {
                OnTemplatesUpdated(this, new EventArgs());
            }
        }

        /// <summary>
        /// Loads and parses the whole file on every call. An unreadable file counts as having no
        /// script.
        /// </summary>
        public bool DoesTemplateHaveScript(string name)
        {
            bool template_has_script = false;

            Template template = TemplateManager.Instance().LoadTemplate(name);

            if (template != null)
            {
                List<IFormatItem> script = template.Format;

                if (script != null && script.Count > 0)
                {
                    template_has_script = true;
                }
            }

            return template_has_script;
        }

        public List<string> ValidateSelectedTemplateNames(List<string> templateNames)
        {
            // Keeps folder order and drops selected names that no longer exist on disk or have no
            // format items. Each kept name costs one file load.
            return TemplateManager.Instance().TemplateNames.Select(name => name).Where(name => templateNames.Contains(name) && TemplateManager.Instance().DoesTemplateHaveScript(name)).ToList();
        }

        public bool IsTemplateSelectable(List<string> selectedTemplateNames, string templateName)
        {
            var template = TemplateManager.Instance().LoadTemplate(templateName);

            if (template == null)
            {
                return false;
            }

            // A template is selectable only when its format items contribute a reader data type
            // other than None.
            return template.ReaderDataTypes != ReaderDataType.None;
        }

        #endregion
    }
}
