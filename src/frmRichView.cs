/*
 * Builds an envelope as RTF from a template file and two lists of address lines, loads the RTF
 * into a RichTextBox to get plain lines, and prints those lines in a monospace font. Callers set
 * listSenderData and listRecipientData before calling PrintEnvelope or GetEnvelopeRtf; PrintPage
 * draws from printLines, which PrintEnvelope fills just before printing.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using VCLClasses;

namespace EZContactBook
{
    /// <summary>
    /// Fills the envelope template Envelope.rtf (next to the .exe) with the sender's and the
    /// recipient's address lines, in the places [SENDER1]..[SENDER7] and
    /// [RECIPIENT1]..[RECIPIENT7], and prints the envelope on the default printer.
    /// </summary>
    public class frmRichView : Form
    {
        public TStringList listSenderData;
        public TStringList listRecipientData;
        private readonly RichTextBox richView = new RichTextBox();
        private string[] printLines;

        public frmRichView()
        {
            Text = "Envelope";
            richView.Dock = DockStyle.Fill;
            Controls.Add(richView);
        }

        /// <summary>The template with the address lines filled in.</summary>
        public string GetEnvelopeRtf()
        {
            string rtf = File.ReadAllText(Path.Combine(Application.StartupPath, "Envelope.rtf"));
            for (int i = 7; i >= 1; i--)
            {
                // Placeholder i takes list item i-1, so [SENDER1] gets the first line, and
                // placeholders beyond the list's count become empty.
                rtf = rtf.Replace("[SENDER" + i + "]", RtfText(listSenderData, i - 1));
                rtf = rtf.Replace("[RECIPIENT" + i + "]", RtfText(listRecipientData, i - 1));
            }
            return rtf;
        }

        private static string RtfText(TStringList list, int index)
        {
            string s = index < list.Count ? list[index] : "";
            // Backslashes are escaped first so the backslashes added for braces are not doubled;
            // "a{b}" becomes "a\{b\}", which keeps text from opening or closing RTF groups.
            return s.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}");
        }

        public void PrintEnvelope()
        {
            richView.Rtf = GetEnvelopeRtf();
            // Lines yields plain text, so the printout keeps the template's line breaks but none
            // of its fonts or layout.
            printLines = richView.Lines;
            using (PrintDocument doc = new PrintDocument())
            {
                doc.DocumentName = "Envelope";
                doc.DefaultPageSettings.Landscape = true;
                doc.PrintPage += PrintPage;
                doc.Print();
            }
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            // HasMorePages is never set, so all lines are drawn on one page, each one font height
            // below the last.
            using (Font font = new Font(FontFamily.GenericMonospace, 10))
            {
                float y = e.MarginBounds.Top;
                foreach (string line in printLines)
                {
                    e.Graphics.DrawString(line, font, Brushes.Black, e.MarginBounds.Left, y);
                    y += font.GetHeight(e.Graphics);
                }
            }
        }
    }
}
