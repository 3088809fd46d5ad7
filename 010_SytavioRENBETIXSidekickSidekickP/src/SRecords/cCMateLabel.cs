using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Sytavio.RENBETIX.Sidekick.SRecords
{
    /// <summary>
    /// Service kit labels: prints a label from a layout file and edits the layout.
    /// A layout file is plain text, one field a line: "X;Y;FontSize;Text", X and Y in the unit of
    /// the DesignerMetrics given, the font size in points. Text may hold the fields {ServiceKit},
    /// {Line2}, {Line3} and {Line4}. Empty lines and lines starting with '#' are skipped.
    /// </summary>
    public class cCMateLabel
    {
        private const string DefaultLayout =
            "# X;Y;FontSize;Text\r\n" +
            "20;20;14;{ServiceKit}\r\n" +
            "20;90;8;{Line2}\r\n" +
            "20;130;7;{Line3}\r\n" +
            "20;170;7;{Line4}\r\n";

        private readonly IntPtr ownerHandle;
        private readonly bool printExtendedInformation;

        private class LabelField
        {
            public float X, Y, FontSize;
            public string Text;
        }

        /// <param name="ownerHandle">Window that owns the preview and designer windows.</param>
        /// <param name="printExtendedInformation">When false, the {Line4} field (the extended
        /// information) is left out of the label.</param>
        public cCMateLabel(IntPtr ownerHandle, bool printExtendedInformation)
        {
            this.ownerHandle = ownerHandle;
            this.printExtendedInformation = printExtendedInformation;
        }

        /// <summary>
        /// Prints one label, or only shows it in a preview when toPrinter is false.
        /// </summary>
        public void PrintOneLabel(string layoutFile, DesignerMetrics metrics, string serviceKit, string line2, string line3, string line4, bool toPrinter)
        {
            List<LabelField> fields = ParseLayout(File.ReadAllText(layoutFile));
            var values = new Dictionary<string, string>
            {
                { "{ServiceKit}", serviceKit }, { "{Line2}", line2 }, { "{Line3}", line3 },
                { "{Line4}", printExtendedInformation ? line4 : string.Empty }
            };
            using (PrintDocument document = new PrintDocument())
            {
                document.DocumentName = Path.GetFileNameWithoutExtension(layoutFile);
                document.PrintPage += (sender, e) => DrawLabel(e.Graphics, fields, metrics, values);
                if (toPrinter)
                {
                    document.Print();
                }
                else
                {
                    using (PrintPreviewDialog preview = new PrintPreviewDialog())
                    {
                        preview.Document = document;
                        preview.ShowDialog(Control.FromHandle(ownerHandle));
                    }
                }
            }
        }

        /// <summary>
        /// Opens the layout of layoutFile for editing, with a preview of sample values. A file
        /// that does not exist starts from a default layout and is created, with its folder, on saving.
        /// </summary>
        public void LabelLayoutDesigner(string layoutFile, DesignerMetrics metrics)
        {
            string layout = File.Exists(layoutFile) ? File.ReadAllText(layoutFile) : DefaultLayout;
            var sample = new Dictionary<string, string>
            {
                { "{ServiceKit}", "{ServiceKit}" }, { "{Line2}", "{Line2}" }, { "{Line3}", "{Line3}" }, { "{Line4}", "{Line4}" }
            };

            using (Form designer = new Form())
            {
                designer.Text = layoutFile + " (" + metrics + ")";
                designer.Size = new Size(700, 450);
                TextBox editor = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Left, Width = 300, Text = layout, Font = new Font(FontFamily.GenericMonospace, 9f) };
                Panel preview = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
                Button save = new Button { Text = "Save", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                preview.Paint += (sender, e) => DrawLabel(e.Graphics, ParseLayout(editor.Text), metrics, sample);
                editor.TextChanged += (sender, e) => preview.Invalidate();
                designer.Controls.Add(preview);
                designer.Controls.Add(editor);
                designer.Controls.Add(save);

                if (designer.ShowDialog(Control.FromHandle(ownerHandle)) == DialogResult.OK)
                {
                    // The default layout path names a folder ("Sample Labels") the installer makes.
                    Directory.CreateDirectory(Path.GetDirectoryName(layoutFile));
                    File.WriteAllText(layoutFile, editor.Text);
                }
            }
        }

        private static List<LabelField> ParseLayout(string layout)
        {
            List<LabelField> fields = new List<LabelField>();
            foreach (string rawLine in layout.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] parts = line.Split(new[] { ';' }, 4);
                if (parts.Length < 4)
                    throw new FormatException("Label layout line not in the form X;Y;FontSize;Text: " + line);
                fields.Add(new LabelField
                {
                    X = float.Parse(parts[0], CultureInfo.InvariantCulture),
                    Y = float.Parse(parts[1], CultureInfo.InvariantCulture),
                    FontSize = float.Parse(parts[2], CultureInfo.InvariantCulture),
                    Text = parts[3]
                });
            }
            return fields;
        }

        /// <summary>Hundredths of an inch (the unit of Graphics in printing) per layout unit.</summary>
        private static float Scale(DesignerMetrics metrics)
        {
            switch (metrics)
            {
                case DesignerMetrics.Inch_1_100: return 1f;
                case DesignerMetrics.Inch_1_1000: return 0.1f;
                default: return 100f / 254f;
            }
        }

        private static void DrawLabel(Graphics graphics, List<LabelField> fields, DesignerMetrics metrics, Dictionary<string, string> values)
        {
            graphics.PageUnit = GraphicsUnit.Display;
            float scale = Scale(metrics);
            foreach (LabelField field in fields)
            {
                string text = field.Text;
                foreach (var value in values)
                    text = text.Replace(value.Key, value.Value ?? string.Empty);
                using (Font font = new Font(FontFamily.GenericSansSerif, field.FontSize))
                {
                    graphics.DrawString(text, font, Brushes.Black, field.X * scale, field.Y * scale);
                }
            }
        }
    }
}
