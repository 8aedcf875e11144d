/*
 * Form1 is a fixed-size, top-most dialog with no icon or taskbar entry, and it looks up strings in
 * two XML documents that callers assign. Localized text comes from TextID elements under
 * Lang/<language> in LangXmlDoc, matched on their ID attribute. Group names come from
 * Input/GroupName elements in InputXmlDoc. Each lookup scans the nodes in document order and stops
 * at the first match, and the fields each method reads must be set before it is called.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Threading;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media;
using System.Timers;
using System.Runtime.CompilerServices;

namespace CustomForm
{
    public class Form1 : Form
    {
        public XPathDocument LangXmlDoc;

        public String Lang;

        /// <summary>
        /// この項目に処理が ユーザー入力に対する処理が加えられると、このXMLドキュメントが再編成される
        /// </summary>
        public XPathDocument InputXmlDoc;
        public Thread ThreadForm;
        public Form1()
        {
            //
            // Form デザイナ サポートに必要です。
            //
            InitializeComponent();
        }

        /// <summary>
        /// Returns the value of the first TextID whose ID equals textID. If nothing matches, or the
        /// match is empty, it returns textID itself, so for lang "ja" with no "OK" entry the result
        /// is "OK".
        /// </summary>
        public static string GetTextFromTextID(string textID, XPathDocument LangXmlDoc, string lang)
        {
            XPathNavigator navLang = LangXmlDoc.CreateNavigator();
            // A lang with no matching element selects no nodes, so the loop is skipped and the
            // fallback applies.
            XPathNodeIterator iterText = navLang.Select("Lang/"+lang + "/TextID");
            string text = "";
            if (iterText.MoveNext())
            {
                while (true)
                {
                    if (iterText.Current.GetAttribute("ID", string.Empty) == textID)
                    {
                        text = iterText.Current.Value;
                        break;
                    }
                    if (!iterText.MoveNext())
                    {
                        break;
                    }
                }
            }
            if (String.IsNullOrEmpty(text))
            {
                text = textID;
            }
            return text;

        }

        /// <summary>
        /// Does the same search as the static overload but reads the LangXmlDoc and Lang fields, so
        /// both must be assigned first.
        /// </summary>
        public String GetTextFromTextID(String textID)
        {
            XPathNavigator navLang = LangXmlDoc.CreateNavigator();
            XPathNodeIterator iterText = navLang.Select("Lang/" + Lang + "/TextID");
            String text = "";
            if (iterText.MoveNext())
            {
                while (true)
                {
                    if (iterText.Current.GetAttribute("ID", String.Empty) == textID)
                    {
                        text = iterText.Current.Value;
                        break;
                    }
                    if (!iterText.MoveNext())
                    {
                        break;
                    }
                }
            }
            if (String.IsNullOrEmpty(text))
            {
                text = textID;
            }
            return text;

        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Returns the value of the first GroupName whose ID equals objectID. Unlike the text
        /// lookups, it returns an empty string rather than the key when there is no match.
        /// </summary>
        public String GetInputTextFromGroupId(String objectID)
        {
            XPathNavigator navInput = InputXmlDoc.CreateNavigator();
            XPathNodeIterator iterGroupNames = navInput.Select("Input/GroupName");
            String text = "";
            if (!iterGroupNames.MoveNext()) return text;
            while (true)
            {
                if (iterGroupNames.Current.GetAttribute("ID", String.Empty) == objectID)
                {
                    text = iterGroupNames.Current.Value;
                    break;
                }
                if (!iterGroupNames.MoveNext())
                {
                    break;
                }
            }
            return text;

        }
        /// <summary>
        /// Reverse of GetInputTextFromGroupId: it compares each element's whole string value with
        /// inputText. If several groups share that text, the first group's ID wins, and it returns
        /// an empty string when none match.
        /// </summary>
        public String GetGroupIdFromInputText(String inputText)
        {
            XPathNavigator navInput = InputXmlDoc.CreateNavigator();
            XPathNodeIterator iterGroupNames = navInput.Select("Input/GroupName");
            String groupId = "";
            if (!iterGroupNames.MoveNext()) return groupId;
            while (true)
            {
                if (iterGroupNames.Current.Value == inputText)
                {
                    groupId = iterGroupNames.Current.GetAttribute("ID", String.Empty);
                    break;
                }
                if (!iterGroupNames.MoveNext())
                {
                    break;
                }
            }
            return groupId;
        }

        /// <summary>
        /// The finally block makes sure the base form is disposed even if releasing the container
        /// throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// InitializeComponent never creates this container, so it stays null unless assigned
        /// elsewhere, and DisposeComponents then does nothing.
        /// </summary>
        private System.ComponentModel.Container components;
    }

}
