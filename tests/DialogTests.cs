/*
 * Exercises the annotation and group-name dialogs, and CustomForm's lookups, with xUnit. Each test
 * gets its own temp file seeded with Input, and each dialog is shown non-modally over a fresh
 * XmlDocument loaded from that file. Its buttons are clicked by control name, and the test then
 * checks DialogResult and rereads the file to see what was saved. Parallelization is switched off
 * for the whole assembly, so these tests run one after another.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// Holds one annotation for obj1 and three groups, where g2 and g3 share the name Rocks;
        /// that duplicate drives the refused-name test and the first-match reverse lookup.
        /// </summary>
        const string Input = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Input><Annotation ID=\"obj1\">old note</Annotation>"
            + "<GroupName ID=\"g1\">Trees</GroupName><GroupName ID=\"g2\">Rocks</GroupName><GroupName ID=\"g3\">Rocks</GroupName></Input>";
        static readonly XPathDocument LangDoc = new XPathDocument(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lang.xml"));
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own temp file:
        /// GetTempFileName creates it empty, the constructor fills it and Dispose deletes it.
        /// </summary>
        readonly string path = Path.GetTempFileName();

        public DialogTests() { File.WriteAllText(path, Input); }
        public void Dispose() { File.Delete(path); }

        /// <summary>
        /// Reloads from disk on every call, so assertions see what a form wrote and each form gets
        /// its own document.
        /// </summary>
        XmlDocument Saved() { var doc = new XmlDocument(); doc.Load(path); return doc; }
        /// <summary>
        /// Looks the button up by its Name, which differs in case between the dialogs (okBtn versus
        /// OkBtn); a missing name or a control that is not a Button makes this throw.
        /// </summary>
        static void Click(Form form, string name) { ((Button)form.Controls[name]).PerformClick(); }

        Annotation.Form1 ShowAnnotation(string id)
        {
            var form = new Annotation.Form1 { LangXmlDoc = LangDoc, Lang = "en", InputXmlDoc = Saved(), InputXmlDocPath = path, ObjectID = id };
            // Show rather than ShowDialog keeps the test running, and the form has to be shown
            // because PerformClick does nothing on a control that cannot be selected.
            form.Show();
            return form;
        }

        GroupName.Form1 ShowGroupName(string id)
        {
            var form = new GroupName.Form1 { LangXmlDoc = LangDoc, Lang = "en", InputXmlDoc = Saved(), InputXmlDocPath = path, GroupId = id };
            form.Show();
            return form;
        }

        [Fact]
        public void AnnotationOkOverwritesTheStoredNote()
        {
            using (var form = ShowAnnotation("obj1"))
            {
                Assert.Equal("old note", form.Content);
                form.Content = "new note";
                Click(form, "okBtn");
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // Exactly one Annotation remains, so OK replaced the obj1 note in place instead of
            // appending a second one.
            var notes = Saved().SelectNodes("Input/Annotation");
            Assert.Equal(1, notes.Count);
            Assert.Equal("new note", notes[0].InnerText);
        }

        [Fact]
        public void AnnotationOkForANewObjectAppendsANote()
        {
            using (var form = ShowAnnotation("obj2"))
            {
                Assert.Equal("", form.Content);
                form.Content = "second";
                Click(form, "okBtn");
            }
            Assert.Equal("old note", Saved().SelectSingleNode("Input/Annotation[@ID='obj1']").InnerText);
            Assert.Equal("second", Saved().SelectSingleNode("Input/Annotation[@ID='obj2']").InnerText);
        }

        [Fact]
        public void CancelLeavesTheFileAlone()
        {
            using (var form = ShowAnnotation("obj1"))
            {
                form.Content = "changed";
                Click(form, "cancelBtn");
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
            }
            using (var form = ShowGroupName("g1"))
            {
                form.Content = "Lakes";
                Click(form, "CancelBtn");
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
            }
            // Comparing the raw text checks that Cancel in either dialog left the file exactly as
            // seeded.
            Assert.Equal(Input, File.ReadAllText(path));
        }

        [Fact]
        public void GroupNameRefusesAUsedNameThenSavesANewOne()
        {
            using (var form = ShowGroupName("g1"))
            {
                Assert.Equal("Trees", form.Content);
                // Rocks already belongs to g2 and g3, so OK is expected to show the error label,
                // keep DialogResult at None so the form stays open, and leave the file untouched.
                // The next OK with an unused name then saves.
                form.Content = "Rocks";
                Click(form, "OkBtn");
                Assert.True(form.Controls["ErrorLbl"].Visible);
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Equal(Input, File.ReadAllText(path));

                form.Content = "Lakes";
                Click(form, "OkBtn");
                Assert.False(form.Controls["ErrorLbl"].Visible);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal("Lakes", Saved().SelectSingleNode("Input/GroupName[@ID='g1']").InnerText);
        }

        [Fact]
        public void TranslateControlsUsesTheLanguageFile()
        {
            using (var annotation = ShowAnnotation("obj1"))
            using (var group = ShowGroupName("g1"))
            {
                annotation.TranslateControls();
                group.TranslateControls();
                Assert.Equal("Annotation", annotation.Text);
                Assert.Equal("OK", annotation.Controls["okBtn"].Text);
                Assert.Equal("Cancel", annotation.Controls["cancelBtn"].Text);
                Assert.Equal("Group name", group.Text);
                Assert.Equal("OK", group.Controls["OkBtn"].Text);
                Assert.Equal("Cancel", group.Controls["CancelBtn"].Text);
                Assert.Equal("This name is already used.", group.Controls["ErrorLbl"].Text);
            }
        }

        [Fact]
        public void TranslateControlsLeavesTheKeyOfAMissingEntryOrLanguage()
        {
            // Contains only French, with a single entry: the other French keys and the absent
            // German section are both expected to fall back to the key itself.
            var partial = new XPathDocument(new StringReader("<Lang><fr><TextID ID=\"stdbutton-ok\">Valider</TextID></fr></Lang>"));
            using (var annotation = ShowAnnotation("obj1"))
            using (var group = ShowGroupName("g1"))
            {
                annotation.LangXmlDoc = partial; annotation.Lang = "fr";
                group.LangXmlDoc = partial; group.Lang = "de";
                annotation.TranslateControls();
                group.TranslateControls();
                Assert.Equal("Valider", annotation.Controls["okBtn"].Text);
                Assert.Equal("annotation-title", annotation.Text);
                Assert.Equal("group-name", group.Text);
                Assert.Equal("group-name-error", group.Controls["ErrorLbl"].Text);
            }
        }

        [Fact]
        public void CustomFormLooksUpTextsFallingBackToTheID()
        {
            Assert.Equal("Group name", CustomForm.Form1.GetTextFromTextID("group-name", LangDoc, "en"));
            Assert.Equal("no-such-key", CustomForm.Form1.GetTextFromTextID("no-such-key", LangDoc, "en"));
            // The instance overload reads the form's own LangXmlDoc and Lang, so changing Lang
            // alone switches the language of later lookups.
            using (var form = new CustomForm.Form1 { LangXmlDoc = LangDoc, Lang = "en" })
            {
                Assert.Equal("OK", form.GetTextFromTextID("stdbutton-ok"));
                Assert.Equal("no-such-key", form.GetTextFromTextID("no-such-key"));
                form.Lang = "de";
                Assert.Equal("stdbutton-ok", form.GetTextFromTextID("stdbutton-ok"));
            }
        }

        [Fact]
        public void CustomFormLooksUpGroups()
        {
            using (var form = new CustomForm.Form1 { InputXmlDoc = new XPathDocument(path) })
            {
                Assert.Equal("Rocks", form.GetInputTextFromGroupId("g2"));
                // An unknown ID gives an empty string, not null.
                Assert.Equal("", form.GetInputTextFromGroupId("g9"));
                // g2 and g3 both hold Rocks, and the first in document order, g2, is expected; the
                // next line shows the match is case-sensitive.
                Assert.Equal("g2", form.GetGroupIdFromInputText("Rocks"));
                Assert.Equal("", form.GetGroupIdFromInputText("rocks"));
            }
        }
    }
}
