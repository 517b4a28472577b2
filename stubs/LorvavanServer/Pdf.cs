// Stand-in for the Lorvavan API server: a minimal PDF writer (one page of Helvetica text lines), used for the pay
// statement made from the statement's data and for the terms and conditions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace LorvavanServer
{
    public static class Pdf
    {
        private static readonly Encoding Latin1 = Encoding.Latin1;

        public static byte[] Make(string title, IEnumerable<string> lines)
        {
            var text = new StringBuilder("BT /F2 16 Tf 50 790 Td (" + Escape(title) + ") Tj /F1 10 Tf 0 -28 Td 14 TL\n");
            foreach (var line in lines.Take(52)) text.Append('(').Append(Escape(line)).Append(") Tj T*\n");
            text.Append("ET");
            var content = Latin1.GetBytes(text.ToString());
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R /F2 5 0 R >> >> /Contents 6 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>",
                $"<< /Length {content.Length} >>\nstream\n{Latin1.GetString(content)}\nendstream",
            };
            var pdf = new MemoryStream();
            void Write(string s) { var b = Latin1.GetBytes(s); pdf.Write(b, 0, b.Length); }
            Write("%PDF-1.4\n");
            var offsets = new List<long>();
            for (int i = 0; i < objects.Length; i++) { offsets.Add(pdf.Position); Write($"{i + 1} 0 obj\n{objects[i]}\nendobj\n"); }
            long xref = pdf.Position;
            Write($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            foreach (var o in offsets) Write($"{o:D10} 00000 n \n");
            Write($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return pdf.ToArray();
        }

        private static string Escape(string s)
            => new string((s ?? "").Select(ch => ch > 255 ? '?' : ch).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");

        public static IEnumerable<string> Wrap(string text, int width)
        {
            foreach (var paragraph in (text ?? "").Split('\n'))
            {
                var line = "";
                foreach (var word in paragraph.Split(' '))
                {
                    if (line.Length + word.Length + 1 > width && line.Length > 0) { yield return line; line = ""; }
                    line = line.Length == 0 ? word : line + " " + word;
                }
                yield return line;
            }
        }

        public static byte[] ForStatement(PayStatement p, UserAccount u)
        {
            var ci = CultureInfo.InvariantCulture;
            string M(decimal d) => d.ToString("#,##0.00", ci);
            var lines = new List<string>
            {
                $"Employee: {u.FullName}    Division: {p.DivisionName}",
                $"Check date: {p.CheckDate:yyyy-MM-dd}    Check no: {p.CheckNo:0}    Voucher no: {p.VoucherNo:0}    Method: {p.Method}",
                $"Pay period: {p.PeriodStart:yyyy-MM-dd} to {p.PeriodEnd:yyyy-MM-dd}    Total hours: {p.TotalHours.ToString("0.00", ci)}",
                $"Gross earnings: {M(p.Earn)}    Net pay: {M(p.Net)}",
                "", "Earnings",
            };
            lines.AddRange(p.Earnings.Select(e => $"    {e.Intext} ({e.PayTypeNo}): {e.Units.ToString("0.00", ci)} x {M(e.DefRate)} = {M(e.Amount)}"));
            lines.Add("Taxes");
            lines.AddRange(p.Taxes.Select(t => $"    {t.TaxDescription}: {M(t.Amount)}"));
            lines.Add("Deductions");
            lines.AddRange(p.Deductions.Select(d => $"    {d.DeductionNo}: {M(d.Amount)}"));
            lines.Add("Payments");
            lines.AddRange(p.Payments.Select(x => $"    {x.ActualMethod} {x.AccountType} {x.AccountNumber}: {M(x.Amount)}"));
            return Make("Pay Statement", lines);
        }
    }
}
