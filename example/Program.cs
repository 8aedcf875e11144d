/*
 * Loads the language file from beside the executable and the input XML named on the command line.
 * It then shows the annotation dialog for the object ID and the group-name dialog for the group
 * ID, giving both the same in-memory XmlDocument and file path and printing each DialogResult.
 * Finally it rereads the file into CustomForm, prints the group's name under its translated label,
 * and looks the ID back up from that name.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace Example
{
    /// <summary>
    /// Plays the host program: shows both dialogs over one input file, then reads it back with CustomForm.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // The object and group IDs are required; with fewer than three arguments it prints
            // usage and exits with code 2.
            if (args.Length < 3) { Console.Error.WriteLine("usage: Example.exe INPUT.xml OBJECT-ID GROUP-ID [LANG]"); return 2; }
            string inputPath = Path.GetFullPath(args[0]);
            string lang = args.Length > 3 ? args[3] : "en";
            XPathDocument langXmlDoc = new XPathDocument(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lang.xml"));
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.Load(inputPath);

            using (Annotation.Form1 annotation = new Annotation.Form1())
            {
                annotation.LangXmlDoc = langXmlDoc; annotation.Lang = lang;
                annotation.InputXmlDoc = inputXmlDoc; annotation.InputXmlDocPath = inputPath; annotation.ObjectID = args[1];
                annotation.TranslateControls();
                Console.WriteLine("Annotation: " + annotation.ShowDialog());
            }
            using (GroupName.Form1 group = new GroupName.Form1())
            {
                group.LangXmlDoc = langXmlDoc; group.Lang = lang;
                group.InputXmlDoc = inputXmlDoc; group.InputXmlDocPath = inputPath; group.GroupId = args[2];
                group.TranslateControls();
                Console.WriteLine("GroupName: " + group.ShowDialog());
            }
            using (CustomForm.Form1 custom = new CustomForm.Form1())
            {
                // Reads the file fresh from disk rather than reusing inputXmlDoc, so these lookups
                // see what is stored at this point.
                custom.InputXmlDoc = new XPathDocument(inputPath);
                string name = custom.GetInputTextFromGroupId(args[2]);
                Console.WriteLine(CustomForm.Form1.GetTextFromTextID("group-name", langXmlDoc, lang) + ": " + name);
                Console.WriteLine("ID of \"" + name + "\": " + custom.GetGroupIdFromInputText(name));
            }
            return 0;
        }
    }
}
