/*
 * Shows a modal dialog that edits one group name, stored as the text of a GroupName element whose
 * ID attribute equals GroupId in an XML document saved to disk. On load the stored name fills the
 * text box. On OK the name is first checked against every stored GroupName: a match shows a red
 * error label and keeps the dialog open, otherwise the name is written back and the file is saved.
 * Cancel closes without changes. TranslateControls swaps the caption, button and error label keys
 * for strings from the language document.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml;

namespace GroupName
{
    public partial class Form1
    {
        public XPathDocument LangXmlDoc;
        public string Lang;
        public XmlDocument InputXmlDoc;
        public string InputXmlDocPath;
        /// <summary>
        /// Selects which GroupName element is loaded and saved; it must be set, like InputXmlDoc,
        /// before Load fires.
        /// </summary>
        public string GroupId;

        public Form1() { InitializeComponent(); }

        #region events
        private void m_Group_Load(object sender, EventArgs e) { Content = GetInputTextFromGroupId(this.GroupId); }
        /// <summary>
        /// A name equal to any stored GroupName shows the error label and returns without setting
        /// DialogResult, so the dialog stays open for another try; only an accepted name is saved
        /// and closes the dialog.
        /// </summary>
        private void m_cmd_OK_Click(object sender, EventArgs e)
        {
            if (AlreadyExist(Content)) { this.ErrorLbl.Visible = true; return; }
            this.ErrorLbl.Visible = false;
            SaveInputText(GroupId); this.DialogResult = DialogResult.OK;
        }
        private void m_cmd_Cancel_Click(object sender, EventArgs e) { this.DialogResult = DialogResult.Cancel; }
        #endregion

        private void ShowError() { this.ErrorLbl.Visible = true; }
        private void HideError() { this.ErrorLbl.Visible = false; }

        #region text utilities
        /// <summary>
        /// Returns the first matching TextID text for the current language, falling back to textID
        /// itself when nothing matches or the match is empty.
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
        public void TranslateControls()
        {
            this.Text = GetTextFromTextID(this.Text);
            this.OkBtn.Text = GetTextFromTextID(this.OkBtn.Text);
            this.CancelBtn.Text = GetTextFromTextID(this.CancelBtn.Text);

            // The error label is translated now, while still hidden, so it already shows the
            // language text when OK reveals it.
            this.ErrorLbl.Text = GetTextFromTextID(this.ErrorLbl.Text);
        }
        #endregion

        #region group names utilities
        /// <summary>
        /// Only GroupName children of a root named Input are read; an ID with no match yields an
        /// empty string, so a new group opens blank.
        /// </summary>
        private string GetInputTextFromGroupId(string groupId)
        {
            string returnValue = "";
            XPathNavigator oNav = this.InputXmlDoc.CreateNavigator();
            XPathNodeIterator it = oNav.Select("Input/GroupName");
            if (it.MoveNext())
            {
                while (it.Current.GetAttribute("ID", string.Empty) != groupId) { if (it.MoveNext() == false) return returnValue; }
                returnValue = it.Current.Value;
            }
            return returnValue;
        }
        /// <summary>
        /// Replaces the text of the first direct GroupName child carrying this ID, or appends a new
        /// GroupName with the ID; either way the full document is saved to InputXmlDocPath before
        /// returning.
        /// </summary>
        private void SaveInputText(string groupId)
        {
            if (this.InputXmlDoc.DocumentElement.HasChildNodes)
            {
                foreach (XmlNode node in this.InputXmlDoc.DocumentElement.ChildNodes)
                {
                    if (node.Name == "GroupName")
                    {
                        foreach (XmlAttribute att in node.Attributes)
                        { if (att.Name == "ID" && att.Value == groupId) { node.InnerText = Content; this.InputXmlDoc.Save(InputXmlDocPath); return; } }
                    }
                }
            }
            XmlNode newNode = this.InputXmlDoc.CreateElement("GroupName");
            XmlAttribute newAtt = this.InputXmlDoc.CreateAttribute("ID"); newAtt.Value = groupId;
            newNode.Attributes.Append(newAtt);
            newNode.InnerText = Content;
            this.InputXmlDoc.DocumentElement.AppendChild(newNode);
            this.InputXmlDoc.Save(InputXmlDocPath);
        }
        /// <summary>
        /// Exact, case-sensitive comparison against every GroupName under the root element,
        /// including the entry for this GroupId. Submitting the loaded name unchanged therefore
        /// counts as a duplicate. An empty name matches any empty entry.
        /// </summary>
        private bool AlreadyExist(string name)
        {
            if (this.InputXmlDoc.DocumentElement.HasChildNodes)
            {
                foreach (XmlNode node in this.InputXmlDoc.DocumentElement.ChildNodes)
                {
                    if (node.Name == "GroupName" && node.InnerText == name) return true;
                }
            }
            return false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Load fills the text box through this property, and on OK both AlreadyExist and
        /// SaveInputText read it.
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
        /// <summary>
        /// Control texts start as keys such as "group-name-error" for TranslateControls to replace,
        /// and the error label starts hidden until a duplicate name is entered.
        /// </summary>
        private void InitializeComponent()
        {
            this.InputText = new System.Windows.Forms.TextBox();
            this.ErrorLbl = new System.Windows.Forms.Label();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OkBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.InputText.Location = new System.Drawing.Point(13, 13);
            this.InputText.Name = "InputText";
            this.InputText.Size = new System.Drawing.Size(286, 20);
            this.InputText.TabIndex = 0;

            this.ErrorLbl.AutoSize = true;
            this.ErrorLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ErrorLbl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ErrorLbl.Location = new System.Drawing.Point(25, 42);
            this.ErrorLbl.Name = "ErrorLbl";
            this.ErrorLbl.Size = new System.Drawing.Size(103, 13);
            this.ErrorLbl.TabIndex = 1;
            this.ErrorLbl.Text = "group-name-error";
            this.ErrorLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ErrorLbl.Visible = false;

            this.CancelBtn.Location = new System.Drawing.Point(13, 66);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(106, 31);
            this.CancelBtn.TabIndex = 2;
            this.CancelBtn.Text = "stdbutton-cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.m_cmd_Cancel_Click);

            this.OkBtn.Location = new System.Drawing.Point(193, 66);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(106, 31);
            this.OkBtn.TabIndex = 3;
            this.OkBtn.Text = "stdbutton-ok";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.m_cmd_OK_Click);
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(311, 109);
            this.ControlBox = false;
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.ErrorLbl);
            this.Controls.Add(this.InputText);
            this.Name = "Form1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "group-name";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.m_Group_Load);

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Windows Controls
        private TextBox InputText;
        private Label ErrorLbl;
        private Button CancelBtn;
        private Button OkBtn;
        #endregion
    }
}
