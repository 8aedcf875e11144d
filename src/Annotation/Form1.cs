/*
 * Shows a modal dialog that edits the text of one Annotation element, matched by its ID attribute,
 * in an XML document that is saved to disk. The caller fills the public fields before the form
 * loads. On load, the matching text fills the rich text box. OK writes the box back and saves the
 * whole file, while Cancel closes without touching the document. TranslateControls replaces the
 * caption and button labels, which start out as lookup keys, with strings from the language
 * document.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml;

namespace Annotation
{
    public partial class Form1
    {
        /// <summary>
        /// TranslateControls reads Lang/&lt;Lang&gt;/TextID elements from this document, so it and
        /// Lang must be set before that call.
        /// </summary>
        public XPathDocument LangXmlDoc;
        public string Lang;
        /// <summary>
        /// Load reads InputXmlDoc, and OK saves the whole document to InputXmlDocPath, so both
        /// fields and ObjectID must be set before the form is shown.
        /// </summary>
        public XmlDocument InputXmlDoc;
        public string InputXmlDocPath;
        public string ObjectID;

        public Form1() { InitializeComponent(); }

        #region events
        private void m_Annotation_Load(object sender, EventArgs e) { Content = this.GetInputTextFromObjectID(this.ObjectID); }
        private void m_cmd_OK_Click(object sender, EventArgs e) { SaveInputText(this.ObjectID); this.DialogResult = DialogResult.OK; }
        private void m_cmd_Cancel_Click(object sender, EventArgs e) { this.DialogResult = DialogResult.Cancel; }
        #endregion

        #region text utilities
        /// <summary>
        /// Returns the text of the first TextID whose ID equals textID, or textID itself when
        /// nothing matches, the language has no entries, or the match is empty; for example, with
        /// no entry for "stdbutton-ok" the button keeps showing "stdbutton-ok".
        /// </summary>
        private string GetTextFromTextID(string textID)
        {
            string returnValue = "";
            XPathNavigator oNav = this.LangXmlDoc.CreateNavigator();
            XPathNodeIterator it = oNav.Select("Lang/" + this.Lang + "/TextID");
            if (it.MoveNext())
            {
                while (it.Current.GetAttribute("ID", string.Empty) != textID) { if (it.MoveNext() == false) return textID; }
                returnValue = it.Current.Value;
            }
            if (string.IsNullOrEmpty(returnValue)) returnValue = textID;
            return returnValue;
        }
        /// <summary>
        /// Each control's current text serves as the lookup key, so a second call would look up
        /// already translated text as an ID.
        /// </summary>
        public void TranslateControls()
        {
            this.Text = GetTextFromTextID(this.Text);
            this.okBtn.Text = GetTextFromTextID(this.okBtn.Text);
            this.cancelBtn.Text = GetTextFromTextID(this.cancelBtn.Text);
        }
        #endregion

        #region annotations utilities
        /// <summary>
        /// Reads only Annotation elements directly under a root element named Input and returns the
        /// first match's text, or an empty string when no ID matches, so a new annotation opens
        /// blank.
        /// </summary>
        private string GetInputTextFromObjectID(string objectID)
        {
            string returnValue = "";
            XPathNavigator oNav = this.InputXmlDoc.CreateNavigator();
            XPathNodeIterator it = oNav.Select("Input/Annotation");
            if (it.MoveNext())
            {
                while (it.Current.GetAttribute("ID", string.Empty) != objectID) { if (it.MoveNext() == false) return returnValue; }
                returnValue = it.Current.Value;
            }
            return returnValue;
        }
        /// <summary>
        /// Overwrites the first Annotation under the root element whose ID matches,
        /// otherwise appends a new one there. Both paths save the whole file at once.
        /// </summary>
        private void SaveInputText(string objectID)
        {
            if (this.InputXmlDoc.DocumentElement.HasChildNodes)
            {
                foreach (XmlNode node in this.InputXmlDoc.DocumentElement.ChildNodes)
                {
                    if (node.Name == "Annotation")
                    {
                        foreach (XmlAttribute att in node.Attributes)
                        { if (att.Name == "ID" && att.Value == objectID) { node.InnerText = Content; this.InputXmlDoc.Save(InputXmlDocPath); return; } }
                    }
                }
            }
            XmlNode newNode = this.InputXmlDoc.CreateElement("Annotation");
            XmlAttribute newAtt = this.InputXmlDoc.CreateAttribute("ID"); newAtt.Value = objectID;
            newNode.Attributes.Append(newAtt);
            newNode.InnerText = Content;
            this.InputXmlDoc.DocumentElement.AppendChild(newNode);
            this.InputXmlDoc.Save(InputXmlDocPath);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Load fills the rich text box through this property and SaveInputText reads it, so edits
        /// reach the document only through OK.
        /// </summary>
        public string Content { get { return this.InputText.Text; } set { this.InputText.Text = value; } }
        #endregion
    }

    public partial class Form1 : Form
    {
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            try { if (disposing && (components != null)) { components.Dispose(); } }
            finally { base.Dispose(disposing); }
        }
        private void InitializeComponent()
        {
            this.InputText = new System.Windows.Forms.RichTextBox();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.InputText.Location = new System.Drawing.Point(13, 13);
            this.InputText.Name = "InputText";
            this.InputText.Size = new System.Drawing.Size(489, 201);
            this.InputText.TabIndex = 0;
            this.InputText.Text = "";
            this.cancelBtn.Location = new System.Drawing.Point(13, 220);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(97, 30);
            this.cancelBtn.TabIndex = 1;
            this.cancelBtn.Text = "stdbutton-cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.m_cmd_Cancel_Click);
            // okBtn
            this.okBtn.Location = new System.Drawing.Point(405, 220);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(97, 30);
            this.okBtn.TabIndex = 2;
            this.okBtn.Text = "stdbutton-ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.m_cmd_OK_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(514, 262);
            this.ControlBox = false;
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.InputText);
            this.Name = "Form1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "annotation-title";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.m_Annotation_Load);
            this.ResumeLayout(false);
        }

        #region Windows Controls
        private RichTextBox InputText;
        private Button cancelBtn;
        private Button okBtn;
        #endregion
    }
}
